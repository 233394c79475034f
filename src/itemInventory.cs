/*
 * Drives one inventory grid cell: Init or InitOld fill it from a BaseInventory or blank it for
 * null, and ShowInFo reacts to a tap. Filling sets the frame, item and star sprites from
 * InventoryDatabase by the item's category and indexInventory, mirrors the lock flag, and marks
 * weapons whose CharacterItem differs from the player's ElementCharacter as not accepted. The cell
 * remembers the item's category and id and whether it sits in an upgrade view; a tap then opens
 * the main info panel or adds the item to, or removes it from, the upgrade selection.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class itemInventory : MonoBehaviour
{
	public Image imgBg;

	public Image imgAva;

	public Image imgStar;

	public GameObject notAccept;

	public GameObject imgLock;

	public GameObject arrow;

	/// <summary>
	/// Category of the item last shown; ShowInFo uses it to choose which database list to search.
	/// </summary>
	private int typeG;

	/// <summary>
	/// Id of the item last shown; ShowInFo finds the matching entry in the list again by this id.
	/// </summary>
	private string idG;

	/// <summary>
	/// Set by each Init call; switches ShowInFo from opening the info panel to editing the upgrade
	/// selection.
	/// </summary>
	private bool isUpgrade;

	public void Init(BaseInventory b, bool _isUpgrade = false)
	{
		// The cell itself is activated first, so calling Init on a hidden cell both shows and
		// fills it.
		if (!base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(true);
		}
		isUpgrade = _isUpgrade;
		if (b != null)
		{
			// The image and star are enabled together, so checking the image alone tells whether
			// both are on.
			if (!imgAva.gameObject.activeInHierarchy)
			{
				imgAva.gameObject.SetActive(true);
				imgStar.gameObject.SetActive(true);
			}
			// arrow is optional and only handled when assigned; it shows when SelectChar's
			// CheckValueInventory gives 1 or more for this item and hides otherwise.
			if (arrow != null)
			{
				if (SelectChar.Instance.CheckValueInventory(b) >= 1)
				{
					if (!arrow.activeSelf)
					{
						arrow.SetActive(true);
					}
				}
				else if (arrow.activeSelf)
				{
					arrow.SetActive(false);
				}
			}
			// Saved here so a later tap refers to this item.
			typeG = b.typeInventory;
			idG = b.id;
			if (b.isLock)
			{
				if (!imgLock.activeSelf)
				{
					imgLock.SetActive(true);
				}
			}
			else if (imgLock.activeSelf)
			{
				imgLock.SetActive(false);
			}
			switch (b.typeInventory)
			{
			case 0:
				// Weapons pick their frame by the item's CharacterItem, while the other three
				// categories share sprFrame[5] and an empty cell uses sprFrame[6].
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[InventoryDatabase.Instance.Weapon[b.indexInventory].CharacterItem];
				imgAva.sprite = InventoryDatabase.Instance.Weapon[b.indexInventory].spr;
				// curStar indexes sprStar as it is: curStar 3 selects sprStar[3].
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
				// In an upgrade view the not-accepted mark is always cleared; otherwise it hides
				// only when the weapon's CharacterItem equals the player's ElementCharacter, so
				// CharacterItem 2 against element 1 shows it.
				if (_isUpgrade)
				{
					if (notAccept.activeSelf)
					{
						notAccept.SetActive(false);
					}
				}
				else if (SelectChar.Instance.player.ElementCharacter == InventoryDatabase.Instance.Weapon[b.indexInventory].CharacterItem)
				{
					if (notAccept.activeSelf)
					{
						notAccept.SetActive(false);
					}
				}
				else if (!notAccept.activeSelf)
				{
					notAccept.SetActive(true);
				}
				break;
			case 1:
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[5];
				imgAva.sprite = InventoryDatabase.Instance.Armor[b.indexInventory].spr;
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
				// Armor, rings and accessories are never marked as not accepted.
				if (notAccept.activeSelf)
				{
					notAccept.SetActive(false);
				}
				break;
			case 2:
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[5];
				imgAva.sprite = InventoryDatabase.Instance.Ring[b.indexInventory].spr;
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
				if (notAccept.activeSelf)
				{
					notAccept.SetActive(false);
				}
				break;
			case 3:
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[5];
				imgAva.sprite = InventoryDatabase.Instance.Accessory[b.indexInventory].spr;
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar];
				if (notAccept.activeSelf)
				{
					notAccept.SetActive(false);
				}
				break;
			}
		}
		else if (imgAva.gameObject.activeSelf)
		{
			// Blanking runs only while the image is active; typeG and idG still hold the old item,
			// but ShowInFo ignores them because it checks the image first.
			imgAva.gameObject.SetActive(false);
			imgStar.gameObject.SetActive(false);
			if (arrow != null && arrow.activeSelf)
			{
				arrow.SetActive(false);
			}
			// sprFrame[6] is the empty-cell frame in both Init variants.
			imgBg.sprite = InventoryDatabase.Instance.sprFrame[6];
			if (imgLock.activeSelf)
			{
				imgLock.SetActive(false);
			}
			if (notAccept.activeSelf)
			{
				notAccept.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Works like Init except that it never touches arrow and indexes stars one lower: curStar 3
	/// selects sprStar[2], so it expects curStar of at least 1.
	/// </summary>
	public void InitOld(BaseInventory b, bool _isUpgrade = false)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(true);
		}
		isUpgrade = _isUpgrade;
		if (b != null)
		{
			if (!imgAva.gameObject.activeInHierarchy)
			{
				imgAva.gameObject.SetActive(true);
				imgStar.gameObject.SetActive(true);
			}
			typeG = b.typeInventory;
			idG = b.id;
			if (b.isLock)
			{
				if (!imgLock.activeSelf)
				{
					imgLock.SetActive(true);
				}
			}
			else if (imgLock.activeSelf)
			{
				imgLock.SetActive(false);
			}
			switch (b.typeInventory)
			{
			case 0:
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[InventoryDatabase.Instance.Weapon[b.indexInventory].CharacterItem];
				imgAva.sprite = InventoryDatabase.Instance.Weapon[b.indexInventory].spr;
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar - 1];
				if (_isUpgrade)
				{
					if (notAccept.activeSelf)
					{
						notAccept.SetActive(false);
					}
				}
				else if (SelectChar.Instance.player.ElementCharacter == InventoryDatabase.Instance.Weapon[b.indexInventory].CharacterItem)
				{
					if (notAccept.activeSelf)
					{
						notAccept.SetActive(false);
					}
				}
				else if (!notAccept.activeSelf)
				{
					notAccept.SetActive(true);
				}
				break;
			case 1:
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[5];
				imgAva.sprite = InventoryDatabase.Instance.Armor[b.indexInventory].spr;
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar - 1];
				if (notAccept.activeSelf)
				{
					notAccept.SetActive(false);
				}
				break;
			case 2:
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[5];
				imgAva.sprite = InventoryDatabase.Instance.Ring[b.indexInventory].spr;
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar - 1];
				if (notAccept.activeSelf)
				{
					notAccept.SetActive(false);
				}
				break;
			case 3:
				imgBg.sprite = InventoryDatabase.Instance.sprFrame[5];
				imgAva.sprite = InventoryDatabase.Instance.Accessory[b.indexInventory].spr;
				imgStar.sprite = InventoryDatabase.Instance.sprStar[b.curStar - 1];
				if (notAccept.activeSelf)
				{
					notAccept.SetActive(false);
				}
				break;
			}
		}
		else if (imgAva.gameObject.activeSelf)
		{
			imgAva.gameObject.SetActive(false);
			imgStar.gameObject.SetActive(false);
			// Unlike Init, blanking here leaves arrow as it is.
			imgBg.sprite = InventoryDatabase.Instance.sprFrame[6];
			if (imgLock.activeSelf)
			{
				imgLock.SetActive(false);
			}
			if (notAccept.activeSelf)
			{
				notAccept.SetActive(false);
			}
		}
	}

	public void ShowInFo()
	{
		// Taps on empty cells, recognised by the hidden image, return before the button sound
		// plays.
		if (!imgAva.gameObject.activeInHierarchy)
		{
			return;
		}
		PoolAudio.Instance.CreateFx("button", 0);
		if (isUpgrade)
		{
			// The CheckInList result decides the action: 0 does nothing, -1 removes this item from
			// the upgrade selection, and any other value adds it.
			int listStatus = SelectChar.Instance.upgadeInv.CheckInList(idG);
			if (listStatus == 0)
			{
				return;
			}
			if (listStatus == -1)
			{
				switch (typeG)
				{
				case 0:
				{
					// Each category searches its own listInventory linearly and acts on the first
					// entry whose id matches; with no match nothing happens.
					for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
					{
						if (InventoryDatabase.Instance.listWeapon.listInventory[i].id == idG)
						{
							SelectChar.Instance.upgadeInv.RemoveInventory(InventoryDatabase.Instance.listWeapon.listInventory[i]);
							break;
						}
					}
					break;
				}
				case 1:
				{
					for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
					{
						if (InventoryDatabase.Instance.listArmor.listInventory[i].id == idG)
						{
							SelectChar.Instance.upgadeInv.RemoveInventory(InventoryDatabase.Instance.listArmor.listInventory[i]);
							break;
						}
					}
					break;
				}
				case 2:
				{
					for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
					{
						if (InventoryDatabase.Instance.listRing.listInventory[i].id == idG)
						{
							SelectChar.Instance.upgadeInv.RemoveInventory(InventoryDatabase.Instance.listRing.listInventory[i]);
							break;
						}
					}
					break;
				}
				case 3:
				{
					for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
					{
						if (InventoryDatabase.Instance.listAccessory.listInventory[i].id == idG)
						{
							SelectChar.Instance.upgadeInv.RemoveInventory(InventoryDatabase.Instance.listAccessory.listInventory[i]);
							break;
						}
					}
					break;
				}
				}
				return;
			}
			// Reached for any CheckInList result other than 0 and -1.
			switch (typeG)
			{
			case 0:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listWeapon.listInventory[i].id == idG)
					{
						SelectChar.Instance.upgadeInv.AddInventory(InventoryDatabase.Instance.listWeapon.listInventory[i]);
						break;
					}
				}
				break;
			}
			case 1:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listArmor.listInventory[i].id == idG)
					{
						SelectChar.Instance.upgadeInv.AddInventory(InventoryDatabase.Instance.listArmor.listInventory[i]);
						break;
					}
				}
				break;
			}
			case 2:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listRing.listInventory[i].id == idG)
					{
						SelectChar.Instance.upgadeInv.AddInventory(InventoryDatabase.Instance.listRing.listInventory[i]);
						break;
					}
				}
				break;
			}
			case 3:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listAccessory.listInventory[i].id == idG)
					{
						SelectChar.Instance.upgadeInv.AddInventory(InventoryDatabase.Instance.listAccessory.listInventory[i]);
						break;
					}
				}
				break;
			}
			}
		}
		else
		{
			// Outside upgrade views the tap opens the main info panel for the entry found.
			switch (typeG)
			{
			case 0:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listWeapon.listInventory[i].id == idG)
					{
						SelectChar.Instance.inventoryControl.mainInfoInventory.Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
						break;
					}
				}
				break;
			}
			case 1:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listArmor.listInventory[i].id == idG)
					{
						SelectChar.Instance.inventoryControl.mainInfoInventory.Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
						break;
					}
				}
				break;
			}
			case 2:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listRing.listInventory[i].id == idG)
					{
						SelectChar.Instance.inventoryControl.mainInfoInventory.Init(InventoryDatabase.Instance.listRing.listInventory[i]);
						break;
					}
				}
				break;
			}
			case 3:
			{
				for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
				{
					if (InventoryDatabase.Instance.listAccessory.listInventory[i].id == idG)
					{
						SelectChar.Instance.inventoryControl.mainInfoInventory.Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
						break;
					}
				}
				break;
			}
			}
		}
	}
}
