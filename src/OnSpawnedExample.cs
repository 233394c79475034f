/*
 * Logs this object's name and its pool's name from OnSpawned and OnDespawned, each receiving the
 * SpawnPool involved.
 */
using UnityEngine;

public class OnSpawnedExample : MonoBehaviour
{
	void OnSpawned(PathologicalGames.SpawnPool pool)
	{
		Debug.Log("OnSpawnedExample | OnSpawned running for '"
			+ name + "' in pool '" + pool.poolName + "'.");
	}
	void OnDespawned(PathologicalGames.SpawnPool pool)
	{
		Debug.Log("OnSpawnedExample | OnDespawned unning for '"
			+ name + "' in pool '" + pool.poolName + "'.");
	}
}
