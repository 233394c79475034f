using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cooldown overlay on a skill or dash button: full when the cooldown starts, empty when it ends.
/// </summary>
public class FadeCooldown : MonoBehaviour
{
    public Image imgFade;
    float timeCooldown;
    float curTime;

    public void Change(float time)
    {
        timeCooldown = time;
        curTime = time;
    }

    void Update()
    {
        if (curTime > 0)
        {
            curTime -= Time.deltaTime;
            if (curTime < 0)
            {
                curTime = 0;
            }
            imgFade.fillAmount = curTime / timeCooldown;
        }
    }
}
