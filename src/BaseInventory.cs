/*
 * Saved inventory entries and a serializable list that holds them. Each BaseInventory points into
 * one of the InventoryDatabase tables (Weapon, Armor, Ring, Accessory), chosen by typeInventory
 * and indexed by indexInventory. CompareTo lets a list of entries be sorted with the higher
 * computed stat first, and for weapons it also puts items matching the selected character's
 * element first. The computed stat interpolates between the two bounds stored for the item's
 * current star level, using baseValue as the fraction.
 */
using System.Collections.Generic;
using UnityEngine;

// Base To Save

[System.Serializable]
public class BaseInventory : System.IComparable<BaseInventory> {
	// id
	public string id;

	// index
	public int indexInventory;
	// Lock
	public bool isLock;
	public bool showFirst;
	/// <summary>
	/// The constructor sets this to 5.
	/// </summary>
	public int maxStar;
	/// <summary>
	/// Indexes the item's baseValue array in CompareTo, so it has to stay inside that array's range
	/// for the item's table entry.
	/// </summary>
	public int curStar;

	// type inventory
	public int typeInventory;

	/// <summary>
	/// Fraction along the current star level's range: 0 gives Value[0], 1 gives Value[1], 0.5 gives
	/// the midpoint.
	/// </summary>
	public float baseValue;
	public bool isUse;
	
	/// <summary>
	/// The constructor starts this as an empty array rather than null.
	/// </summary>
	public ValueProperties[] ArrayProperties;
	
	/// <summary>
	/// The defaults describe an unlocked, unused, zero-star entry with no properties, and
	/// typeInventory 0 sends it to the Weapon table in CompareTo.
	/// </summary>
	public BaseInventory()
	{
		id=null;
		indexInventory=0;
		typeInventory=0;
		baseValue=0;
		
		curStar=0;
		showFirst=false;
		isLock=false;
		isUse=false;
		maxStar=5;
		ArrayProperties=new ValueProperties[0];
	}
	
