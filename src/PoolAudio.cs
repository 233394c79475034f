/*
 * Plays background music and reusable one-shot sounds in three groups (player, enemy, fx), reached
 * through the static Instance set in Awake. Awake must run before any Create call, because it
 * builds the lists. Each Create method first looks in its group's list for an inactive
 * AudioClipControl with the requested name and re-Inits it. Otherwise it instantiates the matching
 * prefab from the group's array, renames the copy to that name and adds it to the list. Reuse
 * works only because of that rename, since Unity gives instances a "(Clone)" suffix.
 * AudioControl.OnMusic and AudioControl.OnSound gate music and sounds respectively.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolAudio : MonoBehaviour 
{

	/// <summary>
	/// Assigned in Awake, so the last PoolAudio to awaken is the one Instance points to.
	/// </summary>
	public static PoolAudio Instance;

	List<AudioClipControl> player;
	List<AudioClipControl> enemy;
	List<AudioClipControl> fx;

	public GameObject[] playerAudio;
	public GameObject[] enemyAudio;
	public GameObject[] fxAudio;

	public AudioClip[] bg;
	public AudioSource bgSound;
	void Awake (){
		Instance = this;
		player = new List<AudioClipControl> ();
		enemy = new List<AudioClipControl> ();
		fx = new List<AudioClipControl> ();
	}


	/// <summary>
	/// index must fall within bg; nothing changes while music is switched off.
	/// </summary>
	public void OpenBg(int index){
		if (!AudioControl.OnMusic) {
			return;
		}
		bgSound.clip = bg[index];
		bgSound.Play ();
	}

	public void StopBG(){
		bgSound.Stop ();
	}

	public void CreatePlayer( string name , int indexSound = 0 ){
		if (!AudioControl.OnSound) {
			return;
		}
		// With an empty list there is nothing to reuse, so this branch ends the same way as the
		// fall-through at the end.
		if (player.Count <= 0) {
			AudioClipControl clip = Object.Instantiate(GetObjectPlayer(name)).GetComponent<AudioClipControl>();
			clip.gameObject.name = name;
			clip.Init (indexSound);
			player.Add (clip);
			return;
		}

		for (int i = 0; i < player.Count; i++) {
			// Only an inactive object with the same name is reused; an active copy is skipped, so
			// overlapping requests each get their own instance.
			if (player [i].gameObject.name == name && !player[i].gameObject.activeInHierarchy) {
				player [i].Init (indexSound);
				return;
			}
		}

		AudioClipControl newClip = Object.Instantiate(GetObjectPlayer(name)).GetComponent<AudioClipControl>();
		newClip.gameObject.name = name;
		newClip.Init (indexSound);
		player.Add (newClip);

	}

	public void CreateEnemy( string name , int indexSound = 0 ){
		if (!AudioControl.OnSound) {
			return;
		}
		if (enemy.Count <= 0) {
			AudioClipControl clip = Object.Instantiate(GetObjectEnemy(name)).GetComponent<AudioClipControl>();
			clip.gameObject.name = name;
			clip.Init (indexSound);
			enemy.Add (clip);
			return;
		}

		for (int i = 0; i < enemy.Count; i++) {
			if (enemy[i].gameObject.name == name && !enemy[i].gameObject.activeInHierarchy) {
				enemy[i].Init (indexSound);
				return;
			}
		}

		AudioClipControl newClip = Object.Instantiate(GetObjectEnemy(name)).GetComponent<AudioClipControl>();
		newClip.gameObject.name = name;
		newClip.Init (indexSound);
		enemy.Add (newClip);
	}

	public void CreateFx( string name , int indexSound = 0 ){
		if (!AudioControl.OnSound) {
			return;
		}
		if (fx.Count <= 0) {
			AudioClipControl clip = Object.Instantiate(GetObjectFx(name)).GetComponent<AudioClipControl>();
			clip.gameObject.name = name;
			clip.Init (indexSound);
			fx.Add (clip);
			return;
		}

		for (int i = 0; i < fx.Count; i++) {
			if (fx[i].gameObject.name == name && !fx[i].gameObject.activeInHierarchy) {
				fx[i].Init (indexSound);
				return;
			}
		}


		AudioClipControl newClip = Object.Instantiate(GetObjectFx(name)).GetComponent<AudioClipControl>();
		newClip.gameObject.name = name;
		newClip.Init (indexSound);
		fx.Add (newClip);
	}

	/// <summary>
	/// Returns the first prefab whose name matches, or null if none does, in which case
	/// Object.Instantiate throws.
	/// </summary>
	GameObject GetObjectPlayer(string name){
		for( int i = 0 ; i < playerAudio.Length ; i++ ){
			if (playerAudio [i].name == name) {
				return playerAudio[i];
			}
		}

		return null;
	}

	GameObject GetObjectEnemy(string name){
		for( int i = 0 ; i < enemyAudio.Length ; i++ ){
			if (enemyAudio [i].name == name) {
				return enemyAudio[i];
			}
		}

		return null;
	}

	GameObject GetObjectFx(string name){
		for( int i = 0 ; i < fxAudio.Length ; i++ ){
			if (fxAudio [i].name == name) {
				return fxAudio[i];
			}
		}

		return null;
	}

}
