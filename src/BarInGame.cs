/*
 * Shows a sprite bar with a trailing second bar: spr jumps to the current value while spr2 holds
 * the earlier value, waits 0.3 seconds, then eases toward the current value each frame. Once spr2
 * settles, Update sends CloseUiHP to the object three levels above.
 */
using UnityEngine;

public class BarInGame : MonoBehaviour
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
    bool isStart;
  
    private void OnEnable()
    {
        isStart = true;
    }
    public void Init(float curValue, float oldValue,float maxValue, int indexDirec = 0 ,bool isres = false)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
            isStart = true;
            Debug.Log(1);
        }
        // isStart is set on enable, so only the first Init after activation takes oldValue; later
        // calls keep the trail where it is.
        if(isStart)
        {
            isStart = false;
            if (oldValue > 0)
                oldV = oldValue;
            else
                oldV = 0;
        }
        if (curValue > 0)
            curV = curValue;
        else
            curV = 0;

        if(oldV<0)
        {
            oldV = 0;
        }

        

        maxV = maxValue;
        indexDir = indexDirec;
        // With isres true, a pending or running trail is not restarted.
        if (!isres)
        {
            CancelInvoke("StartCount");
            startCountDown = false;
            Invoke("StartCount", 0.3f);
        }
        // indexDir 1 sizes the height, any other value the width; orisize 2, curV 30 and maxV 100
        // give a size of 0.6.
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
        if (this.transform.eulerAngles.y != 0)
            this.transform.eulerAngles = Vector3.zero;
        if(spr2!=null &&startCountDown)
        {
            // Closes 10% of the remaining gap each frame and stops once within 0.01.
            oldV = Mathf.Lerp(oldV, curV, 0.1f);
            if (indexDir == 1)
            {
                spr2.size = new Vector2(spr2.size.x, orisize * (oldV / maxV));
            }
            else
                spr2.size = new Vector2(orisize * (oldV / maxV), spr2.size.y);

            if (Mathf.Abs(oldV - curV) < 0.01f)
            {
                startCountDown = false;
                if(this.transform.parent!=null)
                this.transform.parent.parent.parent.gameObject.SendMessage("CloseUiHP");
            }
        }
    }
}