	/// <summary>
	/// A negative result puts this entry before other, so a plain List.Sort gives descending stat
	/// order. other is looked up in the table picked by this entry's typeInventory, not by its own.
	/// </summary>
	public int CompareTo(BaseInventory other)
	{
		float difference=0;
		switch(typeInventory)
		{
			case 0:
				// SelectChar.Instance.player must be set, because weapons are first split by
				// whether their CharacterItem equals the selected character's element.
				if(InventoryDatabase.Instance.Weapon[indexInventory].CharacterItem==SelectChar.Instance.player.ElementCharacter)
				{
					if(InventoryDatabase.Instance.Weapon[other.indexInventory].CharacterItem==SelectChar.Instance.player.ElementCharacter)
					{
						// Example: this item has Value [10,20] and baseValue 0.5, giving 15; other
						// has Value [12,16] and baseValue 0.25, giving 13. The difference is 2,
						// which is above zero, so the method returns -1 and this entry comes
						// first.
						difference=
						InventoryDatabase.Instance.Weapon[indexInventory].baseValue[curStar].Value[0]+
						baseValue*(InventoryDatabase.Instance.Weapon[indexInventory].baseValue[curStar].Value[1]-InventoryDatabase.Instance.Weapon[indexInventory].baseValue[curStar].Value[0])
						-
						InventoryDatabase.Instance.Weapon[other.indexInventory].baseValue[other.curStar].Value[0]-
						other.baseValue*(InventoryDatabase.Instance.Weapon[other.indexInventory].baseValue[other.curStar].Value[1]-InventoryDatabase.Instance.Weapon[other.indexInventory].baseValue[other.curStar].Value[0]);
						if(difference>0)
						{
							return -1;
						}
						else if(difference<0)
						{
							return 1;
						}else
						{
						 	return 0;
						}
					}
					else
					{
						// Only this weapon matches the element, so it sorts ahead.
						return -1;
					}
				}
				else if(InventoryDatabase.Instance.Weapon[other.indexInventory].CharacterItem==SelectChar.Instance.player.ElementCharacter)
				{
					// Only other matches the element, so other sorts ahead.
					return 1;
				}
				else
				{
					// Neither weapon matches, so the larger CharacterItem value comes first.
					if(InventoryDatabase.Instance.Weapon[indexInventory].CharacterItem>InventoryDatabase.Instance.Weapon[other.indexInventory].CharacterItem)
					{
						return -1;
					}
					else if(InventoryDatabase.Instance.Weapon[indexInventory].CharacterItem<InventoryDatabase.Instance.Weapon[other.indexInventory].CharacterItem)
					{
						return 1;
					}
					else
					{
					// Both weapons belong to the same element, so the computed stat decides the
					// order.
					difference=
						InventoryDatabase.Instance.Weapon[indexInventory].baseValue[curStar].Value[0]+
						baseValue*(InventoryDatabase.Instance.Weapon[indexInventory].baseValue[curStar].Value[1]-InventoryDatabase.Instance.Weapon[indexInventory].baseValue[curStar].Value[0])
						-
						InventoryDatabase.Instance.Weapon[other.indexInventory].baseValue[other.curStar].Value[0]-
						other.baseValue*(InventoryDatabase.Instance.Weapon[other.indexInventory].baseValue[other.curStar].Value[1]-InventoryDatabase.Instance.Weapon[other.indexInventory].baseValue[other.curStar].Value[0]);
						if(difference>0)
						{
							return -1;
						}
						else if(difference<0)
						{
							return 1;
						}else
						{
						 	return 0;
						}
					}
				}
			// Armor, and likewise Ring and Accessory below, skip the element check and compare
			// only the interpolated stat.
			case 1:
				difference=
						InventoryDatabase.Instance.Armor[indexInventory].baseValue[curStar].Value[0]+
						baseValue*(InventoryDatabase.Instance.Armor[indexInventory].baseValue[curStar].Value[1]-InventoryDatabase.Instance.Armor[indexInventory].baseValue[curStar].Value[0])
						-
						InventoryDatabase.Instance.Armor[other.indexInventory].baseValue[other.curStar].Value[0]-
						other.baseValue*(InventoryDatabase.Instance.Armor[other.indexInventory].baseValue[other.curStar].Value[1]-InventoryDatabase.Instance.Armor[other.indexInventory].baseValue[other.curStar].Value[0]);
						if(difference>0)
						{
							return -1;
						}
						else if(difference<0)
						{
							return 1;
						}else
						{
						 	return 0;
						}
			case 2:
			difference=
						InventoryDatabase.Instance.Ring[indexInventory].baseValue[curStar].Value[0]+
						baseValue*(InventoryDatabase.Instance.Ring[indexInventory].baseValue[curStar].Value[1]-InventoryDatabase.Instance.Ring[indexInventory].baseValue[curStar].Value[0])
						-
						InventoryDatabase.Instance.Ring[other.indexInventory].baseValue[other.curStar].Value[0]-
						other.baseValue*(InventoryDatabase.Instance.Ring[other.indexInventory].baseValue[other.curStar].Value[1]-InventoryDatabase.Instance.Ring[other.indexInventory].baseValue[other.curStar].Value[0]);
						if(difference>0)
						{
							return -1;
						}
						else if(difference<0)
						{
							return 1;
						}else
						{
						 	return 0;
						}
			case 3:
				difference=
						InventoryDatabase.Instance.Accessory[indexInventory].baseValue[curStar].Value[0]+
						baseValue*(InventoryDatabase.Instance.Accessory[indexInventory].baseValue[curStar].Value[1]-InventoryDatabase.Instance.Accessory[indexInventory].baseValue[curStar].Value[0])
						-
						InventoryDatabase.Instance.Accessory[other.indexInventory].baseValue[other.curStar].Value[0]-
						other.baseValue*(InventoryDatabase.Instance.Accessory[other.indexInventory].baseValue[other.curStar].Value[1]-InventoryDatabase.Instance.Accessory[other.indexInventory].baseValue[other.curStar].Value[0]);
						if(difference>0)
						{
							return -1;
						}
						else if(difference<0)
						{
							return 1;
						}else
						{
						 	return 0;
						}
		}
		// Any typeInventory outside 0–3 returns 1 without reading other.
		return 1;
	}
}
/// <summary>
/// Serializable wrapper around the saved entries; the constructor starts the list empty rather than
/// null.
/// </summary>
[System.Serializable]
public class ListInventoryData
{
	public List<BaseInventory> listInventory;
	public ListInventoryData()
	{
		listInventory=new List<BaseInventory>();
	}
}
