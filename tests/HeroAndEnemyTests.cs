// The hero, the enemies and the world, played on the level scenes as the start builds them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Plays the hero and the enemies on the level scenes. Each test loads a map with Play.Level,
/// drives the hero with simulated keys, taps and direct calls, advances time with Host.Frame and
/// Host.Run, and ends with Play.NoErrors. The asserted numbers follow a level-0 hero of 500 HP, 50
/// damage and 5 armor, and an E1 enemy of 200 HP. On map2 a hit of 100 leaves half of an E1's bar,
/// and at hpScale 2 the same hit takes a quarter.
/// </summary>
public class HeroAndEnemyTests
{
    /// <summary>
    /// Throws InvalidCastException if the level's player is not a Player1Control, so every test
    /// here relies on that hero.
    /// </summary>
    static Player1Control Hero => (Player1Control)GameManager.Instance.player;
    static bool Shown(string text) => Host.ScreenTexts().Contains(text);
    /// <summary>
    /// Only active objects count. An enemy or effect that has gone back to the pool is deactivated,
    /// as the pool test shows, so it no longer counts as live.
    /// </summary>
    static bool Live(string name) => Host.Objects.Any(g => g.name == name && g.activeInHierarchy);

    /// <summary>Opens a map as Play.Level does, with the hero's save made on the menu first.</summary>
    static void Open(string map, System.Func<BasePlayer> save) =>
        Play.Level(map, () => PlayerPrefs.SetString("player1", JsonUtility.ToJson(save())));

    /// <summary>An enemy out of the pool, set up as a wave slot does, standing at the hero's position plus (dx, dy),
    /// once its spawn clip has ended (till then it is out of reach).</summary>
    static T Spawn<T>(string name, float dx, float dy = 0, float hpScale = 1, float speedScale = 1) where T : EnemyControl
    {
        // CreateE hands out a pooled instance. After a kill, the same transform is handed out
        // again, as the pool test checks.
        var e = PoolPlayer.Instance.CreateE(name).GetComponent<T>();
        // Only the first and fourth scales vary here. hpScale 2 takes E1 from 200 to 400 HP, so a
        // hit of 100 leaves the bar at 0.75. speedScale 2 takes maxSpeed from 1.5 to 3.
        e.Init(hpScale, 1, 1, speedScale, 1);
        Vector3 at = Hero.transform.position + new Vector3(dx, dy);
        e.transform.position = at;
        e.GetComponent<PolyNavAgent>().SetDestination(at);
        // Waits at most 1 s. If the spawn clip is still running by then, the enemy is returned
        // anyway and nothing fails.
        RunUntil(() => e.enemyState != EnemyControl.EnemyState.spawn, 1);
        return e;
    }

    static void RunUntil(System.Func<bool> done, float seconds)
    {
        // The condition is checked before every frame, so a condition that is already true runs no
        // frame at all. Time is counted in Host.step increments: at a step of 0.02 s, one second
        // is at most 50 frames. The loop never fails by itself, so callers assert afterwards.
        for (float t = 0; t < seconds && !done(); t += Host.step) Host.Frame();
    }

    /// <summary>Holds a key down for that long, then lets it go.</summary>
    static void Hold(KeyCode key, float seconds)
    {
        Input.Press(key);
        Host.Run(seconds);
        Input.Release(key);
    }

    /// <summary>
    /// The bar exists only while it is shown after a hit, so indexing [0] throws when none is up.
    /// spr.size.x is the fraction of HP left, 1 when full.
    /// </summary>
    static SpriteRenderer EnemyBar(EnemyControl e) => e.posBar.GetComponentsInChildren<BarInGame>()[0].spr;

    [Fact]
    public void HeroSpawnsWithItsSavedLevelAndGearAndStartsTheClock()
    {
        // levelChar 1 is the second level, which the menu shows as Lvl. 2, with 550 HP and 55
        // damage. The weapon made by CreateInventoryTur is saved as idWeapon, so the hero spawns
        // wearing it.
        Open("map1", () => new BasePlayer { levelChar = 1, idWeapon = InventoryDatabase.Instance.CreateInventoryTur().id });
        Assert.Equal(PlayerControl.PlayerState.idle, Hero.playerState);
        // Hp is the maximum and _hp the current value. A fresh spawn starts full, which the HP
        // image's fill of 1 also shows.
        Assert.Equal(550, Hero.Hp);
        Assert.Equal(Hero.Hp, Hero._hp);
        Assert.True(Hero.Damage > 55, "the weapon adds to the level's damage");
        // With a weapon worn, the sword slot shows sword1. Without one it shows sword, as the
        // menu's remove test checks.
        Assert.Equal("sword1", Hero.skeAnim.skeletonDataAsset.GetSkeletonData(true).FindSlot("sword").attachmentName);
        Assert.Equal(1, GameManager.Instance.canvasUi.hpplayer.imgHp.fillAmount);
        // timeCount drops by exactly 1 over one second of play.
        float left = GameManager.Instance.timeCount;
        Host.Run(1);
        Assert.Equal(left - 1, GameManager.Instance.timeCount);
        Play.NoErrors();
    }

