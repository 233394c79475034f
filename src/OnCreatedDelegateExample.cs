/*
 * During Awake, registers RunMe as a created delegate for the pool named "Audio"; RunMe logs that
 * pool's name.
 */
using UnityEngine;
using PathologicalGames;

public class OnCreatedDelegateExample : MonoBehaviour
{
	void Awake()
	{
		PoolManager.Pools.AddOnCreatedDelegate(
			"Audio",
			new SpawnPoolsDict.OnCreatedDelegate(RunMe)
		);
	}

	public void RunMe(SpawnPool pool)
	{
		Debug.Log("Delegate ran for pool " + pool.poolName);
	}
}
