/*
 * Shows one equipped item slot on a character screen and opens its details when clicked. Init
 * stores an item id and a category (0 to 3, selecting the weapon, armor, ring or accessory list of
 * InventoryDatabase), switches between a placeholder text and the item image, and sets the item
 * and star sprites. ClickMe uses the stored id and category to find the same entry again and
 * passes it to the stats panel's infoInventory.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemInventoryInChar : MonoBehaviour
{
	public GameObject txt;

	public Image inventory;

	public Image star;

	/// <summary>
	/// Kept from the last Init so ClickMe can look the item up again without arguments.
	/// </summary>
	private string idInv;

	private int typeInv;

	public void Init(string id, int type = 0)
	{
		idInv = id;
		typeInv = type;
		// A null or empty id means an empty slot: the placeholder text is shown and the item image
		// hidden, and the sprites stay unchanged.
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
		// A type outside 0–3 matches no case, so the image is shown with whatever sprites it
		// already had.
		switch (type)
		{
		case 0:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
			{
				// The scan does not stop at a match, so if an id appeared twice the last entry
				// would set the sprites; with no match they stay as they were.
				if (InventoryDatabase.Instance.listWeapon.listInventory[i].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].spr;
					// curStar is used directly as the index into sprStar, so an item at curStar 2
					// shows sprStar[2].
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listWeapon.listInventory[i].curStar];
				}
			}
			break;
		}
		case 1:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
			{
				if (InventoryDatabase.Instance.listArmor.listInventory[i].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Armor[InventoryDatabase.Instance.listArmor.listInventory[i].indexInventory].spr;
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listArmor.listInventory[i].curStar];
				}
			}
			break;
		}
		case 2:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
			{
				if (InventoryDatabase.Instance.listRing.listInventory[i].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Ring[InventoryDatabase.Instance.listRing.listInventory[i].indexInventory].spr;
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listRing.listInventory[i].curStar];
				}
			}
			break;
		}
		case 3:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
			{
				if (InventoryDatabase.Instance.listAccessory.listInventory[i].id == id)
				{
					inventory.sprite = InventoryDatabase.Instance.Accessory[InventoryDatabase.Instance.listAccessory.listInventory[i].indexInventory].spr;
					star.sprite = InventoryDatabase.Instance.sprStar[InventoryDatabase.Instance.listAccessory.listInventory[i].curStar];
				}
			}
			break;
		}
		}
	}

	public void ClickMe()
	{
		// Init stores an empty id as it is, so clicking an empty slot returns here without opening
		// anything.
		if (!(idInv != string.Empty))
		{
			return;
		}
		switch (typeInv)
		{
		case 0:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
			{
				// Stops at the first entry with this id, so the panel receives one item per click.
				if (InventoryDatabase.Instance.listWeapon.listInventory[i].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
					break;
				}
			}
			break;
		}
		case 1:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
			{
				if (InventoryDatabase.Instance.listArmor.listInventory[i].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
					break;
				}
			}
			break;
		}
		case 2:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
			{
				if (InventoryDatabase.Instance.listRing.listInventory[i].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listRing.listInventory[i]);
					break;
				}
			}
			break;
		}
		case 3:
		{
			for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
			{
				if (InventoryDatabase.Instance.listAccessory.listInventory[i].id == idInv)
				{
					SelectChar.Instance.statsChar.infoInventory.Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
					break;
				}
			}
			break;
		}
		}
	}
}
