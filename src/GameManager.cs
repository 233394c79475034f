/*
 * Scene-wide singleton that ties together the player, the UI, the wave data and the effects. Awake
 * publishes Instance, places the player near the left screen edge and hides it. Start sets up the
 * start UI, the background audio, the defence object in def mode and a 180-second timer, and logs
 * events. CountDown is a self-restarting coroutine that lowers timeCount once per second and calls
 * player.CallDie at zero. The rewarded-ad callback in Hs can add time and revive. The class also
 * provides weighted chest drops capped at three, floating-text spawners, a one-hit chance roll and
 * an element counter table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the most recently woken instance wins.
    /// </summary>
    public static GameManager Instance;
    public PlayerControl player;
    public PlayerControl objDefControl;

    public Transform CanvasText;

    public CameraControl camControl;

    public CanvasUi canvasUi;

    /// <summary>
    /// Copied back into Time.timeScale after a rewarded ad finishes.
    /// </summary>
    public float curTimeScale = 1;

    /// <summary>
    /// Indexed by EnemyControl.indexEnemy.
    /// </summary>
    public EnemyBase[] enemyBase;

    public WaveDetails waveDetails;

    public Vector2 sizeScreen;

    public FadeCooldown[] fadeCooldowns;

    public int maxCombo;

    public int wingame;

    /// <summary>
    /// Seconds left, set to 180 in Start and lowered by CountDown.
    /// </summary>
    public float timeCount;
    public float gold;

    public List<int> listBox;

    public string nameMap;

    public bool endGame;

    /// <summary>
    /// Counts chests created so far; CreateBox does nothing once it reaches 3.
    /// </summary>
    public int countBox;
    private void Awake()
    {
        Instance = this;

        // ScreenToWorldPoint of the screen's bottom-left corner gives the world position of that
        // corner. The player's x becomes that left edge plus this object's x, minus 1, with y 0.
        sizeScreen = Camera.main.ScreenToWorldPoint(Vector2.zero);
        player.transform.position = new Vector3(transform.position.x + sizeScreen.x - 1, 0);
        player.gameObject.SetActive(false);
    }

    private void Start()
    {
        canvasUi.startUI.Init(waveDetails);

        PoolAudio.Instance.OpenBg(1);

        if (waveDetails.typePlay == WaveDetails.TypePlay.def)
        {
            objDefControl.gameObject.SetActive(true);

            // Centres the defence object between the first wave's min and max camera positions.
            // For example, 0 and 10 give x 5.
            objDefControl.transform.position = new Vector3((waveDetails.waveManager.ListWave[0].minPosCamera + waveDetails.waveManager.ListWave[0].maxPosCamera) / 2, objDefControl.transform.position.y, objDefControl.transform.position.z);
        }

        timeCount = 180;
        listBox = new List<int>();

        GaFbChecking.Instance.LogEventFBase("StartAllLevel");
        GaFbChecking.Instance.LogEventFBase("StartLevel" + waveDetails.mapIndex);
    }

    /// <summary>
    /// Stopping first keeps a single CountDown chain running. It works by string name because
    /// CountDown restarts itself by name.
    /// </summary>
    public void StartCoolDown()
    {
        StopCoroutine("CountDown");
        StartCoroutine("CountDown");
    }

    public void SpawnPlayer()
    {
        // The int overload returns 0 or 1.
        player.Spawn(Random.Range(0, 2));
    }

    public void Hs()
    {
        // Does nothing if no ad is ready. On a "Finished" result, if time had run down to 1 or
        // less, it grants 20 s, clears endGame and restarts the countdown. In normal mode the
        // player is always revived; otherwise only whichever of the player or the defence object
        // has hp at or below 0 is revived. It then hides the hs panel and restores the time scale.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = (res) =>
                {
                    if (res.ToString() == "Finished")
                    {
                        if (timeCount <= 1)
                        {
                            timeCount = 20;
                            endGame = false;
                            StartCoolDown();
                        }

                        if (waveDetails.typePlay == WaveDetails.TypePlay.normal)
                        {
                            player.HS();
                        }
                        else
                        {
                            if (player._hp <= 0)
                            {
                                player.HS();
                            }

                            if (objDefControl._hp <= 0)
                            {
                                objDefControl.HS();
                            }
                        }


                        canvasUi.hs.gameObject.SetActive(false);

                        Time.timeScale = curTimeScale;
                    }
                }

            });
        }
    }

    /// <summary>
    /// Weighted pick over infoChest. For example, chances 50, 30 and 20 give a total of 100. A roll
    /// of 65 passes cumulative 50, stops at 80 and picks the second chest. countBox rises even when
    /// the list is empty and nothing spawns.
    /// </summary>
    public void CreateBox(Transform t)
    {
        if (countBox < 3)
        {
            countBox++;

            float total = 0;

            for (int i = 0; i < waveDetails.infoChest.Count; i++)
            {
                total += waveDetails.infoChest[i].dropChance;
            }

            float roll = 0;

            roll = Random.Range(0, total);

            total = 0;

            for (int i = 0; i < waveDetails.infoChest.Count; i++)
            {
                total += waveDetails.infoChest[i].dropChance;

                if (roll <= total)
                {
                    //creat box
                    var chest = Instantiate(canvasUi.bo);
                    chest.GetComponent<BoxInGameControl>().Init(t, waveDetails.infoChest[i].idChest);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Hands the accumulated hit count to the combo UI, then resets it.
    /// </summary>
    public void CallSumHit()
    {
        canvasUi.hitCombo.Init(player.countHitAtk);
        player.countHitAtk = 0;
    }

    /// <summary>
    /// The displayed score is scaled by the current combo's scaleScore.
    /// </summary>
    public void ChangeScore(float v)
    {
        canvasUi.txtScore.Init(v * canvasUi.hitCombo.scaleScore);
    }

    /// <summary>
    /// Waits 1 s before each tick. If endGame is set, the chain stops without rescheduling and
    /// resumes only through StartCoolDown. For example, 125 s displays as "02 : 05".
    /// </summary>
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(1);

        if (!endGame)
        {
            timeCount--;

            if (timeCount > 0)
            {
                canvasUi.txtTime.text = ((int)(timeCount / 60)).ToString("00") + " : " + ((timeCount) % 60).ToString("00");
                StartCoroutine("CountDown");
            }
            else
            {
                timeCount = 0;
                canvasUi.txtTime.text = "00 : 00";
                player.CallDie();
            }
        }
    }


    /// <summary>
    /// Each spawner takes a named prefab from PoolPlayer under CanvasText and initialises its
    /// TextEff. Coins and crit use their own Init methods, and the other spawners use
    /// InitNormalHphit.
    /// </summary>
    public void CreateTextCoins(Vector3 trs, float value)
    {
        var t = PoolPlayer.Instance.CreatTxt("TextFXCoins", CanvasText);
        t.GetComponent<TextEff>().InitNormalCoins(value, trs);
    }

    public void CreateTextHp(Vector3 trs, float value)
    {
        var t = PoolPlayer.Instance.CreatTxt("TextFX", CanvasText);
        t.GetComponent<TextEff>().InitNormalHphit(value, trs);
    }
    public void CreateTextHpCrit(Vector3 trs, float value)
    {
        var t = PoolPlayer.Instance.CreatTxt("TextFXCrits", CanvasText);
        t.GetComponent<TextEff>().InitNormalHphitCrit(value, trs);
    }
    public void CreateTextHpDecrease(Vector3 trs, float value)
    {
        var t = PoolPlayer.Instance.CreatTxt("TextFXDecrease", CanvasText);
        t.GetComponent<TextEff>().InitNormalHphit(value, trs);
    }
    public void CreateTextHpIncrease(Vector3 trs, float value)
    {
        var t = PoolPlayer.Instance.CreatTxt("TextFXIncrease", CanvasText);
        t.GetComponent<TextEff>().InitNormalHphit(value, trs);
    }

    public void CreateTextHpPlayer(Vector3 trs, float value)
    {
        var t = PoolPlayer.Instance.CreatTxt("TextFXPlayer", CanvasText);
        t.GetComponent<TextEff>().InitNormalHphit(value, trs);
    }

    public void CreateTextHpHealling(Vector3 trs, float value)
    {
        var t = PoolPlayer.Instance.CreatTxt("TextFXHealling", CanvasText);
        t.GetComponent<TextEff>().InitNormalHphit(value, trs);
    }

    /// <summary>
    /// valueInventory.onehit is treated as a percentage. For example, 15 succeeds when a roll in 0
    /// to 100 falls below 15.
    /// </summary>
    public bool CheckOnHit()
    {
        if (player != null)
        {
            if (player.valueInventory.onehit > 0)
            {
                if (Random.Range(0f, 100f) < player.valueInventory.onehit)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns 1 when attack counters behit, -1 when behit counters attack, and 0 otherwise. 0
    /// beats 1 and loses to 4; 1 beats 3 and loses to 4; 2 beats 3 and loses to 1; 3 beats 4 and
    /// loses to 1; 4 beats 1 and loses to 3. Unknown attack values return 0.
    /// </summary>
    public int GetCounter(int attack, int behit)
    {
        switch (attack)
        {
            case 0:
                switch (behit)
                {
                    case 1:
                        return 1;
                    case 4:
                        return -1;
                    default:
                        return 0;
                }
            case 1:
                switch (behit)
                {
                    case 3:
                        return 1;
                    case 4:
                        return -1;
                    default:
                        return 0;
                }
            case 2:
                switch (behit)
                {
                    case 3:
                        return 1;
                    case 1:
                        return -1;
                    default:
                        return 0;
                }
            case 3:
                switch (behit)
                {
                    case 4:
                        return 1;
                    case 1:
                        return -1;
                    default:
                        return 0;
                }
            case 4:
                switch (behit)
                {
                    case 1:
                        return 1;
                    case 3:
                        return -1;
                    default:
                        return 0;
                }
        }

        return 0;
    }
}
