/*
 * Fills and shows the map selection popup for one wave: map number, the score and star count saved
 * for it, enemy elements, mission texts, enemy portraits and reward items. Init activates the
 * popup and remembers the wave and map name. Fight later passes that name to LoadingControl and
 * saves the wave's map index. Close only hides the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopUpSelectMap : MonoBehaviour
{
    WaveDetails w;
    string mapName;
    public Text txtMapName;
    public Text txtScore;
    public Image[] starImg;
    public Image[] elementImg;
    public Image[] enemyImg;
    public RewardedInSelectMap[] r;
    public Sprite[] starSpr;
    public Sprite[] enemySpr;
    public Text[] tMission;

    /// <summary>
    /// Must run before Fight, which reads the map name and wave stored here. Each loop below
    /// follows one pattern: slot i is shown and filled while i is below the wave's data count and
    /// hidden otherwise, so slots left over from a previous map disappear.
    /// </summary>
    public void Init(WaveDetails waveDetails, string map)
    {
        gameObject.SetActive(true);
        mapName = map;
        w = waveDetails;
        txtMapName.text = "Map\n" + waveDetails.mapIndex;
        // Score and star count come from PlayerPrefs keys built from the wave's name; a missing
        // key reads as 0.
        txtScore.text = "" + PlayerPrefs.GetInt("highscore" + waveDetails.name);
        for (int i = 0; i < starImg.Length; i++)
        {
            // Slots below the saved star count get starSpr[0] and the rest starSpr[1]; with 2
            // stars saved and 3 images, images 0 and 1 get starSpr[0].
            if (i < PlayerPrefs.GetInt("countstar" + waveDetails.name))
            {
                starImg[i].sprite = starSpr[0];
                starImg[i].SetNativeSize();
            }
            else
            {
                starImg[i].sprite = starSpr[1];
                starImg[i].SetNativeSize();
            }
        }
        for (int i = 0; i < elementImg.Length; i++)
        {
            if (i < waveDetails.enemyElement.Count)
            {
                if (!elementImg[i].gameObject.activeInHierarchy)
                {
                    elementImg[i].gameObject.SetActive(true);
                }
                // Element value 100 is shown with sprelement[5]; any other value is used directly
                // as the sprite index.
                if (waveDetails.enemyElement[i] == 100)
                {
                    elementImg[i].sprite = InventoryDatabase.Instance.sprelement[5];
                }
                else
                {
                    elementImg[i].sprite = InventoryDatabase.Instance.sprelement[waveDetails.enemyElement[i]];
                }
            }
            else
            {
                if (elementImg[i].gameObject.activeInHierarchy)
                {
                    elementImg[i].gameObject.SetActive(false);
                }
            }
        }
        for (int i = 0; i < tMission.Length; i++)
        {
            if (i < waveDetails.infoMission.Count)
            {
                if (!tMission[i].gameObject.activeInHierarchy)
                {
                    tMission[i].gameObject.SetActive(true);
                }
                // MissionInGame builds the text from the mission id, its value and the wave's play
                // type.
                tMission[i].text = MissionInGame.GetStringMission(waveDetails.infoMission[i].idMission, waveDetails.infoMission[i].valueMission, waveDetails.typePlay);
            }
            else
            {
                if (tMission[i].gameObject.activeInHierarchy)
                {
                    tMission[i].gameObject.SetActive(false);
                }
            }
        }
        for (int i = 0; i < enemyImg.Length; i++)
        {
            if (i < waveDetails.EnemyList.Count)
            {
                if (!enemyImg[i].gameObject.activeInHierarchy)
                {
                    enemyImg[i].gameObject.SetActive(true);
                }
                // Each listed enemy name picks a fixed entry in enemySpr; a name not listed still
                // shows the slot but keeps whatever sprite it already had.
                switch (waveDetails.EnemyList[i].name)
                {
                    case "E1-normal":
                        enemyImg[i].sprite = enemySpr[0];
                        break;
                    case "E2-normal":
                        enemyImg[i].sprite = enemySpr[1];
                        break;
                    case "E3-normal":
                        enemyImg[i].sprite = enemySpr[2];
                        break;
                    case "E4-tree":
                        enemyImg[i].sprite = enemySpr[3];
                        break;
                    case "E5-fire":
                        enemyImg[i].sprite = enemySpr[4];
                        break;
                    case "Boss1":
                        enemyImg[i].sprite = enemySpr[5];
                        break;
                    case "E1-tree":
                        enemyImg[i].sprite = enemySpr[9];
                        break;
                    case "E2-tree":
                        enemyImg[i].sprite = enemySpr[12];
                        break;
                    case "E3-tree":
                        enemyImg[i].sprite = enemySpr[6];
                        break;
                    case "E1-fire":
                        enemyImg[i].sprite = enemySpr[10];
                        break;
                    case "E2-fire":
                        enemyImg[i].sprite = enemySpr[13];
                        break;
                    case "E3-fire":
                        enemyImg[i].sprite = enemySpr[7];
                        break;
                    case "E1-water":
                        enemyImg[i].sprite = enemySpr[11];
                        break;
                    case "E2-water":
                        enemyImg[i].sprite = enemySpr[14];
                        break;
                    case "E3-water":
                        enemyImg[i].sprite = enemySpr[8];
                        break;
                }

            }
            else
            {
                if (enemyImg[i].gameObject.activeInHierarchy)
                {
                    enemyImg[i].gameObject.SetActive(false);
                }
            }
        }
        for (int i = 0; i < r.Length; i++)
        {
            if (i < waveDetails.infoRewarded.Count)
            {
                if (!r[i].gameObject.activeInHierarchy)
                {
                    r[i].gameObject.SetActive(true);
                }
                // OpenBox supplies the reward sprites by item id; a null star sprite makes the
                // slot hide its star.
                var item = OpenBox.Instance.GetInfoItem(waveDetails.infoRewarded[i].id);
                r[i].Init(item.sprIvn, item.sprStar);
            }
            else
            {
                if (r[i].gameObject.activeInHierarchy)
                {
                    r[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Fight()
    {
        // Loading starts before the map index is saved, and the index is stored as a float under
        // indexslmap.
        LoadingControl.Instance.Init(mapName);
        PlayerPrefs.SetFloat("indexslmap", w.mapIndex);
    }
}
