/*
 * Displays the details of one inventory entry and runs the actions on it: equip, unequip, lock
 * toggle, sell and upgrade. Init must run first: it stores the entry in ivn, which every action
 * method reads. It then fills the frame, icon, star sprite, name, description, sell price, main
 * value and up to four property lines from the InventoryDatabase table chosen by typeInventory (0
 * to 3). The actions write through InventoryDatabase and SelectChar, refresh the inventory list
 * with inventoryControl.ShowOld, and close the info panels.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoInventory : MonoBehaviour
{
	public Image imgFrame, imgAva, imgStar;
	public Text txtName, txtDes;
	public Text[] txtProperties;
	public TextMeshProUGUI txtValue, txtLock, txtPriceSell;
	public GameObject btnUpgrade, imgLock, notAccept, btnEquid;
	/// <summary>
	/// Only Init sets this field. EQuidInv, Remove, LockBt, Sell and Upgrade all dereference it, so
	/// calling any of them before Init throws a NullReferenceException.
	/// </summary>
	private BaseInventory ivn;

	/// <summary>
	/// Only typeInventory values 0 to 3 are handled. For any other value, only the panel activation
	/// and the lock state change; the other widgets keep whatever the previous entry left in them.
	/// </summary>
	public void Init(BaseInventory b)
	{
		ivn = b;
		// If the skill panel is showing, the view is switched to the inventory before this panel
		// is filled.
		if (SelectChar.Instance.skillCharControl.gameObject.activeInHierarchy)
		{
			SelectChar.Instance.ShowInven();
		}
		if (!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
		}
		// The lock image and its label change only when the image's active state differs from
		// b.isLock. The label names the action the button would take, so a locked item shows
		// "Unlock".
		if (b.isLock)
		{
			if (!imgLock.activeInHierarchy)
			{
				imgLock.SetActive(true);
				if (txtLock != null)
				{
					txtLock.text = "Unlock";
				}
			}
		}
		else if (imgLock.activeInHierarchy)
		{
			imgLock.SetActive(false);
			if (txtLock != null)
			{
				txtLock.text = "Lock";
			}
		}
		// The comparison is computed once here and reused by all four type branches below.
		int comparison = SelectChar.Instance.CheckValueInventory(b);
		switch (b.typeInventory)
		{
		case 0:
			// Weapon frames are chosen by the item's CharacterItem, while armor, rings and
			// accessories always use frame 5. CharacterItem must therefore be a valid index into
			// sprFrame.
			imgFrame.sprite = InventoryDatabase.Instance.sprFrame[InventoryDatabase.Instance.Weapon[b.indexInventory].CharacterItem];
			imgAva.sprite = InventoryDatabase.Instance.Weapon[b.indexInventory].spr;
			// curStar indexes sprStar, priceSell and baseValue, so it must be within the bounds of
			// all three arrays for this item.
			imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
			txtName.text = InventoryDatabase.Instance.Weapon[b.indexInventory].nameInventory;
			txtDes.text = InventoryDatabase.Instance.Weapon[b.indexInventory].des;
			if (txtPriceSell != null)
			{
				txtPriceSell.text = InventoryDatabase.Instance.Weapon[b.indexInventory].priceSell[b.curStar] + "<sprite=0>";
			}
			// comparison is the result from CheckValueInventory. Positive shows as green
			// "(+comparison)", negative as red "(comparison)", and zero shows no suffix.
			if (comparison >= 1)
			{
				// The main value interpolates between the two per-star bounds using b.baseValue:
				// Value[0] + b.baseValue * (Value[1] - Value[0]). For example, with bounds 10 and
				// 20 and b.baseValue 0.5, this gives 10 + 0.5 * 10 = 15. Math.Round with 0 digits
				// rounds to a whole number, with midpoints going to the even neighbour by default,
				// so 12.5 shows as 12.
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=4>",
					Math.Round(InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=green>(+",
					comparison,
					")</color>"
				});
			}
			else if (comparison <= -1)
			{
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=4>",
					Math.Round(InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=red>(",
					comparison,
					")</color>"
				});
			}
			else
			{
				txtValue.text = "<sprite=4>" + Math.Round(InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Weapon[b.indexInventory].baseValue[b.curStar].Value[0]), 0);
			}
			// There are exactly four property slots, so txtProperties needs at least four
			// elements. Slot i shows property i when ArrayProperties has one; otherwise the slot
			// is hidden. Properties past the fourth are never shown.
			for (int i = 0; i < 4; i++)
			{
				if (i < b.ArrayProperties.Length)
				{
					if (!txtProperties[i].gameObject.activeInHierarchy)
					{
						txtProperties[i].gameObject.SetActive(true);
					}
					// The weapon table formats each property from its Id and Value, and the result
					// also depends on the item index and star.
					txtProperties[i].text = InventoryDatabase.Instance.GetPropertiesWepon(b.indexInventory, b.curStar, (int)b.ArrayProperties[i].Id, b.ArrayProperties[i].Value);
				}
				else if (txtProperties[i].gameObject.activeInHierarchy)
				{
					txtProperties[i].gameObject.SetActive(false);
				}
			}
			// At curStar 4 the upgrade button is hidden; below 4 it is shown.
			if (b.curStar == 4)
			{
				if (btnUpgrade.activeInHierarchy)
				{
					btnUpgrade.SetActive(false);
				}
			}
			else if (!btnUpgrade.activeInHierarchy)
			{
				btnUpgrade.SetActive(true);
			}
			// Only weapons are restricted by character. When the player's ElementCharacter differs
			// from the weapon's CharacterItem, the notAccept marker is shown and the equip button
			// is hidden. btnEquid may be unassigned, hence the null check.
			if (SelectChar.Instance.player.ElementCharacter == InventoryDatabase.Instance.Weapon[b.indexInventory].CharacterItem)
			{
				if (notAccept.activeInHierarchy)
				{
					notAccept.SetActive(false);
				}
				if (btnEquid != null && !btnEquid.activeInHierarchy)
				{
					btnEquid.SetActive(true);
				}
			}
			else
			{
				if (!notAccept.activeInHierarchy)
				{
					notAccept.SetActive(true);
				}
				if (btnEquid != null && btnEquid.activeInHierarchy)
				{
					btnEquid.SetActive(false);
				}
			}
			break;
		case 1:
			// Armor follows the weapon steps with its own table, the fixed frame 5 and the value
			// icon sprite=3.
			imgFrame.sprite = InventoryDatabase.Instance.sprFrame[5];
			imgAva.sprite = InventoryDatabase.Instance.Armor[b.indexInventory].spr;
			imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
			txtName.text = InventoryDatabase.Instance.Armor[b.indexInventory].nameInventory;
			txtDes.text = InventoryDatabase.Instance.Armor[b.indexInventory].des;
			if (txtPriceSell != null)
			{
				txtPriceSell.text = InventoryDatabase.Instance.Armor[b.indexInventory].priceSell[b.curStar] + "<sprite=0>";
			}
			if (comparison >= 1)
			{
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=3>",
					Math.Round(InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=green>(+",
					comparison,
					")</color>"
				});
			}
			else if (comparison <= -1)
			{
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=3>",
					Math.Round(InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=red>(",
					comparison,
					")</color>"
				});
			}
			else
			{
				txtValue.text = "<sprite=3>" + Math.Round(InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Armor[b.indexInventory].baseValue[b.curStar].Value[0]), 0);
			}
			for (int i = 0; i < 4; i++)
			{
				if (i < b.ArrayProperties.Length)
				{
					if (!txtProperties[i].gameObject.activeInHierarchy)
					{
						txtProperties[i].gameObject.SetActive(true);
					}
					// Armor properties are formatted by GetPropertiesArmor instead of the weapon
					// formatter.
					txtProperties[i].text = InventoryDatabase.Instance.GetPropertiesArmor(b.indexInventory, b.curStar, (int)b.ArrayProperties[i].Id, b.ArrayProperties[i].Value);
				}
				else if (txtProperties[i].gameObject.activeInHierarchy)
				{
					txtProperties[i].gameObject.SetActive(false);
				}
			}
			if (b.curStar == 4)
			{
				if (btnUpgrade.activeInHierarchy)
				{
					btnUpgrade.SetActive(false);
				}
			}
			else if (!btnUpgrade.activeInHierarchy)
			{
				btnUpgrade.SetActive(true);
			}
			// Armor has no character restriction, so notAccept is always hidden and the equip
			// button shown.
			if (notAccept.activeInHierarchy)
			{
				notAccept.SetActive(false);
			}
			if (btnEquid != null && !btnEquid.activeInHierarchy)
			{
				btnEquid.SetActive(true);
			}
			break;
		case 2:
			// Rings repeat the armor steps with the Ring table and the value icon sprite=7.
			imgFrame.sprite = InventoryDatabase.Instance.sprFrame[5];
			imgAva.sprite = InventoryDatabase.Instance.Ring[b.indexInventory].spr;
			imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
			txtName.text = InventoryDatabase.Instance.Ring[b.indexInventory].nameInventory;
			txtDes.text = InventoryDatabase.Instance.Ring[b.indexInventory].des;
			if (txtPriceSell != null)
			{
				txtPriceSell.text = InventoryDatabase.Instance.Ring[b.indexInventory].priceSell[b.curStar] + "<sprite=0>";
			}
			if (comparison >= 1)
			{
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=7>",
					Math.Round(InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=green>(+",
					comparison,
					")</color>"
				});
			}
			else if (comparison <= -1)
			{
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=7>",
					Math.Round(InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=red>(",
					comparison,
					")</color>"
				});
			}
			else
			{
				txtValue.text = "<sprite=7>" + Math.Round(InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Ring[b.indexInventory].baseValue[b.curStar].Value[0]), 0);
			}
			for (int i = 0; i < 4; i++)
			{
				if (i < b.ArrayProperties.Length)
				{
					if (!txtProperties[i].gameObject.activeInHierarchy)
					{
						txtProperties[i].gameObject.SetActive(true);
					}
					txtProperties[i].text = InventoryDatabase.Instance.GetPropertiesRing(b.indexInventory, b.curStar, (int)b.ArrayProperties[i].Id, b.ArrayProperties[i].Value);
				}
				else if (txtProperties[i].gameObject.activeInHierarchy)
				{
					txtProperties[i].gameObject.SetActive(false);
				}
			}
			if (b.curStar == 4)
			{
				if (btnUpgrade.activeInHierarchy)
				{
					btnUpgrade.SetActive(false);
				}
			}
			else if (!btnUpgrade.activeInHierarchy)
			{
				btnUpgrade.SetActive(true);
			}
			// As with armor, rings carry no character check before the equip button is shown.
			if (notAccept.activeInHierarchy)
			{
				notAccept.SetActive(false);
			}
			if (btnEquid != null && !btnEquid.activeInHierarchy)
			{
				btnEquid.SetActive(true);
			}
			break;
		case 3:
			// Accessories repeat the armor steps with the Accessory table and the value icon
			// sprite=5.
			imgFrame.sprite = InventoryDatabase.Instance.sprFrame[5];
			imgAva.sprite = InventoryDatabase.Instance.Accessory[b.indexInventory].spr;
			imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
			txtName.text = InventoryDatabase.Instance.Accessory[b.indexInventory].nameInventory;
			txtDes.text = InventoryDatabase.Instance.Accessory[b.indexInventory].des;
			if (txtPriceSell != null)
			{
				txtPriceSell.text = InventoryDatabase.Instance.Accessory[b.indexInventory].priceSell[b.curStar] + "<sprite=0>";
			}
			if (comparison >= 1)
			{
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=5>",
					Math.Round(InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=green>(+",
					comparison,
					")</color>"
				});
			}
			else if (comparison <= -1)
			{
				txtValue.text = string.Concat(new object[]
				{
					"<sprite=5>",
					Math.Round(InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0]), 0),
					" <color=red>(",
					comparison,
					")</color>"
				});
			}
			else
			{
				txtValue.text = "<sprite=5>" + Math.Round(InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0] + b.baseValue * (InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[1] - InventoryDatabase.Instance.Accessory[b.indexInventory].baseValue[b.curStar].Value[0]), 0);
			}
			for (int i = 0; i < 4; i++)
			{
				if (i < b.ArrayProperties.Length)
				{
					if (!txtProperties[i].gameObject.activeInHierarchy)
					{
						txtProperties[i].gameObject.SetActive(true);
					}
					txtProperties[i].text = InventoryDatabase.Instance.GetPropertiesAccessory(b.indexInventory, b.curStar, (int)b.ArrayProperties[i].Id, b.ArrayProperties[i].Value);
				}
				else if (txtProperties[i].gameObject.activeInHierarchy)
				{
					txtProperties[i].gameObject.SetActive(false);
				}
			}
			if (b.curStar == 4)
			{
				if (btnUpgrade.activeInHierarchy)
				{
					btnUpgrade.SetActive(false);
				}
			}
			else if (!btnUpgrade.activeInHierarchy)
			{
				btnUpgrade.SetActive(true);
			}
			// Accessories are also always equippable from this panel.
			if (notAccept.activeInHierarchy)
			{
				notAccept.SetActive(false);
			}
			if (btnEquid != null && !btnEquid.activeInHierarchy)
			{
				btnEquid.SetActive(true);
			}
			break;
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The player slot that matches typeInventory is swapped. If an item is already equipped there,
	/// meaning the id is neither null nor empty, RemoveInv is called with false before EquidInv.
	/// This means the old item is unequipped before the new one is equipped.
	/// </summary>
	public void EQuidInv()
	{
		switch (ivn.typeInventory)
		{
		case 0:
			if (SelectChar.Instance.basePlayer.idWeapon != string.Empty && SelectChar.Instance.basePlayer.idWeapon != null)
			{
				InventoryDatabase.Instance.RemoveInv(SelectChar.Instance.basePlayer.idWeapon, 0, false);
			}
			InventoryDatabase.Instance.EquidInv(ivn.id, 0);
			break;
		case 1:
			if (SelectChar.Instance.basePlayer.idArmor != string.Empty && SelectChar.Instance.basePlayer.idArmor != null)
			{
				InventoryDatabase.Instance.RemoveInv(SelectChar.Instance.basePlayer.idArmor, 1, false);
			}
			InventoryDatabase.Instance.EquidInv(ivn.id, 1);
			break;
		case 2:
			if (SelectChar.Instance.basePlayer.idRing != string.Empty && SelectChar.Instance.basePlayer.idRing != null)
			{
				InventoryDatabase.Instance.RemoveInv(SelectChar.Instance.basePlayer.idRing, 2, false);
			}
			InventoryDatabase.Instance.EquidInv(ivn.id, 2);
			break;
		case 3:
			if (SelectChar.Instance.basePlayer.idAccessory != string.Empty && SelectChar.Instance.basePlayer.idAccessory != null)
			{
				InventoryDatabase.Instance.RemoveInv(SelectChar.Instance.basePlayer.idAccessory, 3, false);
			}
			InventoryDatabase.Instance.EquidInv(ivn.id, 3);
			break;
		}
		// The stats view, the inventory list and both info panels are updated only after the
		// database calls, so they reflect the new equipment.
		SelectChar.Instance.statsChar.ChangeInv(ivn.id, ivn.typeInventory);
		SelectChar.Instance.inventoryControl.ShowOld();
		SelectChar.Instance.statsChar.infoInventory.Close();
		Close();
	}

	/// <summary>
	/// Nothing changes unless RemoveInv with true returns true. On success, the player's slot id
	/// for this type becomes an empty string and the stats view receives an empty id. On failure,
	/// the panel stays open.
	/// </summary>
	public void Remove()
	{
		if (InventoryDatabase.Instance.RemoveInv(ivn.id, ivn.typeInventory, true))
		{
			switch (ivn.typeInventory)
			{
			case 0:
				SelectChar.Instance.basePlayer.idWeapon = string.Empty;
				break;
			case 1:
				SelectChar.Instance.basePlayer.idArmor = string.Empty;
				break;
			case 2:
				SelectChar.Instance.basePlayer.idRing = string.Empty;
				break;
			case 3:
				SelectChar.Instance.basePlayer.idAccessory = string.Empty;
				break;
			}
			SelectChar.Instance.statsChar.ChangeInv(string.Empty, ivn.typeInventory);
			SelectChar.Instance.inventoryControl.ShowOld();
			SelectChar.Instance.inventoryControl.mainInfoInventory.Close();
			Close();
		}
	}

	/// <summary>
	/// The lock flag is flipped on the shared ivn object itself, so any other holder of that entry
	/// sees the change. The new state is then saved with ChangeLockInv and the list is refreshed.
	/// </summary>
	public void LockBt()
	{
		if (ivn.isLock)
		{
			ivn.isLock = false;
			if (imgLock.activeInHierarchy)
			{
				imgLock.SetActive(false);
				if (txtLock != null)
				{
					// The label shows "Lock" after unlocking, because that is the next action
					// available.
					txtLock.text = "Lock";
				}
			}
		}
		else
		{
			ivn.isLock = true;
			if (!imgLock.activeInHierarchy)
			{
				imgLock.SetActive(true);
				if (txtLock != null)
				{
					txtLock.text = "Unlock";
				}
			}
		}
		InventoryDatabase.Instance.ChangeLockInv(ivn.id, ivn.typeInventory, ivn.isLock);
		SelectChar.Instance.inventoryControl.ShowOld();
	}

	/// <summary>
	/// A locked item cannot be sold; the call simply does nothing.
	/// </summary>
	public void Sell()
	{
		if (!ivn.isLock)
		{
			switch (ivn.typeInventory)
			{
			case 0:
				// The new gold total is the "gold" value stored in PlayerPrefs plus the item's
				// priceSell at its current star. For example, a stored 100 plus a price of 25 sets
				// Gold to 125. The entry is then deleted, the panel closes and the list is
				// refreshed.
				MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + InventoryDatabase.Instance.Weapon[ivn.indexInventory].priceSell[ivn.curStar];
				InventoryDatabase.Instance.DeleteInventory(ivn.id, ivn.typeInventory);
				Close();
				SelectChar.Instance.inventoryControl.ShowOld();
				break;
			case 1:
				MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + InventoryDatabase.Instance.Armor[ivn.indexInventory].priceSell[ivn.curStar];
				InventoryDatabase.Instance.DeleteInventory(ivn.id, ivn.typeInventory);
				Close();
				SelectChar.Instance.inventoryControl.ShowOld();
				break;
			case 2:
				MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + InventoryDatabase.Instance.Ring[ivn.indexInventory].priceSell[ivn.curStar];
				InventoryDatabase.Instance.DeleteInventory(ivn.id, ivn.typeInventory);
				Close();
				SelectChar.Instance.inventoryControl.ShowOld();
				break;
			case 3:
				MainMenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + InventoryDatabase.Instance.Accessory[ivn.indexInventory].priceSell[ivn.curStar];
				InventoryDatabase.Instance.DeleteInventory(ivn.id, ivn.typeInventory);
				Close();
				SelectChar.Instance.inventoryControl.ShowOld();
				break;
			}
		}
	}

	/// <summary>
	/// If the skill panel is showing, the view is switched to the inventory first. The entry is
	/// then handed to SelectChar.UpgradeBt, and both info panels are closed through SelectChar
	/// rather than through this object's own Close.
	/// </summary>
	public void Upgrade()
	{
		if (SelectChar.Instance.skillCharControl.gameObject.activeInHierarchy)
		{
			SelectChar.Instance.ShowInven();
		}
		SelectChar.Instance.UpgradeBt(ivn);
		SelectChar.Instance.inventoryControl.mainInfoInventory.Close();
		SelectChar.Instance.statsChar.infoInventory.Close();
	}
}
