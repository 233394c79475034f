/*
 * Shows a sprite bar where spr jumps to the new value while spr2 trails behind, starting 0.3
 * seconds after each Init and easing toward it each frame. Init never sets oldV, so the trailing
 * bar always begins from wherever it last stopped.
 */
using UnityEngine;

public class barDefControl : MonoBehaviour
{
    public SpriteRenderer spr;
    public SpriteRenderer spr2;
    public float curV;
    public float oldV;
    [HideInInspector]
    public float maxV;
    public float orisize;
    public float oldsize;
    bool startCountDown;
    int indexDir;
    public void Init(float curValue, float maxValue,int indexDirec =0)
    {
        if (!this.gameObject.activeInHierarchy)
            this.gameObject.SetActive(true);
        if (curValue > 0)
            curV = curValue;
        else
            curV = 0;
        maxV = maxValue;
        indexDir = indexDirec;
        // Each Init restarts the 0.3 second wait, so rapid calls keep the trailing bar still until
        // updates pause.
        CancelInvoke("StartCount");
        startCountDown = false;
        Invoke("StartCount", 0.3f);
        if (indexDir == 1)
        {
            spr.size = new Vector2(spr.size.x, orisize * (curV / maxV));
            if (spr2 != null)
                spr2.size = new Vector2(spr2.size.x, orisize * (oldV / maxV));
        }
        else
        {
            spr.size = new Vector2(orisize * (curV / maxV), spr.size.y);
            if (spr2 != null)
                spr2.size = new Vector2(orisize * (oldV / maxV), spr2.size.y);
        }
    }

    void StartCount()
    {
        CancelInvoke("StartCount");
        startCountDown = true;
    }
    void Update()
    {
        // Resets the rotation whenever its y angle is nonzero, keeping the bar unmirrored.
        if (this.transform.eulerAngles.y != 0)
            this.transform.eulerAngles = Vector3.zero;
        if(spr2!=null &&startCountDown)
        {
            oldV = Mathf.Lerp(oldV, curV, 0.1f);
            if (indexDir == 1)
            {
                spr2.size = new Vector2(spr2.size.x, orisize * (oldV / maxV));
            }
            else
                spr2.size = new Vector2(orisize * (oldV / maxV), spr2.size.y);

            if (Mathf.Abs(oldV - curV) < 0.01f)
            {
                // Snaps to curV so the next Init starts the trail from the exact value.
                oldV = curV;
                startCountDown = false;
            }
        }
    }
}
