/*
 * Animates a score label: Init adds to the target and starts counting, and each Update moves the
 * shown value toward the target by up to 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class txtScoreControl : MonoBehaviour
{
    public Text txtScore;
    float curScore;
    public float nextScore;
    bool run;
    public Animator anim;

    public void Init(float value)
    {
        nextScore += value;
        run = true;
        anim.Play("scorerun", 0, 0);
    }

    void Update()
    {
        if (run)
        {
            curScore = Mathf.MoveTowards(curScore, nextScore, 6);
            txtScore.text = ((int)curScore).ToString();
        }
    }

    /// <summary>
    /// Snaps the label to the target, stops counting and sets the animator back to idle.
    /// </summary>
    void Stop() {
        run = false;
        curScore = nextScore;
        txtScore.text = ((int)curScore).ToString();
        anim.Play("scoreidle", 0, 0);
    }
}
