/*
 * Shows and toggles the music and sound flags on AudioControl, using spr[0] as the on icon and
 * spr[1] as the off icon. Each toggle saves its state to PlayerPrefs, storing 1 for off and 0 for
 * on. Turning music off stops the background track, and turning it back on starts OpenBg(0).
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingControl : MonoBehaviour {
	public Image imgSound;
	public Image imgMusic;
	public Sprite[] spr;
	// Use this for initialization
	void Start () {
		if (AudioControl.OnMusic) {
			imgMusic.sprite = spr [0];
		} else {
			imgMusic.sprite = spr [1];
		}

		if (AudioControl.OnSound) {
			imgSound.sprite = spr [0];
		} else {
			imgSound.sprite = spr [1];
		}
	}

	public void MusicBt()
	{
		if (AudioControl.OnMusic) {
			AudioControl.OnMusic = false;
			PoolAudio.Instance.StopBG ();
			imgMusic.sprite = spr [1];
			PlayerPrefs.SetInt ("music", 1);
		} else {
			imgMusic.sprite = spr[0];
			AudioControl.OnMusic = true;
			PoolAudio.Instance.OpenBg (0);
			PlayerPrefs.SetInt ("music", 0);
		}
	}
	public void SoundBt()
	{
		if (AudioControl.OnSound) {
			AudioControl.OnSound = false;
			imgSound.sprite = spr [1];
			PlayerPrefs.SetInt ("sound", 1);
		} else {
			AudioControl.OnSound = true;
			imgSound.sprite = spr [0];
			PlayerPrefs.SetInt ("sound", 0);
		}
	}
}
