/*
 * Asset-menu ScriptableObject holding one inventory item's name, sprite, description, star cap and
 * numeric fields, plus arrays of upgrade rates, upgrade and sell prices, base values and property
 * tables.
 */
using UnityEngine;

/// <summary>
/// Data cha cua vu khi
/// </summary>
[CreateAssetMenu]
public class BaseInventoryData : ScriptableObject
{
    public string nameInventory;
    public Sprite spr;
    public string des;
    public int maxStar;
    public int CharacterItem;
    public float[] rateUpgradeReal;
    public float[] rateUpgradeView;
    public float[] priceUpgrade;
    public float[] priceSell;
    public BaseValueInventory[] baseValue;
    public BaseValueProperties[] baseProperties;
    public BaseValueProperties[] baseSet;
}
