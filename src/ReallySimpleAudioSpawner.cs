/*
 * Uses the SpawnPool on the same GameObject to spawn the prefab AudioSource at this transform
 * every spawnInterval seconds with a random pitch. If musicPrefab is set, it also runs one short
 * music sequence.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Really Simple Audio Spawner automatically spawns and despawns a simple audio source.
/// </summary>
public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public AudioSource prefab;
	public AudioSource musicPrefab;
	private SpawnPool pool;
	public float spawnInterval = 2f;

	void Start()
	{
		pool = GetComponent<SpawnPool>();

		StartCoroutine(Spawner());
		if (musicPrefab != null) {
			StartCoroutine(MusicSpawner());
		}
	}

	private IEnumerator MusicSpawner()
	{
		AudioSource music;
		// There are three two-second plays: the first is despawned through the pool, and the next
		// two are only stopped, so they stay spawned.
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		pool.Despawn(music.transform);

		yield return new WaitForSeconds(1f);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		music.Stop();

		yield return new WaitForSeconds(1f);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2f);
		music.Stop();
	}

	IEnumerator Spawner()
	{
		while (true)
		{
			AudioSource newObj = pool.Spawn(prefab, transform.position, transform.rotation);
			// Add some variation in pitch for fun
			newObj.pitch = Random.Range(0.7f, 1.4f);

			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
