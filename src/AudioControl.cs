/*
 * Reads the music and sound preferences at Start into static flags; PlayerPrefs.GetInt returns 0
 * for a missing key, so both default to on.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public static bool OnMusic;
    public static bool OnSound;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt("music") ==0)
        {
            OnMusic = true;
        }
        else
        {
            OnMusic = false;
        }

        if (PlayerPrefs.GetInt("sound") == 0)
        {
            OnSound = true;
        }
        else
        {
            OnSound = false;
        }
    }
}
