// The level scenes ("mapTur" and the maps the menu opens) and the Resources prefabs they load.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The maps the menu opens, by scene name: a plain map and a defence map.</summary>
    public static readonly string[] Maps = { "map1", "map2" };

    /// <summary>
    /// One WaveDetails asset per map name, built on first request and then shared by every caller.
    /// RegisterLevels empties it, so wave data asked for after registering again is built anew.
    /// </summary>
    static readonly Dictionary<string, WaveDetails> waveAssets = new Dictionary<string, WaveDetails>();

    /// <summary>A map's wave data as an asset (what the menu's map buttons point at).</summary>
    public static WaveDetails WaveAsset(string map)
    {
        // Waves runs inside Host.Asset, so the object it makes is an asset outside any scene, like
        // the objects the menu's map buttons point at.
        if (!waveAssets.TryGetValue(map, out WaveDetails w)) waveAssets[map] = w = Host.Asset(() => Waves(map));
        return w;
    }

    /// <summary>The enemy prefabs (Resources "Enemy/NAME", named after their element as the map popup reads them),
    /// in GameManager.enemyBase / indexEnemy order.</summary>
    static readonly string[] enemies = { "E1-normal", "E2-water", "E3-fire", "E4-tree", "E5-fire", "Boss1" };
    /// <summary>
    /// Database names for the enemy stats, in the same index order as the prefab names above.
    /// Enemy(index) reads one entry, and the level's GameManager.enemyBase holds all six in this
    /// order.
    /// </summary>
    static readonly string[] enemyData = { "Skeleton1", "Skeleton2", "Skeleton3", "Snake1", "Snake2", "Boss1" };
    /// <summary>
    /// Element number per enemy index. It is copied into each enemy's elementChar and gathered into
    /// a map's enemyElement list. E1-normal has 0, which no ElementCharacter member names.
    /// </summary>
    static readonly int[] enemyElements = { 0, 3, 4, 1, 4, 4 };

    /// <summary>Builds a map's WaveDetails object: waves, missions, chests, rewards, its enemies (the slots' idE index them).</summary>
    static WaveDetails Waves(string map)
    {
        // The wave data gets its own object, named "Wave" plus the map name, with a WaveManager
        // beside it.
        var w = Build.Add<WaveDetails>(Build.Obj("Wave" + map));
        w.waveManager = Build.Add<WaveManager>(w.gameObject);
        // "mapTur" is map 0. Any other name is read as the digits after its first three
        // characters, so "map1" gives 1 and "map2" gives 2.
        w.mapIndex = map == "mapTur" ? 0 : int.Parse(map.Substring(3));
        // "map2" is the defence map, "mapTur" the tutorial, and every other name plays as a normal
        // map.
        w.typePlay = map == "map2" ? WaveDetails.TypePlay.def : map == "mapTur" ? WaveDetails.TypePlay.tur : WaveDetails.TypePlay.normal;

        // A slot: enemy index, count, delay, rate, hp scale.
        Slot S(int id, int count, float delay = 0, float rate = 0, float hp = 1) =>
            new Slot { idE = id, countE = count, timeDelaySpawn = delay, timeRateSpawn = rate, scaleHp = hp, scaleDamage = 1, scaleShield = 1, scaleGold = 1, scaleSpeed = 1 };
        // A mini wave: its start delay and the slots it spawns.
        MiniWave M(float delay, params Slot[] slots) => new MiniWave { timeDelay = delay, listSlot = new List<Slot>(slots) };
        // A wave: its delay and the camera range min..max in which it plays. Every map here uses
        // 1..5 for its first wave and 9..13 for its second.
        Wave W(float delay, float min, float max, params MiniWave[] minis) => new Wave { timeDelay = delay, minPosCamera = min, maxPosCamera = max, listMiniWave = new List<MiniWave>(minis) };
        // The adds below go straight into the manager's own list.
        var waves = w.waveManager.ListWave;
        int[] missions, enemyIndex;
        switch (map)
        {
            case "mapTur":
                // Slot idE values index this array, not the global enemy list. Here idE 0 is
                // enemies[0] "E1-normal" and idE 1 is enemies[1] "E2-water".
                enemyIndex = new[] { 0, 1 };
                waves.Add(W(0, 1, 5, M(0, S(0, 2, hp: 0.5f))));
                // The second wave's mini waves start 0 and 3 seconds in, one enemy each, both at
                // half HP.
                waves.Add(W(1, 9, 13, M(0, S(0, 1, hp: 0.5f)), M(3, S(1, 1, hp: 0.5f))));
                missions = new[] { 1, 2, 3 };
                break;
            case "map1":
                enemyIndex = new[] { 0, 1, 2, 3 };
                // The second slot is one E2-water with a 0.5 second spawn delay.
                waves.Add(W(0, 1, 5, M(0, S(0, 2), S(1, 1, 0.5f))));
                waves.Add(W(1, 9, 13, M(0, S(2, 1)), M(4, S(3, 1))));
                missions = new[] { 0, 4, 5 };
                break;
            // This branch builds "map2" and also any map name not listed above.
            default:
                // For this map idE 0 is E5-fire, idE 1 is E1-normal and idE 2 is Boss1.
                enemyIndex = new[] { 4, 0, 5 };
                waves.Add(W(0, 1, 5, M(0, S(0, 1), S(1, 1, 1f))));
                // The boss spawns at 0.3 of its HP.
                waves.Add(W(1, 9, 13, M(0, S(2, 1, hp: 0.3f))));
                missions = new[] { 0, 1, 3 };
                break;
        }
        // EnemyList ends up in idE order. The loads are served by the "Enemy/NAME" resources that
        // RegisterLevels registers, and each one builds its prefab with Enemy(k).
        foreach (int e in enemyIndex) w.EnemyList.Add((GameObject)Resources.Load("Enemy/" + enemies[e]));
        // Target values indexed by mission id, so id 4 reads 2.
        float[] missionValues = { 50, 1, 10, 300, 2, 120 };
        // For map1, missions {0, 4, 5} get the values 50, 2 and 120.
        foreach (int id in missions) w.infoMission.Add(new ListMission { idMission = id, valueMission = missionValues[id] });
        // The three chest drop chances, 60, 30 and 10, add up to 100. They are the same on every
        // map.
        w.infoChest.Add(new ListChest { idChest = 0, dropChance = 60 });
        w.infoChest.Add(new ListChest { idChest = 1, dropChance = 30 });
        w.infoChest.Add(new ListChest { idChest = 2, dropChance = 10 });
        w.infoRewarded.Add(new ListRewarded { id = 1, count = 1 });
        w.infoRewarded.Add(new ListRewarded { id = 101, count = 500 });
        w.infoRewarded.Add(new ListRewarded { id = 106, count = 5 });
        // A SortedSet drops repeats and keeps the numbers ascending.
        var used = new SortedSet<int>();
        // Each slot is traced back through enemyIndex to the enemy's element. For map2, idE 0
        // gives enemy 4 and element 4, idE 1 gives enemy 0 and element 0, and idE 2 gives enemy 5
        // and element 4, so used is {0, 4}. Only enemies that some slot spawns are counted.
        foreach (Wave wave in waves) foreach (MiniWave m in wave.listMiniWave) foreach (Slot s in m.listSlot) used.Add(enemyElements[enemyIndex[s.idE]]);
        w.enemyElement.AddRange(used);
        return w;
    }

    /// <summary>
    /// Registers the three level scenes and the factories behind every Resources path the levels
    /// load. Each prefab is built when its path is requested.
    /// </summary>
    static void RegisterLevels()
    {
        waveAssets.Clear();
        // Each scene builds itself through Level(map) when it is loaded. A foreach variable is
        // fresh on every pass, so each lambda keeps its own map name.
        foreach (string map in new[] { "mapTur", "map1", "map2" }) Host.RegisterScene(map, () => Level(map));

        foreach (string t in new[] { "TextFX", "TextFXCoins", "TextFXCrits", "TextFXDecrease", "TextFXIncrease", "TextFXPlayer", "TextFXHealling" })
            Host.RegisterResource(t, () => TextFx(t));
        // Slash and hit effects go back to the pool 0.3 seconds after they appear.
        foreach (string s in new[] { "slash1", "slash2", "slash3", "hitimpact" }) Host.RegisterResource("Player/" + s, () => Effect(s, 0.3f));
        // Skill arguments are hit box width and height, lifetime, whether the sprite counts as the
        // skill's render, and whether it flies. Only skill2Player1 is a projectile.
        Host.RegisterResource("Player/skill1Player1", () => Skill("skill1Player1", 3, 1.5f, 0.8f, true, false));
        Host.RegisterResource("Player/skill2Player1", () => Skill("skill2Player1", 1.5f, 1.2f, 1.2f, true, true));
        Host.RegisterResource("Player/skill3Player1", () => Skill("skill3Player1", 3, 1.5f, 0.8f, false, false));
        Host.RegisterResource("Player/boxhitknockdown", () => Skill("boxhitknockdown", 2.4f, 1, 0.2f, false, false));
        foreach (string s in new[] { "slashE2", "slash1E3", "slash2E3" }) Host.RegisterResource("Enemy/" + s, () => Effect(s, 0.3f));
        // A life of 0 leaves returning the fire effect to the code that took it from the pool.
        Host.RegisterResource("Enemy/fire", () => Effect("fire", 0));
        foreach (string s in new[] { "EffDesE1", "EffDesE2", "EffDesE3", "EffDesE4", "EffDesE5", "EffDesBar" }) Host.RegisterResource("Enemy/" + s, () => Debris(s));
        // A for loop's variable is shared across passes, so k copies i; otherwise every factory
        // would see the final value of i.
        for (int i = 0; i < enemies.Length; i++) { int k = i; Host.RegisterResource("Enemy/" + enemies[k], () => Enemy(k)); }
    }

    // ---- the host's part of animation ----

    /// <summary>An animator on go with its clips' events (ClipEvents) and its controller (StateMachine).</summary>
    static StateMachine Machine(GameObject go, string entry = null, bool unscaled = false)
    {
        // An Animator made with no events gets no ClipEvents, so Machine adds its own and keeps it
        // reachable through StateMachine.events.
        Animator a = Build.Animator(go, unscaled);
        var c = go.AddComponent<ClipEvents>();
        c.animator = a;
        c.unscaledTime = unscaled;
        var m = go.AddComponent<StateMachine>();
        m.animator = a;
        m.events = c;
        // With a null entry, OnEnable plays nothing and the object waits for a Play from
        // elsewhere.
        m.entry = entry;
        m.unscaledTime = unscaled;
        return m;
    }
    /// <summary>An animation event: after `at` seconds of state, message(arg) to the animated object.</summary>
    static StateMachine OnClip(this StateMachine m, string state, float at, string message, object arg = null)
    {
        // When an argument is set, ClipEvents sends the message with it; otherwise it sends the
        // message alone.
        m.events.clips.Add(new ClipEvents.Clip { state = state, at = at, message = message, argument = arg });
        return m;
    }
    /// <summary>A transition from any of the '|'-separated states when the condition holds.</summary>
    static StateMachine Transit(this StateMachine m, string from, string to, string when)
    {
        // Rules are tried in the order they were added, and the first one that matches wins. The
        // order of Transit calls is therefore part of the behaviour.
        m.rules.Add(new StateMachine.Rule { from = from, to = to, when = when });
        return m;
    }
    /// <summary>An activation curve: target is active only from..to seconds into state.</summary>
    static StateMachine ActiveDuring(this StateMachine m, string state, float from, float to, GameObject target)
    {
        // Several curves may share one target. StateMachine shows the target while any of its
        // windows is open.
        m.curves.Add(new StateMachine.Curve { state = state, from = from, to = to, target = target });
        // Hidden at build time, so the target starts inactive before StateMachine's first Update.
        target.SetActive(false);
        return m;
    }

    // ---- small builders ----

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, float x = 0, float y = 0)
    {
        var b = go.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        b.offset = new Vector2(x, y);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>A strike's hit box, on the layer of the side that strikes ("playerattack" or "enemyattack").</summary>
    static BoxCollider2D HitBox(GameObject go, string layer, float w, float h, float x = 0)
    {
        // The layer goes on the object itself, so its collider sorts as that side's attack.
        go.layer = LayerMask.NameToLayer(layer);
        return Box(go, w, h, true, x);
    }

    static SkeletonAnimator Skeleton(GameObject go)
    {
        var s = go.AddComponent<SkeletonAnimator>();
        // The skeleton data is named after the object and holds a single slot, "sword".
        s.skeletonDataAsset = new SkeletonDataAsset { name = go.name + "Data" };
        s.skeletonDataAsset.skeletonData.slots.Add(new Spine.SlotData("sword", "sword"));
        s.Initialize(true);
        return s;
    }

    static SpriteRenderer Sprite(GameObject go)
    {
        var r = go.AddComponent<SpriteRenderer>();
        r.sprite = Build.Sprite(go.name);
        return r;
    }

    static GameObject Audio(string name, int clips)
    {
        return Build.Prefab(name, go =>
        {
            var a = go.AddComponent<AudioClipControl>();
            a.audio = go.AddComponent<AudioSource>();
            // The prefab gets `clips` clips, named after the prefab with a number from 0 up.
            a.clip = new AudioClip[clips];
            for (int i = 0; i < clips; i++) a.clip[i] = Build.Clip(name + i);
            a.timedelay = 1;
        });
    }

    static GameObject TextFx(string name)
    {
        var go = Build.Ui(name);
        var t = go.AddComponent<TextEff>();
        t.textHit = Build.Text("textHit", go.transform);
        // The popup enters "show" when enabled, and 0.8 seconds in the clip sends Des.
        t.animator = Machine(go, "show").OnClip("show", 0.8f, "Des").animator;
        return go;
    }

    /// <summary>A visual effect that goes back to the pool after `life` seconds (0: the caller returns it).</summary>
    static GameObject Effect(string name, float life)
    {
        var go = Build.Obj(name);
        Sprite(Build.Obj("render", go.transform));
        // autoDesPool returns the effect after delaytime seconds.
        go.AddComponent<autoDesPool>().delaytime = life;
        return go;
    }

    /// <summary>A hero skill hit box (HitKnockDown) with its clip's events.</summary>
    static GameObject Skill(string name, float w, float h, float life, bool withRender, bool projectile)
    {
        var go = Build.Obj(name);
        var k = go.AddComponent<HitKnockDown>();
        // The skill's hit area spans -0.5 to 0.5.
        k.areaExactly = new[] { -0.5f, 0.5f };
        k.chil = Build.Obj("chil", go.transform).transform;
        var render = Build.Obj("render", go.transform);
        Sprite(render);
        if (withRender) k.render = render.transform;
        k.countD = 2;
        HitBox(go, "playerattack", w, h);
        go.AddComponent<autoDesPool>().delaytime = life;
        // Only a flying skill gets Skill2Player1 and a Rigidbody2D, with a speed of -6.
        if (projectile)
        {
            var p = go.AddComponent<Skill2Player1>();
            p.rb2d = go.AddComponent<Rigidbody2D>();
            p.speed = -6;
        }
        // The skill enters "play" whenever it is enabled, so each use from the pool sends
        // CallSound at 0.05 seconds and Shake at 0.1 seconds.
        Machine(go, "play").OnClip("play", 0.05f, "CallSound").OnClip("play", 0.1f, "Shake");
        return go;
    }

    /// <summary>Death debris: EffDesE with pieces (ChilEffDesE) that bounce, fade and report EndFade.</summary>
    static GameObject Debris(string name)
    {
        var go = Build.Obj(name);
        var e = go.AddComponent<EffDesE>();
        // Three pieces. EffDesE goes back to the pool once its EndFade count reaches chils.Length,
        // so all three must report.
        e.chils = new ChilEffDesE[3];
        for (int i = 0; i < e.chils.Length; i++)
        {
            var p = Build.Obj("piece" + i, go.transform);
            var c = e.chils[i] = p.AddComponent<ChilEffDesE>();
            // Only the first piece is marked as the weapon.
            c.speedMove = 2; c.velocity = 10; c.drag = 2; c.isWeapon = i == 0;
            c.Chil = Build.Obj("Chil", p.transform).transform;
            c.spriteRenderer = Sprite(c.Chil.gameObject);
            c.shadow = Build.Obj("shadow", p.transform).transform;
            c.sprites = Build.Sprites(name + "piece", 4);
            // No entry state is set. Once something plays "chileffdesFade", the piece object
            // receives EndFade 0.4 seconds in.
            c.anim = Machine(p).OnClip("chileffdesFade", 0.4f, "EndFade").animator;
        }
        return go;
    }

    /// <summary>An enemy prefab: root with the script, nav agent and body collider (tag "enemy"); child "body"
    /// with the animator, skeleton and event relay; an attack hit box shown during the attack clips.</summary>
    static GameObject Enemy(int index)
    {
        string name = enemies[index];
        var go = Build.Obj(name);
        // The root carries the "enemy" tag and layer. The body child below holds the animation and
        // the skeleton.
        go.tag = "enemy";
        go.layer = LayerMask.NameToLayer("enemy");
        var body = Build.Obj("body", go.transform);
        var agent = go.AddComponent<PolyNavAgent>();
        Box(go, 0.6f, 0.4f, false);
        // Build.Data throws if the stats asset is missing, so a bad name fails while the prefab is
        // being built.
        var data = Build.Data<EnemyBase>("Database/Enemy/" + enemyData[index]);
        // Entering "idle" on each enable restarts a pooled enemy's animation.
        var m = Machine(body, "idle");
        body.AddComponent<bodyEnemy>().E = go;
        var hitBox = Build.Obj("attack", body.transform);
        HitBox(hitBox, "enemyattack", 1.8f, 1f, -0.9f);
        hitBox.AddComponent<AttackPlayer>().par = go;
        EnemyControl e;
        // Enemy events all go to the body as "SendMessegeNormal", with the real method name as the
        // argument.
        void Ev(string state, float at, string method) => m.OnClip(state, at, "SendMessegeNormal", method);
        switch (index)
        {
            case 0: var e1 = go.AddComponent<E1Control>(); e1.animator = m.animator; e1.agent = agent; e1.enemyBase = data; e = e1; break;
            // E2 creates its slash 0.25 seconds into "attack".
            case 1: var e2 = go.AddComponent<E2Control>(); e2.animator = m.animator; e2.agent = agent; e2.enemyBase = data; e = e2; Ev("attack", 0.25f, "CreateSlash"); break;
            case 2: var e3 = go.AddComponent<E3Control>(); e3.animator = m.animator; e3.agent = agent; e = e3; Ev("attack", 0.2f, "CreateSlash1"); Ev("attack", 0.4f, "CreateSlash2"); break;
            case 3:
                var e4 = go.AddComponent<E4Control>(); e4.animator = m.animator; e4.agent = agent; e4.enemyBase = data; e = e4;
                e4.bl1 = Build.Prefab("bullet1E4", b =>
                {
                    var c = b.AddComponent<Bullet4Control>();
                    c.render = Build.Obj("render", b.transform).transform;
                    c.g = -10; c.speedMove = 3;
                    // The explosion prefab is flagged notPool and lasts 0.3 seconds.
                    c.eff = Build.Prefab("bulletExplosion", x => x.AddComponent<autoDesPool>().notPool = true);
                    c.eff.GetComponent<autoDesPool>().delaytime = 0.3f;
                    HitBox(c.render.gameObject, "enemyattack", 0.3f, 0.3f).gameObject.AddComponent<chil>();
                });
                e4.bl2 = Build.Prefab("bullet2E4", b =>
                {
                    b.AddComponent<bullet2E4>().speedMove = 5;
                    HitBox(Build.Obj("chil", b.transform), "enemyattack", 0.3f, 0.3f).gameObject.AddComponent<chil>();
                });
                // E4 fires bullet1 at 0.3 seconds into "attack", fires bullet2 at 0.3 seconds into
                // "skill", and ends the skill at 0.7 seconds.
                Ev("attack", 0.3f, "CallBullet1"); Ev("skill", 0.3f, "CallBullet2"); Ev("skill", 0.7f, "OutAttack");
                // This rule is added before the shared rules below, so it is tried first. When
                // both attack and skill are set, E4 goes into "skill"; the shared attack rule for
                // E4 also requires !skill.
                m.Transit("idle|run|hit", "skill", "attack&skill");
                break;
            case 4:
                var e5 = go.AddComponent<E5Control>(); e5.animator = m.animator; e5.agent = agent; e5.enemyBase = data; e = e5;
                var shield = Build.Obj("shield", body.transform);
                e5.shieldAnim = Build.Animator(shield);
                // The shield starts hidden, with its own animator.
                shield.SetActive(false);
                break;
            default:
                // Index 5 and any index above it build Boss1.
                var b1 = go.AddComponent<Boss1Control>(); b1.animator = m.animator; b1.agent = agent; b1.enemyBase = data; e = b1;
                var dash = Build.Obj("boxDash", body.transform);
                HitBox(dash, "enemyattack", 1.2f, 1f, -0.4f);
                dash.AddComponent<BoxDashBoss1>().par = b1;
                var skillHit = Build.Obj("skillHit", body.transform);
                HitBox(skillHit, "enemyattack", 3, 1, -1).gameObject.AddComponent<AttackPlayer>().par = go;
                // indexskill picks skill1 (0) or skill2start (1). skill2start waits for
                // finishstart before moving to skill2. skill2 moves to skill2end, and skill1 to
                // idle, once skill is cleared.
                m.Transit("idle|run", "skill1", "skill&indexskill=0").Transit("idle|run|skill2end", "skill2start", "skill&indexskill=1")
                 .Transit("skill2start", "skill2", "finishstart").Transit("skill2", "skill2end", "!skill").Transit("skill1", "idle", "!skill")
                 .ActiveDuring("skill1", 0.3f, 0.5f, skillHit).ActiveDuring("skill2", 0, 1000, dash);
                Ev("skill2start", 0.4f, "FinishStart"); Ev("skill1", 0.8f, "OutSkill2"); Ev("skill2end", 0.3f, "OutSkill2");
                m.events.clips[^1].next = "idle"; // skill2end goes on to idle once its clip has sent OutSkill2
                Ev("attack", 0.7f, "OutAttack"); Ev("die", 1.5f, "Des");
                break;
        }
        // indexEnemy matches the GameManager.enemyBase order.
        e.indexEnemy = index;
        e.elementChar = enemyElements[index];
        e._mat = body.AddComponent<MeshRenderer>();
        e.ske = Skeleton(body);
        // Centre at 0.7, HP bar at 1.6 and bar position at 1.4 above the body.
        e.Center = Build.Obj("Center", body.transform, 0, 0.7f).transform;
        e.posHp = Build.Obj("posHp", body.transform, 0, 1.6f).transform;
        e.posBar = Build.Obj("posBar", body.transform, 0, 1.4f).transform;
        // The fall values are velocity -20 and starting fall speed 6.
        e.velocity = -20; e.startSpeedFall = 6;
        e._FillPhaseColor = new Color(0, 0, 0, 0); e._tintColor = Color.white;
        // The shared rules come after each type's own rules, so those are tried first. The boss's
        // skill1 and skill2 states are not in the "hit" rule's from list, so a hit does not cut
        // them short.
        m.Transit("idle", "run", "move=1").Transit("run", "idle", "move=0")
         .Transit("idle|run|hit", "attack", index == 3 ? "attack&!skill" : "attack")
         .Transit("idle|run|attack|skill", "hit", "hit").Transit("hit", "idle", "!hit&move=0").Transit("hit", "run", "!hit&move=1")
         .Transit("attack|skill", "idle", "!attack&move=0").Transit("attack|skill", "run", "!attack&move=1")
         .Transit("knockup", "idle", "!knockdown&move=0");
        // Every enemy but Boss1 gets the spawn, hit and knock-up events.
        if (index < 5)
        {
            Ev("spawn", 0.6f, "OutSpawn"); Ev("hit", 0.35f, "OutHit"); Ev("knockup", 0.5f, "OutKnockUp");
            // E4 attacks with bullets, so its melee box stays hidden. The others show it from 0.25
            // to 0.35 seconds of "attack", and Boss1's below from 0.3 to 0.4.
            if (index != 3) { m.ActiveDuring("attack", 0.25f, 0.35f, hitBox); Ev("attack", 0.6f, "OutAttack"); }
            else { hitBox.SetActive(false); Ev("attack", 0.6f, "OutAttack"); }
        }
        else m.ActiveDuring("attack", 0.3f, 0.4f, hitBox);
        return go;
    }

    // ---- the level scene ----

    static void Level(string map)
    {
        // The level builds its own wave data rather than using the cached asset, and later puts it
        // under the camera.
        var waves = Waves(map);
        bool tur = waves.typePlay == WaveDetails.TypePlay.tur;

        // Sound settings first, so the flags are read before the level's music starts.
        var audio = Build.Obj("PoolAudio");
        audio.AddComponent<AudioControl>();
        var pa = audio.AddComponent<PoolAudio>();
        pa.bgSound = audio.AddComponent<AudioSource>();
        // Background music loops. bg[0] is the menu clip and bg[1] the level clip.
        pa.bgSound.loop = true;
        pa.bg = new[] { Build.Clip("bgMenu"), Build.Clip("bgLevel") };
        pa.fxAudio = new[] { Audio("button", 2), Audio("go", 1), Audio("hom", 1) };
        pa.playerAudio = new[] { Audio("footsteppl", 5), Audio("hitfresh", 5), Audio("playerdodge", 3), Audio("playerskillexp", 3) };
        pa.enemyAudio = new[] { Audio("hited", 5), Audio("hurtE", 10), Audio("hitedbar", 1), Audio("barbreak", 2) };

        // Camera (follows the hero); the live wave data rides on it, since WaveDetails follows its x.
        var camGo = Build.Obj("MainCamera");
        // The MainCamera tag lets Camera.main find this camera.
        camGo.tag = "MainCamera";
        camGo.transform.position = new Vector3(0, 0, -100);
        var cam = camGo.AddComponent<Camera>();
        // An orthographic size of 3.6 shows 7.2 world units from top to bottom.
        cam.orthographicSize = 3.6f;
        var camControl = camGo.AddComponent<CameraControl>();
        camControl.camera = cam;
        camControl.cam = Build.Obj("cam", camGo.transform).transform;
        camControl.shakeRate = 0.05f;
        // The camera starts clamped between x 0 and the first wave's maxPosCamera, which is 5 on
        // every map here.
        camControl.clampx = new[] { 0f, waves.waveManager.ListWave[0].maxPosCamera };
        camControl.anim = Build.Animator(camGo);
        // SetParent with false keeps the zero local position, so the wave data sits on the camera
        // and follows it.
        waves.transform.SetParent(camGo.transform, false);
        var bg = Build.Obj("Background", camGo.transform, 0, 0);
        var mbg = bg.AddComponent<MoveBackGroundControl>();
        mbg.ren = bg.AddComponent<MeshRenderer>();
        // The same material is both the renderer's shared material and the one the scroller moves.
        mbg.mar = mbg.ren.sharedMaterial = new Material { name = "background" };
        mbg.speed = 0.05f; mbg.layerid = "Background";

        // The walkable band y in [-2.2, 0.8]: walls (layer "wall") above and below, and the nav area.
        foreach (var (n, y) in new[] { ("WallTop", 1.9f), ("WallBottom", -3.3f) })
        {
            // Each wall is 120 wide at x 20, so it spans -40 to 80. The top wall covers y 0.9 to
            // 2.9 and the bottom wall y -4.3 to -2.3, which leaves the band between them open.
            var wall = Build.Obj(n, null, 20, y);
            wall.layer = LayerMask.NameToLayer("wall");
            Box(wall, 120, 2, false);
        }
        var nav = Build.Add<PolyNav2D>("PolyNav2D", null);
        // The nav area spans x -20 to 60 and y -2.2 to 0.8, inside the walls.
        nav.min = new Vector2(-20, -2.2f);
        nav.max = new Vector2(60, 0.8f);

        var pool = Build.Add<PoolPlayer>("PoolPlayer", null);
        // The coin child falls to the root. The separate "pick" trigger, tagged "gold", is what
        // the hero touches.
        pool.g = Build.Prefab("GoldInMap", go =>
        {
            var g = go.AddComponent<GoldInMap>();
            g.c = Build.Obj("coin", go.transform).transform;
            Sprite(g.c.gameObject);
            var col = Build.Obj("pick", go.transform);
            col.tag = "gold";
            Box(col, 0.4f, 0.4f, true);
        });
        pool.hp = Build.Prefab("BarInGame", go =>
        {
            var b = go.AddComponent<BarInGame>();
            b.spr = Sprite(Build.Obj("bar", go.transform));
            b.spr2 = Sprite(Build.Obj("barTrail", go.transform));
            b.orisize = 1;
        });
        pool.iconElement = Build.Prefab("iconElement", go => Sprite(go));

        var openBox = Build.Add<OpenBox>("OpenBox", null);
        openBox.gold = Build.Sprite("gold");
        openBox.jigPlayer1 = Build.Sprite("jigPlayer1");
        openBox.boxDatabase = new BoxDatabase[9];
        // Box0 to Box8 must all exist; Build.Data throws on the first one that is missing.
        for (int i = 0; i < 9; i++) openBox.boxDatabase[i] = Build.Data<BoxDatabase>("Database/Box/Box" + i);

        // ---- the UI ----
        var canvas = Build.Ui("Canvas", null, 0, 0, 1280, 720);
        var ui = Build.Ui("CanvasUi", canvas.transform, 0, 0, 1280, 720);
        var cu = ui.AddComponent<CanvasUi>();
        // CanvasText is a separate layer beside CanvasUi and is handed to GameManager.CanvasText.
        var text = Build.Ui("CanvasText", canvas.transform, 0, 0, 1280, 720).transform;
        cu.go = Build.Text("go", ui.transform, "GO >>", 500, 0).gameObject;
        cu.txtWin = Build.Text("txtWin", ui.transform, "Victory!", 0, 100).gameObject;
        cu.txtWin.SetActive(false);
        var hpBar = Build.Image("hpPlayer", ui.transform, -450, 320);
        cu.hpplayer = hpBar.gameObject.AddComponent<hpPlayerControl>();
        cu.hpplayer.imgHp = Build.Image("imgHp", hpBar.transform);
        cu.animMau = Build.Animator(Build.Image("mau", ui.transform).gameObject);
        // The timer label starts at "03 : 00".
        cu.txtTime = Build.Text("txtTime", ui.transform, "03 : 00", 0, 320);
        var score = Build.Text("txtScore", ui.transform, "0", 400, 320);
        cu.txtScore = score.gameObject.AddComponent<txtScoreControl>();
        cu.txtScore.txtScore = score;
        // The "scorerun" clip sends Stop 0.5 seconds in.
        cu.txtScore.anim = Machine(score.gameObject).OnClip("scorerun", 0.5f, "Stop").animator;
        var combo = Build.Ui("comboHit", ui.transform, 450, 150);
        cu.hitCombo = combo.AddComponent<comboHitControl>();
        cu.hitCombo.txtHit = Build.Text("txtHit", combo.transform);
        cu.hitCombo.txtScore = Build.Text("txtScoreMul", combo.transform, "x1", 0, -40);
        cu.hitCombo.animHit = Build.Animator(cu.hitCombo.txtHit.gameObject);
        cu.hitCombo.animScore = Build.Animator(cu.hitCombo.txtScore.gameObject);
        combo.SetActive(false);
        Build.Button("PauseBt", ui.transform, cu, "PauseBt", null, 600, 320);
        cu.pauseObj = Build.Ui("pause", ui.transform);
        Build.Text("txtPause", cu.pauseObj.transform, "Paused", 0, 100);
        Build.Button("ResumeBt", cu.pauseObj.transform, cu, "ResumeBt", null, 0, 0);
        // Buttons call their target's methods by name, so "Reaplay" and "Hoem" must match
        // CanvasUi's member names exactly.
        Build.Button("ReplayBt", cu.pauseObj.transform, cu, "Reaplay", null, -150, -100);
        Build.Button("HomeBt", cu.pauseObj.transform, cu, "Hoem", null, 150, -100);
        cu.pauseObj.SetActive(false);
        var hs = Build.Ui("hs", ui.transform);
        cu.hs = hs.AddComponent<hsControl>();
        Build.Text("txtHs", hs.transform, "Watch a video to revive?", 0, 100);
        Build.Button("HS", hs.transform, cu, "HS", null, 0, 0);
        // Declining calls hsControl.CloseBt on the offer itself, not CanvasUi.
        Build.Button("CloseBt", hs.transform, cu.hs, "CloseBt", null, 0, -100);
        hs.SetActive(false);

        // Controls: joystick, attack, skills, dash (a tap presses and, a moment later, lifts the finger).
        var joy = Build.Image("JoyStick", ui.transform, -500, -250);
        joy.gameObject.AddComponent<JoyStickOfMe>().trs = Build.Image("joyKnob", joy.transform).transform;
        Button Hold(string n, string down, object arg, string up, float x, float y)
        {
            Button b = Build.Button(n, ui.transform, cu, down, arg, x, y);
            var r = b.gameObject.AddComponent<ReleaseLater>();
            r.target = cu; r.method = up;
            // Also adds ReleaseLater.Press as a second onClick call. One tap therefore runs the
            // down method, and about 0.1 seconds later the up method.
            return b.Also(r, "Press");
        }
        var attackBt = Hold("AttackBt", "OnAttackBt", null, "OutAttackBt", 500, -250);
        var fades = new FadeCooldown[4];
        for (int i = 0; i < 4; i++)
        {
            // Skills 0 to 2 pass their index to OnSkillBt and sit at x 300, 400 and 500, with y at
            // -150, -200 and -150. The fourth button is dash.
            Button b = i < 3 ? Hold("Skill" + (i + 1) + "Bt", "OnSkillBt", i, "OutSkillBt", 300 + 100 * i, -150 - 50 * (i % 2))
                             : Hold("DashBt", "OnDashBt", null, "OutDashBt", 380, -300);
            // fades[3] belongs to dash; fades[0] to fades[2] belong to the skills in order.
            fades[i] = b.gameObject.AddComponent<FadeCooldown>();
            fades[i].imgFade = Build.Image("fade", b.transform);
            // An empty fill shows no overlay until the first cooldown starts.
            fades[i].imgFade.fillAmount = 0;
        }

        // The level intro.
        var start = Build.Ui("StartMapUI", canvas.transform);
        cu.startUI = start.AddComponent<StartMapUI>();
        cu.startUI.txtMap = Build.Text("txtMap", start.transform);
        start.SetActive(false);

        // In-level chest prefab.
        cu.bo = Build.Prefab("BoxInGame", go =>
        {
            var b = go.AddComponent<BoxInGameControl>();
            var c = Build.Obj("c", go.transform);
            b.c = c.transform;
            b.ske = Skeleton(c);
            b.anim = Build.Animator(c);
            var pick = Build.Obj("pick", go.transform);
            pick.tag = "box";
            Box(pick, 0.6f, 0.5f, true);
        });

        // The end screen (outside CanvasUi, which Win and Lose hide).
        var end = Build.Ui("EndGame", canvas.transform);
        // The end screen lives under Canvas, not CanvasUi, so it stays visible when CanvasUi is
        // hidden.
        var eg = cu.EndGame = end.AddComponent<EndGameControl>();
        eg.objWin = Build.Text("objWin", end.transform, "You win", 0, 250).gameObject;
        eg.objLose = Build.Text("objLose", end.transform, "You lose", 0, 250).gameObject;
        eg.txtScore = Build.Text("txtScoreEnd", end.transform, "", 0, 200);
        eg.txtGold = Build.Text("txtGoldEnd", end.transform, "", 0, 160);
        eg.txtMission = new Text[3];
        eg.starImg = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // The rows sit at y 100, 60 and 20, each with its star at x -300.
            eg.txtMission[i] = Build.Text("txtMission" + i, end.transform, "", 0, 100 - 40 * i);
            eg.starImg[i] = Build.Image("star" + i, end.transform, -300, 100 - 40 * i);
        }
        // starSpr[0] is the lit star; EndGameControl uses it for a finished mission.
        eg.starSpr = new[] { Build.Sprite("starOn"), Build.Sprite("starOff") };
        var boxes = Build.Ui("boxes", end.transform, 0, -80).transform;
        eg.boxes = new BoxendGame[3];
        for (int i = 0; i < 3; i++)
        {
            var bx = Build.Ui("BoxEnd" + i, boxes, -200 + 200 * i, 0);
            var be = eg.boxes[i] = bx.AddComponent<BoxendGame>();
            // These run on unscaled time, so the drop plays while the game is frozen. There is no
            // entry state: the clip sends SendMes 0.6 seconds into "endgame-drop", once something
            // plays it.
            be.animator = Machine(bx, null, true).OnClip("endgame-drop", 0.6f, "SendMes").animator;
            be.ske = Skeleton(bx);
            var rw = Build.Ui("rewaredBox", bx.transform);
            be.rewaredBox = rw.AddComponent<RewaredBox>();
            be.rewaredBox.anim = Build.Animator(rw, true);
            be.rewaredBox.sprAva = Build.Image("sprAva", rw.transform);
            be.rewaredBox.sprStar = Build.Image("sprStar", rw.transform);
            be.rewaredBox.txtCount = Build.Text("txtCount", rw.transform);
            rw.SetActive(false);
        }
        Build.Button("ReplayBt", end.transform, cu, "Reaplay", null, -150, -250);
        Build.Button("HomeBt", end.transform, cu, "Hoem", null, 150, -250);
        end.SetActive(false);

        // ---- the hero ----
        var hero = Build.Obj("Player1");
        hero.tag = "Player";
        hero.layer = LayerMask.NameToLayer("player");
        var pc = hero.AddComponent<Player1Control>();
        // The hero starts in the spawn state.
        pc.playerState = PlayerControl.PlayerState.spawn;
        pc.rb2d = hero.AddComponent<Rigidbody2D>();
        pc.box = Box(hero, 0.5f, 0.2f, false);
        pc.speed = 3;
        pc._FillPhaseColor = new Color(0, 0, 0, 0); pc._tintColor = Color.white;
        var body = Build.Obj("body", hero.transform);
        pc._mat = body.AddComponent<MeshRenderer>();
        pc.skeAnim = Skeleton(body);
        pc.posHp = Build.Obj("posHp", body.transform, 0, 1.6f).transform;
        pc.center = Build.Obj("center", body.transform, 0, 0.7f).transform;
        pc.stepParticle = Build.Obj("stepParticle", body.transform).AddComponent<ParticleSystem>();
        body.AddComponent<bodyControl>().player = hero;
        var hit = Build.Obj("hitNormal", body.transform);
        HitBox(hit, "playerattack", 1.8f, 1f, 0.9f);
        pc.hitNormal = hit.AddComponent<hitNormalE>();
        pc.hitNormal.par = hero;
        // The hero's body re-enters "idle" each time it is enabled.
        var hm = Machine(body, "idle");
        pc.animator = hm.animator;
        // The hero's events go to the body as "SendMesseageNormal", with the real method name as
        // the argument.
        StateMachine N(string state, float at, string method) => hm.OnClip(state, at, "SendMesseageNormal", method);
        // The footstep sound plays twice per run clip, at 0.15 and 0.45 seconds.
        N("idle", 0, "OnIdle"); N("run", 0, "OnRun"); N("run", 0.15f, "OpenSoundFootStep"); N("run", 0.45f, "OpenSoundFootStep");
        for (int i = 1; i <= 3; i++)
        {
            string a = "attack" + i;
            // At the start of each attack state, the state name goes to both SendMesseageOnAttack
            // and SendMessageInitHit.
            hm.OnClip(a, 0, "SendMesseageOnAttack", a).OnClip(a, 0, "SendMessageInitHit", a);
            N(a, 0.05f, "AddSpeedAttack"); N(a, 0.1f, "CreateSlash" + i);
            // The hit box shows from 0.12 to 0.22 seconds. At 0.25 seconds ChangeCanAttack opens
            // the combo, which the attackN rules below use; the attack can be left at 0.3 seconds
            // and ends at 0.45.
            hm.ActiveDuring(a, 0.12f, 0.22f, hit).OnClip(a, 0.25f, "ChangeCanAttack", a).OnClip(a, 0.3f, "ChangeCanoutAttack", a).OnClip(a, 0.45f, "SendMesseageOutAttack", a);
            string s = "skill" + i;
            hm.OnClip(s, 0, "OnSkill", s);
            N(s, 0.2f, "CreateSkill" + i);
            // Only skill1 creates the knock-down box, at 0.3 seconds.
            if (i == 1) N(s, 0.3f, "CreateBoxKnock");
            N(s, 0.5f, "ChangeCanOutSkill");
            hm.OnClip(s, 0.6f, "OutSkill", s);
            // The skill rules are added before those below, so a skill request is tried before
            // combo, dash, knockdown and hit.
            hm.Transit("idle|run|attack1|attack2|attack3", s, "skill&indexskill=" + (i - 1));
        }
        N("dash", 0, "OnDash"); N("dash", 0.3f, "ChangeCanDash");
        N("hit", 0, "OnHit"); N("hit", 0.3f, "OutHit");
        N("knockdown", 0, "OnKnockDown"); N("knockdown", 1, "OutKnockdown");
        // CallLose is sent 1.5 seconds into "die".
        N("die", 1.5f, "CallLose");
        // Rule order decides ties. With dash and knockdown both set in "run", the dash rule comes
        // first and wins. Hit is tried only after both of them.
        hm.Transit("idle", "run", "move=1").Transit("run", "idle", "move=0")
          .Transit("idle|run", "attack1", "isattackbt").Transit("attack1", "attack2", "canattack&isattackbt")
          .Transit("attack2", "attack3", "canattack&isattackbt").Transit("attack3", "attack1", "canattack&isattackbt")
          .Transit("attack1|attack2|attack3", "run", "canoutattack&move=1")
          .Transit("skill1|skill2|skill3", "idle", "outskill")
          .Transit("idle|run|attack1|attack2|attack3|hit", "dash", "dash")
          .Transit("idle|run|attack1|attack2|attack3|dash|hit", "knockdown", "knockdown")
          .Transit("idle|run|attack1|attack2|attack3", "hit", "hit")
          .Transit("hit", "idle", "!hit").Transit("knockdown", "idle", "!knockdown");

        // The defended statue, in every level: GameManager.Start shows it on defence maps, and Hs and the
        // enemies outside normal mode read it.
        var st = Build.Obj("ObjDef", null, 3, -0.7f);
        // The statue carries the Player tag and layer, like the hero.
        st.tag = "Player";
        st.layer = LayerMask.NameToLayer("player");
        var statue = st.AddComponent<ObjDefControl>();
        // The statue and its bar start at 150 HP, and the bar starts at full size 1.
        statue.Hp = statue._hp = 150;
        Box(st, 0.8f, 0.4f, false);
        statue.posHp = Build.Obj("posHp", st.transform, 0, 2).transform;
        statue.center = Build.Obj("center", st.transform, 0, 1).transform;
        statue._mat = Sprite(st);
        var bar = Build.Obj("barDef", st.transform, 0, 2.2f);
        statue.bardef = bar.AddComponent<barDefControl>();
        statue.bardef.spr = Sprite(Build.Obj("bar", bar.transform));
        statue.bardef.spr2 = Sprite(Build.Obj("barTrail", bar.transform));
        statue.bardef.orisize = statue.bardef.oldsize = 1;
        statue.bardef.oldV = statue.bardef.curV = 150;
        // The statue is built on every map but starts inactive.
        st.SetActive(false);

        if (map == "map1")
        {
            // A barrel (under the wrapper it removes when broken).
            var wrap = Build.Obj("Barrel", null, 3, -1);
            var bo = Build.Obj("barrel", wrap.transform);
            bo.tag = "enemy";
            bo.layer = LayerMask.NameToLayer("enemy");
            Box(bo, 0.6f, 0.4f, false);
            var barrel = bo.AddComponent<BarrelControl>();
            barrel.animator = Build.Animator(bo);
            barrel._mat = Sprite(bo);
            // One point serves as the barrel's centre, HP position and bar position.
            barrel.Center = barrel.posHp = barrel.posBar = Build.Obj("Center", bo.transform, 0, 0.5f).transform;
            // The barrel's gold value is 5.
            barrel.goldori = 5;
            barrel._FillPhaseColor = new Color(0, 0, 0, 0); barrel._tintColor = Color.white;
        }

        // ---- the tutorial overlay ----
        if (tur)
        {
            var tg = Build.Ui("TurGamePlay", canvas.transform);
            var tc = tg.AddComponent<TurGamePlayControl>();
            tc.t = Build.Text("txtTur", tg.transform, "", 0, 150);
            tc.animator = Build.Animator(tg);
            tc.trs = Build.Image("pointer", tg.transform).transform;
            // The pointer's targets are the joystick, HP bar, timer and attack button.
            tc.joys = joy.transform;
            tc.posHp = hpBar.transform;
            tc.posTime = cu.txtTime.transform;
            tc.posAttack = attackBt.transform;
            tc.EndGame = Build.Image("gift", tg.transform, 0, 0).gameObject;
            tc.EndGame.SetActive(false);
            Build.Button("ButtonClick", tg.transform, tc, "ButtonClick", null, 0, -200);
            // CheckTur goes onto CanvasUi only in the tutorial.
            ui.AddComponent<CheckTur>();
        }

        // ---- the manager ----
        var gm = Build.Add<GameManager>("GameManager", null);
        gm.player = pc;
        gm.objDefControl = statue;
        gm.CanvasText = text;
        gm.camControl = camControl;
        gm.canvasUi = cu;
        // The level starts at normal speed.
        gm.curTimeScale = 1;
        gm.waveDetails = waves;
        gm.fadeCooldowns = fades;
        gm.nameMap = map;
        gm.enemyBase = new EnemyBase[enemyData.Length];
        // Six entries in enemyData order, so an enemy's indexEnemy reads its own stats.
        for (int i = 0; i < enemyData.Length; i++) gm.enemyBase[i] = Build.Data<EnemyBase>("Database/Enemy/" + enemyData[i]);
    }
}

