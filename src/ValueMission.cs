/*
 * Mission progress, held as a finished flag and a float count, both cleared by the constructor.
 */
using UnityEngine;
using Firebase.Analytics;
public class ValueMission {
	public bool isFinish;
	public float count;
	public ValueMission()
	{
		isFinish=false;
		count=0;
	}
}
