// The main menu scene: sound, chests and the app store, then one canvas with the hero screen (stats,
// items, skills, item upgrade), the toolbar, the map select and its popup, the achievement tab, the shop,
// the settings and the menu tutorial. The hero screen is made before MainMenuControl so that SelectChar
// starts (and fills the hero screen) before the menu hides that tab.
using System.Linq;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterMenu() => Host.RegisterScene("MainMenu", MainMenu);

    /// <summary>
    /// Builds the whole menu scene in one pass, in source order, so an object is created before any
    /// later line stores a reference to it. For example, the tutorial at the end reads
    /// toolbar.bt[2] and toolbar.bt[3], so the toolbar section has to stay above it.
    /// </summary>
    static void MainMenu()
    {
        // ---- helpers ----
        Transform Panel(string name, Transform parent, bool active = true, float x = 0, float y = 0)
        {
            var go = Build.Ui(name, parent, x, y);
            // The active state is set before the caller adds components. Under Unity's rules,
            // components on a panel built with active false (the info popups, upgrade screen, map
            // popup) get Awake and OnEnable only when the panel is first shown.
            go.SetActive(active);
            return go.transform;
        }
        // Hides the object and returns it unchanged, so a freshly built mark can be hidden and
        // assigned in one expression.
        GameObject Off(GameObject go) { go.SetActive(false); return go; }
        TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
        {
            // The TextMeshPro label gets its own new UI object, and the text defaults to empty
            // when none is given.
            var t = Build.Ui(name, parent).AddComponent<TextMeshProUGUI>();
            t.text = text;
            return t;
        }
        // Names the objects name0 to name(n-1) in index order. For example, Texts("cur", t, 3)
        // yields cur0, cur1, cur2, and the tuple assignments for the skill info depend on that
        // order.
        Text[] Texts(string name, Transform parent, int n) => Enumerable.Range(0, n).Select(i => Build.Text(name + i, parent)).ToArray();
        // Same naming as Texts: Images("star", popT, 3) gives star0, star1, star2 at indices 0 to
        // 2.
        Image[] Images(string name, Transform parent, int n) => Enumerable.Range(0, n).Select(i => Build.Image(name + i, parent)).ToArray();
        // An item cell (itemInventory): frame, picture, star, lock and not-for-this-hero marks, the
        // better-than-equipped arrow when it has one, and a tap that shows its info.
        itemInventory Cell(GameObject go, bool arrow, bool tap)
        {
            var c = go.AddComponent<itemInventory>();
            // The frame Image sits on the cell object itself, while the picture, star and marks
            // are built as its children.
            c.imgBg = go.AddComponent<Image>();
            c.imgBg.sprite = Build.Sprite("frame");
            c.imgAva = Build.Image("imgAva", go.transform);
            c.imgStar = Build.Image("imgStar", go.transform);
            // The not-for-this-hero and lock marks are created hidden.
            c.notAccept = Off(Build.Image("notAccept", go.transform).gameObject);
            c.imgLock = Off(Build.Image("imgLock", go.transform).gameObject);
            // With arrow false, c.arrow is never assigned. The upgrade slots and the result cell
            // pass false here.
            if (arrow) c.arrow = Off(Build.Image("arrow", go.transform).gameObject);
            // Binds the click to the cell's ShowInFo method by name. The result cell at the end of
            // the upgrade section passes tap false, so it gets no Button at all.
            if (tap) go.AddComponent<Button>().onClick.AddPersistentListener(c, "ShowInFo");
            return c;
        }
        // A chest reward (RewaredBox) with its pop-in animation.
        RewaredBox Reward(string name, Transform parent)
        {
            var go = Build.Ui(name, parent);
            var r = go.AddComponent<RewaredBox>();
            // The animator goes on the reward's root object, and the picture, star and count are
            // its children.
            r.anim = Build.Animator(go);
            r.sprAva = Build.Image("sprAva", go.transform);
            r.sprStar = Build.Image("sprStar", go.transform);
            r.txtCount = Build.Text("txtCount", go.transform);
            return r;
        }
        // An item's info popup: the bag's one (equip, lock, sell) or the equipped item's one (remove).
        InfoInventory Info(string name, Transform parent, bool equipped)
        {
            // The popup is built inactive, so its InfoInventory stays dormant until the popup is
            // first shown.
            var t = Panel(name, parent, false);
            var info = t.gameObject.AddComponent<InfoInventory>();
            info.imgFrame = Build.Image("imgFrame", t);
            info.imgAva = Build.Image("imgAva", t);
            info.imgStar = Build.Image("imgStar", t);
            info.txtName = Build.Text("txtName", t);
            info.txtDes = Build.Text("txtDes", t);
            // Four property lines, txtProperty0 to txtProperty3, in index order.
            info.txtProperties = Texts("txtProperty", t, 4);
            info.txtValue = Tmp("txtValue", t);
            info.imgLock = Off(Build.Image("imgLock", t).gameObject);
            info.notAccept = Off(Build.Image("notAccept", t).gameObject);
            // Both variants call the popup's own Upgrade. The object names differ because both
            // popups are children of the hero panel.
            info.btnUpgrade = Build.Button(equipped ? "UpgradeEquipped" : "UpgradeItem", t, info, "Upgrade").gameObject;
            // The close button's name embeds the popup name, giving CloseInfoEquipped and
            // CloseInfoItem.
            Build.Button("Close" + name, t, info, "Close");
            if (equipped) Build.Button("Remove", t, info, "Remove");
            else
            {
                info.btnEquid = Build.Button("EQuidInv", t, info, "EQuidInv").gameObject;
                // The lock caption is a TextMeshPro child of the LockBt button and starts as
                // "Lock". The sell price is built the same way, under the Sell button.
                info.txtLock = Tmp("txtLock", Build.Button("LockBt", t, info, "LockBt").transform, "Lock");
                info.txtPriceSell = Tmp("txtPriceSell", Build.Button("Sell", t, info, "Sell").transform);
            }
            return info;
        }

        // ---- sound: the saved flags are read first, so every panel that shows them sees them ----
        var audio = Build.Obj("PoolAudio");
        Build.Add<AudioControl>(audio);
        var poolAudio = Build.Add<PoolAudio>(audio);
        // The background music source sits on the same object as PoolAudio and is set to loop.
        poolAudio.bgSound = Build.Add<AudioSource>(audio);
        poolAudio.bgSound.loop = true;
        poolAudio.bg = new[] { Build.Clip("bgmenu") };
        // The menu has no player or enemy sound prefabs, so these are given empty arrays rather
        // than left unassigned.
        poolAudio.playerAudio = new GameObject[0];
        poolAudio.enemyAudio = new GameObject[0];
        // One effect prefab, the button click, built through a callback that adds its source and
        // clip.
        poolAudio.fxAudio = new[]
        {
            Build.Prefab("button", go =>
            {
                var fx = go.AddComponent<AudioClipControl>();
                fx.audio = go.AddComponent<AudioSource>();
                fx.clip = new[] { Build.Clip("button") };
                fx.timedelay = 0.5f;
            }),
        };

        // Sounds go back to the pool through PoolPlayer once played.
        Build.Add<PoolPlayer>(Build.Obj("PoolPlayer"));

        // ---- chests and the app store ----
        var openBox = Build.Add<OpenBox>(Build.Obj("OpenBox"));
        // Loads Box0 through Box8 in index order, so boxDatabase[i] comes from the path ending in
        // Box i. The shop section loads Box3 to Box8 again by the same paths.
        openBox.boxDatabase = Enumerable.Range(0, 9).Select(i => Build.Data<BoxDatabase>("Database/Box/Box" + i)).ToArray();
        openBox.gold = Build.Sprite("gold");
        openBox.jigPlayer1 = Build.Sprite("jigPlayer1");
        Build.Add<IapControl>(Build.Obj("IapControl"));

        // The root canvas is 1280 by 720 with no parent. If positions count from its centre, the
        // toolbar at x -560 and 160 wide spans -640 to -480, flush with the left edge at -1280/2.
        var canvas = Build.Ui("CanvasMenu", null, 0, 0, 1280, 720).transform;

        // ---- hero screen (slnv) ----
        var hero = Panel("Hero", canvas);
        var selectChar = hero.gameObject.AddComponent<SelectChar>();
        selectChar.player = Build.Data<PlayerBase>("Database/Player/player1");
        selectChar.basePlayer = new BasePlayer();
        selectChar.bgMain = Build.Image("bgMain", hero);
        selectChar.bgUpgrade = Build.Image("bgUpgrade", hero);
        // Only the main background shows at first, because the upgrade background is disabled.
        selectChar.bgUpgrade.enabled = false;
        // The skeleton data is made in code with one slot named "sword", then handed to the hero's
        // SkeletonAnimator through a SkeletonDataAsset.
        var skeleton = new SkeletonData();
        skeleton.slots.Add(new SlotData("sword", "sword"));
        // The hero picture sits at x -300, the same x as the Stats panel built below.
        selectChar.skeAnim = Build.Add<SkeletonAnimator>("HeroSpine", hero, -300, 0);
        selectChar.skeAnim.skeletonDataAsset = new SkeletonDataAsset { name = "player1_SkeletonData", skeletonData = skeleton };
        Build.Button("CreateGear", hero, selectChar, "CreateGear");

        // stats, level and the four equipped slots
        var statsT = Panel("Stats", hero, true, -300);
        var stats = statsT.gameObject.AddComponent<StatsChar>();
        // Stats and SelectChar reference each other, so each can reach the other without a lookup.
        stats.slChar = selectChar;
        selectChar.statsChar = stats;
        // The slot order is weapon, armor, ring, accessory, so slotInvTxt[0] is the weapon slot.
        stats.slotInvTxt = new[] { "SlotWeapon", "SlotArmor", "SlotRing", "SlotAccessory" }.Select(n =>
        {
            // The button is made with no target because the ItemInventoryInChar it should call
            // does not exist yet. Also then adds the ClickMe call once the slot is attached.
            var b = Build.Button(n, statsT, null, null);
            var slot = b.gameObject.AddComponent<ItemInventoryInChar>();
            b.Also(slot, "ClickMe");
            slot.txt = Build.Text("txtEmpty", b.transform, "Empty").gameObject;
            slot.inventory = Build.Image("inventory", b.transform);
            // The star is parented to the item picture, not to the button.
            slot.star = Build.Image("star", slot.inventory.transform);
            return slot;
        }).ToArray();
        stats.txtLvl = Build.Text("txtLvl", statsT);
        stats.txtDamage = Build.Text("txtDamage", statsT);
        stats.txtArmor = Build.Text("txtArmor", statsT);
        stats.txtHp = Build.Text("txtHp", statsT);
        stats.txtCountJigChar = Build.Text("txtCountJigChar", statsT);
        // The jig bar gets startSize 200 and a child fill image, imgBar.
        stats.bar = Build.Add<barControl>(Build.Ui("barJig", statsT));
        stats.bar.startSize = 200;
        stats.bar.imgBar = Build.Image("imgBar", stats.bar.transform);
        var upgradeChar = Build.Button("UpgradeChar", statsT, stats, "UpgradeChar");
        stats.btnUpgrade = upgradeChar.gameObject;
        // The upgrade price is a TextMeshPro child of the UpgradeChar button.
        stats.txtPriceUpgrade = Tmp("txtPriceUpgrade", upgradeChar.transform);
        stats.par = Off(Build.Obj("parUpgradeChar", statsT));
        // The equipped item's popup is a child of the hero panel rather than of Stats.
        stats.infoInventory = Info("InfoEquipped", hero, true);

        // the skills tab and the inventory tab buttons on top
        BTOnTopSkill Tab(string button, string method)
        {
            // Each tab is a holder object with its button inside. The button calls the SelectChar
            // method passed in, and the holder keeps the button's Image, RectTransform and two
            // "tab" sprites.
            var holder = Build.Ui(button + "Tab", hero);
            var tab = holder.AddComponent<BTOnTopSkill>();
            var b = Build.Button(button, holder.transform, selectChar, method);
            tab.bt = b.GetComponent<Image>();
            tab.trs = (RectTransform)b.transform;
            tab.spr = Build.Sprites("tab", 2);
            return tab;
        }
        selectChar.skillBt = Tab("ShowSkill", "ShowSkill");
        selectChar.inventoryBt = Tab("ShowInven", "ShowInven");

        // inventory: the five tabs, the grid the cells are made in, the item info
        var invT = Panel("Inventory", hero, true, 200);
        var inv = invT.gameObject.AddComponent<InventoryControl>();
        selectChar.inventoryControl = inv;
        inv.txtSlot = Build.Text("txtSlot", invT);
        // The five filter buttons call inv.ShhowBt with their index: 0 weapon, 1 armor, 2 ring, 3
        // accessory, 4 all.
        inv.listBt = new[] { "InvWeapon", "InvArmor", "InvRing", "InvAccessory", "InvAll" }
            .Select((n, i) => Build.Button(n, invT, inv, "ShhowBt", i).transform).ToArray();
        inv.selected = Build.Image("selected", invT).transform;
        inv.content = (RectTransform)Build.Ui("content", invT).transform;
        // The grid sits inside content, and rectGrid and grid both refer to that same
        // RectTransform.
        inv.rectGrid = (RectTransform)Build.Ui("grid", inv.content).transform;
        inv.grid = inv.rectGrid;
        // Bag cells are built as the ItemInv prefab with the better-than-equipped arrow and the
        // tap.
        inv.item = Build.Prefab("ItemInv", go => Cell(go, true, true));
        inv.mainInfoInventory = Info("InfoItem", hero, false);

        // skills: five rows (three active, two passive), each tapped for its info, with an upgrade button
        var skillsT = Panel("Skills", hero, true, 200);
        var skills = skillsT.gameObject.AddComponent<SkillCharControl>();
        selectChar.skillCharControl = skills;
        skills.slChar = selectChar;
        skills.sizeUiH = 100;
        skills.sizeUIW = 0;
        skills.sizeInfo = 200;
        skills.skillpointText = Build.Text("skillpointText", skillsT);
        // upgrades[i] is both the button name and the method for row i+1. For example, i = 3 gives
        // row ShowSkill4 with button UpGradeSkillPassive1.
        string[] upgrades = { "UpGradeSkill1", "UpGradeSkill2", "UpGradeSkill3", "UpGradeSkillPassive1", "UpGradeSkillPassive2" };
        skills.listSkillUi = Enumerable.Range(0, 5).Select(i =>
        {
            var row = Build.Button("ShowSkill" + (i + 1), skillsT, skills, "ShowSkill" + (i + 1));
            var ui = row.gameObject.AddComponent<SkillUI>();
            ui.Ava = Build.Image("Ava", row.transform);
            ui.nameText = Build.Text("nameText", row.transform);
            ui.desText = Build.Text("desText", row.transform);
            ui.levelText = Build.Text("levelText", row.transform);
            var up = Build.Button(upgrades[i], row.transform, skills, upgrades[i]);
            ui.imgBt = up.GetComponent<Image>();
            ui.txtBt = Build.Text("txtBt", up.transform);
            // Each row has three "skillbt" sprites for its upgrade button's image.
            ui.spr = Build.Sprites("skillbt", 3);
            return ui;
        }).ToArray();
        // The skill info popup is nested under the skills panel and starts hidden.
        var infoSkillT = Panel("InfoSkill", skillsT, false);
        skills.infoskill = infoSkillT.gameObject.AddComponent<InfoSkill>();
        skills.infoskill.anim = Build.Animator(infoSkillT.gameObject);
        var cur = Texts("cur", infoSkillT, 3);
        var next = Texts("next", infoSkillT, 3);
        (skills.infoskill.curL, skills.infoskill.curD, skills.infoskill.curC) = (cur[0], cur[1], cur[2]);
        (skills.infoskill.nextL, skills.infoskill.nextD, skills.infoskill.nextC) = (next[0], next[1], next[2]);

        // item upgrade: the item and three like it, the price, the result (EndEfff by the result clip)
        var upT = Panel("UpgradeInv", hero, false);
        var upgrade = upT.gameObject.AddComponent<UpgadeInv>();
        selectChar.upgadeInv = upgrade;
        // The four empty string slots line up with the four cells built on the next line.
        upgrade.listInveninUpgrade = new string[4];
        // The upgrade cells have no arrow but keep the tap.
        upgrade.itemInventories = Enumerable.Range(0, 4).Select(i => Cell(Build.Ui("UpgradeSlot" + i, upT), false, true)).ToArray();
        upgrade.t = Tmp("txtPriceUpgradeItem", upT);
        upgrade.tSs = Build.Text("txtSuccessRate", upT);
        upgrade.btUpgrade = Build.Button("UpgradeGo", upT, upgrade, "Upgrade").GetComponent<Image>();
        upgrade.sprUpgrade = Build.Sprites("btupgrade", 2);
        upgrade.eff = Off(Build.Obj("effUpgrade", upT));
        upgrade.animResult = Build.Animator(upT.gameObject, ("resultupgradeidle", 1f, "EndEfff"));
        var resultT = Panel("ResultUpgrade", upT, false);
        var result = resultT.gameObject.AddComponent<ResultUpgrade>();
        upgrade.resultUpgrade = result;
        // The result cell has neither arrow nor tap, so tapping it does nothing.
        result.newItem = Cell(Build.Ui("newItem", resultT), false, false);
        result.newV = Tmp("newV", resultT);
        result.txtName = Build.Text("txtName", resultT);
        result.levelip = Build.Image("levelip", resultT);
        result.levelup = Build.Sprites("levelup", 2);
        result.effflv = Off(Build.Obj("effflv", resultT));
        Build.Button("Oke", resultT, result, "Oke");
        // The close button lives on the hero panel, outside the hidden upgrade panel. It is
        // therefore hidden on its own, kept on SelectChar, and its click goes to the upgrade's
        // Close.
        selectChar.CloseUpgradeBt = Off(Build.Button("CloseUpgrade", hero, upgrade, "Close").gameObject);

        // ---- the menu, its counters and the toolbar ----
        var menu = Build.Add<MainMenuControl>(Build.Ui("MainMenuControl", canvas, 0, 320));
        menu.slnv = hero.gameObject;
        menu.txtGold = Build.Text("txtGold", menu.transform);
        menu.txtGem = Build.Text("txtGem", menu.transform);
        menu.txtStamina = Build.Text("txtStamina", menu.transform);

        // The toolbar is 160 by 600 at x -560, and its background is sized to match.
        var toolT = Build.Ui("Toolbar", canvas, -560, 0, 160, 600).transform;
        var toolbar = toolT.gameObject.AddComponent<ToolbarMenu>();
        menu.toolBar = toolbar;
        toolbar.imgBg = Build.Image("imgBg", toolT).rectTransform;
        toolbar.imgBg.sizeDelta = new Vector2(160, 600);
        toolbar.trsBg = Build.Image("trsBg", toolT).rectTransform;
        var arrow = Build.Image("arrowToolBar", toolT);
        toolbar.arrowTool = arrow.gameObject.AddComponent<arrowToolBar>();
        toolbar.arrowTool.rect = arrow.rectTransform;
        toolbar.arrowTool.anim = Build.Animator(arrow.gameObject, ("fadeout", 0.15f, "change"));
        string[] tabs = { "OpenChest1", "OpenChest2", "OpenSlm", "OpenChar", "OpenSetting" };
        // Each toolbar button calls the MainMenuControl method with its own name, and also
        // OpenSoundBt(0). For example, OpenChar calls menu.OpenChar.
        toolbar.bt = tabs.Select(n => (RectTransform)Build.Button(n, toolT, menu, n).Also(menu, "OpenSoundBt", 0).transform).ToArray();
        // bt, line and img share indices with tabs, so index 3 is the OpenChar button, line3 and
        // icon3.
        toolbar.line = tabs.Select((n, i) => Build.Image("line" + i, toolT).rectTransform).ToArray();
        toolbar.img = tabs.Select((n, i) => Build.Animator(Build.Image("icon" + i, toolT).gameObject)).ToArray();

        // ---- map select (slmap) and its popup ----
        var popT = Panel("PopUpSelectMap", canvas, false);
        var pop = popT.gameObject.AddComponent<PopUpSelectMap>();
        menu.popupSlm = popT.gameObject;
        menu.popSlm = pop;
        pop.txtMapName = Build.Text("txtMapName", popT);
        pop.txtScore = Build.Text("txtScore", popT);
        pop.starImg = Images("star", popT, 3);
        pop.starSpr = Build.Sprites("starmap", 2);
        pop.elementImg = Images("element", popT, 4);
        pop.enemyImg = Images("enemy", popT, 6);
        // Fifteen enemy sprites serve the six enemy images.
        pop.enemySpr = Build.Sprites("enemy", 15);
        pop.tMission = Texts("txtMission", popT, 3);
        // Four reward entries, each with a picture and a star.
        pop.r = Enumerable.Range(0, 4).Select(i =>
        {
            var go = Build.Ui("rewarded" + i, popT);
            var r = go.AddComponent<RewardedInSelectMap>();
            r.ava = Build.Image("ava", go.transform);
            r.star = Build.Image("star", go.transform);
            return r;
        }).ToArray();
        Build.Button("Fight", popT, pop, "Fight");
        Build.Button("CloseSelectMap", popT, pop, "Close");

        var mapT = Panel("SelectMap", canvas);
        var selectLevel = mapT.gameObject.AddComponent<SelectLevel>();
        menu.slmap = mapT.gameObject;
        menu.selectLevel = selectLevel;
        selectLevel.slm = pop;
        selectLevel.player = Build.Image("PlayerIcon", mapT).transform;
        selectLevel.openScenes = Maps.Select((map, i) =>
        {
            // "map1" → button "OpenMap1"
            var b = Build.Button("Open" + char.ToUpper(map[0]) + map.Substring(1), mapT, null, null, null, -200 + 300 * i);
            var open = b.gameObject.AddComponent<OpenScenes>();
            // The OpenScenes component is added after the button exists, so its OpenMap call is
            // attached with Also.
            b.Also(open, "OpenMap");
            // The wave data and the scene name both come from the same map string.
            open.w = WaveAsset(map);
            open.nameScenes = map;
            open.black = Build.Animator(Build.Image("black", b.transform).gameObject);
            // The player marker point sits 80 above its map button.
            open.posPlayer = Build.Obj("posPlayer", b.transform, 0, 80).transform;
            return open;
        }).ToArray();

        // ---- achievements (archiement): a tab with nothing the scripts read ----
        menu.archiement = Panel("Achievement", canvas).gameObject;

        // ---- shop (chest): five tabs, four entries, the chest opening (ShowItem by the open clip) ----
        var shopT = Panel("Shop", canvas);
        var shop = shopT.gameObject.AddComponent<ShopControl>();
        menu.chest = shopT.gameObject;
        menu.shopControl = shop;
        shop.anim = Build.Animator(shopT.gameObject);
        // Tabs and entries go under ShopItems, which is active. The reward view ShopReward starts
        // hidden.
        shop.obj = Panel("ShopItems", shopT).gameObject;
        shop.rew = Panel("ShopReward", shopT, false).gameObject;
        (shop.nor1Spr, shop.normal4Spr, shop.gem1Spr, shop.gem2Spr) = (Build.Sprites("nor1", 3), Build.Sprites("normal4", 3), Build.Sprites("gem1", 3), Build.Sprites("gem2", 3));
        (shop.bgSpr, shop.gemAva, shop.goldAva) = (Build.Sprites("bgshop", 2), Build.Sprites("gemAva", 4), Build.Sprites("goldAva", 4));
        // Loads box data by index from the same Box paths as OpenBox.
        BoxDatabase[] Boxes(params int[] ids) => ids.Select(i => Build.Data<BoxDatabase>("Database/Box/Box" + i)).ToArray();
        // The chained assignment gives both fields the same array instance, so an element changed
        // through one shows through the other. The gem pair below shares an array the same way.
        shop.nor1Base = shop.normal4Base = Boxes(3, 4, 5);
        shop.gem1Base = shop.gem2Base = Boxes(6, 7, 8);
        // Item1 is the button's name and the ShopControl method it calls. Item2 is the label shown
        // on it.
        shop.bt = new[] { ("OpenWeapon", "Weapon"), ("OpenArmor", "Armor"), ("OpenJewel", "Jewel"), ("OpenGem", "Gem"), ("OpenGold", "Gold") }.Select(tab =>
        {
            var b = Build.Button(tab.Item1, shop.obj.transform, shop, tab.Item1);
            var bs = b.gameObject.AddComponent<buttopShop>();
            bs.imgBt = b.GetComponent<Image>();
            bs.imgAva = Build.Image("imgAva", b.transform);
            bs.t = Build.Text("t", b.transform, tab.Item2);
            bs.sprAva = Build.Sprites("shoptabava", 2);
            bs.sprBt = Build.Sprites("shoptab", 2);
            return bs;
        }).ToArray();
        // Four shop entries, each with a BuyItem button calling that entry's Buy.
        shop.itemShops = Enumerable.Range(0, 4).Select(i =>
        {
            var t = Build.Ui("ItemShop" + i, shop.obj.transform).transform;
            var item = t.gameObject.AddComponent<itemShopControl>();
            item.name = Build.Text("name", t);
            item.prices = Tmp("prices", t);
            item.txtGach = Tmp("txtGach", t);
            item.imgChest = Build.Image("imgChest", t);
            item.imgBg = Build.Image("imgBg", t);
            // Two star objects, each carrying its own count text as a child.
            item.star = new[] { Build.Image("star1", t).gameObject, Build.Image("star2", t).gameObject };
            item.txtstar1 = Build.Text("txtstar1", item.star[0].transform);
            item.txtstar2 = Build.Text("txtstar2", item.star[1].transform);
            Build.Button("BuyItem" + i, t, item, "Buy");
            return item;
        }).ToArray();
        var rewT = shop.rew.transform;
        var rewared = rewT.gameObject.AddComponent<RewaredBoxShop>();
        shop.rewared = rewared;
        rewared.animator = Build.Animator(rewT.gameObject, ("open-anim", 1f, "ShowItem"));
        // the opening clip ends on ShowItem and its controller goes back to idle, so the next box plays it anew
        rewT.GetComponent<ClipEvents>().clips[0].next = "idle";
        var openT = Panel("OpenBoxView", rewT);
        rewared.openboxObj = openT.gameObject;
        rewared.ske = Build.Add<SkeletonAnimator>("BoxSpine", openT);
        rewared.ske.skeletonDataAsset = new SkeletonDataAsset { name = "box_SkeletonData" };
        Build.Button("CallOpenBox", openT, rewared, "CallOpenBox");
        // Five slots, each holding one reward: BoxSlot i contains BoxItem i.
        rewared.rewardedObj = Enumerable.Range(0, 5).Select(i => Build.Ui("BoxSlot" + i, openT)).ToArray();
        rewared.rewardedBox = rewared.rewardedObj.Select((slot, i) => Reward("BoxItem" + i, slot.transform)).ToArray();
        var summaryT = Panel("RewardSummary", rewT, false);
        rewared.rewardObj = summaryT.gameObject;
        // Twelve summary slots, paired the same way: EndSlot i holds EndItem i.
        rewared.rewardedObjEnd = Enumerable.Range(0, 12).Select(i => Build.Ui("EndSlot" + i, summaryT)).ToArray();
        rewared.rewaredBoxesEnd = rewared.rewardedObjEnd.Select((slot, i) => Reward("EndItem" + i, slot.transform)).ToArray();
        // The summary's close button calls the shop's CloseRw, not the reward view.
        rewared.btton = Build.Button("CloseRw", summaryT, shop, "CloseRw");

        // ---- settings ----
        var setT = Panel("Setting", canvas);
        var setting = setT.gameObject.AddComponent<SettingControl>();
        menu.setting = setT.gameObject;
        // The two on/off sprites are shared by the music and sound buttons.
        setting.spr = Build.Sprites("onoff", 2);
        setting.imgMusic = Build.Button("MusicBt", setT, setting, "MusicBt").GetComponent<Image>();
        setting.imgSound = Build.Button("SoundBt", setT, setting, "SoundBt").GetComponent<Image>();

        // ---- menu tutorial (on top; it removes itself once done) ----
        var turT = Build.Ui("TurMenu", canvas).transform;
        var tur = turT.gameObject.AddComponent<TurMenuControl>();
        tur.t = Build.Text("txtTur", turT);
        tur.animator = Build.Animator(turT.gameObject);
        tur.trs = Build.Image("pointer", turT).transform;
        // posChar is tabs[3] (OpenChar) and posSlm is tabs[2] (OpenSlm). Reordering the tabs array
        // moves where the tutorial points.
        tur.posChar = toolbar.bt[3];
        tur.posSlm = toolbar.bt[2];
        Build.Button("ButtonClick", turT, tur, "ButtonClick");
    }
}
