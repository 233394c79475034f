using UnityEngine;

/// <summary>
/// A map on the level-select screen; tapping it opens the map's popup once the map is unlocked
/// (CanvasUi.Win raises "unlocklv" when the highest unlocked map is won).
/// </summary>
public class OpenScenes : MonoBehaviour
{
    public WaveDetails w;
    public Animator black;
    public Transform posPlayer;
    public string nameScenes;

    public void OpenMap()
    {
        if (w.mapIndex > PlayerPrefs.GetInt("unlocklv", 1)) return;
        MainMenuControl.Instance.selectLevel.SelectMap(w, nameScenes);
    }
}
