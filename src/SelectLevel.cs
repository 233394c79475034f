using UnityEngine;

public class SelectLevel : MonoBehaviour {
	public PopUpSelectMap slm;
	public OpenScenes[] openScenes;
	public Transform player;
	void Start () {

		int t = 0;
		for (int i = 0; i < openScenes.Length; i++) {
			// Default 1 is used when no map was saved; if no entry matches, the first entry is
			// picked.
			if (openScenes[i].w.mapIndex == PlayerPrefs.GetFloat ("indexslmap", 1f)) {
				t = i;
			}
		}
		openScenes [t].black.Play ("blackslmrun");
		PlayerPrefs.SetFloat ("indexslmap", openScenes[t].w.mapIndex);
		player.position = openScenes [t].posPlayer.position;
	}

	public void SelectMap(WaveDetails w,string map)
	{
		slm.Init (w,map);
	}
}
