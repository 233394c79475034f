/*
 * Plays whole levels through the Host frame loop with simulated keys and taps, then checks the
 * GameManager singleton, the UI canvas, PlayerPrefs and the recorded analytics events. The helpers
 * build on one another. Strong makes the hero unbeatable, and Foes and Field read the live
 * enemies. Strike puts the hero beside a foe and taps J, WalkToNextWave holds D while GO shows,
 * and ClearWaves loops over these until a goal holds. Every test ends by calling Play.NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Read on every use rather than cached, because replaying a level builds a new GameManager, as
    /// the pause test asserts, and a stored reference would point at the old one.
    /// </summary>
    static GameManager Gm => GameManager.Instance;

    /// <summary>A hero no roll can stop: every hit kills, no enemy can kill it.</summary>
    static void Strong()
    {
        // Both Hp and _hp are raised. Hp is what revives and missions measure _hp against, and _hp
        // is the current value that strikes lower.
        Gm.player.Damage = 1e6f;
        Gm.player.Hp = Gm.player._hp = 1e6f;
    }

    /// <summary>The user holds D until the next wave starts (the "GO" sign goes).</summary>
    static void WalkToNextWave()
    {
        // D stays held while the GO sign is active. The 600-frame cap ends the walk instead of
        // hanging if the sign never hides.
        Input.Press(KeyCode.D);
        for (int i = 0; i < 600 && Gm.canvasUi.go.activeSelf; i++) Host.Frame();
        Input.Release(KeyCode.D);
        // One frame after the release lets it take effect before the caller asserts.
        Host.Frame();
    }

    /// <summary>The enemies on the field that can be hit (spawned in, not dying), barrels aside.</summary>
    static EnemyControl[] Foes() => Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<EnemyControl>())
        .Where(e => e != null && !(e is BarrelControl) && e.enemyState != EnemyControl.EnemyState.spawn && e.enemyState != EnemyControl.EnemyState.die).ToArray();

    /// <summary>
    /// Unlike Foes, Field keeps enemies still spawning and returns their names sorted, so
    /// assertions compare the whole field whatever the spawn order. An empty array means every
    /// enemy is dead or inactive.
    /// </summary>
    static string[] Field() => Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<EnemyControl>())
        .Where(e => e != null && !(e is BarrelControl) && e.enemyState != EnemyControl.EnemyState.die).Select(e => e.name).OrderBy(n => n).ToArray();

    /// <summary>The user steps up to the enemy (same depth, just left of it, facing it) and taps J once.</summary>
    static void Strike(EnemyControl e)
    {
        // The position is set directly, 0.8 units left at the enemy's own y and z, so no walking
        // time passes before the strike.
        Gm.player.transform.position = e.transform.position + new Vector3(-0.8f, 0);
        // J is held for exactly one frame, which is a single tap.
        Input.Press(KeyCode.J);
        Host.Frame();
        Input.Release(KeyCode.J);
        // Half a second lets the attack land and the kill resolve before the caller reads the
        // field again.
        Host.Run(0.5f);
    }

    /// <summary>Plays the level to the last kill (or until `until` holds): strikes what is on the field, walks on when "GO" shows.</summary>
    static void ClearWaves(System.Func<bool> until = null)
    {
        // The default goal is the win flag. The tutorial passes its own predicate to stop as soon
        // as an E2 enemy is active.
        until ??= () => Gm.wingame == 1;
        // Each of at most 3600 rounds does one thing. It strikes the first hittable foe, or walks
        // on when GO shows, or else advances a frame while enemies spawn in. Striking comes first,
        // so the hero leaves only an empty field.
        for (int k = 0; k < 3600 && !until(); k++)
        {
            EnemyControl e = Foes().FirstOrDefault();
            if (e != null) Strike(e);
            else if (Gm.canvasUi.go.activeSelf) WalkToNextWave();
            else Host.Frame();
        }
        // Fails the test when the round cap ran out before the goal held.
        Assert.True(until());
    }

    /// <summary>The hero walks onto every chest on the ground (its trigger picks it up).</summary>
    static void PickUpChests()
    {
        // ToArray takes the chests first, because picking one up removes it from Host.Objects, as
        // the chest test asserts.
        foreach (BoxInGameControl b in Host.Objects.Select(g => g.GetComponent<BoxInGameControl>()).Where(b => b != null).ToArray())
        {
            Gm.player.transform.position = b.transform.position;
            // A fifth of a second standing on the chest lets its trigger fire.
            Host.Run(0.2f);
        }
    }

    static bool Shows(string text) => Host.ScreenTexts().Contains(text);

    [Fact]
    public void LevelShowsItsIntroThenTheHeroWalksInAndTheStatueStands()
    {
        // Right after loading, the intro holds. The title shows, the hero is inactive and left of
        // the camera's left edge, and the statue stands at x = 3. The level music plays and
        // exactly the two start events are recorded.
        Play.Menu();
        LoadingControl.Instance.Init("map2");
        Play.Loaded("map2");
        Assert.True(Shows("Map 2"));
        Assert.False(Gm.player.gameObject.activeSelf);
        Assert.True(Gm.player.transform.position.x < Camera.main.ScreenToWorldPoint(Vector2.zero).x);
        Assert.True(Gm.objDefControl.gameObject.activeSelf);
        Assert.Equal(3f, Gm.objDefControl.transform.position.x);
        Assert.Equal("bgLevel", PoolAudio.Instance.bgSound.clip.name);
        Assert.True(PoolAudio.Instance.bgSound.isPlaying);
        Assert.Equal(new[] { "StartAllLevel", "StartLevel2" }, Firebase.Analytics.FirebaseAnalytics.events);

        // Four seconds carry the intro through. The timer reads 177 to 179, which is the 180 start
        // seen in the tutorial test less one to three seconds, so the countdown starts partway
        // into those four seconds.
        Host.Run(4);
        Assert.False(Shows("Map 2"));
        Assert.True(Gm.player.gameObject.activeSelf);
        Assert.Equal(PlayerControl.PlayerState.idle, Gm.player.playerState);
        Assert.True(Gm.player.transform.position.x > Camera.main.ScreenToWorldPoint(Vector2.zero).x);
        Assert.InRange(Gm.timeCount, 177, 179);
        Play.NoErrors();
    }

    [Fact]
    public void WavesStartWhereTheCameraArrivesAndTheLastKillWins()
    {
        // map1 opens with no foe and GO showing, so nothing spawns until the hero walks.
        Play.Level("map1");
        Strong();
        Assert.Empty(Foes());
        Assert.True(Gm.canvasUi.go.activeSelf);

        WalkToNextWave();
        // Arriving sets the camera's right clamp to 5. Two E1 stand at once and E2 joins 0.6 s
        // later.
        Assert.Equal(5f, Gm.camControl.clampx[1]);
        Assert.Equal(new[] { "E1-normal", "E1-normal" }, Field());
        Host.Run(0.6f); // the E2 slot's spawn delay
        Assert.Equal(new[] { "E1-normal", "E1-normal", "E2-water" }, Field());
        // Another 0.6 s lets E2 finish spawning, so Foes can target it.
        Host.Run(0.6f);

        // Up to ten rounds either strike the first hittable foe or wait half a second for one
        // still spawning. Field counts spawning enemies, so the loop ends only when all are dead.
        for (int k = 0; k < 10 && Field().Length > 0; k++) if (Foes().Length > 0) Strike(Foes()[0]); else Host.Run(0.5f);
        Assert.True(Gm.canvasUi.go.activeSelf);
        // The clamp moves from 5 to 13 for the next stop.
        Assert.Equal(13f, Gm.camControl.clampx[1]);

        WalkToNextWave();
        Assert.Empty(Field());
        Host.Run(1.7f); // the wave's delay, then the spawn clip
        Assert.Equal(new[] { "E3-fire" }, Field());
        Strike(Foes()[0]);
        // The wait gives up after 5 s, so the timing assertion below can tell a prompt E4 from a
        // late one.
        float killed = Time.time;
        while (Field().Length == 0 && Time.time < killed + 5) Host.Frame();
        Assert.Equal(new[] { "E4-tree" }, Field());
        Assert.True(Time.time < killed + 0.5f, "the field was cleared: the next mini-wave comes at once");
        Host.Run(0.7f);
        Strike(Foes()[0]);
        // The E4 kill is the last. The win flag, win text and endGame are set at once, but the end
        // screen is still hidden 2.5 s later and shows by 3.5 s.
        Assert.Equal(1, Gm.wingame);
        Assert.True(Gm.canvasUi.txtWin.activeSelf);
        Assert.True(Gm.endGame);

        Host.Run(2.5f);
        Assert.False(Gm.canvasUi.EndGame.gameObject.activeSelf);
        Host.Run(1);
        Assert.True(Gm.canvasUi.EndGame.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsAndTheHeroDiesAtZero()
    {
        Play.Level("map1");
        // Worked number: 126 less one second is 125 s, shown as 02 : 05.
        Gm.timeCount = 126;
        Host.Run(1);
        Assert.Equal("02 : 05", Gm.canvasUi.txtTime.text);

        Gm.timeCount = 2;
        // Two seconds from 2 leave exactly 0, not a negative count, and the hero plays its die
        // clip.
        Host.Run(2);
        Assert.Equal("00 : 00", Gm.canvasUi.txtTime.text);
        Assert.Equal(0f, Gm.timeCount);
        Assert.Equal("die", Gm.player.animator.currentState);
        Host.Run(2); // the die clip's CallLose
        Assert.True(Gm.canvasUi.hs.gameObject.activeSelf);
        Play.Tap("HS"); // a revive when time ran out gives 20 s, counted down once
        Assert.Equal(20f, Gm.timeCount);
        // 1.05 rather than 1 leaves room for frame timing, so one whole second has passed since
        // the revive set 20.
        Host.Run(1.05f);
        Assert.Equal("00 : 19", Gm.canvasUi.txtTime.text);

        Play.Level("map1");
        Gm.endGame = true; // the level is over: the timer stands still
        string shown = Gm.canvasUi.txtTime.text;
        Host.Run(3);
        Assert.Equal(shown, Gm.canvasUi.txtTime.text);
        Play.NoErrors();
    }

    [Fact]
    public void AKillShowsItsDamageCountsTheComboAndRaisesTheScore()
    {
        Play.Level("map1");
        Strong();
        WalkToNextWave();
        // 0.7 s lets the first wave's enemies spawn in so Foes has a target.
        Host.Run(0.7f);
        Strike(Foes()[0]);
        // The hit shows the full 1e6 as 1000000. Combo 1 at x1 counts it, and one kill is worth
        // 100, held in nextScore until the count-up shows it.
        Assert.True(Shows("1000000"));
        Assert.True(Gm.canvasUi.hitCombo.gameObject.activeSelf);
        Assert.Equal("1", Gm.canvasUi.hitCombo.txtHit.text);
        Assert.Equal("x1", Gm.canvasUi.hitCombo.txtScore.text);
        Assert.Equal(1, Gm.maxCombo);
        Assert.Equal(100f, Gm.canvasUi.txtScore.nextScore);
        Host.Run(0.5f); // the damage number's Des and the score's Stop (clip events)
        Assert.False(Shows("1000000"));
        Assert.Equal("100", Gm.canvasUi.txtScore.txtScore.text);
        // Four more seconds pass the combo's timeout, so the counter hides.
        Host.Run(4);
        Assert.False(Gm.canvasUi.hitCombo.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact] // multiplier tiers, the 4 s timeout, slow motion on a run of big hits, damage-number rounding
    public void ComboTiersScaleTheScoreAndLapseAfterFourSeconds()
    {
        Play.Level("map1");
        var combo = Gm.canvasUi.hitCombo;
        Gm.player.countHitAtk = 20;
        // CallSumHit moves the pending hit count into the combo and resets it to 0. Twenty hits
        // reach tier x1.1, so ChangeScore(100) gives 100 × 1.1 = 110.
        Gm.CallSumHit();
        Assert.Equal(0, Gm.player.countHitAtk);
        Assert.Equal("20", combo.txtHit.text);
        Assert.Equal("x1.1", combo.txtScore.text);
        Gm.ChangeScore(100);
        Assert.Equal(110f, Gm.canvasUi.txtScore.nextScore, 3);
        Assert.Equal(1f, Time.timeScale);
        Gm.player.countHitAtk = 90; // a second hit of 4 or more: the slow-motion highlight
        // Worked number: 20 + 90 = 110 hits reach tier x2 and set maxCombo to 110. The time scale
        // drops to 0.3 and is back at 1 a second later.
        Gm.CallSumHit();
        Assert.Equal("x2", combo.txtScore.text);
        Assert.Equal(110, Gm.maxCombo);
        Assert.Equal(0.3f, Time.timeScale);
        Host.Run(1);
        Assert.Equal(1f, Time.timeScale);
        Host.Run(4);
        Assert.False(combo.gameObject.activeSelf);
        // After the 4 s lapse the multiplier is gone, so 100 adds plainly: 110 + 100 = 210.
        // maxCombo keeps its best of 110.
        Gm.ChangeScore(100);
        Assert.Equal(210f, Gm.canvasUi.txtScore.nextScore, 3);
        Assert.Equal(110, Gm.maxCombo);

        // 7.9 shows as 7, so the plain damage number is truncated. A crit of 0.3 still shows 1!, a
        // decrease of -1 shows Block!, and coins show with a plus sign.
        Gm.CreateTextHp(Vector3.zero, 7.9f);
        Gm.CreateTextHpCrit(Vector3.zero, 0.3f);
        Gm.CreateTextHpDecrease(Vector3.zero, -1);
        Gm.CreateTextCoins(Vector3.zero, 12);
        foreach (string t in new[] { "7", "1!", "Block!", "+12" }) Assert.True(Shows(t), t);
        Play.NoErrors();
    }

    [Fact]
    public void TheLastWaveDropsAChestThatTheHeroPicksUp()
    {
        Play.Level("map1");
        Strong();
        ClearWaves();
        // One to three chests drop, each stays in the scene, and listBox stays empty until pickup.
        Assert.InRange(Gm.countBox, 1, 3);
        var chests = Host.Objects.Select(g => g.GetComponent<BoxInGameControl>()).Where(b => b != null).ToArray();
        Assert.Equal(Gm.countBox, chests.Length);
        Assert.Contains(chests[0].ske.initialSkinName, new[] { "box1", "box2", "box3" });
        Assert.Empty(Gm.listBox);
        PickUpChests();
        // Pickup records one id per chest, each 0 to 2, and removes every chest.
        Assert.Equal(Gm.countBox, Gm.listBox.Count);
        Assert.All(Gm.listBox, id => Assert.InRange(id, 0, 2));
        Assert.DoesNotContain(Host.Objects, g => g.GetComponent<BoxInGameControl>() != null);
        Play.NoErrors();
    }

    [Fact] // at most three chests a level, by weight; no weights, no chest
    public void ChestDropsAreCappedAtThreeAndFollowTheWeights()
    {
        Play.Level("map1");
        var w = Gm.waveDetails.infoChest;
        // With weights 0, 0 and 100 every roll lands on the third kind. Four requests yield three
        // chests, the cap.
        w[0].dropChance = 0; w[1].dropChance = 0; w[2].dropChance = 100;
        for (int i = 0; i < 4; i++) Gm.CreateBox(Gm.player.transform);
        // One frame lets the new chests appear in Host.Objects.
        Host.Frame();
        var chests = Host.Objects.Select(g => g.GetComponent<BoxInGameControl>()).Where(b => b != null).ToArray();
        Assert.Equal(3, chests.Length);
        Assert.All(chests, c => Assert.Equal("box3", c.ske.initialSkinName));
        // A chest drops at the position of the transform passed in.
        Assert.Equal(Gm.player.transform.position, chests[0].transform.position);

        Play.NoErrors();
    }

    [Fact]
    public void WinningSavesStarsScoreGoldAndTheNextMapAndRevealsTheChests()
    {
        Play.Level("map1");
        Strong();
        ClearWaves();
        PickUpChests();
        int chests = Gm.listBox.Count;
        // Score and gold are read before the end screen. The loop then waits for it, at most 300
        // frames.
        float score = Gm.canvasUi.txtScore.nextScore, gold = Gm.gold;
        for (int i = 0; i < 300 && !Gm.canvasUi.EndGame.gameObject.activeSelf; i++) Host.Frame();

        Assert.False(Gm.canvasUi.gameObject.activeSelf);
        var end = Gm.canvasUi.EndGame;
        Assert.True(end.objWin.activeSelf);
        Assert.False(end.objLose.activeSelf);
        // The end screen shows score and gold truncated to whole numbers.
        Assert.Equal(((int)score).ToString(), end.txtScore.text);
        Assert.Equal(((int)gold).ToString(), end.txtGold.text);
        Assert.Equal("Health remain more than 50%", end.txtMission[0].text);
        // map1's missions: health over 50% (yes), 2 rolls (none made), within 120 s (yes)
        Assert.Equal(new[] { "starOn", "starOff", "starOn" }, end.starImg.Select(s => s.sprite.name).ToArray());
        // starOn, starOff, starOn counts two stars, which are saved for map1 with the score as
        // high score.
        Assert.Equal(2, PlayerPrefs.GetInt("countstarWavemap1"));
        Assert.Equal((int)score, PlayerPrefs.GetInt("highscoreWavemap1"));
        Assert.InRange(PlayerPrefs.GetFloat("gold"), gold, gold + 800 * chests); // a chest may add gold too
        // Winning map1 unlocks level 2.
        Assert.Equal(2, PlayerPrefs.GetInt("unlocklv"));
        Assert.Contains("WinLevel1", Firebase.Analytics.FirebaseAnalytics.events);

        // Only the first box starts dropping. Each drop clip starts the next, so 0.7 s per chest
        // brings every collected box to idle while the other slots stay hidden.
        Assert.Equal("endgame-drop", end.boxes[0].animator.currentState);
        Assert.False(end.boxes[1].gameObject.activeSelf);
        Host.Run(0.7f * chests); // each chest's drop clip sends SendMes, which drops the next
        for (int i = 0; i < 3; i++) Assert.Equal(i < chests, end.boxes[i].gameObject.activeSelf && end.boxes[i].animator.currentState == "idle");
        Play.NoErrors();
    }

    [Fact] // stars and high score only rise; an older map unlocks nothing
    public void ReplayingAWorseRunKeepsTheBestAndTheUnlock()
    {
        // The stored 3 stars, 99999 high score and unlock 5 all exceed what this run earns. The
        // test checks that none of them is lowered. turgameplay set to 1 marks the tutorial as
        // done, as the tutorial test shows.
        Play.Fresh(new Dictionary<string, int> { { "turgameplay", 1 }, { "turMenu", 1 }, { "countstarWavemap1", 3 }, { "highscoreWavemap1", 99999 }, { "unlocklv", 5 } });
        Program.Boot();
        LoadingControl.Instance.Init("map1");
        Play.Loaded("map1");
        Host.Run(4);
        Strong();
        ClearWaves();
        // 3.1 s falls between 2.5 s, when the end screen is still hidden, and 3.5 s, when it
        // shows.
        Host.Run(3.1f);
        Assert.True(Gm.canvasUi.EndGame.objWin.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("countstarWavemap1"));
        Assert.Equal(99999, PlayerPrefs.GetInt("highscoreWavemap1"));
        Assert.Equal(5, PlayerPrefs.GetInt("unlocklv"));
        Play.NoErrors();
    }

    [Fact]
    public void FirstLossOffersARevivalByAdSecondLossShowsTheLoseScreen()
    {
        Play.Level("map1");
        // Gold 40 gives the lose screen an exact expected value, and hp 60 lets the skeletons fell
        // the hero.
        Gm.gold = 40;
        Gm.player._hp = 60;
        WalkToNextWave(); // the wave's skeletons come for the hero, who stands still
        float fell = LastStrike();
        Assert.True(Shows("Watch a video to revive?"));
        Assert.True(Time.time - fell < 2, "the die clip calls the loss, the strikes that follow miss the dead hero");
        // The revive offer pauses play.
        Assert.Equal(0f, Time.timeScale);

        // Tapping HS revives the hero at half of Hp, idle, and restores time scale 1.
        Play.Tap("HS");
        Assert.False(Gm.canvasUi.hs.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Gm.player.Hp / 2, Gm.player._hp);
        Assert.Equal(PlayerControl.PlayerState.idle, Gm.player.playerState);

        // The second fall skips the offer, and 2 s later the lose screen shows with gold saved
        // unchanged at 40.
        Gm.player._hp = 30;
        LastStrike();
        Host.Run(2);
        Assert.False(Gm.canvasUi.hs.gameObject.activeSelf);
        Assert.True(Gm.canvasUi.EndGame.objLose.activeSelf);
        Assert.False(Gm.canvasUi.EndGame.objWin.activeSelf);
        Assert.Equal("40", Gm.canvasUi.EndGame.txtGold.text);
        Assert.Equal(40f, PlayerPrefs.GetFloat("gold"));
        // Skip(2) passes the two start events recorded at load.
        Assert.Equal(new[] { "EndAllLevel", "LoseLevel1" }, Firebase.Analytics.FirebaseAnalytics.events.Skip(2));
        Play.NoErrors();
    }

    /// <summary>Plays until the enemies' strikes bring the hero down; the time it fell.</summary>
    static float LastStrike()
    {
        // Up to 3600 frames let the hits land. The time is taken on the killing frame, before up
        // to 600 more frames wait for the offer or the end screen, so callers can measure how long
        // the die clip took.
        for (int i = 0; i < 3600 && Gm.player._hp > 0; i++) Host.Frame();
        Assert.True(Gm.player._hp <= 0);
        float fell = Time.time;
        for (int i = 0; i < 600 && !Gm.canvasUi.hs.gameObject.activeSelf && !Gm.canvasUi.EndGame.gameObject.activeSelf; i++) Host.Frame();
        return fell;
    }

    [Fact] // an unfinished ad revives nobody; defence revives only the fallen; the offer comes once
    public void ReviveNeedsAFinishedAdAndRevivesOnlyWhatFellAndOnlyOnce()
    {
        Play.Level("map2");
        var statue = Gm.objDefControl;
        // 1000 damage fells the statue, and its fall alone brings the offer.
        statue.hit(1000, null);
        Assert.True(Gm.canvasUi.hs.gameObject.activeSelf);
        // A skipped ad leaves the offer up, the statue at 0 and play paused.
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Skipped;
        Play.Tap("HS");
        Assert.True(Gm.canvasUi.hs.gameObject.activeSelf);
        Assert.Equal(0f, statue._hp);
        Assert.Equal(0f, Time.timeScale);

        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        // A finished ad revives only the statue, at half its Hp, and the player's 123 stays. The
        // clock keeps more than 20, unlike the 20 s a timeout revive gives.
        Gm.player._hp = 123;
        Play.Tap("HS");
        Assert.Equal(statue.Hp / 2, statue._hp);
        Assert.Equal(123f, Gm.player._hp);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Gm.timeCount > 20);

        statue.hit(1000, null);
        Assert.False(Gm.canvasUi.hs.gameObject.activeSelf); // the offer is made once
        Assert.True(Gm.canvasUi.EndGame.objLose.activeSelf);

        Play.NoErrors();
    }

    [Fact]
    public void PauseFreezesPlayResumeGoesOnReplayReloadsHomeGoesToTheMenu()
    {
        Play.Level("map1");
        // Pausing sets time scale 0, and the timer text holds over 2 s.
        Play.Tap("PauseBt");
        Assert.True(Shows("Paused"));
        Assert.Equal(0f, Time.timeScale);
        string shown = Gm.canvasUi.txtTime.text;
        Host.Run(2);
        Assert.Equal(shown, Gm.canvasUi.txtTime.text);
        // Resume restores curTimeScale, not a fixed 1.
        Gm.curTimeScale = 0.2f; // a slow-motion highlight was on when paused
        Play.Tap("ResumeBt");
        Assert.False(Shows("Paused"));
        Assert.Equal(0.2f, Time.timeScale);

        // Replay reloads map1 with a new GameManager and time scale 1, though the pause had set it
        // to 0.
        GameManager first = Gm;
        Play.Tap("PauseBt");
        Play.Tap("ReplayBt");
        Play.Loaded("map1");
        Assert.NotSame(first, Gm);
        Assert.Equal(1f, Time.timeScale);

        // Home from a pause also restores time scale 1.
        Play.Tap("PauseBt");
        Play.Tap("HomeBt");
        Play.Loaded("MainMenu");
        Assert.Equal(1f, Time.timeScale);
        Play.NoErrors();
    }

    [Fact]
    public void LevelTutorialWalksThroughItsStepsAndGivesTheFirstWeapon()
    {
        Play.Boot();
        // After boot and 3 s the tutorial's first line shows, and the timer still reads 180.
        Host.Run(3);
        var tur = TurGamePlayControl.Instance;
        Assert.True(Shows("Welcome new recruit."));
        Assert.Equal(180f, Gm.timeCount); // no timer before the mission starts
        // Each tap shows the next step. The fifth tap closes the panel and starts the clock.
        foreach (string step in new[] { "This is Hp bar.", "This shows the time and score of the mission.", "These are attack and skills button.", "Now! Let's fight." })
        {
            Play.Tap("ButtonClick");
            Assert.True(Shows(step), step);
        }
        Play.Tap("ButtonClick");
        Assert.False(tur.gameObject.activeSelf);
        // 1.1 s makes sure at least one whole second has been counted.
        Host.Run(1.1f);
        Assert.True(Gm.timeCount < 180);

        Strong();
        WalkToNextWave();
        Host.Run(0.7f);
        Strike(Foes()[0]);
        // The first kill brings step 6, which pauses the game until tapped.
        Assert.Equal(6, tur.indexTur);
        Assert.True(Shows("Pay attention to the enemies' element."));
        Assert.Equal(0f, Time.timeScale);
        Play.Tap("ButtonClick");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(tur.gameObject.activeSelf);

        // The clearing stops the moment an E2 is active, so the skill is cast at a known point.
        ClearWaves(() => Host.Objects.Any(g => g.activeInHierarchy && g.GetComponent<E2Control>() != null));
        Host.Run(0.3f);
        Play.Tap("Skill1Bt"); // cast as the last enemy comes in: it does not see the hero and wanders
        Host.Run(2);
        // After the last kill and 3.1 s, the tutorial's gift panel shows instead of the end
        // screen, and the inventory is still empty.
        ClearWaves();
        Host.Run(3.1f);
        Assert.True(Shows("This is a starting gift for you."));
        Assert.True(tur.EndGame.activeSelf);
        Assert.False(Gm.canvasUi.EndGame.gameObject.activeSelf);
        Assert.Empty(InventoryDatabase.Instance.listWeapon.listInventory);
        // The tap saves turgameplay, grants one weapon and loads the menu.
        Play.Tap("ButtonClick");
        Assert.Equal(1, PlayerPrefs.GetInt("turgameplay"));
        Assert.Single(InventoryDatabase.Instance.listWeapon.listInventory);
        Play.Loaded("MainMenu");
        Play.NoErrors();
    }

    [Fact]
    public void MissionTextsNameEachGoalForBothKindsOfMap()
    {
        Play.Level("map1");
        // With 1 s left, the time runs out within 3.5 s, the die clip calls the loss and the offer
        // shows.
        Gm.timeCount = 1;
        Host.Run(3.5f);
        Play.Tap("CloseBt"); // the offer declined: the lose screen
        Assert.True(Gm.canvasUi.EndGame.objLose.activeSelf);
        var texts = Gm.canvasUi.EndGame.txtMission.Select(t => t.text).ToArray();
        Assert.Equal(new[] { "Health remain more than 50%", "Perform roll 2 times", "Complete level within 120 seconds" }, texts);

        var def = WaveDetails.TypePlay.def;
        // In def maps mission 0 names the statue. Mission 6 has no text and gives null.
        Assert.Equal("Statue's HP more than 50%", MissionInGame.GetStringMission(0, 50, def));
        Assert.Equal("Complete Level", MissionInGame.GetStringMission(1, 1, def));
        Assert.Equal("Reach 10 combos", MissionInGame.GetStringMission(2, 10, def));
        Assert.Equal("Achieve 300 score", MissionInGame.GetStringMission(3, 300, def));
        Assert.Null(MissionInGame.GetStringMission(6, 1, def));
        Play.NoErrors();
    }

    [Fact] // each mission's check against the level's state, at its boundary
    public void MissionChecksReadTheLevelStateAtTheirBoundaries()
    {
        Play.Level("map2");
        var n = WaveDetails.TypePlay.normal;
        bool Done(int id, float v, WaveDetails.TypePlay t) => MissionInGame.CheckMission(id, v, t).isFinish;
        // The player at exactly half Hp meets "more than 50%" in normal maps, so the boundary
        // counts. The statue at 49% fails in def and reports count 49.
        Gm.player._hp = Gm.player.Hp / 2;
        Gm.objDefControl._hp = Gm.objDefControl.Hp * 0.49f;
        Assert.True(Done(0, 50, n));
        Assert.False(Done(0, 50, WaveDetails.TypePlay.def));
        Assert.Equal(49f, MissionInGame.CheckMission(0, 50, WaveDetails.TypePlay.def).count, 3);
        Assert.False(Done(1, 1, n));
        Gm.wingame = 1;
        Assert.True(Done(1, 1, n));
        Gm.maxCombo = 9;
        Assert.False(Done(2, 10, n));
        Gm.maxCombo = 10;
        Assert.True(Done(2, 10, n));
        // 299 misses 300 and one more meets it, so reaching the target is enough.
        Gm.ChangeScore(299);
        Assert.False(Done(3, 300, n));
        Gm.ChangeScore(1);
        Assert.True(Done(3, 300, n));
        // scrollMax 2 meets the two-roll mission.
        Gm.player.scrollMax = 2;
        Assert.True(Done(4, 2, n));
        // Mission 5 checks time used. timeCount 60 means 180 - 60 = 120 s, which meets 120. 59
        // means 121 s, which fails, and count reports 121.
        Gm.timeCount = 60;
        Assert.True(Done(5, 120, n));
        Gm.timeCount = 59;
        Assert.False(Done(5, 120, n));
        Assert.Equal(121, MissionInGame.CheckMission(5, 120, n).count);
        Play.NoErrors();
    }
}
