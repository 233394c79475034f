/*
 * Plays a pooled sound object: Init activates it, picks clip[index] when clips exist, plays it,
 * and after a nonzero timedelay hands the transform back to PoolPlayer.
 */
using UnityEngine;

public class AudioClipControl : MonoBehaviour
{
    public AudioClip[] clip;
    public AudioSource audio;
    public float timedelay;

    public void Init(int index = 0)
    {
        this.gameObject.SetActive(true);
        if(clip.Length>0)
            audio.clip = clip[index];
        audio.Play();
        if(timedelay!=0)
            Invoke("Des", timedelay);
    }

    void Des()
    {
        if (this.gameObject != null)
            if(PoolPlayer.Instance!=null)
             PoolPlayer.Instance.DesObj(this.transform);
    }
}
