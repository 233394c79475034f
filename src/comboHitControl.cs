/*
 * Shows a running hit combo and stores the best combo in GameManager. A score multiplier rises
 * from x1 to x2 in steps of 0.1 per ten hits, and streaks of multi-hits ask the camera for a
 * highlight. Each call restarts a four-second timer; when it expires, the combo and multiplier
 * reset and the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;
public class comboHitControl : MonoBehaviour
{
    private int hit;
    public Text txtHit;
    public Text txtScore;
    public Animator animHit;
    public Animator animScore;
    private int countZoom;
    public float scaleScore = 1;
    public void Init(int value)
    {
        // A value of zero only clears the zoom streak, leaving the combo count and timer alone.
        if (value == 0)
        {
            countZoom = 0;
            return;
        }
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        hit += value;
        if (hit > GameManager.Instance.maxCombo)
        {
            GameManager.Instance.maxCombo = hit;
        }
        // countZoom counts consecutive multi-hit calls. Two calls with 4 or more hits, or three
        // with 2 or more, ask for a highlight. The streak resets only if HighLight returns true,
        // and a single hit breaks it.
        if (value >= 4)
        {
            countZoom += 1;
            if (countZoom >= 2)
            {
                if (GameManager.Instance.camControl.HighLight() == true)
                {
                    countZoom = 0;
                }
            }
        }
        else if (value >= 2)
        {
            countZoom += 1;
            if (countZoom >= 3)
            {
                if (GameManager.Instance.camControl.HighLight() == true)
                {
                    countZoom = 0;
                }
            }
        }
        else
        {
            countZoom = 0;
        }


        txtHit.text = hit.ToString();
        animHit.Play("hitscale", 0, 0);
        // Sets the multiplier by combo size: hit 35 gives 1.2, and 110 or more gives 2. The score
        // animation replays only when the step changes.
        if (hit < 20)
        {
            if (scaleScore != 1)
            {


                scaleScore = 1;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 30)
        {
            if (scaleScore != 1.1f)
            {
                scaleScore = 1.1f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 40)
        {
            if (scaleScore != 1.2f)
            {
                scaleScore = 1.2f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 50)
        {
            if (scaleScore != 1.3f)
            {
                scaleScore = 1.3f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 60)
        {
            if (scaleScore != 1.4f)
            {
                scaleScore = 1.4f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 70)
        {
            if (scaleScore != 1.5f)
            {
                scaleScore = 1.5f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 80)
        {
            if (scaleScore != 1.6f)
            {
                scaleScore = 1.6f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 90)
        {
            if (scaleScore != 1.7f)
            {
                scaleScore = 1.7f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 100)
        {
            if (scaleScore != 1.8f)
            {

                scaleScore = 1.8f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else if (hit < 110)
        {
            if (scaleScore != 1.9f)
            {
                scaleScore = 1.9f;
                animScore.Play("hitscale", 0, 0);
            }
        }
        else
        {
            if (scaleScore != 2)
            {
                scaleScore = 2;
                animScore.Play("hitscale", 0, 0);
            }
        }
        txtScore.text = "x"+scaleScore;
       
        // Cancelling before re-invoking restarts the countdown, so the combo lasts four seconds
        // after the latest hit.
        CancelInvoke("Des");
        Invoke("Des", 4);
    }
    private void Des()
    {
        // After this reset, the next Init starts a new combo from its own value.
        hit = 0;
        scaleScore = 1;
        gameObject.SetActive(false);
    }
}
