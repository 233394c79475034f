using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Simple test spawner for a particle System. This script can be attached to any GameObject.
/// 
/// This script will spawn a particle system and wait for it to be done playing, 
/// spawn it again and despawn it after a delay, then spawn one more that is left to the pool.
/// 
/// </summary>

public class ParticleWaitTest : MonoBehaviour
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;

	IEnumerator Start()
	{
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];

		ParticleSystem prefab = particleSystemPrefab;
		// Each spawn uses the prefab's own position and rotation, read once before the loop.
		Vector3 prefabXform = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;

		while (true) {
			yield return new WaitForSeconds(spawnInterval);

			// Spawn a particle system and wait until it is done playing
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			
			// IsAlive(true) also counts child systems. The check runs every 3 seconds, so the next
			// step can start up to 3 seconds after playback ends.
			while (emitter.IsAlive (true)) {
				yield return new WaitForSeconds(3f);
			}
			
			// Spawn it again, let it play for a couple of seconds, then despawn it.
			emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			particlesPool.Despawn(emitter.transform, 2f);

			yield return new WaitForSeconds(2f);
			
			// Spawn one more that just won't get despawned until the pool has to self-clean
			particlesPool.Spawn(prefab, prefabXform, prefabRot);

		} // loop
	}
}
