/*
 * Shows one selected character's level, upgrade progress, equipped items and final stats, and lets
 * the player equip items or level the character up. Init, ChangeInv and UpgradeChar each read the
 * character data from slChar, look up the summed item bonuses from InventoryDatabase, and rewrite
 * the Hp, Damage and Armor labels with the same formula. Upgrade progress comes from a PlayerPrefs
 * integer keyed "jig" plus the player name, compared against the pieceChar and priceUpgrade arrays
 * indexed by the zero-based levelChar. Init must run before the other methods so the slots and
 * labels start filled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StatsChar : MonoBehaviour
{
    /// <summary>
    /// Four slot views indexed by item type: 0 weapon, 1 armor, 2 ring, 3 accessory.
    /// </summary>
    public ItemInventoryInChar[] slotInvTxt;
    public Text txtLvl;
    public Text txtDamage;
    public Text txtArmor;
    public Text txtHp;
    public Text txtCountJigChar;
    public TMPro.TextMeshProUGUI txtPriceUpgrade;
    public barControl bar;
    public SelectChar slChar;
    public GameObject btnUpgrade;
    public InfoInventory infoInventory;

    /// <summary>
    /// Working totals, overwritten by each refresh before they are formatted into the stat labels.
    /// </summary>
    float Hp;
    float Damage;
    float Armor;

    /// <summary>
    /// Summed bonuses of the four equipped items, fetched again on every refresh.
    /// </summary>
    public ValueInventory valueInventory;
    /// <summary>
    /// Enabled on each successful upgrade.
    /// </summary>
    public GameObject par;
    public void Init()
    {
        //set slot
        slotInvTxt[0].Init(slChar.basePlayer.idWeapon,0);
        slotInvTxt[1].Init(slChar.basePlayer.idArmor, 1);
        slotInvTxt[2].Init(slChar.basePlayer.idRing, 2);
        slotInvTxt[3].Init(slChar.basePlayer.idAccessory, 3);

        // levelChar is zero-based, so 19 is the level shown as "Lvl. 20"; from there the upgrade
        // button stays hidden.
        if (slChar.basePlayer.levelChar >= 19)
        {
            if (btnUpgrade.activeInHierarchy)
            {
                btnUpgrade.SetActive(false);
            }
           
        }
        else
        {
            if (btnUpgrade.activeInHierarchy == false)
            {
                btnUpgrade.SetActive(true);
            }
           
        }

        //level
        txtLvl.text = "Lvl. " + (slChar.basePlayer.levelChar + 1);

        //jigchar
        txtCountJigChar.text = PlayerPrefs.GetInt("jig" + slChar.player.name) + "/" + slChar.player.pieceChar[slChar.basePlayer.levelChar];

        //bar
        bar.ChangeHorizontal((float)PlayerPrefs.GetInt("jig"+slChar.player.name)/(float)slChar.player.pieceChar[slChar.basePlayer.levelChar]);

        //price upgrade
        txtPriceUpgrade.text = slChar.player.priceUpgrade[slChar.basePlayer.levelChar]+" <sprite=0>";
        // White means the player has both enough pieces and enough gold; red means at least one is
        // short.
        if (CheckUpgradeChar())
        {
            txtPriceUpgrade.color = Color.white;
        }
        else
        {
            txtPriceUpgrade.color = Color.red;
        }

        Hp = slChar.player.ArrayHp[slChar.basePlayer.levelChar];
        Damage = slChar.player.ArrayDamage[slChar.basePlayer.levelChar];
        Armor = slChar.player.ArrayArmor[slChar.basePlayer.levelChar];



        valueInventory = InventoryDatabase.Instance.GetValueInventory(slChar.basePlayer.idWeapon, slChar.basePlayer.idArmor, slChar.basePlayer.idRing, slChar.basePlayer.idAccessory);

        // The whole right side uses the base value read above, so the percentage applies to the
        // base only, not to the flat bonus. Armor example: base 50, armorConstant 5, armorPer/100
        // = 0.1, armorPerLv 2, levelChar 4 gives 50 + 5 + 5 + 2 * 5 = 70.
        Damage = Damage + valueInventory.increaseDamageConstant + Damage * (valueInventory.increaseDamagePer/100);
        Armor = Armor + valueInventory.armorConstant + Armor * (valueInventory.armorPer/100) + (valueInventory.armorPerLv * (slChar.basePlayer.levelChar +1));
        Hp = Hp + valueInventory.HpConstant + Hp * (valueInventory.hpPer / 100) + (valueInventory.hpPerLv * (slChar.basePlayer.levelChar + 1));

        

        // Rounded to whole numbers for display only; the stored fields keep their fractions.
        txtDamage.text = Math.Round(Damage,0).ToString();
        txtHp.text = Math.Round(Hp,0).ToString();
        txtArmor.text = Math.Round(Armor,0).ToString();

        //Change Wepon
        if (slChar.basePlayer.idWeapon != string.Empty && slChar.basePlayer.idWeapon != null)
        {
            // The weapon's database index picks the attachment, index 0 giving "sword1";
            // re-initializing the skeleton makes the new attachment name show.
            slChar.skeAnim.skeletonDataAsset.GetSkeletonData(true).FindSlot("sword").attachmentName =
                "sword" + (InventoryDatabase.Instance.getIndexWepon(slChar.basePlayer.idWeapon)+1);
            
            slChar.skeAnim.Initialize(true);
        }
        else
        {
            // With no weapon id the slot falls back to the plain "sword" attachment.
            slChar.skeAnim.skeletonDataAsset.GetSkeletonData(true).FindSlot("sword").attachmentName =
                "sword";
            slChar.skeAnim.Initialize(true);
        }

    }

   /// <summary>
   /// Stores the chosen id in the slot given by type and refreshes that slot view; only a weapon
   /// change also swaps the sword attachment. A type outside 0 to 3 changes no slot but still
   /// recomputes the stats.
   /// </summary>
   public void ChangeInv(string id,int type)
    {
        //type 0 - wepon
        //type 1 - armor
        //type 2 - ring
        //type 3 - accessory

        switch (type)
        {
            case 0:
                slChar.basePlayer.idWeapon = id;
                slotInvTxt[0].Init(slChar.basePlayer.idWeapon,0);
                if (slChar.basePlayer.idWeapon != string.Empty && slChar.basePlayer.idWeapon != null)
                {
                    slChar.skeAnim.skeletonDataAsset.GetSkeletonData(true).FindSlot("sword").attachmentName =
                        "sword" + (InventoryDatabase.Instance.getIndexWepon(slChar.basePlayer.idWeapon) +1);
                    slChar.skeAnim.Initialize(true);
                }
                else
                {
                    slChar.skeAnim.skeletonDataAsset.GetSkeletonData(true).FindSlot("sword").attachmentName =
                        "sword";
                    slChar.skeAnim.Initialize(true);
                }
                break;

            case 1:
                slChar.basePlayer.idArmor = id;
                slotInvTxt[1].Init(slChar.basePlayer.idArmor, 1);
                break;

            case 2:
                slChar.basePlayer.idRing = id;
                slotInvTxt[2].Init(slChar.basePlayer.idRing, 2);
                break;
            case 3:
                slChar.basePlayer.idAccessory = id;
                slotInvTxt[3].Init(slChar.basePlayer.idAccessory, 3);
                break;
        }

        // Runs after the id is written so the new equipment is included before stats are
        // recalculated.
        slChar.SetPlayerData();

        Hp = slChar.player.ArrayHp[slChar.basePlayer.levelChar];
        Damage = slChar.player.ArrayDamage[slChar.basePlayer.levelChar];
        Armor = slChar.player.ArrayArmor[slChar.basePlayer.levelChar];


        valueInventory = InventoryDatabase.Instance.GetValueInventory(slChar.basePlayer.idWeapon, slChar.basePlayer.idArmor, slChar.basePlayer.idRing, slChar.basePlayer.idAccessory);

        Damage = Damage + valueInventory.increaseDamageConstant + Damage * (valueInventory.increaseDamagePer / 100);
        Armor = Armor + valueInventory.armorConstant + Armor * (valueInventory.armorPer / 100) + (valueInventory.armorPerLv * (slChar.basePlayer.levelChar + 1));
        Hp = Hp + valueInventory.HpConstant + Hp * (valueInventory.hpPer / 100) + (valueInventory.hpPerLv * (slChar.basePlayer.levelChar + 1));



        txtDamage.text = Math.Round(Damage, 0).ToString();
        txtHp.text = Math.Round(Hp, 0).ToString();
        txtArmor.text = Math.Round(Armor, 0).ToString();
    }

    /// <summary>
    /// Does nothing unless the same conditions as CheckUpgradeChar hold. The pieces for the current
    /// level are taken out, the level goes up, and every label then reads the arrays at the new
    /// level.
    /// </summary>
    public void UpgradeChar() //Active in UI
    {
        if (PlayerPrefs.GetInt("jig" + slChar.player.name) >= slChar.player.pieceChar[slChar.basePlayer.levelChar] && 
            slChar.player.priceUpgrade[slChar.basePlayer.levelChar] <= MainMenuControl.Instance.Gold)
        {
            par.SetActive(true);
            //Use jigchar
            PlayerPrefs.SetInt("jig" + slChar.player.name, PlayerPrefs.GetInt("jig" + slChar.player.name) - (int)slChar.player.pieceChar[slChar.basePlayer.levelChar]);

            //Up lv
            slChar.basePlayer.levelChar += 1;
            if (slChar.basePlayer.levelChar >= 19)
            {
                btnUpgrade.SetActive(false);
            }

            //level
            txtLvl.text = "Lvl. " + (slChar.basePlayer.levelChar + 1);

            //jigchar
            txtCountJigChar.text = PlayerPrefs.GetInt("jig" + slChar.player.name) + "/" + slChar.player.pieceChar[slChar.basePlayer.levelChar];

            //bar
            bar.ChangeHorizontal((float)PlayerPrefs.GetInt("jig" + slChar.player.name) / slChar.player.pieceChar[slChar.basePlayer.levelChar]);

            //price upgrade
            txtPriceUpgrade.text = slChar.player.priceUpgrade[slChar.basePlayer.levelChar] + " <sprite=0>";
            // Gold is reloaded from the saved "gold" value here and set again after SetPlayerData
            // below.
            MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold");

            

            // Odd new levels from 1 to 17 (shown as Lvl. 2, 4, ... 18) each give one skill point,
            // nine in total.
            if (slChar.basePlayer.levelChar == 1 || slChar.basePlayer.levelChar == 3 || slChar.basePlayer.levelChar == 5 || 
                slChar.basePlayer.levelChar == 7 || slChar.basePlayer.levelChar == 9 || slChar.basePlayer.levelChar == 11 || 
                slChar.basePlayer.levelChar == 13 || slChar.basePlayer.levelChar == 15 || slChar.basePlayer.levelChar == 17)
            {
                slChar.basePlayer.skillPoint += 1;
                slChar.skillCharControl.ReShow();
            }

            Hp = slChar.player.ArrayHp[slChar.basePlayer.levelChar];
            Damage = slChar.player.ArrayDamage[slChar.basePlayer.levelChar];
            Armor = slChar.player.ArrayArmor[slChar.basePlayer.levelChar];

            

            valueInventory = InventoryDatabase.Instance.GetValueInventory(slChar.basePlayer.idWeapon, slChar.basePlayer.idArmor, slChar.basePlayer.idRing, slChar.basePlayer.idAccessory);

            Damage = Damage + valueInventory.increaseDamageConstant + Damage * (valueInventory.increaseDamagePer / 100);
            Armor = Armor + valueInventory.armorConstant + Armor * (valueInventory.armorPer / 100) + (valueInventory.armorPerLv * (slChar.basePlayer.levelChar + 1));
            Hp = Hp + valueInventory.HpConstant + Hp * (valueInventory.hpPer / 100) + (valueInventory.hpPerLv * (slChar.basePlayer.levelChar + 1));



            txtDamage.text = Math.Round(Damage, 0).ToString();
            txtHp.text = Math.Round(Hp, 0).ToString();
            txtArmor.text = Math.Round(Armor, 0).ToString();

            slChar.SetPlayerData();
            // levelChar was already raised, so levelChar - 1 indexes the price of the level just
            // bought; e.g. after going from 3 to 4 this subtracts priceUpgrade[3].
            MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - slChar.player.priceUpgrade[slChar.basePlayer.levelChar-1];

            


        }
    }

    /// <summary>
    /// Recolors the price label using the current gold, with the same rule as Init.
    /// </summary>
    public void CheckColorTextPrice() //Active in UI Slide
    {
        if (CheckUpgradeChar())
        {
            txtPriceUpgrade.color = Color.white;
        }
        else
        {
            txtPriceUpgrade.color = Color.red;
        }
    }

    /// <summary>
    /// True only when saved pieces reach the current level's requirement and its price is no more
    /// than the current gold.
    /// </summary>
    public bool CheckUpgradeChar()
    {
        if (PlayerPrefs.GetInt("jig" + slChar.player.name) >= slChar.player.pieceChar[slChar.basePlayer.levelChar] &&
            slChar.player.priceUpgrade[slChar.basePlayer.levelChar] <= MainMenuControl.Instance.Gold)
        {

            return true;
        }

        return false;
    }

}