    [Fact]
    public void KeysAndJoystickMoveTheHeroInsideTheArenaWithTheCameraFollowing()
    {
        Play.Level("map1");
        float x0 = Hero.transform.position.x;
        Input.Press(KeyCode.D);
        // Half a second of D is enough to reach the run state, move more than 1 unit right and
        // start the footsteppl effect.
        Host.Run(0.5f);
        Assert.Equal(PlayerControl.PlayerState.run, Hero.playerState);
        Assert.True(Hero.transform.position.x > x0 + 1);
        Assert.True(Live("footsteppl"));
        Host.Run(0.9f);
        Input.Release(KeyCode.D);
        Assert.True(GameManager.Instance.camControl.transform.position.x > 0, "the camera follows the hero");

        // Four seconds of A run the hero into the left edge, and one more frame lets it settle.
        // Facing left gives a yaw of 180. The hero stops sizeScreen.x to the right of the camera's
        // left clamp clampx[0], and the camera itself rests on that clamp.
        Hold(KeyCode.A, 4);
        Host.Frame();
        Assert.Equal(180, Hero.transform.eulerAngles.y);
        Assert.Equal(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, Hero.transform.position.x, 3);
        Assert.Equal(GameManager.Instance.camControl.clampx[0], GameManager.Instance.camControl.transform.position.x, 3);

        var stick = JoyStickOfMe.Instance;
        float x1 = Hero.transform.position.x;
        // A press 50 units right of the stick's centre acts as a push to the right: within 0.5 s
        // the hero moves more than half a unit that way.
        stick.OnPointerDown(new PointerEventData { position = (Vector2)stick.trs.position + new Vector2(50, 0) });
        Host.Run(0.5f);
        Assert.True(Hero.transform.position.x > x1 + 0.5f);
        // Leaving the stick releases it, and the hero is idle again within 0.5 s.
        stick.OnPointerExit(new PointerEventData());
        Host.Run(0.5f);
        Assert.Equal(PlayerControl.PlayerState.idle, Hero.playerState);
        Play.NoErrors();
    }

    [Fact]
    public void AttackTapsChainTheComboAndEachSwingHitsTheEnemyInFront()
    {
        Play.Level("map1");
        // The enemy stands one unit ahead, within reach of the first swing.
        var e = Spawn<E1Control>("E1-normal", 1);
        Play.Tap("AttackBt");
        Host.Run(0.3f);
        Assert.True(Live("slash1"));
        Assert.True(Shown("50"), "attack1 deals the hero's damage");
        Assert.Equal(EnemyControl.EnemyState.hit, e.enemyState);
        Play.Tap("AttackBt");
        Host.Run(0.3f);
        // A second tap within 0.3 s chains into attack2, which deals 110% of 50 = 55, and the
        // combo counter reads 2. One second later, with no more taps, the chain has ended in idle.
        Assert.Equal("attack2", Hero.animator.currentState);
        Assert.True(Shown("55"), "attack2 deals 110%");
        Assert.Equal("2", GameManager.Instance.canvasUi.hitCombo.txtHit.text);
        Host.Run(1);
        Assert.Equal(PlayerControl.PlayerState.idle, Hero.playerState);
        Play.NoErrors();
    }

    [Fact]
    public void ASkillKnocksTheEnemyDownAndWaitsForItsCooldown()
    {
        Play.Level("map1");
        var e = Spawn<E1Control>("E1-normal", 1);
        Play.Tap("Skill1Bt");
        Host.Run(0.4f);
        Assert.Equal(PlayerControl.PlayerState.skill, Hero.playerState);
        // 75 of 200 HP taken leaves 125/200 = 0.625 of the bar, and the blow knocks the enemy
        // down.
        Assert.True(EnemyBar(e).size.x < 0.7f, "skill1 deals 150% of the hero's 50 to an enemy of 200");
        Assert.Equal(EnemyControl.EnemyState.knockdown, e.enemyState);
        // Right after the cast, the cooldown overlay of slot 0 is almost full.
        Assert.True(GameManager.Instance.fadeCooldowns[0].imgFade.fillAmount > 0.9f);
        // The enemy is killed here, so the later casts have nothing to hit.
        e.Hitnormal(10000, false, Hero);
        Host.Run(1);
        Assert.Equal(PlayerControl.PlayerState.idle, Hero.playerState);
        // About 1.7 s after the cast, U (the skill1 key, as the last step shows) does nothing.
        // After 5 s more, past the 6 s cooldown the menu lists for skill1 at level 1, the overlay
        // is empty and U casts skill1.
        Hold(KeyCode.U, 0.3f);
        Assert.NotEqual("skill1", Hero.animator.currentState);
        Host.Run(5);
        Assert.Equal(0, GameManager.Instance.fadeCooldowns[0].imgFade.fillAmount);
        Hold(KeyCode.U, 0.3f);
        Assert.Equal("skill1", Hero.animator.currentState);

        Host.Run(1);
        Play.Tap("Skill2Bt");
        Host.Run(0.3f);
        // First throws if no active skill2Player1 exists, so this line also checks that skill2
        // fires its projectile.
        Transform shot = Host.Objects.First(g => g.name == "skill2Player1" && g.activeInHierarchy).transform;
        float x = shot.position.x;
        Host.Run(0.3f);
        Assert.NotEqual(x, shot.position.x); // the projectile flies

        Host.Run(2);
        var e3 = Spawn<E1Control>("E1-normal", 1);
        Play.Tap("Skill3Bt");
        // The damage lands some time after the tap, so this waits up to 2 s for the bar to appear.
        // 150 taken leaves 50/200 = 0.25, and the burn goes on top.
        RunUntil(() => e3.posBar.GetComponentsInChildren<BarInGame>().Length > 0, 2);
        Assert.True(EnemyBar(e3).size.x < 0.3f, "skill3 deals its own 300% of the hero's 50, and a burn");
        Play.NoErrors();
    }