/// <summary>
/// The host's part of an animator controller asset (Unity's controllers are art and are not here): it enters
/// its default state whenever its object is enabled, takes a transition when its parameters ask for it, and
/// plays the clips' activation curves (an object shown only during part of a state).
/// </summary>
public class StateMachine : MonoBehaviour
{
    /// <summary>From any of the '|'-separated states to `to` when every '&amp;' term holds: "p" / "!p" (bool), "p=N" (int).</summary>
    [Serializable] public class Rule { public string from, to, when; }
    /// <summary>
    /// A window: target is shown from `from` up to, but not including, `to` seconds into state.
    /// </summary>
    [Serializable] public class Curve { public string state; public float from, to; public GameObject target; }

    public Animator animator;
    public ClipEvents events;
    public string entry;
    public bool unscaledTime;
    public List<Rule> rules = new List<Rule>();
    public List<Curve> curves = new List<Curve>();
    /// <summary>
    /// Starting at -1 makes the first Update see a new play and reset the state time.
    /// </summary>
    int seenPlay = -1;
    /// <summary>
    /// t is the time spent in the current state, scaled by the animator's speed.
    /// </summary>
    float t, lastFrame;

    float Now => unscaledTime ? Time.unscaledTime : Time.time;

    void OnEnable()
    {
        // Each enable restarts the entry state at time 0, which resets pooled objects.
        if (!string.IsNullOrEmpty(entry)) animator.Play(entry, 0, 0);
    }

