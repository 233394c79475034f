/*
 * On start, chooses the map entry whose mapIndex equals the saved "indexslmap" value (default 1).
 * It plays that entry's animation, saves the index back and moves the player there.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour {
	public PopUpSelectMap slm;
	public OpenScenes[] openScenes;
	public Transform player;
	void Start () {

		int selected = 0;
		for (int i = 0; i < openScenes.Length; i++) {
			// A later match overrides an earlier one; if nothing matches, entry 0 is used.
			if (openScenes[i].w.mapIndex == PlayerPrefs.GetFloat ("indexslmap", 1f)) {
				selected = i;
			}
		}
		openScenes [selected].black.Play ("blackslmrun");
		PlayerPrefs.SetFloat ("indexslmap", openScenes[selected].w.mapIndex);
		player.position = openScenes [selected].posPlayer.position;
	}

	public void SelectMap(WaveDetails w,string map)
	{
		slm.Init (w,map);
	}
}