    [Fact]
    public void DashDodgesFastAndHasATwoSecondCooldown()
    {
        Play.Level("map1");
        var e = Spawn<E1Control>("E1-normal", 1);
        // Waits until the E1 starts its attack clip, then 0.1 s more. The dash therefore begins
        // before the strike at 0.25 s and has to carry the hero through it.
        RunUntil(() => e.animator.currentState == "attack", 3);
        Host.Run(0.1f); // the strike lands 0.25 s into the clip: the hero dashes through it
        float x0 = Hero.transform.position.x, hp = Hero._hp;
        Input.Press(KeyCode.K);
        // Two frames are enough for the dash state and the dash layer to be set.
        Host.Frame();
        Host.Frame();
        Assert.Equal(PlayerControl.PlayerState.dash, Hero.playerState);
        Assert.Equal(LayerMask.NameToLayer("dash"), Hero.gameObject.layer);
        Input.Release(KeyCode.K);
        Host.Run(0.5f);
        // With no direction key the hero dashes the way it faces, right at this point, and covers
        // more than 1 unit in 0.5 s. HP is untouched by the strike, and the layer is back to
        // player.
        Assert.True(Hero.transform.position.x > x0 + 1, "no input: the dash goes the way the hero faces");
        Assert.Equal(hp, Hero._hp);
        Assert.Equal(LayerMask.NameToLayer("player"), Hero.gameObject.layer);
        // Slot 3 of fadeCooldowns is the dash's overlay.
        Assert.True(GameManager.Instance.fadeCooldowns[3].imgFade.fillAmount > 0);
        // A tap 0.7 s after the first dash is refused. A tap 2.2 s after it, past the 2 s
        // cooldown, dashes again within one frame.
        Play.Tap("DashBt");
        Host.Run(0.2f);
        Assert.NotEqual(PlayerControl.PlayerState.dash, Hero.playerState);
        Host.Run(1.5f);
        Play.Tap("DashBt");
        Host.Frame();
        Assert.Equal(PlayerControl.PlayerState.dash, Hero.playerState);
        Play.NoErrors();
    }

    [Fact]
    public void HitsLowerTheBarTheThirdKnocksDownAndDeathOffersARevive()
    {
        Play.Level("map1");
        // 105 minus the 5 armor = 100 taken, leaving 400 of 500. The bar therefore fills 400/500 =
        // 0.8, and the number shown is 100.
        Hero.hit(105, null);
        Assert.Equal(400, Hero._hp);
        Assert.Equal(0.8f, GameManager.Instance.canvasUi.hpplayer.imgHp.fillAmount, 3);
        Assert.True(Shown("100"));
        Host.Run(0.1f);
        Assert.Equal(PlayerControl.PlayerState.hit, Hero.playerState);
        // Hits come 0.1 s apart: the first two stagger the hero and the third knocks it down.
        Hero.hit(10, null);
        Host.Run(0.1f);
        Hero.hit(10, null);
        Host.Run(0.1f);
        Assert.Equal(PlayerControl.PlayerState.knockdown, Hero.playerState);
        // 1000 kills at once. The die clip starts on the next frame, and 2 s later the revive
        // offer hs is up with its question.
        Hero.hit(1000, null);
        Host.Frame();
        Assert.Equal("die", Hero.animator.currentState);
        Host.Run(2);
        Assert.True(GameManager.Instance.canvasUi.hs.gameObject.activeSelf);
        Assert.True(Shown("Watch a video to revive?"));
        Play.NoErrors();
    }

