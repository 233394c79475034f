/*
 * Shows a reward box at the end of a game. Init always plays "endgame-drop", picks the skin by the
 * same id lookup and "Wood"/"Silver"/"Gold" name test as the in-game box, then passes the item id
 * and count to rewaredBox. SendMes returns to idle, shows the reward and tells the object two
 * levels up through OnFinishScore.
 */
using UnityEngine;
using Spine.Unity;
public class BoxendGame : MonoBehaviour
{
    public Animator animator;
    public SkeletonAnimator ske;
    public RewaredBox rewaredBox;
    public void Init(ValueBox valueItemBox, int id)
    {
        animator.Play("endgame-drop", 0, 0);
        for(int i =0; i< OpenBox.Instance.boxDatabase.Length; i++)
        {
            if(id == OpenBox.Instance.boxDatabase[i].id)
            {
                if (OpenBox.Instance.boxDatabase[i].name.Contains("Wood")) { 
                    ske.initialSkinName = "box1";
                    ske.Initialize(true);
                }
                else
                {
                    if (OpenBox.Instance.boxDatabase[i].name.Contains("Silver"))
                    {
                        ske.initialSkinName = "box2";
                        ske.Initialize(true);
                    }
                    else
                    {
                        if (OpenBox.Instance.boxDatabase[i].name.Contains("Gold"))
                        {
                            ske.initialSkinName = "box3";
                            ske.Initialize(true);
                        }
                    }
                }
            }
        }
        // Runs even when no database entry matched the id, so the reward is set up either way.
        rewaredBox.Init(valueItemBox.id, valueItemBox.count);
    }
    public void SendMes()
    {
        animator.Play("idle", 0, 0);  
        rewaredBox.gameObject.SetActive(true);
        // Requires this box to sit two levels below the object that handles OnFinishScore.
        transform.parent.parent.gameObject.SendMessage("OnFinishScore");
    }
}
