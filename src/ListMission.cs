/*
 * Serializable entry pairing a mission id with a float value.
 */
using UnityEngine;

[System.Serializable]
public class ListMission
{
	public int idMission;
	public float valueMission;
}
