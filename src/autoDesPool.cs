/*
 * When enabled with delaytime above 0.01, waits that long, then destroys itself if notPool, else
 * returns to PoolPlayer.
 */
using UnityEngine;

public class autoDesPool : MonoBehaviour
{
    public float delaytime;
    public bool notPool;
    private void OnEnable()
    {
        if (delaytime > 0.01f)
            Invoke("Des", delaytime);
    }

    void Des()
    {
        if (notPool)
            Destroy(this.gameObject);
        else
           PoolPlayer.Instance.DesObj(this.transform);
    }
}
