/*
 * Runs an item upgrade panel with one base item in slot 0 and material items in the other
 * itemInventories slots, and keeps their ids at the same indexes in listInveninUpgrade. Init loads
 * the base item and shows its gold price and displayed success rate, taking them from the
 * InventoryDatabase table picked by typeInventory (0 Weapon, 1 Armor, 2 Ring, 3 Accessory) at
 * indexInventory and curStar. AddInventory and RemoveInventory fill and clear slots, and the
 * button sprite switches by CheckCount. Upgrade charges gold, rolls against the real rate,
 * upgrades the item on success and deletes the materials either way. EndEfff and Close then reset
 * the panel and hand the item back to the SelectChar views.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgadeInv : MonoBehaviour
{
    /// <summary>
    /// Init and Close both create this with four entries, at index 0 the base item and at 1 to 3
    /// the materials. AddInventory and RemoveInventory index itemInventories with the same i, so
    /// the two arrays only stay aligned when itemInventories also has four slots.
    /// </summary>
    public string[] listInveninUpgrade;
    /// <summary>
    /// Slot views whose active state is what AddInventory and CheckCount treat as filled or empty.
    /// </summary>
    public itemInventory[] itemInventories;
    public TextMeshProUGUI t;
    public Text tSs;
    /// <summary>
    /// The base item being upgraded, which Init sets, Upgrade and Close read, and the end of Close
    /// sets back to null.
    /// </summary>
    BaseInventory b;
    public Image btUpgrade;
    /// <summary>
    /// Index 0 is the look while any slot is empty and index 1 the look when every slot is filled.
    /// </summary>
    public Sprite[] sprUpgrade;

    /// <summary>
    /// Upgrade plays "resultupgradeidle" on animResult after calling InitSucces or InitFail here,
    /// and EndEfff plays "resultupgraderun".
    /// </summary>
    public ResultUpgrade resultUpgrade;
    public Animator animResult;
    /// <summary>
    /// Every Upgrade that gets past the gold check turns this on, and only Close turns it off.
    /// </summary>
    public GameObject eff;

    public void Init(BaseInventory inventory)
    {
        // A fresh id list starts with only the base id at index 0, and the remaining entries stay
        // null.
        gameObject.SetActive(true);
        b = inventory;
        listInveninUpgrade = new string[4];
        listInveninUpgrade[0] = inventory.id;
        itemInventories[0].Init(inventory, true);

        // Every material slot is reset and hidden, so opening the panel on a new item drops any
        // earlier materials.
        for (int i = 1; i < itemInventories.Length; i++)
        {
            itemInventories[i].Init(null, false);
            itemInventories[i].gameObject.SetActive(false);
        }

        if (!CheckCount())
        {
            btUpgrade.sprite = sprUpgrade[0];
        }
        else
        {
            btUpgrade.sprite = sprUpgrade[1];
        }

        // For example, a Ring (type 2) at curStar 2 shows Ring[indexInventory].priceUpgrade[2]
        // followed by the TMP sprite tag, in red when that price is more than
        // MainMenuControl.Instance.Gold. The priceUpgrade and rateUpgradeView arrays need an entry
        // for the current star, and a type outside 0 to 3 leaves both labels with their old text.
        switch (inventory.typeInventory)
        {
            case 0:
                t.text = InventoryDatabase.Instance.Weapon[inventory.indexInventory].priceUpgrade[inventory.curStar] + "<sprite=0>";
                if (InventoryDatabase.Instance.Weapon[inventory.indexInventory].priceUpgrade[inventory.curStar] > MainMenuControl.Instance.Gold)
                {
                    t.color = Color.red;
                }
                else
                {
                    t.color = Color.white;
                }
                // rateUpgradeView is only displayed, while Upgrade rolls against rateUpgradeReal,
                // so the shown rate and the rate used can differ.
                tSs.text = "Success Rate " + InventoryDatabase.Instance.Weapon[inventory.indexInventory].rateUpgradeView[inventory.curStar] + "%";
                break;
            case 1:
                t.text = InventoryDatabase.Instance.Armor[inventory.indexInventory].priceUpgrade[inventory.curStar] + "<sprite=0>";
                if (InventoryDatabase.Instance.Armor[inventory.indexInventory].priceUpgrade[inventory.curStar] > MainMenuControl.Instance.Gold)
                {
                    t.color = Color.red;
                }
                else
                {
                    t.color = Color.white;
                }
                tSs.text = "Success Rate " + InventoryDatabase.Instance.Armor[inventory.indexInventory].rateUpgradeView[inventory.curStar] + "%";
                break;
            case 2:
                t.text = InventoryDatabase.Instance.Ring[inventory.indexInventory].priceUpgrade[inventory.curStar] + "<sprite=0>";
                if (InventoryDatabase.Instance.Ring[inventory.indexInventory].priceUpgrade[inventory.curStar] > MainMenuControl.Instance.Gold)
                {
                    t.color = Color.red;
                }
                else
                {
                    t.color = Color.white;
                }
                tSs.text = "Success Rate " + InventoryDatabase.Instance.Ring[inventory.indexInventory].rateUpgradeView[inventory.curStar] + "%";
                break;
            case 3:
                t.text = InventoryDatabase.Instance.Accessory[inventory.indexInventory].priceUpgrade[inventory.curStar] + "<sprite=0>";
                if (InventoryDatabase.Instance.Accessory[inventory.indexInventory].priceUpgrade[inventory.curStar] > MainMenuControl.Instance.Gold)
                {
                    t.color = Color.red;
                }
                else
                {
                    t.color = Color.white;
                }
                tSs.text = "Success Rate " + InventoryDatabase.Instance.Accessory[inventory.indexInventory].rateUpgradeView[inventory.curStar] + "%";
                break;
        }


    }

    /// <summary>
    /// Puts b into the first hidden slot from index 1 upward. When every material slot is already
    /// visible, b is not placed, but the button sprite and the inventory list still refresh.
    /// </summary>
    public void AddInventory(BaseInventory b)
    {
        for (int i = 1; i < itemInventories.Length; i++)
        {
            if (!itemInventories[i].gameObject.activeInHierarchy)
            {
                itemInventories[i].Init(b, true);
                // The id goes in at the slot's own index so RemoveInventory can clear both with
                // one index.
                listInveninUpgrade[i] = b.id;
                break;
            }
        }

        if (!CheckCount())
        {
            btUpgrade.sprite = sprUpgrade[0];
        }
        else
        {
            btUpgrade.sprite = sprUpgrade[1];
        }
        // Refreshes the inventory list with b and the current id list, which now includes b.id.
        SelectChar.Instance.inventoryControl.Show(b, listInveninUpgrade);
    }

    /// <summary>
    /// Scans every index, 0 included, and clears each one whose id equals b.id, so removing the
    /// base item's id also empties and hides slot 0.
    /// </summary>
    public void RemoveInventory(BaseInventory b)
    {
        for (int i = 0; i < listInveninUpgrade.Length; i++)
        {
            if (b.id == listInveninUpgrade[i])
            {
                // A cleared entry becomes string.Empty, while entries that Init or Close create
                // fresh are null.
                listInveninUpgrade[i] = string.Empty;
                itemInventories[i].Init(null, false);
                itemInventories[i].gameObject.SetActive(false);
            }
        }

        if (!CheckCount())
        {
            btUpgrade.sprite = sprUpgrade[0];
        }
        else
        {
            btUpgrade.sprite = sprUpgrade[1];
        }
        SelectChar.Instance.inventoryControl.Show(b, listInveninUpgrade);
    }

    /// <summary>
    /// Returns true only when every slot object, slot 0 included, is active in the hierarchy. One
    /// hidden slot makes it false, and since activeInHierarchy also depends on parent objects, it
    /// is false while the panel itself is inactive.
    /// </summary>
    bool CheckCount()
    {
        for (int i = 0; i < itemInventories.Length; i++)
        {
            if (!itemInventories[i].gameObject.activeInHierarchy)
            {
                return false;
            }
        }
        return true;

    }

    /// <summary>
    /// Close reads b, so it needs an earlier Init; b is null after the end of this method, and a
    /// second Close with no Init in between throws at b.typeInventory. It resets the id list and
    /// slots, switches the backgrounds back, and then refreshes whichever view shows b.
    /// </summary>
    public void Close()
    {
        listInveninUpgrade = new string[4];
        eff.SetActive(false);

        for (int i = 0; i < itemInventories.Length; i++)
        {
            itemInventories[i].Init(null, false);
            itemInventories[i].gameObject.SetActive(false);
        }
        SelectChar.Instance.bgMain.enabled = true;
        SelectChar.Instance.bgUpgrade.enabled = false;

        // When b is the item the player has equipped in its type's slot, statsChar applies it
        // again with ChangeInv and shows its info; otherwise the inventory's info panel shows it.
        // For example, type 1 compares b.id with basePlayer.idArmor.
        switch (b.typeInventory)
        {
            case 0:
                if (b.id == SelectChar.Instance.basePlayer.idWeapon)
                {
                    SelectChar.Instance.statsChar.ChangeInv(b.id, b.typeInventory);
                    SelectChar.Instance.statsChar.infoInventory.Init(b);
                }
                else
                {
                    SelectChar.Instance.inventoryControl.mainInfoInventory.Init(b);
                }
                break;
            case 1:
                if (b.id == SelectChar.Instance.basePlayer.idArmor)
                {
                    SelectChar.Instance.statsChar.ChangeInv(b.id, b.typeInventory);
                    SelectChar.Instance.statsChar.infoInventory.Init(b);
                }
                else
                {
                    SelectChar.Instance.inventoryControl.mainInfoInventory.Init(b);
                }
                break;
            case 2:
                if (b.id == SelectChar.Instance.basePlayer.idRing)
                {
                    SelectChar.Instance.statsChar.ChangeInv(b.id, b.typeInventory);
                    SelectChar.Instance.statsChar.infoInventory.Init(b);
                }
                else
                {
                    SelectChar.Instance.inventoryControl.mainInfoInventory.Init(b);
                }
                break;
            case 3:
                if (b.id == SelectChar.Instance.basePlayer.idAccessory)
                {
                    SelectChar.Instance.statsChar.ChangeInv(b.id, b.typeInventory);
                    SelectChar.Instance.statsChar.infoInventory.Init(b);
                }
                else
                {
                    SelectChar.Instance.inventoryControl.mainInfoInventory.Init(b);
                }
                break;
        }
        b = null;

        // Brings back the character screen's buttons and stats panel and the earlier inventory
        // view, then hides the upgrade panel.
        SelectChar.Instance.skillBt.gameObject.SetActive(true);
        SelectChar.Instance.inventoryBt.gameObject.SetActive(true);
        SelectChar.Instance.CloseUpgradeBt.SetActive(false);
        SelectChar.Instance.statsChar.gameObject.SetActive(true);
        SelectChar.Instance.inventoryControl.ShowOld();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns 0 when id is the base item, -1 when it is one of the materials and 1 otherwise. For
    /// example, with the list {"a","b",null,null}, "a" gives 0, "b" gives -1 and "c" gives 1. Index
    /// 0 is checked first, so an id stored both at 0 and at a later index gives 0.
    /// </summary>
    public int CheckInList(string id)
    {
        int result = 1;
        if (id == listInveninUpgrade[0])
        {
            result = 0;
        }
        else
        {
            for (int i = 1; i < listInveninUpgrade.Length; i++)
            {
                if (id == listInveninUpgrade[i])
                {
                    result = -1;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Does nothing unless CheckCount is true and the price for b's current star is no more than
    /// MainMenuControl.Instance.Gold. Each of the four cases runs the same flow against its own
    /// table.
    /// </summary>
    public void Upgrade()
    {
        if (CheckCount())
        {
            switch (b.typeInventory)
            {
                case 0:
                    if (InventoryDatabase.Instance.Weapon[b.indexInventory].priceUpgrade[b.curStar] <= MainMenuControl.Instance.Gold)
                    {
                        // The new gold total comes from the float stored under the PlayerPrefs key
                        // "gold" minus the price, while the affordability check above reads
                        // MainMenuControl.Instance.Gold.
                        MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - InventoryDatabase.Instance.Weapon[b.indexInventory].priceUpgrade[b.curStar];

                        // Unity's float Random.Range includes both ends, so the roll falls in 0 to
                        // 100 and succeeds when it is at or below the real rate. For example, with
                        // a rate of 30, a roll of 30.0 succeeds and 30.1 fails, and a rate of 100
                        // always succeeds.
                        if (Random.Range(0, 100f) <= InventoryDatabase.Instance.Weapon[b.indexInventory].rateUpgradeReal[b.curStar])
                        {
                            // UpgradeInv gets b before the materials are deleted and before the
                            // success result is shown.
                            InventoryDatabase.Instance.UpgradeInv(b);
                            // The materials are used up on success and on failure alike, and each
                            // stored entry from index 1 is passed as it stands.
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            eff.SetActive(true);

                            resultUpgrade.InitSucces(b);
                            animResult.Play("resultupgradeidle");
                        }
                        else
                        {
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            eff.SetActive(true);
                            resultUpgrade.InitFail(b);
                            animResult.Play("resultupgradeidle");
                        }
                    }
                    break;
                // This is the weapon flow run against the Armor table.
                case 1:
                    if (InventoryDatabase.Instance.Armor[b.indexInventory].priceUpgrade[b.curStar] <= MainMenuControl.Instance.Gold)
                    {
                        MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - InventoryDatabase.Instance.Armor[b.indexInventory].priceUpgrade[b.curStar];
                        if (Random.Range(0, 100f) <= InventoryDatabase.Instance.Armor[b.indexInventory].rateUpgradeReal[b.curStar])
                        {
                            InventoryDatabase.Instance.UpgradeInv(b);
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            resultUpgrade.InitSucces(b);
                            eff.SetActive(true);
                            animResult.Play("resultupgradeidle");
                        }
                        else
                        {
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            resultUpgrade.InitFail(b);
                            eff.SetActive(true);
                            animResult.Play("resultupgradeidle");
                        }
                    }
                    break;
                // This is the weapon flow run against the Ring table.
                case 2:
                    if (InventoryDatabase.Instance.Ring[b.indexInventory].priceUpgrade[b.curStar] <= MainMenuControl.Instance.Gold)
                    {
                        MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - InventoryDatabase.Instance.Ring[b.indexInventory].priceUpgrade[b.curStar];
                        if (Random.Range(0, 100f) <= InventoryDatabase.Instance.Ring[b.indexInventory].rateUpgradeReal[b.curStar])
                        {
                            InventoryDatabase.Instance.UpgradeInv(b);
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            resultUpgrade.InitSucces(b);
                            eff.SetActive(true);
                            animResult.Play("resultupgradeidle");
                        }
                        else
                        {
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            resultUpgrade.InitFail(b);
                            eff.SetActive(true);
                            animResult.Play("resultupgradeidle");
                        }
                    }
                    break;
                // This is the weapon flow run against the Accessory table.
                case 3:
                    if (InventoryDatabase.Instance.Accessory[b.indexInventory].priceUpgrade[b.curStar] <= MainMenuControl.Instance.Gold)
                    {
                        MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - InventoryDatabase.Instance.Accessory[b.indexInventory].priceUpgrade[b.curStar];
                        if (Random.Range(0, 100f) <= InventoryDatabase.Instance.Accessory[b.indexInventory].rateUpgradeReal[b.curStar])
                        {
                            InventoryDatabase.Instance.UpgradeInv(b);
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            resultUpgrade.InitSucces(b);
                            eff.SetActive(true);
                            animResult.Play("resultupgradeidle");
                        }
                        else
                        {
                            for (int i = 1; i < listInveninUpgrade.Length; i++)
                            {
                                InventoryDatabase.Instance.DeleteInventory(listInveninUpgrade[i], b.typeInventory);
                            }
                            resultUpgrade.InitFail(b);
                            eff.SetActive(true);
                            animResult.Play("resultupgradeidle");
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Hides material slots 1 to 3 once a result has shown, sets the button back to its not-ready
    /// sprite and plays the closing result animation. listInveninUpgrade keeps the old material ids
    /// until the next Close or Init.
    /// </summary>
    public void EndEfff()
    {

        // The loop bound comes from the id list but indexes itemInventories, which relies on both
        // having four entries.
        for (int i = 1; i < listInveninUpgrade.Length; i++)
        {
            itemInventories[i].gameObject.SetActive(false);
        }
        btUpgrade.sprite = sprUpgrade[0];
        animResult.Play("resultupgraderun");

    }
}
