using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Equipped-item slot on the character panel, identified by item id and type. It shows a
/// placeholder text when nothing is equipped.
/// </summary>
public class ItemInventoryInChar : MonoBehaviour
{
	public GameObject txt;

	public Image inventory;

	public Image star;

	private string idInv;

	private int typeInv;

	/// <summary>
	/// A null or empty id shows the placeholder and hides the icon. type picks the list: 0 weapon,
	/// 1 armor, 2 ring, 3 accessory.
	/// </summary>
	public void Init(string id, int type = 0)
	{
		idInv = id;
		typeInv = type;
		if (id == string.Empty || id == null)
		{
			if (!txt.activeInHierarchy)
			{
				txt.SetActive(true);
			}
			if (inventory.gameObject.activeInHierarchy)
			{
				inventory.gameObject.SetActive(false);
			}
			return;
		}
		if (txt.activeInHierarchy)
		{
			txt.SetActive(false);
		}
		if (!inventory.gameObject.activeInHierarchy)
		{
			inventory.gameObject.SetActive(true);
		}
		switch (type)
		{
		case 0:
		{
			// These loops do not stop at the first match, so if two items share an id, the last
			// one in the list sets the sprites. An id found in no list leaves the previous sprites
			// on a visible icon.
			for (int num2 = 0; num2 < InventoryDatabase.Instance.listWeapon.listInventory.Count; num2++)
			{
				if (InventoryDatabase.Instance.listWeapon.listInventory[num2].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[num2].indexInventory].spr;
					// The star sprite is indexed by curStar directly, as in itemInventory.Init.
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listWeapon.listInventory[num2].curStar];
				}
			}
			break;
		}
		case 1:
		{
			for (int num3 = 0; num3 < InventoryDatabase.Instance.listArmor.listInventory.Count; num3++)
			{
				if (InventoryDatabase.Instance.listArmor.listInventory[num3].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Armor[InventoryDatabase.Instance.listArmor.listInventory[num3].indexInventory].spr;
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listArmor.listInventory[num3].curStar];
				}
			}
			break;
		}
		case 2:
		{
			for (int num4 = 0; num4 < InventoryDatabase.Instance.listRing.listInventory.Count; num4++)
			{
				if (InventoryDatabase.Instance.listRing.listInventory[num4].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Ring[InventoryDatabase.Instance.listRing.listInventory[num4].indexInventory].spr;
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listRing.listInventory[num4].curStar];
				}
			}
			break;
		}
		case 3:
		{
			for (int num5 = 0; num5 < InventoryDatabase.Instance.listAccessory.listInventory.Count; num5++)
			{
				if (InventoryDatabase.Instance.listAccessory.listInventory[num5].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Accessory[InventoryDatabase.Instance.listAccessory.listInventory[num5].indexInventory].spr;
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listAccessory.listInventory[num5].curStar];
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Opens the stats info panel for the equipped item.
	/// </summary>
	public void ClickMe()
	{
		// Only the empty string is checked here, while Init's check also covers null.
		if (!(idInv != string.Empty))
		{
			return;
		}
		switch (typeInv)
		{
		case 0:
		{
			for (int j = 0; j < InventoryDatabase.Instance.listWeapon.listInventory.Count; j++)
			{
				if (InventoryDatabase.Instance.listWeapon.listInventory[j].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listWeapon.listInventory[j]);
					break;
				}
			}
			break;
		}
		case 1:
		{
			for (int k = 0; k < InventoryDatabase.Instance.listArmor.listInventory.Count; k++)
			{
				if (InventoryDatabase.Instance.listArmor.listInventory[k].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listArmor.listInventory[k]);
					break;
				}
			}
			break;
		}
		case 2:
		{
			for (int l = 0; l < InventoryDatabase.Instance.listRing.listInventory.Count; l++)
			{
				if (InventoryDatabase.Instance.listRing.listInventory[l].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listRing.listInventory[l]);
					break;
				}
			}
			break;
		}
		case 3:
		{
			for (int m = 0; m < InventoryDatabase.Instance.listAccessory.listInventory.Count; m++)
			{
				if (InventoryDatabase.Instance.listAccessory.listInventory[m].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listAccessory.listInventory[m]);
					break;
				}
			}
			break;
		}
		}
	}
}
