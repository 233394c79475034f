using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The win or lose screen: score, gold and the level's missions with a star each. On a win the
/// chests picked up in the level drop in one after another; each BoxendGame sends OnFinishScore
/// here when its drop has ended, which drops the next one.
/// </summary>
public class EndGameControl : MonoBehaviour
{
    public GameObject objWin;
    public GameObject objLose;
    public Text txtScore;
    public Text txtGold;
    public Text[] txtMission;
    public Image[] starImg;
    public Sprite[] starSpr;
    public BoxendGame[] boxes;
    ValueBox[] valueBox;
    int indexBox;

    public void InitWin(ValueMission[] valueMission, float score, float gold, ValueBox[] valueB)
    {
        Show(true, score, gold);
        for (int i = 0; i < starImg.Length; i++)
        {
            // A finished mission gets starSpr[0], as in the map popup.
            if (i < valueMission.Length && valueMission[i].isFinish)
            {
                starImg[i].sprite = starSpr[0];
            }
            else
            {
                starImg[i].sprite = starSpr[1];
            }
        }
        valueBox = valueB;
        indexBox = 0;
        OnFinishScore();
    }

    public void InitLose(float score, float gold, int countStar)
    {
        Show(false, score, gold);
        for (int i = 0; i < starImg.Length; i++)
        {
            if (i < countStar)
            {
                starImg[i].sprite = starSpr[0];
            }
            else
            {
                starImg[i].sprite = starSpr[1];
            }
        }
        valueBox = new ValueBox[0];
        indexBox = 0;
    }

    void Show(bool isWin, float score, float gold)
    {
        gameObject.SetActive(true);
        objWin.SetActive(isWin);
        objLose.SetActive(!isWin);
        txtScore.text = ((int)score).ToString();
        txtGold.text = ((int)gold).ToString();
        for (int i = 0; i < txtMission.Length; i++)
        {
            if (i < WaveDetails.Instance.infoMission.Count)
            {
                txtMission[i].gameObject.SetActive(true);
                txtMission[i].text = MissionInGame.GetStringMission(WaveDetails.Instance.infoMission[i].idMission, WaveDetails.Instance.infoMission[i].valueMission, WaveDetails.Instance.typePlay);
            }
            else
            {
                txtMission[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Drops the next chest; the chest ids are the ones GameManager collected, in the same order
    /// as the rewards.
    /// </summary>
    void OnFinishScore()
    {
        if (indexBox < valueBox.Length && indexBox < boxes.Length)
        {
            boxes[indexBox].gameObject.SetActive(true);
            boxes[indexBox].Init(valueBox[indexBox], GameManager.Instance.listBox[indexBox]);
            indexBox++;
        }
    }
}