    void Update()
    {
        // As in ClipEvents: an animator at speed 0 takes no transition and its state time stands.
        t += (Now - lastFrame) * animator.speed;
        // lastFrame starts at 0, so the first frame adds all the time so far. The playCount check
        // below then resets it.
        lastFrame = Now;
        // A rule whose target is the current state is skipped, so a state never restarts itself.
        // Names in `from` must match exactly. For example, the hero in "attack1" with canattack
        // and isattackbt set moves to "attack2".
        if (animator.speed != 0) foreach (Rule r in rules)
            if (r.to != animator.currentState && Array.IndexOf(r.from.Split('|'), animator.currentState) >= 0 && Holds(r.when))
            {
                animator.Play(r.to, 0, 0);
                // At most one transition is taken per frame.
                break;
            }
        // When a Play happened, from a rule or from elsewhere, the state time restarts at 0, so
        // windows and events count from the new state's start.
        if (animator.playCount != seenPlay) { seenPlay = animator.playCount; t = 0; }
        // A target with several windows (one per clip) is shown while any of them is open.
        var want = new Dictionary<GameObject, bool>();
        foreach (Curve c in curves)
            want[c.target] = (want.TryGetValue(c.target, out bool w) && w) || (c.state == animator.currentState && t >= c.from && t < c.to);
        // SetActive is called only when the wanted state differs from the current one.
        foreach (var target in want)
            if (target.Key.activeSelf != target.Value) target.Key.SetActive(target.Value);
    }

