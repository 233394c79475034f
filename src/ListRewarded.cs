/*
 * Serializable entry pairing a reward id with a float amount.
 */
using UnityEngine;

[System.Serializable]
public class ListRewarded
{
	public int id;
	public float count;
}
