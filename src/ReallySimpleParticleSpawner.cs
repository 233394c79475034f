using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Really Simple Particle Spawner automatically spawns and despawns a simple particle system.
/// </summary>
public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1f;
	
	void Start()
	{
		StartCoroutine(ParticleSpawner());
	}
	
	IEnumerator ParticleSpawner()
	{
		while (true)
		{
			// The pool is looked up by name on every spawn, so poolName must match an existing
			// pool. Spawned systems are never despawned here.
			PoolManager.Pools[poolName].Spawn(
				prefab,
				transform.position,
				transform.rotation
			);
			
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