    bool Holds(string when)
    {
        // Every '&' term must hold. For "skill&indexskill=1", the skill bool must be true and
        // indexskill must equal 1.
        foreach (string term in when.Split('&'))
        {
            int eq = term.IndexOf('=');
            // '!' is checked first, so a term that starts with '!' is always read as a negated
            // bool.
            bool ok = term.StartsWith("!") ? !animator.GetBool(term.Substring(1))
                : eq > 0 ? animator.GetInteger(term.Substring(0, eq)) == int.Parse(term.Substring(eq + 1))
                : animator.GetBool(term);
            // The first false term ends the check.
            if (!ok) return false;
        }
        return true;
    }
}

/// <summary>The finger leaving a held button: a moment after the tap, the button's "up" call (a pointer-up trigger in the scene).</summary>
public class ReleaseLater : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    /// <summary>
    /// A negative value means no release is pending.
    /// </summary>
    float at = -1;

    /// <summary>
    /// Unscaled time lets the release arrive while the game is paused. A second tap before it
    /// arrives pushes the release back, so only one up call follows.
    /// </summary>
    public void Press() => at = Time.unscaledTime + 0.1f;

    void Update()
    {
        if (at >= 0 && Time.unscaledTime >= at)
        {
            // The pending mark is cleared before the call, so a press made inside the called
            // method schedules a new release.
            at = -1;
            // SendMessage reaches every component on target's object that has a method of this
            // name.
            target.SendMessage(method);
        }
    }
}
