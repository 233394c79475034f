/*
 * Acts as the in-game HUD: it forwards button presses to the player, pauses and resumes time, and
 * ends the level. Win turns finished missions into a star count, saves the high score and gold in
 * PlayerPrefs, opens collected boxes and unlocks the next map. Lose first calls hs.Init once, then
 * saves in the same way. In tutorial play both outcomes send the tutorial controller to step 8
 * instead of showing the end screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasUi : MonoBehaviour
{
    public GameObject go;
    public GameObject txtWin;
    public hpPlayerControl hpplayer;
    public txtScoreControl txtScore;
    public comboHitControl hitCombo;
    public GameObject pauseObj;
    public hsControl hs;
    public Text txtTime;
    public EndGameControl EndGame;
    /// <summary>
    /// Counts Lose calls. The first call goes to hs.Init, and later calls end the game.
    /// </summary>
    private int counths = 0;
    public GameObject bo;
    public Animator animMau;
    public StartMapUI startUI;
    public void Hit()
    {
        animMau.Play("hpRun", 0, 0);
    }
    public void OnAttackBt()
    {
        GameManager.Instance.player.OnAttackBt();
    }
    public void HS()
    {
        GameManager.Instance.Hs();
    }
    public void OutAttackBt()
    {
        GameManager.Instance.player.OutAttackBt();
    }
    public void OnSkillBt(int indexSkill)
    {
        GameManager.Instance.player.OnSkillBt(indexSkill);
    }
    public void OutSkillBt()
    {
        GameManager.Instance.player.OutSkillBt();
    }
    public void OnDashBt()
    {
        GameManager.Instance.player.OnDashBt();
    }
    public void OutDashBt()
    {
        GameManager.Instance.player.OutDashBt();
    }
    public void PauseBt()
    {
        pauseObj.SetActive(true);
        // A scale of 0 freezes time-based motion. ResumeBt restores GameManager's curTimeScale
        // rather than 1, so a slowed time scale survives a pause.
        Time.timeScale = 0;
        PoolAudio.Instance.CreateFx("button", 0);
    }
    public void ResumeBt()
    {
        pauseObj.SetActive(false);
        Time.timeScale = GameManager.Instance.curTimeScale;
        PoolAudio.Instance.CreateFx("button", 0);
    }
    public void Win()
    {
        int countMission = 0;
        ValueMission[] valueMission = new ValueMission[WaveDetails.Instance.infoMission.Count];
        for (int i = 0; i < WaveDetails.Instance.infoMission.Count; i++)
        {
            // Each finished mission adds one star, e.g. 2 of 3 finished gives 2.
            valueMission[i] = MissionInGame.CheckMission(WaveDetails.Instance.infoMission[i].idMission, WaveDetails.Instance.infoMission[i].valueMission, WaveDetails.Instance.typePlay);
            if (valueMission[i].isFinish == true)
            {
                countMission++;

            }
        }
        // Stars and high score are only written when the new value beats the stored one, so both
        // only rise.
        if (countMission > PlayerPrefs.GetInt("countstar" + WaveDetails.Instance.gameObject.name))
        {
            PlayerPrefs.SetInt("countstar" + WaveDetails.Instance.gameObject.name, countMission);
        }

        float sco = txtScore.nextScore;
        float gldd = GameManager.Instance.gold;

        if ((int)sco > PlayerPrefs.GetInt("highscore" + WaveDetails.Instance.name))
        {
            {
                PlayerPrefs.SetInt("highscore" + WaveDetails.Instance.name, (int)sco);
            }
        }
        // All boxes are opened first with OpenBoxFunc(..., false). Only then are the rewards
        // created, so valueBox is fully filled before it is handed to EndGame.
        ValueBox[] valueBox = new ValueBox[GameManager.Instance.listBox.Count];
        for (int i = 0; i < GameManager.Instance.listBox.Count; i++)
        {
            valueBox[i] = OpenBox.Instance.OpenBoxFunc(GameManager.Instance.listBox[i], false);
        }
        for (int i = 0; i < valueBox.Length; i++)
        {
            OpenBox.Instance.CreateRewardedBox(valueBox[i]);
        }
        // Gold from this run is added to the stored total on both the win and lose paths.
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + gldd);
        if (GameManager.Instance.waveDetails.typePlay == WaveDetails.TypePlay.tur)
        {
            TurGamePlayControl.Instance.Init(8);
        }
        else
        {
            EndGame.InitWin(valueMission, sco, gldd, valueBox);

            gameObject.SetActive(false);
        }
        // Unlocking advances only when the finished map is the newest unlocked one. For example,
        // with unlocklv at 3, winning map 3 sets it to 4, while replaying map 2 changes nothing.
        if (WaveDetails.Instance.mapIndex == PlayerPrefs.GetInt("unlocklv", 1))
        {
            PlayerPrefs.SetInt("unlocklv", (int)WaveDetails.Instance.mapIndex + 1);
        }
        GaFbChecking.Instance.LogEventFBase("EndAllLevel");
        GaFbChecking.Instance.LogEventFBase("WinLevel" + GameManager.Instance.waveDetails.mapIndex);
    }
    public void Reaplay()
    {
        // Reloads the current scene through the loading screen.
        LoadingControl.Instance.Init(Application.loadedLevelName);
        PoolAudio.Instance.CreateFx("button", 0);
    }
    public void Hoem()
    {
        LoadingControl.Instance.Init("MainMenu");
        PoolAudio.Instance.CreateFx("button", 0);
    }
    public void Lose()
    {
        if (counths == 0)
        {
            counths++;
            hs.Init();
        }
        else
        {
            float sco = txtScore.nextScore;
            if ((int)sco > PlayerPrefs.GetInt("highscore" + WaveDetails.Instance.name))
            {
                PlayerPrefs.SetInt("highscore" + WaveDetails.Instance.name, (int)sco);
            }
            float gldd = GameManager.Instance.gold;
            PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + gldd);
            if (GameManager.Instance.waveDetails.typePlay == WaveDetails.TypePlay.tur)
            {
                TurGamePlayControl.Instance.Init(8);
            }
            else
            {
                EndGame.InitLose(sco, gldd, 0);

                gameObject.SetActive(false);
            }
            GaFbChecking.Instance.LogEventFBase("EndAllLevel");
            GaFbChecking.Instance.LogEventFBase("LoseLevel" + GameManager.Instance.waveDetails.mapIndex);
        }
    }
}
