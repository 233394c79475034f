using UnityEngine;

/// <summary>
/// A map on the level-select screen; tapping it opens the map's popup.
/// </summary>
public class OpenScenes : MonoBehaviour
{
    public WaveDetails w;
    public Animator black;
    public Transform posPlayer;
    public string nameScenes;

    public void OpenMap()
    {
        MainMenuControl.Instance.selectLevel.SelectMap(w, nameScenes);
    }
}