    [Fact] // armor, evasion, reflection, stun
    public void DamageRulesArmorEvasionReflectAndStun()
    {
        Play.Level("map1");
        // 3 is below the 5 armor, so nothing is taken and Block! is shown.
        Hero.hit(3, null);
        Assert.Equal(500, Hero._hp);
        Assert.True(Shown("Block!"), "armor 5 swallows a hit of 3");
        // evadePer 100 dodges both the hit and the stun, so HP stays at 500.
        Hero.valueInventory.evadePer = 100;
        Hero.hit(100, null);
        Hero.Stun(100, 1, null);
        Assert.Equal(500, Hero._hp);
        Hero.valueInventory.evadePer = 0;

        // The enemy serves only as the source that the damage is reflected to.
        var e = Spawn<E1Control>("E1-normal", 3);
        Hero.valueInventory.reflectDamage = 50;
        // 45 minus 5 armor = 40 taken, so 500 becomes 460. reflectDamage 50 sends half of that 40,
        // which is 20, back to the enemy.
        Hero.hit(45, e);
        Assert.Equal(460, Hero._hp);
        Assert.True(Shown("20"), "half of the 40 taken goes back to the enemy");

        // The stun deals 15 - 5 = 10 (460 to 450) and holds the hero for 1 s. During 0.8 s of D
        // the hero does not move, but the next 0.5 s passes the 1 s mark and it does.
        Hero.Stun(15, 1, null);
        Assert.Equal(450, Hero._hp);
        float x = Hero.transform.position.x;
        Hold(KeyCode.D, 0.8f);
        Assert.Equal(x, Hero.transform.position.x);
        Hold(KeyCode.D, 0.5f);
        Assert.True(Hero.transform.position.x > x, "the stun wears off after its time");

        // A J pressed 0.8 to 0.9 s into a 1 s stun is dropped rather than queued, so 0.3 s later
        // the hero is idle. A J after the stun starts attack1, which ends in idle within 0.6 s.
        e.Hitnormal(10000, false, Hero);
        Hero.Stun(15, 1, null);
        Host.Run(0.8f);
        Hold(KeyCode.J, 0.1f);
        Host.Run(0.3f);
        Assert.Equal(PlayerControl.PlayerState.idle, Hero.playerState);
        Assert.Equal("idle", Hero.animator.currentState);
        Hold(KeyCode.J, 0.1f);
        Assert.Equal("attack1", Hero.animator.currentState);
        Host.Run(0.6f);
        Assert.Equal("idle", Hero.animator.currentState);
        Play.NoErrors();
    }

    [Fact]
    public void TheHeroHealsPerHitAndOnAKill()
    {
        Play.Level("map1");
        // The hero is brought down to 400 first, so the heals are not cut off by the 500 cap.
        Hero.hit(105, null);
        Host.Run(1);
        Hero.valueInventory.heallingConstant = 20;
        Hero.valueInventory.heallingConstantKilled = 30;
        var e = Spawn<E1Control>("E1-normal", 1);
        // attack1 hits once. heallingConstant 20 makes 400 + 20 = 420, shown as 20, and the kill
        // adds heallingConstantKilled 30 for 450.
        Play.Tap("AttackBt");
        Host.Run(0.5f);
        Assert.Equal(420, Hero._hp);
        Assert.True(Shown("20"));
        e.Hitnormal(10000, false, Hero);
        Assert.Equal(450, Hero._hp);
        Play.NoErrors();
    }

    [Fact] // lifesteal, per second, the cap at full health
    public void LifestealAndRegenerationHealUpToFullHealthOnly()
    {
        Play.Level("map1");
        Hero.hit(105, null);
        Host.Run(1);
        // heallingPerDamage 50 heals half of the 50 dealt: 400 + 25 = 425.
        Hero.valueInventory.heallingPerDamage = 50;
        var e = Spawn<E1Control>("E1-normal", 1);
        Play.Tap("AttackBt");
        Host.Run(0.5f);
        Assert.Equal(425, Hero._hp);
        e.Hitnormal(10000, false, Hero);
        Hero.valueInventory.heallingPerDamage = 0;
        // heallingPerSecond 40: just over 1 s later the hero is at 425 + 40 = 465. One second
        // after that, 505 is capped at the 500 maximum.
        Hero.valueInventory.heallingPerSecond = 40;
        Hero.OutSpawn();
        Host.Run(1.05f);
        Assert.Equal(465, Hero._hp);
        Host.Run(1);
        Assert.Equal(500, Hero._hp);
        Play.NoErrors();
    }

