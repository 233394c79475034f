// Sound effects, main menu, map select, menu tutorial, and the effect and helper scripts.
// The effect and helper scripts sit in no scene of the start, so each test builds the objects a scene would hold.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PathologicalGames;
using Spine.Unity.Examples;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuAndHelperTests
{
    static GameObject Find(string name) => Host.Objects.First(g => g.name == name);
    static GameObject[] All(string name) => Host.Objects.Where(g => g.name == name).ToArray();
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static bool Shown(string name) => Find(name).activeInHierarchy;

    // ---- A. Start and menus ----

    [Fact]
    public void ButtonSoundPlaysThenGoesBackToThePoolAndIsReused()
    {
        Play.Menu();
        Play.Tap("OpenChar");
        GameObject fx = Assert.Single(All("button"));
        Assert.True(fx.activeSelf);
        Assert.True(fx.GetComponent<AudioSource>().isPlaying);
        Play.Tap("OpenSetting");
        Assert.Equal(2, All("button").Length);      // the first one still plays: a second copy

        Host.Run(0.6f);
        Assert.All(All("button"), g => Assert.False(g.activeSelf));
        Play.Tap("OpenSlm");
        Assert.Equal(2, All("button").Length);      // an idle copy is reused
        Assert.Single(All("button"), g => g.activeSelf);
        Play.NoErrors();
    }

    [Fact] // the hero's and the enemies' sounds pick their clip and respect the sound flag
    public void PlayerAndEnemySoundsPickTheirClipAndRespectTheSoundFlag()
    {
        Play.Level("map1");
        PoolAudio.Instance.CreatePlayer("playerdodge", 2);
        GameObject dodge = Assert.Single(All("playerdodge"));
        Assert.Equal("playerdodge2", dodge.GetComponent<AudioSource>().clip.name);
        Host.Run(1.1f);
        Assert.False(dodge.activeSelf);
        PoolAudio.Instance.CreatePlayer("playerdodge", 1);
        Assert.Same(dodge, Assert.Single(All("playerdodge")));
        Assert.True(dodge.activeSelf);
        Assert.Equal("playerdodge1", dodge.GetComponent<AudioSource>().clip.name);

        PoolAudio.Instance.CreateEnemy("barbreak", 1);
        Assert.Equal("barbreak1", Assert.Single(All("barbreak")).GetComponent<AudioSource>().clip.name);

        AudioControl.OnSound = false;
        PoolAudio.Instance.CreatePlayer("playerskillexp");
        PoolAudio.Instance.CreateEnemy("hitedbar");
        AudioControl.OnSound = true;
        Assert.Empty(All("playerskillexp"));
        Assert.Empty(All("hitedbar"));
        Play.NoErrors();
    }

    [Fact]
    public void MainMenuShowsSavedMoneyOpensTabsAndCountsTowardNewAmounts()
    {
        Play.Menu();
        PlayerPrefs.SetFloat("gold", 1200); PlayerPrefs.SetFloat("gem", 30); PlayerPrefs.SetFloat("stamina", 5);
        Host.LoadScene("MainMenu");
        Host.Frame();
        Assert.Equal(new[] { "1200", "30", "5" }, new[] { Text("txtGold"), Text("txtGem"), Text("txtStamina") });
        Assert.True(Shown("SelectMap") && !Shown("Hero"));

        Play.Tap("OpenChar");
        Assert.True(Shown("Hero") && !Shown("SelectMap"));
        Play.Tap("OpenChest2");
        Assert.True(Shown("Shop"));
        Assert.Contains("OpenShop", Firebase.Analytics.FirebaseAnalytics.events);
        Play.Tap("OpenChest1");
        Assert.True(Shown("Achievement") && !Shown("Shop"));
        Play.Tap("OpenSetting");
        Assert.True(Shown("Setting") && !Shown("Achievement"));

        // the toolbar eases to the setting tab (index 4 of 6 slots of 100 in a bar of 600),
        // and the arrow moves there when its fade-out clip ends
        Host.Run(1);
        var bar = MainMenuControl.Instance.toolBar;
        Assert.Equal(-200, bar.trsBg.localPosition.y, 0);
        Assert.Equal(200, bar.bt[4].rect.height, 0);
        Assert.Equal(100, bar.bt[2].rect.height, 0);
        Assert.Equal(-200, bar.arrowTool.rect.localPosition.y, 0);

        MainMenuControl.Instance.Gold += 800;
        MainMenuControl.Instance.Gem -= 10;
        Assert.Equal((2000f, 20f), (PlayerPrefs.GetFloat("gold"), PlayerPrefs.GetFloat("gem")));
        Host.Frame();
        Assert.InRange(int.Parse(Text("txtGold")), 1201, 1999);              // on its way
        Host.Run(1);
        Assert.Equal(("2000", "20"), (Text("txtGold"), Text("txtGem")));
        Play.NoErrors();
    }

    [Fact] // panels shrink on screens narrower than 16:9
    public void MenuScalesPanelsOnNarrowScreens()
    {
        Play.Menu();
        Assert.Equal(Vector3.one, Find("SelectMap").transform.localScale);
        Screen.width = 960;
        try { Host.LoadScene("MainMenu"); Host.Frame(); }
        finally { Screen.width = 1280; }
        foreach (string panel in new[] { "SelectMap", "Hero", "PopUpSelectMap", "Setting", "Shop" })
            Assert.Equal(0.75f, Find(panel).transform.localScale.x, 3);
        Play.NoErrors();
    }

    [Fact]
    public void MapPopupShowsTheMapAndFightLoadsIt()
    {
        Play.Menu();
        PlayerPrefs.SetInt("highscoreWavemap1", 4321);
        PlayerPrefs.SetInt("countstarWavemap1", 2);
        Play.Tap("OpenMap1");
        var pop = MainMenuControl.Instance.popSlm;
        Assert.True(pop.gameObject.activeSelf);
        Assert.Equal(("Map\n1", "4321"), (pop.txtMapName.text, pop.txtScore.text));
        Assert.Equal(new[] { "starmap0", "starmap0", "starmap1" }, pop.starImg.Select(i => i.sprite.name));
        Assert.Equal(new[] { "Health remain more than 50%", "Perform roll 2 times", "Complete level within 120 seconds" },
            pop.tMission.Select(t => t.text));
        Assert.Equal(new[] { "element0", "element1", "element3", "element4" }, pop.elementImg.Select(i => i.sprite.name));
        // the map's own enemies, each with its icon: E1-normal, E2-water, E3-fire, E4-tree
        Assert.Equal(new[] { 0, 14, 7, 3 }, pop.enemyImg.Where(i => i.gameObject.activeSelf).Select(i => System.Array.IndexOf(pop.enemySpr, i.sprite)));
        Assert.Equal("Weapon0", pop.r[0].ava.sprite.name);                      // the item's picture
        Assert.True(pop.r[0].star.gameObject.activeSelf);                        // an item shows its star
        Assert.False(pop.r[1].star.gameObject.activeSelf);                       // gold has none
        Assert.False(pop.r[3].gameObject.activeSelf);                            // three rewards only

        Play.Tap("CloseSelectMap");
        Assert.False(pop.gameObject.activeSelf);
        Play.Tap("OpenMap2");
        Assert.False(pop.gameObject.activeSelf);                                 // locked until map 1 is won
        PlayerPrefs.SetInt("unlocklv", 2);
        Play.Tap("OpenMap2");
        Assert.Equal("Statue's HP more than 50%", pop.tMission[0].text);
        Assert.Equal(2, pop.elementImg.Count(i => i.gameObject.activeSelf));
        Assert.Equal(new[] { 4, 0, 5 }, pop.enemyImg.Where(i => i.gameObject.activeSelf).Select(i => System.Array.IndexOf(pop.enemySpr, i.sprite))); // E5-fire, E1-normal, Boss1
        Play.Tap("Fight");
        Assert.Equal(2f, PlayerPrefs.GetFloat("indexslmap"));
        Host.Run(5);
        Assert.Equal("map2", Application.loadedLevelName);
        Play.NoErrors();
    }

    [Fact] // the map select starts on the last map played
    public void MapSelectStartsOnTheSavedMap()
    {
        Play.Menu();
        var first = MainMenuControl.Instance.selectLevel;
        Assert.Equal(first.openScenes[0].posPlayer.position, first.player.position);   // no saved map: map 1
        Assert.Equal(1f, PlayerPrefs.GetFloat("indexslmap"));
        PlayerPrefs.SetFloat("indexslmap", 2);
        Host.LoadScene("MainMenu");
        Host.Frame();
        var sl = MainMenuControl.Instance.selectLevel;
        Assert.Equal(sl.openScenes[1].posPlayer.position, sl.player.position);
        Assert.Equal("blackslmrun", sl.openScenes[1].black.currentState);
        Assert.NotEqual("blackslmrun", sl.openScenes[0].black.currentState);
        Play.NoErrors();
    }

    [Fact]
    public void MenuTutorialWalksToEquipTheFirstWeaponOnce()
    {
        Play.Boot(new Dictionary<string, int> { { "turgameplay", 1 }, { "turMenu", 1 } });
        InventoryDatabase.Instance.CreateInventoryTur();      // what the level tutorial leaves
        PlayerPrefs.SetInt("turMenu", 0);
        Host.LoadScene("MainMenu");
        Host.Frame();
        var tur = TurMenuControl.Instance;
        Assert.Equal(1, PlayerPrefs.GetInt("turMenu"));                      // set at once: shown only once
        Assert.Equal("Here is the heroes information tab.", tur.t.text);
        Assert.Equal(Find("OpenChar").transform.position, tur.trs.position);

        Play.Tap("ButtonClick");
        Assert.True(Shown("Hero"));
        Play.Tap("ButtonClick");
        Assert.True(Shown("Inventory"));
        Play.Tap("ButtonClick");
        Assert.True(Shown("InfoItem"));
        Assert.Equal("Click here to equip the item.", tur.t.text);
        Play.Tap("ButtonClick");
        Assert.False(string.IsNullOrEmpty(SelectChar.Instance.basePlayer.idWeapon));
        Assert.False(Shown("txtEmpty"));                                        // the weapon slot shows it
        Assert.Equal(Find("OpenSlm").transform.position, tur.trs.position);
        Play.Tap("ButtonClick");
        Assert.True(Shown("SelectMap") && tur == null);

        Host.LoadScene("MainMenu");
        Host.Frame();
        Assert.True(TurMenuControl.Instance == null);
        Play.NoErrors();
    }

    // ---- G. Effect and helper scripts ----

    static ParticleSystem Particles(GameObject go, bool loop, float duration = 1, float lifetime = 1)
    {
        var p = go.AddComponent<ParticleSystem>();
        p.loop = loop; p.duration = duration; p.lifetime = lifetime;
        return p;
    }
    /// <summary>An object made inactive, so the fields set on it are in place when it wakes (as a prefab's are).</summary>
    static GameObject Off(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void CartoonFxHelpersStopMoveRotateAndRemoveTheirEffects()
    {
        Play.Fresh();
        // a looping effect that flies, stopped after 1 s (children too), then no longer moving
        var looped = Off("looped");
        var ps = Particles(looped, true);
        var child = Particles(new GameObject("childFx") { transform = { parent = looped.transform } }, true);
        var fly = looped.AddComponent<CFX3_Demo_Translate>();
        fly.speed = 2; fly.axis = Vector3.right; fly.rotation = Vector3.zero;
        looped.AddComponent<CFX3_AutoStopLoopedEffect>().effectDuration = 1;
        looped.SetActive(true);
        ps.Play();
        Host.Run(0.5f);
        Assert.Equal(1, looped.transform.position.x, 1);
        Assert.True(ps.isPlaying && child.isPlaying);
        Host.Run(0.6f);
        Assert.False(ps.isPlaying || child.isPlaying);
        float x = looped.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, looped.transform.position.x);

        // a one-shot effect removed once its particles are gone (or only hidden)
        var shot = new GameObject("shot");
        Particles(shot, false, 0.3f, 0.3f).Play();
        shot.AddComponent<CFX_AutoDestructShuriken>();
        var hidden = new GameObject("hidden");
        Particles(hidden, false, 0.3f, 0.3f).Play();
        hidden.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Host.Run(0.4f);
        Assert.True(shot != null && hidden.activeSelf);
        Host.Run(1);
        Assert.True(shot == null && hidden != null && !hidden.activeSelf);

        // a holder goes once its last child has gone
        var holder = new GameObject("holder");
        var piece = new GameObject("piece") { transform = { parent = holder.transform } };
        holder.AddComponent<CFX_AutodestructWhenNoChildren>();
        Host.Run(0.2f);
        Assert.True(holder != null);
        Object.Destroy(piece);
        Host.Frame(); Host.Frame();
        Assert.True(holder == null);

        // systems start emitting one frame after the object is enabled
        var fixedFx = Off("fixed");
        var inner = Particles(new GameObject("inner") { transform = { parent = fixedFx.transform } }, true);
        fixedFx.AddComponent<CFX_ShurikenThreadFix>();
        fixedFx.SetActive(true);
        Assert.False(inner.enableEmission);
        Host.Frame(); Host.Frame();
        Assert.True(inner.enableEmission && inner.isPlaying);

        // the demo camera circles its centre at `speed` degrees a second, unless paused
        var cam = new GameObject("demoCamera") { transform = { position = new Vector3(0, 0, -10) } };
        var rot = cam.AddComponent<CFX_Demo_RotateCamera>();
        rot.rotationCenter = new GameObject("center").transform;
        rot.speed = 90;
        Host.Run(1);
        Assert.Equal(-10, cam.transform.position.x, 1);
        Assert.Equal(0, cam.transform.position.z, 1);
        CFX_Demo_RotateCamera.rotating = false;
        try { Host.Run(0.5f); } finally { CFX_Demo_RotateCamera.rotating = true; }
        Assert.Equal(-10, cam.transform.position.x, 1);
        Play.NoErrors();
    }

    [Fact] // a reused effect gets its full time again; a duration of 0 never stops it
    public void AutoStopRestartsOnEnableAndZeroNeverStops()
    {
        Play.Fresh();
        ParticleSystem Looped(string name, float duration)
        {
            var go = Off(name);
            var p = Particles(go, true);
            go.AddComponent<CFX3_AutoStopLoopedEffect>().effectDuration = duration;
            go.SetActive(true);
            p.Play();
            return p;
        }
        var ps = Looped("fx", 1);
        var forever = Looped("forever", 0);
        Host.Run(0.8f);
        ps.gameObject.SetActive(false);
        ps.gameObject.SetActive(true);
        Host.Run(0.8f);
        Assert.True(ps.isPlaying);
        Host.Run(0.3f);
        Assert.False(ps.isPlaying);
        Host.Run(2);
        Assert.True(forever.isPlaying);
        Play.NoErrors();
    }

    static GameObject Pool(string name, params GameObject[] prefabs)
    {
        var go = new GameObject(name + "Pool");
        var pool = go.AddComponent<SpawnPool>();
        pool.poolName = name;
        pool.prefabs.AddRange(prefabs.Select(p => p.transform));
        return go;
    }

    [Fact]
    public void PoolScriptsSpawnReuseAndReport()
    {
        Play.Fresh();
        var log = new StringWriter();
        Debug.output = log;
        new GameObject("listener").AddComponent<OnCreatedDelegateExample>();
        var spark = Host.Asset(() =>
        {
            var go = new GameObject("spark");
            Particles(go, false, 0.5f, 0.5f);
            go.AddComponent<OnSpawnedExample>();
            return go;
        });
        Pool("Particles", spark);
        Pool("Audio");
        Assert.Contains("Delegate ran for pool Audio", log.ToString());

        Transform a = MyPool.Spawn("Particles", "spark");
        Assert.Contains("OnSpawned running for 'spark(Clone)' in pool 'Particles'", log.ToString());
        MyPool.Des("Particles", a);
        Assert.False(a.gameObject.activeSelf);
        Assert.Contains("OnDespawned", log.ToString());
        Assert.Same(a, MyPool.Spawn("Particles", "spark"));

        // the really simple spawners: one every interval, at the spawner
        var rs = new GameObject("sparkSpawner") { transform = { position = new Vector3(3, 1, 0) } }.AddComponent<ReallySimpleParticleSpawner>();
        rs.poolName = "Particles"; rs.prefab = spark.GetComponent<ParticleSystem>(); rs.spawnInterval = 1;
        AudioSource Sound(string name) => Host.Asset(() => { var a = new GameObject(name).AddComponent<AudioSource>(); a.clip = new AudioClip(); return a; });
        var ra = Pool("Sounds").AddComponent<ReallySimpleAudioSpawner>();   // its pool on the same object
        ra.prefab = Sound("sfx"); ra.musicPrefab = Sound("music"); ra.spawnInterval = 2;
        Host.Run(4.5f);
        Assert.Equal(5, All("spark(Clone)").Count(g => g.transform.position == new Vector3(3, 1, 0)));
        var sounds = All("sfx(Clone)");
        Assert.Equal(3, sounds.Length);
        float[] pitches = sounds.Select(s => s.GetComponent<AudioSource>().pitch).ToArray();
        Assert.All(pitches, p => Assert.InRange(p, 0.7f, 1.4f));
        Assert.Equal(3, pitches.Distinct().Count());             // each rolled anew
        Assert.All(sounds, s => Assert.True(s.GetComponent<AudioSource>().isPlaying));
        // music: spawned at 0, back to the pool at 2, the same copy again at 3, stopped at 5, a new one at 6
        GameObject tune = Assert.Single(All("music(Clone)"));
        Assert.True(tune.GetComponent<AudioSource>().isPlaying);
        Host.Run(2);
        Assert.False(tune.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(2, All("music(Clone)").Length);
        Play.NoErrors();
    }

    [Fact] // the wait test spawns an effect, waits while it lives, spawns another it despawns after 2 s
    public void ParticleWaitTestWaitsForTheEffectThenDespawnsTheNext()
    {
        Play.Fresh();
        var prefab = Host.Asset(() => { var go = new GameObject("burst"); Particles(go, false, 0.5f, 0.5f); return go; });
        Pool("Fx", prefab);
        var t = new GameObject("waitTest").AddComponent<ParticleWaitTest>();
        t.particlesPoolName = "Fx"; t.particleSystemPrefab = prefab.GetComponent<ParticleSystem>(); t.spawnInterval = 0.25f;
        Host.Run(0.3f);
        var first = Assert.Single(All("burst(Clone)"));
        Assert.True(first.GetComponent<ParticleSystem>().isPlaying);
        Host.Run(2.7f);                                           // t = 3.0: still waiting on the first
        Assert.Single(All("burst(Clone)"));
        Host.Run(0.5f);
        var second = All("burst(Clone)").Single(g => g != first);
        Assert.True(second.GetComponent<ParticleSystem>().isPlaying);
        Host.Run(1.7f);                                           // t = 5.2
        Assert.True(second.activeSelf);
        Host.Run(0.2f);                                           // despawned at 5.27, and one more spawned
        Assert.Equal(2, All("burst(Clone)").Count(g => g.activeSelf));
        Play.NoErrors();
    }

    [Fact]
    public void Benchmark03MakesLabelsAndVertexShakeBShakesAndFollowsItsText()
    {
        Play.Fresh();
        new GameObject("bench").AddComponent<Benchmark03>().NumberOfNPC = 3;
        Host.Frame();
        var labels = Host.Objects.Select(g => g.GetComponent<TextMeshPro>()).Where(t => t != null).ToArray();
        Assert.Equal(3, labels.Length);
        Assert.All(labels, l => Assert.Equal("@", l.text));
        Assert.All(labels, l => Assert.Equal((Color)new Color32(255, 255, 0, 255), l.color));

        var go = new GameObject("shaky");
        var text = go.AddComponent<TextMeshPro>();
        text.text = "AB";
        go.AddComponent<VertexShakeB>();
        // each glyph is shaken about its place: 5% in size, a quarter degree, the example's unit offset,
        // and never more, however long it shakes
        void Shaken(int glyphs)
        {
            Vector3[] rest = text.textInfo.meshInfo[0].vertices, now = text.textInfo.meshInfo[0].mesh.vertices;
            Assert.Equal(4 * glyphs, now.Length);
            Assert.NotEqual(rest, now);
            for (int c = 0; c < glyphs; c++)
            {
                Assert.InRange((now[4 * c + 2].x - now[4 * c].x) / (rest[4 * c + 2].x - rest[4 * c].x), 0.94f, 1.06f);
                Assert.InRange((now[4 * c] - rest[4 * c]).magnitude, 0, 5f);
            }
        }
        Host.Run(10);
        Shaken(2);
        text.text = "AB CD";                                      // the space has no quad
        Host.Run(0.3f);
        Shaken(4);
        Play.NoErrors();
    }

    [Fact]
    public void DraggableTransformFollowsTheMouse()
    {
        Play.Fresh();
        var camGo = new GameObject("MainCamera") { tag = "MainCamera" };
        camGo.transform.position = new Vector3(0, 0, -10);
        camGo.AddComponent<Camera>().orthographicSize = 3.6f;     // 720 px for 7.2 units: 100 px a unit
        var box = new GameObject("draggable");
        box.AddComponent<DraggableTransform>();
        Input.mousePosition = new Vector3(640, 360, 0);
        Host.Frame();
        Input.mousePosition = new Vector3(740, 310, 0);
        Host.Frame();
        box.SendMessage("OnMouseDrag");                            // Unity: the mouse held on its collider
        Assert.Equal(1, box.transform.position.x, 3);
        Assert.Equal(-0.5f, box.transform.position.y, 3);
        Host.Frame();                                              // the mouse kept still: no more movement
        box.SendMessage("OnMouseDrag");
        Assert.Equal(1, box.transform.position.x, 3);
        Play.NoErrors();
    }

    [Fact]
    public void HelpersRelayEventsAndHideOrPoolTheirObjects()
    {
        Play.Level("map1");
        // the hero's slash, made by its attack clip through bodyControl, goes back to the pool
        Input.Press(KeyCode.J);
        Host.Run(0.2f);
        Input.Release(KeyCode.J);
        GameObject slash = Assert.Single(All("slash1"));
        Assert.True(slash.activeSelf);
        Host.Run(0.4f);
        Assert.False(slash.activeSelf);

        // an enemy's clip event reaches the enemy through bodyEnemy
        // (the spawn clip's OutSpawn) and ends its spawn state
        Input.Press(KeyCode.D);
        for (int i = 0; i < 600 && !Host.Objects.Any(g => g.GetComponent<E1Control>() != null); i++) Host.Frame();
        Input.Release(KeyCode.D);
        Host.Run(1);
        var enemies = Host.Objects.Select(g => g.GetComponent<E1Control>()).Where(x => x != null).ToArray();
        Assert.NotEmpty(enemies);
        Assert.All(enemies, x => Assert.NotEqual(EnemyControl.EnemyState.spawn, x.enemyState));

        // autoDisable hides its object after 2 s, once; SendMessagePar forwards to its parent
        var hide = new GameObject("hide");
        hide.AddComponent<autoDisable>();
        Host.Run(2.1f);
        Assert.False(hide.activeSelf);
        hide.SetActive(true);
        Host.Run(2.1f);
        Assert.True(hide.activeSelf);
        var relay = new GameObject("relay");
        relay.AddComponent<SendMessagePar>().Par = hide;
        relay.SendMessage("Send", "des");
        Assert.False(hide.activeSelf);
        Play.NoErrors();
    }
}
