/*
 * Drives the main menu's hero screen, inventory grid, item and hero upgrades, chests and shop
 * through taps and direct calls, and checks both the UI and what ends up in PlayerPrefs. Hero()
 * starts a fresh profile from the given ints, lets save() write more prefs before Program.Boot
 * reads them, then opens the hero screen. Shop() builds on it with gold and gems and opens the
 * shop. Saved() and SavedHero() read back the JSON the game stored, and AllItems() joins the
 * database's four lists. NextRoll seeds UnityEngine.Random so that an upgrade's success roll can
 * be forced either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The hero screen, items, skills, chests and the shop, through the main menu scene.
public class ItemAndShopTests
{
    static InventoryDatabase Db => InventoryDatabase.Instance;
    static StatsChar Stats => SelectChar.Instance.statsChar;
    static InventoryControl Grid => SelectChar.Instance.inventoryControl;

    /// <summary>Boots into the menu on a profile holding these ints and whatever save() writes, and opens the hero screen.</summary>
    static void Hero(Dictionary<string, int> prefs = null, Action save = null)
    {
        // turgameplay and turMenu default to 1. The caller's prefs are laid over them, so a caller
        // can override either.
        var all = new Dictionary<string, int> { { "turgameplay", 1 }, { "turMenu", 1 } };
        if (prefs != null) foreach (var p in prefs) all[p.Key] = p.Value;
        // The order matters: the fresh profile comes first, then save(), then Boot. This way
        // save()'s writes land on the new profile and are in place when the game starts and reads
        // them.
        Play.Fresh(all);
        save?.Invoke();
        Program.Boot();
        // Fails at once if the boot lands anywhere but the main menu.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Play.Tap("OpenChar");
    }

    static void Shop(float gold = 0, float gem = 0)
    {
        // gold and gem are stored as floats before the boot, and OpenChest2 then opens the shop.
        Hero(save: () => { PlayerPrefs.SetFloat("gold", gold); PlayerPrefs.SetFloat("gem", gem); });
        Play.Tap("OpenChest2");
    }

    /// <summary>The grid's cells that show an item, in grid order.</summary>
    static List<itemInventory> Shown() => Grid.listItemInventory.Where(c => c.imgAva.gameObject.activeSelf).ToList();

    /// <summary>
    /// A key that was never written gives an empty string. Where FromJson yields null, an empty
    /// list stands in, so counts read 0.
    /// </summary>
    static ListInventoryData Saved(string key) => JsonUtility.FromJson<ListInventoryData>(PlayerPrefs.GetString(key)) ?? new ListInventoryData();
    static BasePlayer SavedHero() => JsonUtility.FromJson<BasePlayer>(PlayerPrefs.GetString("player1"));
    /// <summary>
    /// Weapons, armor, rings and accessories, in that order. The tests index the template arrays by
    /// typeInventory in the same order.
    /// </summary>
    static IEnumerable<BaseInventory> AllItems() =>
        Db.listWeapon.listInventory.Concat(Db.listArmor.listInventory).Concat(Db.listRing.listInventory).Concat(Db.listAccessory.listInventory);

    /// <summary>
    /// Reads the attachment in the hero preview's sword slot: sword when bare, sword1 with the test
    /// weapon.
    /// </summary>
    static string Sword() => SelectChar.Instance.skeAnim.skeletonDataAsset.GetSkeletonData(true).FindSlot("sword").attachmentName;

    /// <summary>Seeds Random so that the next roll of 0..100 does (or does not) stay within rate.</summary>
    static void NextRoll(bool within, float rate)
    {
        // `<=` binds tighter than `==`, so seeds are tried from 1 up until (roll <= rate) equals
        // within. The found seed is then set again, so the next Random.Range(0, 100f) replays that
        // roll. This holds only if the game's next draw is such a roll, with nothing drawn in
        // between.
        int seed = 1;
        for (; ; seed++) { Random.InitState(seed); if (Random.Range(0, 100f) <= rate == within) break; }
        Random.InitState(seed);
    }

    /// <summary>Opens the info of the first item of a tab, as a finger on its cell.</summary>
    static InfoInventory OpenFirst(string tab)
    {
        // Opens the grid, picks the tab, taps an item cell and checks that its info panel opened.
        Play.Tap("ShowInven");
        Play.Tap(tab);
        Play.Tap("ItemInv(Clone)");
        Assert.True(Grid.mainInfoInventory.gameObject.activeSelf);
        return Grid.mainInfoInventory;
    }

    [Fact]
    public void TheInventoryIsSavedAndLoadedOnTheNextRun()
    {
        Hero();
        // Eight taps fill every one of the four lists, as asserted. Each item is recorded by id,
        // type, template index and value, sorted, so that the comparison ignores order.
        for (int i = 0; i < 8; i++) Play.Tap("CreateGear");
        Assert.All(new[] { Db.listWeapon, Db.listArmor, Db.listRing, Db.listAccessory }, l => Assert.NotEmpty(l.listInventory));
        var before = AllItems().Select(b => b.id + "/" + b.typeInventory + "/" + b.indexInventory + "/" + b.baseValue).OrderBy(s => s).ToList();

        // Restarts on the same profile: Host.Reset and Scenes.Register rebuild the program, and
        // pointing PlayerPrefs.path back at the old file keeps the saves.
        string profile = PlayerPrefs.path;
        Host.Reset();
        Scenes.Register();
        PlayerPrefs.path = profile;
        Program.Boot();
        Play.Tap("OpenChar");
        Play.Tap("ShowInven");

        // The reloaded items match one for one, and the bag shows 8 of its 51 slots.
        Assert.Equal(before, AllItems().Select(b => b.id + "/" + b.typeInventory + "/" + b.indexInventory + "/" + b.baseValue).OrderBy(s => s));
        Assert.Equal(("8/51", 8), (Grid.txtSlot.text, Shown().Count));
        Play.NoErrors();
    }

    [Fact]
    public void CreateGearAddsARolledItemToTheBagUpToTheSlotLimit()
    {
        // slotinventory 2 caps the bag at two items. The first item is rolled at 0 stars with 1 to
        // 4 properties, the third tap adds nothing, and the two items are saved across the four
        // keys.
        Hero(new Dictionary<string, int> { { "slotinventory", 2 } });
        Play.Tap("ShowInven");
        Play.Tap("CreateGear");
        var item = Assert.Single(AllItems());
        Assert.Equal((0, "1/2", 1), (item.curStar, Grid.txtSlot.text, Shown().Count));
        Assert.InRange(item.ArrayProperties.Length, 1, 4);

        Play.Tap("CreateGear");
        Play.Tap("CreateGear");
        Assert.Equal((2, "2/2"), (AllItems().Count(), Grid.txtSlot.text));
        Assert.Equal(2, Saved("listWeapon").listInventory.Count + Saved("listArmor").listInventory.Count +
                        Saved("listRing").listInventory.Count + Saved("listAccessory").listInventory.Count);
        Play.NoErrors();
    }

    [Fact] // the property roll, whatever it draws, and the other two ways to make an item
    public void RolledItemsCarryDistinctPropertiesOfTheirTemplate()
    {
        Hero();
        // Forty rolls. Each property must come from its template's list and appear only once, and
        // baseValue stays within 0..1.
        for (int i = 0; i < 40; i++) Play.Tap("CreateGear");
        foreach (var b in AllItems())
        {
            var template = new[] { Db.Weapon, Db.Armor, Db.Ring, Db.Accessory }[b.typeInventory][b.indexInventory];
            Assert.All(b.ArrayProperties, p => Assert.Contains(template.baseProperties, t => t.Id == p.Id));
            Assert.Equal(b.ArrayProperties.Length, b.ArrayProperties.Select(p => p.Id).Distinct().Count());
            Assert.InRange(b.baseValue, 0f, 1f);
        }

        // CreateInventoryTur makes weapon template 0 at 0 stars, with a single property of quality
        // 0, and saves it at once.
        var tur = Db.CreateInventoryTur();
        Assert.Equal((0, 0, 0), (tur.typeInventory, tur.indexInventory, tur.curStar));
        var prop = Assert.Single(tur.ArrayProperties);
        Assert.Equal(0, Db.Weapon[0].baseProperties.First(t => t.Id == prop.Id).IdQuality);
        Assert.Contains(Saved("listWeapon").listInventory, s => s.id == tur.id);

        // CreateRndInventory adds exactly one item.
        int count = AllItems().Count();
        Db.CreateRndInventory();
        Assert.Equal(count + 1, AllItems().Count());

        // Template 0 is cut to one property, fewer than the bonuses a roll may ask for. The ten
        // rolls run on a background thread, so a roll that never finished would not hold the
        // process open. They must end within 5 s, and each item gets one property.
        Db.Weapon[0].baseProperties = Db.Weapon[0].baseProperties.Take(1).ToArray(); // fewer properties than bonuses rolled
        var rolls = new List<BaseInventory>();
        var roll = new System.Threading.Thread(() => { for (int i = 0; i < 10; i++) rolls.Add(Db.CreateInventory(0, 0, 1)); }) { IsBackground = true };
        roll.Start();
        Assert.True(roll.Join(5000), "the roll ends");
        Assert.All(rolls, b => Assert.Single(b.ArrayProperties));
        Play.NoErrors();
    }

    [Fact]
    public void TheGridShowsEachItemWithItsFrameStarAndMarks()
    {
        Hero();
        // The arguments are element, type and stars: stars 1 gives curStar 0 (star0) and stars 2
        // gives curStar 1 (star1).
        Db.CreateInventory(0, 0, 1);          // a weapon for this hero (element 0)
        Db.CreateInventory(1, 0, 1);          // a weapon for another hero (element 1)
        Db.CreateInventory(0, 0, 1);
        Db.CreateInventory(0, 1, 2);          // a two-star armor
        Play.Tap("ShowInven");
        Play.Tap("InvAll");

        var cells = Shown();
        Assert.Equal(4, cells.Count);
        // this hero's weapons first, then armor, then the other heroes' weapons
        Assert.All(cells.Take(2), c => Assert.Equal(("frame0", "star0", false, true), (c.imgBg.sprite.name, c.imgStar.sprite.name, c.notAccept.activeSelf, c.arrow.activeSelf)));
        Assert.Equal(("frame5", "star1", false), (cells[2].imgBg.sprite.name, cells[2].imgStar.sprite.name, cells[2].notAccept.activeSelf));
        Assert.Equal(("frame1", true, false), (cells[3].imgBg.sprite.name, cells[3].notAccept.activeSelf, cells[3].arrow.activeSelf));
        Assert.All(Grid.listItemInventory.Skip(4), c => Assert.Equal("frame6", c.imgBg.sprite.name));
        Assert.Equal("4/51", Grid.txtSlot.text);

        // The armor tab shows only the armor, and the weapon tab shows only the three weapons.
        Play.Tap("InvArmor");
        Assert.Equal("frame5", Assert.Single(Shown()).imgBg.sprite.name);
        Play.Tap("InvWeapon");
        Assert.Equal(3, Shown().Count);
        Play.Tap("CreateGear");                // the grid is redrawn on the tab it shows
        Assert.All(Shown(), c => Assert.NotEqual("frame5", c.imgBg.sprite.name));
        Play.NoErrors();
    }

    [Fact]
    public void TappingAnItemShowsItsInfo()
    {
        Hero();
        var w = Db.CreateInventory(0, 0, 1);
        var info = OpenFirst("InvWeapon");

        // The shown value interpolates the template's first range by baseValue: v = min +
        // baseValue x (max - min). For example, min 10, max 20 and baseValue 0.5 give 15, shown as
        // <sprite=4>15 <color=green>(+15)</color>. Math.Round and the int cast can differ by one.
        var v = Db.Weapon[0].baseValue[0].Value[0] + w.baseValue * (Db.Weapon[0].baseValue[0].Value[1] - Db.Weapon[0].baseValue[0].Value[0]);
        // Weapon 0 sells for 100. Every property has an active, non-empty line, and this hero may
        // equip the item.
        Assert.Equal(("Weapon 0", "100<sprite=0>"), (info.txtName.text, info.txtPriceSell.text));
        Assert.Equal("<sprite=4>" + Math.Round(v, 0) + " <color=green>(+" + (int)v + ")</color>", info.txtValue.text);
        Assert.Equal(w.ArrayProperties.Length, info.txtProperties.Count(t => t.gameObject.activeSelf));
        Assert.All(info.txtProperties.Where(t => t.gameObject.activeSelf), t => Assert.False(string.IsNullOrEmpty(t.text)));
        Assert.Equal((true, false), (info.btnEquid.activeSelf, info.notAccept.activeSelf));
        Play.Tap("CloseInfoItem");
        Assert.False(info.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void EquippingAndRemovingAnItemChangesTheHeroAndIsSaved()
    {
        Hero();
        var w = Db.CreateInventory(0, 0, 1);
        var slot = Stats.slotInvTxt[0];
        OpenFirst("InvWeapon");
        // Equipping saves the id in player1 and isUse on the item, fills the weapon slot and
        // raises damage above 50. It also shows sword1, closes the info and leaves the bag at
        // 0/51.
        Play.Tap("EQuidInv");

        Assert.Equal((w.id, true), (SavedHero().idWeapon, Saved("listWeapon").listInventory.Single().isUse));
        Assert.Equal((true, false), (slot.inventory.gameObject.activeSelf, slot.txt.activeSelf));
        Assert.True(int.Parse(Stats.txtDamage.text) > 50);
        Assert.Equal("sword1", Sword());
        Assert.Equal((0, "0/51", false), (Shown().Count, Grid.txtSlot.text, Grid.mainInfoInventory.gameObject.activeSelf));

        // Removing from the slot reverses it all: the id is emptied, damage is back to 50, the
        // sword is bare and the item is back in the bag.
        Play.Tap("SlotWeapon");
        Assert.Equal((true, "Weapon 0"), (Stats.infoInventory.gameObject.activeSelf, Stats.infoInventory.txtName.text));
        Play.Tap("Remove");
        Assert.Equal(("", false), (SavedHero().idWeapon, Saved("listWeapon").listInventory.Single().isUse));
        Assert.Equal((true, "50", "sword"), (slot.txt.activeSelf, Stats.txtDamage.text, Sword()));
        Assert.Equal((1, false), (Shown().Count, Stats.infoInventory.gameObject.activeSelf));
        Play.NoErrors();
    }

    [Fact] // swapping, a full bag, another hero's weapon
    public void EquipSwapsTheOldItemBackAndRemoveNeedsRoomInTheBag()
    {
        // With a one-slot bag, each armor is equipped in turn, and the first is swapped back into
        // the bag.
        Hero(new Dictionary<string, int> { { "slotinventory", 1 } });
        var a = Db.CreateInventory(0, 1, 1);
        OpenFirst("InvArmor");
        Play.Tap("EQuidInv");
        var b = Db.CreateInventory(0, 1, 2);
        OpenFirst("InvArmor");
        Play.Tap("EQuidInv");
        Assert.Equal(b.id, SavedHero().idArmor);
        Assert.False(a.isUse);                       // the old armor is back in the bag, which is now full
        Assert.Equal("1/1", Grid.txtSlot.text);

        // The bag is full, so Remove keeps b equipped and the info open.
        Play.Tap("SlotArmor");
        Play.Tap("Remove");                          // no room for it: nothing changes
        Assert.Equal((true, b.id, true), (Stats.infoInventory.gameObject.activeSelf, SavedHero().idArmor, b.isUse));
        Play.Tap("CloseInfoEquipped");

        // The bag is cleared and an element-1 weapon added. Its info shows notAccept and hides the
        // equip button.
        Db.DeleteInventory(a.id, 1);
        Db.CreateInventory(1, 0, 1);
        var info = OpenFirst("InvWeapon");           // a weapon for another hero cannot be equipped
        Assert.Equal((true, false), (info.notAccept.activeSelf, info.btnEquid.activeSelf));
        Play.NoErrors();
    }

    [Fact]
    public void ALockedItemCannotBeSoldAndAnUnlockedOneSellsForItsPrice()
    {
        Hero();
        var w = Db.CreateInventory(0, 0, 1);
        var info = OpenFirst("InvWeapon");
        // Locking flips the button text to Unlock, shows both lock marks and saves isLock. Sell on
        // a locked item leaves the count and the gold alone.
        Play.Tap("LockBt");
        Assert.Equal(("Unlock", true, true), (info.txtLock.text, info.imgLock.activeSelf, Shown()[0].imgLock.activeSelf));
        Assert.True(Saved("listWeapon").listInventory.Single().isLock);
        Play.Tap("Sell");                             // locked: kept
        Assert.Equal((1, 0f), (Db.listWeapon.listInventory.Count, PlayerPrefs.GetFloat("gold")));

        // Once unlocked, the item sells for its 100 gold, counted in both the prefs and
        // MainMenuControl.Gold. It is then gone from the database, the save and the grid.
        Play.Tap("LockBt");
        Assert.Equal(("Lock", false), (info.txtLock.text, Saved("listWeapon").listInventory.Single().isLock));
        Play.Tap("Sell");
        Assert.Equal((100f, 100f), (PlayerPrefs.GetFloat("gold"), MainMenuControl.Instance.Gold));
        Assert.Equal((0, 0, 0, false), (Db.listWeapon.listInventory.Count, Saved("listWeapon").listInventory.Count, Shown().Count, info.gameObject.activeSelf));
        Play.NoErrors();
    }

    [Fact]
    public void UpgradingAnItemSpendsGoldAndThreeCopies()
    {
        // Four like copies and 1000 gold. The upgrade screen replaces the stats and costs 1000, in
        // white because it is affordable, at an 80% rate. It lists the other three copies.
        Hero(save: () => PlayerPrefs.SetFloat("gold", 1000));
        for (int i = 0; i < 4; i++) Db.CreateInventory(0, 0, 1);
        OpenFirst("InvWeapon");
        Play.Tap("UpgradeItem");

        var up = SelectChar.Instance.upgadeInv;
        Assert.True(up.gameObject.activeSelf);
        Assert.False(Stats.gameObject.activeSelf);
        Assert.Equal("1000<sprite=0>", up.t.text);
        Assert.Equal(Color.white, up.t.color);
        Assert.Equal("Success Rate 80%", up.tSs.text);
        Assert.Equal(3, Shown().Count);
        // Three taps move the copies into the upgrade. btupgrade1 then shows it is ready, and slot
        // 0 holds the item being raised.
        for (int i = 0; i < 3; i++) Play.Tap("ItemInv(Clone)");
        Assert.Empty(Shown());
        Assert.Equal("btupgrade1", up.btUpgrade.sprite.name);
        string target = up.listInveninUpgrade[0];

        // Forces a success. The three copies are spent, only the target remains, at curStar 1, and
        // 1000 - 1000 leaves 0 gold.
        NextRoll(true, 80);
        Play.Tap("UpgradeGo");
        var item = Assert.Single(Db.listWeapon.listInventory);
        Assert.Equal((target, 1), (item.id, item.curStar));
        Assert.Equal((1, 0f), (Saved("listWeapon").listInventory.Single().curStar, PlayerPrefs.GetFloat("gold")));
        var result = up.resultUpgrade;
        Assert.Equal((true, true), (result.gameObject.activeSelf, result.effflv.activeSelf));
        Assert.Equal(("levelup0", "star1"), (result.levelip.sprite.name, result.newItem.imgStar.sprite.name));

        Host.Run(1.1f);                               // EndEfff, by the result clip
        // After the clip, copy slots 1 and up are hidden. Oke closes the screen and returns to the
        // item's info, now at star1.
        Assert.All(up.itemInventories.Skip(1), c => Assert.False(c.gameObject.activeSelf));
        Play.Tap("Oke");
        Assert.Equal((false, true, true), (up.gameObject.activeSelf, Stats.gameObject.activeSelf, Grid.mainInfoInventory.gameObject.activeSelf));
        Assert.Equal("star1", Grid.mainInfoInventory.imgStar.sprite.name);
        Play.NoErrors();
    }

    [Fact] // what may be spent, too little gold, too few copies, taking a copy back, a failed roll
    public void UpgradeOffersOnlyLikeFreeCopiesAndNeedsThreeAndTheGold()
    {
        // 999 gold and seven weapons: one at another star, one of another element, one locked and
        // four free copies. One of the four is opened below.
        Hero(save: () => PlayerPrefs.SetFloat("gold", 999));
        Db.CreateInventory(0, 0, 2);                                 // another star
        Db.CreateInventory(1, 0, 1);                                 // another template
        Db.ChangeLockInv(Db.CreateInventory(0, 0, 1).id, 0, true);   // locked
        for (int i = 0; i < 4; i++) Db.CreateInventory(0, 0, 1);
        Play.Tap("ShowInven");
        Play.Tap("InvWeapon");
        // Picks a cell that is unlocked, star0 and acceptable, and invokes its button directly.
        Grid.listItemInventory.First(c => c.imgAva.gameObject.activeSelf && !c.imgLock.activeSelf && c.imgStar.sprite.name == "star0" && !c.notAccept.activeSelf)
            .GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Play.Tap("UpgradeItem");

        var up = SelectChar.Instance.upgadeInv;
        // 999 < 1000 paints the price red. Only the three other free star0 copies of that template
        // are offered.
        Assert.Equal((Color.red, 3), (up.t.color, Shown().Count));
        for (int i = 0; i < 3; i++) Play.Tap("ItemInv(Clone)");
        Play.Tap("UpgradeGo");                        // 999 gold: nothing
        // Gold is short, so there is no result and all seven weapons are kept.
        Assert.Equal((false, 7), (up.resultUpgrade.gameObject.activeSelf, Db.listWeapon.listInventory.Count));

        Play.Tap("UpgradeSlot1");                     // the copy goes back to the list
        Assert.Single(Shown());
        Play.Tap("UpgradeSlot0");                     // the item itself stays
        Assert.True(up.itemInventories[0].gameObject.activeSelf);
        // Setting Gold to 1000 takes effect at once. With only two copies, nothing happens and the
        // gold is kept.
        MainMenuControl.Instance.Gold = 1000;
        Play.Tap("UpgradeGo");                        // two copies: nothing
        Assert.Equal((false, 1000f), (up.resultUpgrade.gameObject.activeSelf, PlayerPrefs.GetFloat("gold")));

        // Back to three copies. A forced failure still spends the copies and the gold, leaving 7 -
        // 3 = 4 weapons and 0 gold. It shows levelup1 without the effect and leaves the target at
        // curStar 0.
        Play.Tap("ItemInv(Clone)");
        NextRoll(false, 80);
        Play.Tap("UpgradeGo");                        // the roll fails: gold and copies are spent all the same
        Assert.Equal((true, false, "levelup1"), (up.resultUpgrade.gameObject.activeSelf, up.resultUpgrade.effflv.activeSelf, up.resultUpgrade.levelip.sprite.name));
        Assert.Equal((4, 0, 0f), (Db.listWeapon.listInventory.Count, Db.GetBaseInven(up.listInveninUpgrade[0], 0).curStar, PlayerPrefs.GetFloat("gold")));
        Play.NoErrors();
    }

    [Fact]
    public void UpgradingTheHeroSpendsShardsAndGoldAndRaisesItsStats()
    {
        // 12 shards against the 10 needed, and 1500 gold against 1000. Level 1 shows 50 damage, 5
        // armor and 500 HP.
        Hero(new Dictionary<string, int> { { "jigplayer1", 12 } }, () => PlayerPrefs.SetFloat("gold", 1500));
        Assert.Equal(("Lvl. 1", "12/10", "1000 <sprite=0>"), (Stats.txtLvl.text, Stats.txtCountJigChar.text, Stats.txtPriceUpgrade.text));
        Assert.Equal(Color.white, Stats.txtPriceUpgrade.color);
        Assert.Equal(("50", "5", "500"), (Stats.txtDamage.text, Stats.txtArmor.text, Stats.txtHp.text));

        // One upgrade: 12 - 10 leaves 2 of the next 20 shards, and 1500 - 1000 leaves 500 gold.
        // That is short of the new price of 2000, so the price turns red. Stats become 55, 6 and
        // 550, and levelChar 1 with one skill point is saved; Lvl. shows levelChar + 1.
        Play.Tap("UpgradeChar");
        Assert.Equal(("Lvl. 2", "2/20", "2000 <sprite=0>"), (Stats.txtLvl.text, Stats.txtCountJigChar.text, Stats.txtPriceUpgrade.text));
        Assert.Equal(("55", "6", "550"), (Stats.txtDamage.text, Stats.txtArmor.text, Stats.txtHp.text));
        Assert.Equal((500f, 2, Color.red), (PlayerPrefs.GetFloat("gold"), PlayerPrefs.GetInt("jigplayer1"), Stats.txtPriceUpgrade.color));
        Assert.Equal((1, 1), (SavedHero().levelChar, SavedHero().skillPoint));
        Assert.Equal("1", SelectChar.Instance.skillCharControl.skillpointText.text);
        Play.NoErrors();
    }

    [Fact] // shards or gold short, the last level, the price colour following the gold
    public void TheHeroIsNotUpgradedWithoutShardsAndGoldNorPastLevel20()
    {
        // With 9 of 10 shards the price is red despite 5000 gold, and the tap changes nothing.
        Hero(new Dictionary<string, int> { { "jigplayer1", 9 } }, () => PlayerPrefs.SetFloat("gold", 5000));
        Assert.Equal(Color.red, Stats.txtPriceUpgrade.color);
        Play.Tap("UpgradeChar");
        Assert.Equal(("Lvl. 1", 5000f), (Stats.txtLvl.text, PlayerPrefs.GetFloat("gold")));

        // With 10 shards the gold decides. At 999 the price stays red and the tap is refused;
        // setting Gold to 1000 turns the price white at once.
        PlayerPrefs.SetInt("jigplayer1", 10);
        MainMenuControl.Instance.Gold = 999;
        Assert.Equal(Color.red, Stats.txtPriceUpgrade.color);
        Play.Tap("UpgradeChar");
        Assert.Equal(("Lvl. 1", 10), (Stats.txtLvl.text, PlayerPrefs.GetInt("jigplayer1")));
        MainMenuControl.Instance.Gold = 1000;
        Assert.Equal(Color.white, Stats.txtPriceUpgrade.color);

        // From levelChar 18 with ample shards and gold, one tap reaches Lvl. 20 and hides the
        // upgrade button, which no longer takes taps. A save already at 19 opens the same way.
        Hero(new Dictionary<string, int> { { "jigplayer1", 400 } }, () => { PlayerPrefs.SetString("player1", "{\"levelChar\":18}"); PlayerPrefs.SetFloat("gold", 40000); });
        Play.Tap("UpgradeChar");
        Assert.Equal(("Lvl. 20", false), (Stats.txtLvl.text, Stats.btnUpgrade.activeSelf));
        Assert.False(Host.Tap("UpgradeChar"), "no upgrade past level 20");
        Hero(save: () => PlayerPrefs.SetString("player1", "{\"levelChar\":19}"));
        Assert.Equal(("Lvl. 20", false), (Stats.txtLvl.text, Stats.btnUpgrade.activeSelf));
        Play.NoErrors();
    }

    [Fact]
    public void SkillsShowTheirInfoAndRiseWithASkillPoint()
    {
        // One skill point. The skill page is shown by default, and the two tab buttons swap
        // sprites between tab0 and tab1.
        Hero(save: () => PlayerPrefs.SetString("player1", "{\"skillPoint\":1}"));
        var skills = SelectChar.Instance.skillCharControl;
        var info = skills.infoskill;
        Assert.True(skills.gameObject.activeSelf);
        Play.Tap("ShowInven");
        Assert.Equal((false, true), (skills.gameObject.activeSelf, Grid.gameObject.activeSelf));
        Assert.Equal(("tab1", "tab0"), (SelectChar.Instance.skillBt.bt.sprite.name, SelectChar.Instance.inventoryBt.bt.sprite.name));
        Play.Tap("ShowSkill");
        Assert.True(skills.gameObject.activeSelf);
        Assert.Equal(("tab0", "tab1"), (SelectChar.Instance.skillBt.bt.sprite.name, SelectChar.Instance.inventoryBt.bt.sprite.name));

        // Row 0 starts at Lvl.1 with an Upgrade button. Row 4 is locked and shows Awaken.
        var row = skills.listSkillUi[0];
        Assert.Equal(("Lvl.1", "Upgrade", "skillbt0"), (row.levelText.text, row.txtBt.text, row.imgBt.sprite.name));
        Assert.Equal(("Lock", "Awaken"), (skills.listSkillUi[4].levelText.text, skills.listSkillUi[4].txtBt.text));
        // skill1 is 150% and 6 s at level 1, and 175% and 5.5 s at level 2. Each level adds 25%
        // and takes off 0.5 s, so level 3 reads 200%.
        Play.Tap("ShowSkill1");
        Host.Run(1);
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal(("Lvl.1", "150%", "6s", "Lvl.2", "175%", "5.5s"), (info.curL.text, info.curD.text, info.curC.text, info.nextL.text, info.nextD.text, info.nextC.text));

        // Spending the point saves levelSkill1 as 1 and skillPoint as 0, and both the row and the
        // open info move up a level.
        Play.Tap("UpGradeSkill1");
        Host.Run(1);
        Assert.Equal((1, 0, "0"), (SavedHero().levelSkill1, SavedHero().skillPoint, skills.skillpointText.text));
        Assert.Equal(("Lvl.2", "Damage 175%. Cooldown 5.5s.", "skillbt1"), (row.levelText.text, row.desText.text, row.imgBt.sprite.name));
        Assert.Equal(("Lvl.2", "Lvl.3", "200%"), (info.curL.text, info.nextL.text, info.nextD.text));

        Play.Tap("UpGradeSkill2");                    // no point left
        Assert.Equal("Lvl.1", skills.listSkillUi[1].levelText.text);
        Play.Tap("ShowSkill1");                       // the open row closes
        Host.Run(1);
        Assert.False(info.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void AChestRollGrantsWhatItDrewAndKeepsTheStreak()
    {
        // Thirty rolls of chest 0, each granted at once, as a win would do.
        Hero();
        var box = OpenBox.Instance.boxDatabase.First(b => b.id == 0);
        float gold = 0; int shards = 0, items = 0;
        for (int i = 0; i < 30; i++)
        {
            int streak = PlayerPrefs.GetInt("openbox");
            var v = OpenBox.Instance.OpenBoxFunc(0, false);      // as the win screen rolls a won chest
            var entry = box.Item.First(e => e.id == v.id);
            Assert.InRange(v.count, (int)entry.count[0], (int)entry.count[1]);
            // openbox is a streak. It resets to 0 on an isRes entry and otherwise grows by one up
            // to 10: 9 becomes 10, and 10 stays 10.
            Assert.Equal(entry.isRes ? 0 : Math.Min(streak + 1, 10), PlayerPrefs.GetInt("openbox"));
            OpenBox.Instance.CreateRewardedBox(v);
            // Reward id 101 is gold and 106 is shards. Any other id is an item, counted one per
            // unit. The totals are checked against gold, jigplayer1 and the item lists.
            if (v.id == 101) gold += v.count; else if (v.id == 106) shards += v.count; else items += v.count;
            Assert.NotNull(OpenBox.Instance.GetInfoItem(v.id).name);
        }
        Assert.True(gold > 0 && shards > 0 && items > 0);
        Assert.Equal((gold, shards, items), (PlayerPrefs.GetFloat("gold"), PlayerPrefs.GetInt("jigplayer1"), AllItems().Count()));
        Play.NoErrors();
    }

    [Fact] // the reward numbering, a roll that does not count, an unknown chest
    public void RewardIdsNameTheirItemAndRollsWithoutStreakLeaveIt()
    {
        Hero();
        // A count of 2 grants two armors, both template 1 at curStar 2, and GetInfoItem names the
        // reward after that template with star2. Id 100 reads as a four-star Accessory4, and 101,
        // the gold, has no star sprite.
        OpenBox.Instance.CreateRewardedBox(new ValueBox { id = 37, count = 2 });   // n = 36: armor 1, 3 stars
        Assert.Equal(2, Db.listArmor.listInventory.Count);
        Assert.All(Db.listArmor.listInventory, b => Assert.Equal((1, 2), (b.indexInventory, b.curStar)));
        var t = OpenBox.Instance.GetInfoItem(37);
        Assert.Equal((Db.Armor[1].name, "star2"), (t.name, t.sprStar.name));
        Assert.Equal(("star4", "Accessory4"), (OpenBox.Instance.GetInfoItem(100).sprStar.name, OpenBox.Instance.GetInfoItem(100).name));
        Assert.Null(OpenBox.Instance.GetInfoItem(101).sprStar);

        // With true, the streak stays at 4 unless the drawn entry resets it.
        PlayerPrefs.SetInt("openbox", 4);
        var v = OpenBox.Instance.OpenBoxFunc(3, true);
        bool reset = OpenBox.Instance.boxDatabase.First(b => b.id == 3).Item.First(e => e.id == v.id).isRes;
        Assert.Equal(reset ? 0 : 4, PlayerPrefs.GetInt("openbox"));
        // An unknown chest, 42, gives id 0 and leaves the streak alone.
        PlayerPrefs.SetInt("openbox", 4);
        Assert.Equal(0, OpenBox.Instance.OpenBoxFunc(42).id);
        Assert.Equal(4, PlayerPrefs.GetInt("openbox"));
        Play.NoErrors();
    }

    [Fact]
    public void ShopTabsFillTheFourEntries()
    {
        Shop();
        var shop = MainMenuControl.Instance.shopControl;
        var e = shop.itemShops;
        // On the weapon tab the normal chest costs 3000 gold and the epic one 300 gems. The active
        // tab's button shows shoptab0 and the others shoptab1.
        Assert.Equal(("Weapon Normal", "3000<sprite=0>", "300<sprite=1>"), (e[0].name.text, e[0].prices.text, e[2].prices.text));
        Assert.Equal("shoptab0", shop.bt[0].imgBt.sprite.name);

        // Each tab renames the four entries. The armor tab has a normal chest, a pack of four
        // normals and an epic; the jewel tab's fourth entry is a pack of four epics.
        Play.Tap("OpenArmor");
        Assert.Equal(("Armor Normal", "4 Armor Normal", "Armor Epic"), (e[0].name.text, e[1].name.text, e[2].name.text));
        Assert.Equal(("shoptab1", "shoptab0"), (shop.bt[0].imgBt.sprite.name, shop.bt[1].imgBt.sprite.name));
        Play.Tap("OpenJewel");
        Assert.Equal("4 Jewel Epic", e[3].name.text);
        // Gem packs are priced in dollars and show no stars, and the star counts hide along with
        // the stars. Gold pack 4 gives 100000 gold for 2500 gems. Back on the weapon tab, the
        // stars show again.
        Play.Tap("OpenGem");
        Assert.Equal(("Gems Pack #1", "500<sprite=1>", "2.99$", false), (e[0].name.text, e[0].txtGach.text, e[0].prices.text, e[0].star[0].activeSelf));
        Assert.False(e[0].txtstar1.gameObject.activeInHierarchy);                // the star counts hide with their stars
        Play.Tap("OpenGold");
        Assert.Equal(("Gold Pack #4", "100000<sprite=0>", "2500<sprite=1>"), (e[3].name.text, e[3].txtGach.text, e[3].prices.text));
        Assert.Equal("shoptab0", shop.bt[4].imgBt.sprite.name);
        Play.Tap("OpenWeapon");
        Assert.True(e[0].star[0].activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void BuyingAChestOpensItAndGrantsItsItems()
    {
        Shop(gold: 3000);
        var shop = MainMenuControl.Instance.shopControl;
        var rw = shop.rewared;
        // 3000 gold buys chest 0 exactly, leaving 0. The reward screen replaces the shop and the
        // box opens, granting 2 to 3 weapons and nothing else.
        Play.Tap("BuyItem0");
        Assert.Equal((0f, true, false, true), (PlayerPrefs.GetFloat("gold"), shop.rew.activeSelf, shop.obj.activeSelf, rw.openboxObj.activeSelf));
        int n = Db.listWeapon.listInventory.Count;
        Assert.InRange(n, 2, 3);
        Assert.Equal(n, AllItems().Count());

        Host.Run(1.1f);                               // ShowItem, by the opening clip
        // Each granted item is shown once the clip has run. With no box left, CallOpenBox shows
        // the summary, with one starred card per item.
        Assert.Equal(n, rw.rewardedBox.Count(b => b.gameObject.activeSelf));
        Play.Tap("CallOpenBox");                      // no box left: the summary
        Assert.Equal((true, n), (rw.rewardObj.activeSelf, rw.rewaredBoxesEnd.Count(b => b.gameObject.activeInHierarchy)));
        Assert.All(rw.rewaredBoxesEnd.Take(n), b => Assert.StartsWith("star", b.sprStar.sprite.name));
        Assert.False(Host.Tap("CloseRw"));            // held for a second
        Host.Run(1);
        // After that second, CloseRw goes back to the shop.
        Play.Tap("CloseRw");
        Assert.Equal((true, false), (shop.obj.activeSelf, shop.rew.activeSelf));
        Play.Tap("BuyItem0");                         // no gold left, nor gems for the epic one
        Play.Tap("BuyItem2");
        Assert.Equal((false, n), (shop.rew.activeSelf, AllItems().Count()));
        Play.NoErrors();
    }

    [Fact] // a pack of four chests, paid in gems
    public void APackOfFourChestsOpensOneByOneAndSumsUp()
    {
        // 1200 gems buy the armor pack of four and spend them all. 8 to 12 armors come out, 2 to 3
        // per chest.
        Shop(gem: 1200);
        var rw = MainMenuControl.Instance.shopControl.rewared;
        Play.Tap("OpenArmor");
        Play.Tap("BuyItem3");
        Assert.Equal(0f, PlayerPrefs.GetFloat("gem"));
        int n = Db.listArmor.listInventory.Count;
        Assert.InRange(n, 8, 12);
        int shown = 0;
        // Each chest is shown after its clip, and CallOpenBox moves on to the next. The cards
        // shown add up to the items granted, and so does the final summary.
        for (int box = 0; box < 4; box++)
        {
            Host.Run(1.1f);
            shown += rw.rewardedBox.Count(b => b.gameObject.activeSelf);
            Play.Tap("CallOpenBox");
        }
        Assert.Equal((n, true, n), (shown, rw.rewardObj.activeSelf, rw.rewaredBoxesEnd.Count(b => b.gameObject.activeInHierarchy)));
        Play.NoErrors();
    }

    [Fact]
    public void GoldIsBoughtWithGems()
    {
        Shop(gem: 500);
        Play.Tap("OpenGold");
        // Gold pack 1 costs 300 gems for 10000 gold, leaving 500 - 300 = 200 gems.
        Play.Tap("BuyItem0");
        Assert.Equal((200f, 10000f), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetFloat("gold")));
        Play.Tap("BuyItem0");                         // 300 gems needed, 200 left
        Assert.Equal((200f, 10000f), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetFloat("gold")));
        // Two seconds later, the menu's counters read 10000 and 200.
        Host.Run(2);
        Assert.Equal(("10000", "200"), (MainMenuControl.Instance.txtGold.text, MainMenuControl.Instance.txtGem.text));
        Play.NoErrors();
    }

    [Fact]
    public void GemsAreBoughtFromTheStoreAndAddedOnlyWhenPaid()
    {
        Shop();
        Play.Tap("OpenGem");
        // BuyItem1 on the gem tab sends a store request for gem2. Without payment, no gems are
        // added.
        Play.Tap("BuyItem1");
        Assert.Equal(new[] { "gem2" }, UnityEngine.Purchasing.AppStore.requests);
        Assert.Equal(0f, PlayerPrefs.GetFloat("gem"));  // unpaid

        // With test payments on, BuyItem3's purchase completes at once and adds 6500 gems to both
        // the prefs and MainMenuControl.Gem.
        UnityEngine.Purchasing.AppStore.PayForTest(true);
        Play.Tap("BuyItem3");
        Assert.Equal((6500f, 6500f), (PlayerPrefs.GetFloat("gem"), MainMenuControl.Instance.Gem));
        Play.NoErrors();
    }
}
