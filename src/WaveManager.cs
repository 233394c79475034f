/*
 * Holds a level's wave script as serializable data. Each Wave has a start delay, camera x bounds
 * and its mini-waves. Each MiniWave has a delay before it and its slots. Each Slot has an index
 * into WaveDetails.EnemyList, a count, spawn timings and stat scales.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveManager : MonoBehaviour {
	public List<Wave> ListWave = new List<Wave>();
}

[System.Serializable]
public class Wave
{
	public bool expand = false;
	/// <summary>
	/// When zero, WaveDetails starts the first mini-wave without waiting.
	/// </summary>
	public float timeDelay;
	public float minPosCamera;
	public float maxPosCamera;
	public List<MiniWave> listMiniWave = new List<MiniWave>(1);
}

[System.Serializable]
public class MiniWave
{
	public bool expand = false;
	public float timeDelay;
	public List<Slot> listSlot= new List<Slot>(1);
}
[System.Serializable]
public class Slot
{
	public bool expand = false;
	public int idE;
	public int countE;
	public float timeDelaySpawn;
	public float timeRateSpawn;
	public float scaleHp;
	public float scaleDamage;
	public float scaleShield;
	public float scaleGold;
	public float scaleSpeed;
}
