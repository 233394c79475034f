/*
 * Runs the box-opening sequence in the shop. Init rolls every box's contents up front through
 * OpenBox, records each item both per box and in one running list, then opens the first box. Each
 * later CallOpenBox shows the next box's item slots, and ShowItem fills them for the box just
 * opened. After the last box, the summary panel lists every item collected.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class RewaredBoxShop : MonoBehaviour
{
    public GameObject[] rewardedObj;
    public GameObject[] rewardedObjEnd;
    public RewaredBox[] rewardedBox;
    public RewaredBox[] rewaredBoxesEnd;
    public SkeletonAnimator ske;
    public Animator animator;
    private int[] countItem;
    private int countBox;
    private int indexBox;
    private ListValueBox[] valueBox;
    private List<ValueBox> valueTotalBox;
    public Button btton;
    public GameObject openboxObj;
    public GameObject rewardObj;

    public void Init(string skin, int coBox, int idBox, int typeBox)
    {
        countBox = coBox;
        countItem = new int[countBox];
        indexBox = 0;
        ske.initialSkinName = skin;
        ske.Initialize(true);
        for (int i = 0; i < countBox; i++)
        {
            if (typeBox == 0)
            {
                // Random.Range with ints excludes the maximum, so type 0 boxes hold 2 or 3 items
                // and other types hold 4 or 5.
                countItem[i] = UnityEngine.Random.Range(2, 4);
            }
            else
            {
                countItem[i] = UnityEngine.Random.Range(4, 6);
            }
        }
        valueBox = new ListValueBox[countBox];
        valueTotalBox = new List<ValueBox>();
        for (int i = 0; i < countBox; i++)
        {
            valueBox[i] = new ListValueBox();
            valueBox[i].listValueBox = new List<ValueBox>();
            for (int j = 0; j < countItem[i]; j++)
            {
                // The last item in each box is drawn with false and the others with true; every
                // result also goes to CreateRewardedBox.
                if (j == countItem[i] - 1)
                {
                    valueBox[i].listValueBox.Add(OpenBox.Instance.OpenBoxFunc(idBox, false));
                }
                else
                {
                    valueBox[i].listValueBox.Add(OpenBox.Instance.OpenBoxFunc(idBox, true));
                }
                OpenBox.Instance.CreateRewardedBox(valueBox[i].listValueBox[j]);
                valueTotalBox.Add(valueBox[i].listValueBox[j]);
            }
        }
        SelectChar.Instance.inventoryControl.ShowOld();
        openboxObj.SetActive(true);
        rewardObj.SetActive(false);
        CallOpenBox();
    }

    public void CallOpenBox()
    {
        // indexBox counts boxes already opened: with 2 boxes, the first two calls open boxes 0 and
        // 1 and the third shows the summary.
        if (indexBox >= countBox)
        {
            EndShowBox();
            return;
        }
        if (indexBox < countBox)
        {
            for (int i = 0; i < rewardedBox.Length; i++)
            {
                rewardedBox[i].gameObject.SetActive(false);
            }
            animator.Play("open-anim");
            for (int i = 0; i < rewardedObj.Length; i++)
            {
                if (i < countItem[indexBox])
                {
                    rewardedObj[i].SetActive(true);
                }
                else
                {
                    rewardedObj[i].SetActive(false);
                }
            }
        }
        indexBox += 1;
    }

    void ShowItem()
    {
        // indexBox - 1 is the box the last CallOpenBox opened, so this must run after it;
        // rewardedBox needs at least as many entries as that box's item count.
        for (int i = 0; i < countItem[indexBox-1]; i++)
        {
            rewardedBox[i].Init(valueBox[indexBox-1].listValueBox[i].id, valueBox[indexBox-1].listValueBox[i].count);
            rewardedBox[i].gameObject.SetActive(true);
        }
    }

    void EndShowBox()
    {
        openboxObj.SetActive(false);
        rewardObj.SetActive(true);
        // The button stays disabled until Show runs one scaled second later. Items beyond the
        // rewardedObjEnd slot count are not shown.
        btton.interactable = false;
        Invoke("Show", 1f);
        for (int i= 0; i < rewardedObjEnd.Length; i++)
        {
            if(i<valueTotalBox.Count)
            {
                rewardedObjEnd[i].SetActive(true);
                rewardedObjEnd[i].gameObject.SetActive(true);
                rewaredBoxesEnd[i].Init(valueTotalBox[i].id, valueTotalBox[i].count);
                rewaredBoxesEnd[i].gameObject.SetActive(true);
            }
            else
            {
                rewardedObjEnd[i].SetActive(false);
            }
        }
    }

    void Show()
    {
        btton.interactable = true;
    }
}