    [Fact]
    public void ReviveGivesHalfHealthAndABlast()
    {
        Play.Level("map1");
        // Death, then 2 s for the revive offer. Tapping HS revives the hero at half of 500 = 250
        // with the bar at 0.5, back on the player layer. It also sets off a skill3Player1 blast
        // and closes the offer.
        Hero.hit(1000, null);
        Host.Run(2);
        Play.Tap("HS");
        Assert.Equal(250, Hero._hp);
        Assert.Equal(0.5f, GameManager.Instance.canvasUi.hpplayer.imgHp.fillAmount, 3);
        Assert.Equal(LayerMask.NameToLayer("player"), Hero.gameObject.layer);
        Assert.True(Live("skill3Player1"));
        Assert.False(GameManager.Instance.canvasUi.hs.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TheHeroPicksUpGoldAndChestsOnItsLane()
    {
        Play.Level("map1");
        var coin = PoolPlayer.Instance.CreateGold();
        // One unit up is another lane, so the coin stays. Once moved onto the hero, it is picked
        // up within 0.2 s, adding its 7 gold and showing +7.
        coin.position = Hero.transform.position + new Vector3(0, 1);
        coin.GetComponent<GoldInMap>().Init(Hero.center, 7);
        Host.Run(0.2f);
        Assert.True(coin.gameObject.activeSelf, "a coin on another lane stays");
        coin.position = Hero.transform.position;
        Host.Run(0.2f);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(7, GameManager.Instance.gold);
        Assert.True(Shown("+7"));

        // Within 0.2 s the box is in listBox, and no object with a BoxInGameControl is left in
        // Host.Objects.
        GameManager.Instance.CreateBox(Hero.transform);
        Host.Run(0.2f);
        Assert.Single(GameManager.Instance.listBox);
        Assert.DoesNotContain(Host.Objects, g => g.GetComponent<BoxInGameControl>() != null);
        Play.NoErrors();
    }

    [Fact]
    public void AnEnemyTakesItsWaveScalesShowsAnHpBarAndGoesBackToThePool()
    {
        Play.Level("map1");
        // Three units ahead, with hpScale 2 (400 HP) and speedScale 2 (maxSpeed 1.5 x 2 = 3).
        var e = Spawn<E1Control>("E1-normal", 3, hpScale: 2, speedScale: 2);
        Assert.Equal(1.5f * 2, e.agent.maxSpeed);
        // 100 of 400 leaves 0.75. With no further hits, the bar is gone within 3 s.
        e.Hitnormal(100, false, Hero);
        Assert.Equal(0.75f, EnemyBar(e).size.x, 3);
        Assert.True(Shown("100"));
        Host.Run(3);
        Assert.Empty(e.posBar.GetComponentsInChildren<BarInGame>());
        // A kill deactivates the enemy, and the next CreateE of that name hands back the same
        // transform.
        e.Hitnormal(10000, false, Hero);
        Assert.False(e.gameObject.activeSelf);
        Assert.Same(e.transform, PoolPlayer.Instance.CreateE("E1-normal"));
        Play.NoErrors();
    }

    [Fact]
    public void MeleeEnemiesChaseTheHeroAndStrikeIt()
    {
        Play.Level("map1");
        // Each melee type, tried one at a time, with its skin and the name of its strike effect.
        foreach (var (name, skin, slash) in new[] { ("E1-normal", "normal", "attack"), ("E2-water", "water", "slashE2"), ("E3-fire", "fire", "slash1E3") })
        {
            var e = Spawn<EnemyControl>(name, 3);
            Assert.Equal(skin, e.ske.initialSkinName);
            float hp = Hero._hp, x = e.transform.position.x;
            bool ran = false, slashed = false;
            // For up to 8 s, records whether the enemy ever ran and whether its strike effect
            // appeared. It stops at the hero's first loss of HP.
            RunUntil(() => { ran |= e.enemyState == EnemyControl.EnemyState.run; slashed |= Live(slash); return Hero._hp < hp; }, 8);
            Assert.True(ran && e.transform.position.x < x, name + " runs at the hero");
            Assert.True(slashed, name + " swings");
            // One strike takes the enemy's enemyBase damage minus the hero's armor.
            Assert.Equal(hp - (GameManager.Instance.enemyBase[e.indexEnemy].damage - Hero.Armor), Hero._hp);
            // The enemy is killed and given 1.5 s, so the next type starts alone.
            e.Hitnormal(100000, false, Hero);
            Host.Run(1.5f);
        }

        // On mapTur the water enemy starts 9 ahead, and over 6 s it never gets within 1 unit of
        // the statue.
        Play.Level("mapTur"); // out of sight of the hero it wanders: the tutorial's hidden statue does not draw it
        var w = Spawn<E2Control>("E2-water", 9);
        Vector2 statue = GameManager.Instance.objDefControl.transform.position;
        float near = float.MaxValue;
        RunUntil(() => { near = System.Math.Min(near, Vector2.Distance(w.transform.position, statue)); return false; }, 6);
        Assert.True(near > 1);
        Play.NoErrors();
    }

    [Fact]
    public void HitsStaggerTheEnemyThenKnockItUpAndFireBurnsIt()
    {
        Play.Level("map1");
        var e = Spawn<E1Control>("E1-normal", 1);
        Host.Run(0.7f);
        // Two hits of 10 stagger the enemy. The third knocks it down, and within 0.2 s it is in
        // the air.
        e.Hitnormal(10, false, Hero);
        Assert.Equal(EnemyControl.EnemyState.hit, e.enemyState);
        e.Hitnormal(10, false, Hero);
        Assert.Equal(EnemyControl.EnemyState.hit, e.enemyState);
        e.Hitnormal(10, false, Hero);
        Assert.Equal(EnemyControl.EnemyState.knockdown, e.enemyState);
        Host.Run(0.2f);
        Assert.True(e.animator.transform.localPosition.y > 0, "knocked into the air");
        // Two stuns while airborne. The enemy still lands at y 0 in knockup, and 0.6 s later it is
        // back on the enemy layer and out of knockup.
        e.Stun(0, 0.2f, false, null);
        e.Stun(0, 0.2f, false, null); // stunned again in the air: the fall still ends on the ground
        Host.Run(0.25f);
        RunUntil(() => e.enemyState == EnemyControl.EnemyState.knockup, 2);
        Assert.Equal(0, e.animator.transform.localPosition.y);
        Host.Run(0.6f);
        Assert.Equal(LayerMask.NameToLayer("enemy"), e.gameObject.layer);
        Assert.NotEqual(EnemyControl.EnemyState.knockup, e.enemyState);

        // HitFireTime shows the fire effect and the first 12 at once. After 1.1 s the effect is
        // gone. The bar has lost 0.15 from the three hits of 10 (30/200) plus 0.12 from the fire
        // (24/200).
        e.HitFireTime(12, 2, Hero);
        Assert.True(Live("fire"));
        Assert.True(Shown("12"));
        Host.Run(1.1f);
        Assert.False(Live("fire"));
        Assert.Equal(1 - 0.15f - 0.12f, EnemyBar(e).size.x, 3);

        // The stun freezes the enemy's animator at speed 0 for its 1 s, and at 1.1 s it runs
        // again.
        e.Stun(0, 1, false, null);
        Assert.Equal(0, e.animator.speed);
        Host.Run(1.1f);
        Assert.Equal(1, e.animator.speed);
        Play.NoErrors();
    }

    [Fact] // element counters, crits, one-hit kills
    public void ElementsCritsAndOneHitKillsChangeTheDamage()
    {
        Play.Level("map1");
        // The burn takes 40 of the E4's 250 HP. The boss shows no in-world bar.
        var snake = Spawn<E4Control>("E4-tree", 3);
        var boss = Spawn<Boss1Control>("Boss1", 5);
        snake.HitFireTime(10, 2, Hero);
        boss.HitFireTime(10, 2, Hero);
        Host.Run(1.1f);
        Assert.Equal(1 - 40 / 250f, EnemyBar(snake).size.x, 3);
        Assert.Empty(boss.posBar.GetComponentsInChildren<BarInGame>());
        // Worked through: 40 - 5% = 38, and 38 x 1.25 = 47.5, shown as 47. For the boss, 40 - 20%
        // = 32, and 32 x 0.75 = 24.
        snake.Hitnormal(40, false, Hero);
        Assert.True(Shown("47"), "earth is weak to the hero: (40 - 5% armor) x 1.25");
        boss.Hitnormal(40, false, Hero);
        Assert.True(Shown("24"), "fire resists the hero: (40 - 20% armor) x 0.75");

        var e = Spawn<E1Control>("E1-normal", 1);
        // critChance 100 makes attack1 crit for 150% of 50 = 75, shown with a trailing !.
        Hero.valueInventory.critChance = 100;
        Hero.hitNormalE(new ValueCheckKnockCustomPlayer1 { e = e, namskill = "attack1" });
        Assert.True(Shown("75!"), "a crit deals 150%");
        // onehit 100 kills on a hit of just 1.
        Hero.valueInventory.onehit = 100;
        e.Hitnormal(1, false, Hero);
        Assert.False(e.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void KilledEnemiesDropGoldScoreAndDebrisAndOpenTheWayOn()
    {
        Play.Level("map1");
        // Walking right for 2.5 s and then waiting 1 s starts the first wave: three enemies
        // besides the barrel, with the go sign still off.
        Hold(KeyCode.D, 2.5f);
        Host.Run(1);
        var wave = Host.Objects.Select(g => g.GetComponent<EnemyControl>()).Where(e => e != null && !(e is BarrelControl)).ToList();
        Assert.Equal(3, wave.Count);
        Assert.False(GameManager.Instance.canvasUi.go.activeSelf);
        // Killing all three drops gold and the E1 and E2 debris, adds 100 + 100 + 150 to the score
        // target and shows the go sign. Within 3 s the debris is gone.
        foreach (var e in wave) e.Hitnormal(100000, false, Hero);
        Assert.All(wave, e => Assert.False(e.gameObject.activeSelf));
        Assert.True(Live("gold"));
        Assert.True(Live("EffDesE1") && Live("EffDesE2"));
        Assert.Equal(100 + 100 + 150, GameManager.Instance.canvasUi.txtScore.nextScore);
        Assert.True(GameManager.Instance.canvasUi.go.activeSelf, "the wave is over: go on");
        Host.Run(3);
        Assert.False(Live("EffDesE1") || Live("EffDesE2"), "the debris fades and goes back to the pool");
        Play.NoErrors();
    }

    [Fact]
    public void TheArcherKeepsAwayAndItsStunShotFreezesTheHero()
    {
        Play.Level("map1");
        var e = Spawn<E4Control>("E4-tree", 2);
        float hp = Hero._hp;
        bool lobbed = false;
        // Watches for up to 12 s for a lobbed bullet1E4, stopping when the hero's animator
        // freezes.
        RunUntil(() => { lobbed |= Live("bullet1E4(Clone)"); return Hero.animator.speed == 0; }, 12);
        // By then the archer keeps more than 3 units away. The freeze comes with damage and with
        // no bullet2E4 left live.
        Assert.True(e.transform.position.x - Hero.transform.position.x > 3, "it backs off");
        Assert.True(lobbed);
        Assert.Equal(0, Hero.animator.speed);
        Assert.True(Hero._hp < hp);
        Assert.False(Live("bullet2E4(Clone)"));
        // The freeze lasts about 1 s. The archer then goes back to lobbing bullet1E4 within 8 s.
        Host.Run(1.1f);
        Assert.Equal(1, Hero.animator.speed);
        RunUntil(() => Live("bullet1E4(Clone)"), 8);
        Assert.True(Live("bullet1E4(Clone)"), "it shoots on after its skill shot");
        Play.NoErrors();
    }

    [Fact]
    public void TheShieldSnakeBlocksFiveHitsAndRenewsItsShield()
    {
        Play.Level("map1");
        var e = Spawn<E5Control>("E5-fire", 4);
        // 6.1 s is long enough for the shield to go up.
        Host.Run(6.1f);
        Assert.True(e.shieldAnim.gameObject.activeSelf);
        // Five hits of 50 do no damage, play shieldhit and break the shield. The sixth lowers the
        // bar, and 6.1 s later the shield is up again.
        for (int i = 0; i < 5; i++) e.Hitnormal(50, false, Hero);
        Assert.Equal("shieldhit", e.shieldAnim.currentState);
        Assert.Equal(1, EnemyBar(e).size.x);
        Assert.False(e.shieldAnim.gameObject.activeSelf);
        e.Hitnormal(50, false, Hero);
        Assert.True(EnemyBar(e).size.x < 1);
        Host.Run(6.1f);
        Assert.True(e.shieldAnim.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TheBossUsesASkillEveryFourthAttackAndDashesAtTheHeroWhenHurt()
    {
        Play.Level("map1");
        // Huge HP keeps the hero alive through the boss's blows.
        Hero.Hp = Hero._hp = 100000;
        var boss = Spawn<Boss1Control>("Boss1", 3);
        var seen = new List<string>();
        // Records each change of the boss's clip until skill1 appears, within 15 s. Exactly three
        // attack clips come before it.
        RunUntil(() => { if (seen.LastOrDefault() != boss.animator.currentState) seen.Add(boss.animator.currentState); return seen.Contains("skill1"); }, 15);
        Assert.Equal(3, seen.TakeWhile(s => s != "skill1").Count(s => s == "attack"));
        Assert.True(Hero._hp < 100000);

        // 3000 damage takes the boss below half HP, which sets isNo.
        boss.Hitnormal(3000, false, Hero);
        Assert.True(boss.isNo, "below half HP");
        bool dashed = false;
        // Watches for up to 20 s for the boxDash effect, until the hero is frozen. After that dash
        // ends, the boss starts skill2start again within 5 s.
        RunUntil(() => { dashed |= Live("boxDash"); return Hero.animator.speed == 0; }, 20);
        Assert.True(dashed);
        Assert.Equal(0, Hero.animator.speed);
        seen.Clear();
        RunUntil(() => { if (seen.LastOrDefault() != boss.animator.currentState) seen.Add(boss.animator.currentState); return seen.Contains("skill2start"); }, 5);
        Assert.True(seen.Contains("skill2start"), "after its dash's end it dashes again");
        Play.NoErrors();
    }

    [Fact]
    public void TheBarrelBreaksOnTheFourthHitAndDropsGold()
    {
        Play.Level("map1");
        var barrel = Host.Objects.Select(g => g.GetComponent<BarrelControl>()).First(b => b != null);
        // Three hits of 1000 only play the hit clip, and a fourth of just 1 breaks the barrel, so
        // the number of hits decides, not the damage. One frame later no Barrel or barrel object
        // is left, and gold and EffDesBar are live.
        for (int i = 0; i < 3; i++) barrel.Hitnormal(1000, false, Hero);
        Assert.True(Live("Barrel"));
        Assert.Equal("hit", barrel.animator.currentState);
        barrel.Hitnormal(1, false, Hero);
        Host.Frame();
        Assert.DoesNotContain(Host.Objects, g => g.name == "Barrel" || g.name == "barrel");
        Assert.True(Live("gold") && Live("EffDesBar"));
        Play.NoErrors();
    }

    [Fact]
    public void InDefenceEnemiesAttackTheStatueWhichLosesAndRevives()
    {
        // map2 is a defence level, with the statue standing at x 3.
        Play.Level("map2");
        var statue = (ObjDefControl)GameManager.Instance.objDefControl;
        Assert.True(statue.gameObject.activeSelf);
        Assert.Equal(3, statue.transform.position.x);
        // dx is chosen so the enemy stands 4 units right of the statue, wherever the hero is.
        var e = Spawn<E1Control>("E1-normal", statue.transform.position.x - Hero.transform.position.x + 4);
        float hero = Hero._hp;
        // The enemy strikes the statue, not the hero: the first strike takes the statue from 150
        // to 120 (bar 0.8), while the hero's HP stays the same.
        RunUntil(() => statue._hp < 150, 10);
        Assert.Equal(120, statue._hp);
        Assert.Equal(hero, Hero._hp);
        Assert.Equal(0.8f, statue.bardef.spr.size.x, 3);
        // Once the statue reaches 0, the revive offer shows on the next frame. HS restores half of
        // 150 = 75 with the statue on the player layer, and 0.1 s later nothing has taken it down
        // again.
        RunUntil(() => statue._hp == 0, 20);
        Assert.Equal(0, statue._hp);
        Host.Frame();
        Assert.True(GameManager.Instance.canvasUi.hs.gameObject.activeSelf);
        Play.Tap("HS");
        Assert.Equal(75, statue._hp);
        Assert.Equal(LayerMask.NameToLayer("player"), statue.gameObject.layer);
        Host.Run(0.1f);
        Assert.Equal(75, statue._hp);
        Play.NoErrors();
    }

    [Fact]
    public void TheCameraShakesZoomsAndHighlightsAndTheBackgroundScrolls()
    {
        Play.Level("map1");
        var cam = GameManager.Instance.camControl;
        var e = Spawn<E1Control>("E1-normal", 1);
        Play.Tap("AttackBt");
        // 0.25 s into an attack the camera has zoomed in below 3.6 and is shaking. A second later
        // it is back at 3.6 and at rest.
        Host.Run(0.25f);
        Assert.True(cam.camera.orthographicSize < 3.6f);
        Assert.NotEqual(Vector3.zero, cam.cam.localPosition);
        Host.Run(1);
        Assert.Equal(3.6f, cam.camera.orthographicSize, 2);
        Assert.Equal(Vector3.zero, cam.cam.localPosition);

        // HighLight slows time to 0.3 and refuses a second call within the next 5 s. After 1 s,
        // time is back to 1.
        Assert.True(cam.HighLight());
        Assert.Equal(0.3f, Time.timeScale);
        Assert.False(cam.HighLight(), "one highlight per 5 s");
        Host.Run(1);
        Assert.Equal(1, Time.timeScale);

        var bg = Host.Objects.Select(g => g.GetComponent<MoveBackGroundControl>()).First(b => b != null);
        // The enemy is killed so the hero can walk. Two seconds to the right scroll the background
        // texture.
        e.Hitnormal(100000, false, Hero);
        Hold(KeyCode.D, 2);
        Assert.True(bg.mar.mainTextureOffset.x > 0);
        Play.NoErrors();
    }

    [Fact]
    public void BarsShowTheNewValueAtOnceAndTrailTheOldOne()
    {
        Play.Level("map2");
        var e = Spawn<E1Control>("E1-normal", 6);
        // 100 of 200 HP drops the front bar to 0.5 at once. The trailing bar is still at 1 after
        // 0.25 s and below 0.6 by 0.75 s.
        e.Hitnormal(100, false, Hero);
        var bar = e.posBar.GetComponentsInChildren<BarInGame>()[0];
        Assert.Equal(0.5f, bar.spr.size.x, 3);
        Host.Run(0.25f);
        Assert.Equal(1, bar.spr2.size.x, 3);
        Host.Run(0.5f);
        Assert.True(bar.spr2.size.x < 0.6f);
        e.Hitnormal(100000, false, Hero);

        var statue = (ObjDefControl)GameManager.Instance.objDefControl;
        // 75 of the statue's 150 puts the front bar at 0.5 at once, with the trailing bar still at
        // 1. Two seconds later the trailing bar is at 0.5 too.
        statue.hit(75, null);
        Assert.Equal(0.5f, statue.bardef.spr.size.x, 3);
        Assert.Equal(1, statue.bardef.spr2.size.x, 3);
        Host.Run(2);
        Assert.Equal(0.5f, statue.bardef.spr2.size.x, 3);

        // Boots to the menu with 3 shards. The shard bar is 200 wide, so 3/10 of it is 60.
        Play.Boot(new Dictionary<string, int> { { "turgameplay", 1 }, { "turMenu", 1 }, { "jigplayer1", 3 } });
        Play.Tap("OpenChar");
        var jig = Host.Objects.Select(g => g.GetComponent<barControl>()).First(b => b != null);
        Assert.Equal(200 * 3 / 10f, jig.imgBar.rectTransform.sizeDelta.x, 3); // 3 of the 10 shards the first level needs
        Play.NoErrors();
    }
}
