/*
 * Serializable entry pairing a chest id with its drop chance.
 */
using UnityEngine;

[System.Serializable]
public class ListChest
{
	public int idChest;
	public float dropChance;
}
