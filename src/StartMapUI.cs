using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level intro: shows the map's title, then hides and lets the level start. Invoke runs on
/// game time, so the title waits while loading keeps time frozen.
/// </summary>
public class StartMapUI : MonoBehaviour
{
    public Text txtMap;
    WaveDetails w;

    public void Init(WaveDetails waveDetails)
    {
        w = waveDetails;
        gameObject.SetActive(true);
        txtMap.text = "Map " + waveDetails.mapIndex;
        Invoke("StartMap", 2f);
    }

    void StartMap()
    {
        gameObject.SetActive(false);
        GameManager.Instance.SpawnPlayer();
        if (w.typePlay == WaveDetails.TypePlay.tur)
        {
            TurGamePlayControl.Instance.Init(0);
        }
    }
}
