/*
 * Shows the result panel after an item upgrade. InitSucces and InitFail fill the same item
 * preview, name and value text. They differ only in the level sprite, levelup[0] or levelup[1],
 * and in whether the effflv effect is on. Oke hides the panel and also closes the upgrade window
 * held by SelectChar.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResultUpgrade : MonoBehaviour
{
    public itemInventory newItem;
    public TextMeshProUGUI newV;
    public Text txtName;
    public Image levelip;
    public Sprite[] levelup;
    public GameObject effflv;

    public void InitSucces(BaseInventory b)
    {
        this.gameObject.SetActive(true);
        newItem.Init(b, true);
        effflv.SetActive(true);
        // levelup[0] marks success and levelup[1] failure; SetNativeSize resizes the image to
        // whichever sprite is set.
        levelip.sprite = levelup[0];
        levelip.SetNativeSize();
        // The value interpolates between Value[0] and Value[1] of the entry for the item's current
        // star, using b.baseValue, then truncates to int: with 10 and 20 and baseValue 0.35 it is
        // 10 + 10 × 0.35 = 13.5, shown as 13. The appended TextMeshPro inline sprite is 4 for
        // weapons, 3 for armor, 6 for rings and 5 for accessories.
        switch (b.typeInventory)
        {
            case 0:
                newV.text = (int)(InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=4>";
                txtName.text = InventoryDatabase.Instance.Weapon[b.indexInventory].name;
                break;
            case 1:
                newV.text = (int)(InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=3>";
                txtName.text = InventoryDatabase.Instance.Armor[b.indexInventory].name;
                break;
            case 2:
                newV.text = (int)(InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=6>";
                txtName.text = InventoryDatabase.Instance.Ring[b.indexInventory].name;
                break;
            case 3:
                newV.text = (int)(InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=5>";
                txtName.text = InventoryDatabase.Instance.Accessory[b.indexInventory].name;
                break;
        }
    }
    /// <summary>
    /// Turns effflv off so an effect left from an earlier success does not stay visible.
    /// </summary>
    public void InitFail (BaseInventory b)
    {
        this.gameObject.SetActive(true);
        newItem.Init(b, true);
        effflv.SetActive(false);
        levelip.sprite = levelup[1];
        levelip.SetNativeSize();
        // Same value and sprite tag as on success; a typeInventory outside 0 to 3 leaves the
        // previous name and value text in place.
        switch (b.typeInventory)
        {
            case 0:
                newV.text = (int)(InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=4>";
                txtName.text = InventoryDatabase.Instance.Weapon[b.indexInventory].name;
                break;
            case 1:
                newV.text = (int)(InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=3>";
                txtName.text = InventoryDatabase.Instance.Armor[b.indexInventory].name;
                break;
            case 2:
                newV.text = (int)(InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=6>";
                txtName.text = InventoryDatabase.Instance.Ring[b.indexInventory].name;
                break;
            case 3:
                newV.text = (int)(InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0] + (InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0]) * b.baseValue) + "<sprite=5>";
                txtName.text = InventoryDatabase.Instance.Accessory[b.indexInventory].name;
                break;
        }
    }

    public void Oke()
    {
        this.gameObject.SetActive(false);
        // Closes the upgrade window too, so dismissing the result also leaves the upgrade screen.
        SelectChar.Instance.upgadeInv.Close();
    }
}
