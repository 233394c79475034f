/*
 * While the tutorial is at step 5, moves it to step 6 as soon as an object named TextFX exists.
 */
using UnityEngine;

public class CheckTur : MonoBehaviour
{
    private bool ShowText5;
    void Update()
    {
        if (TurGamePlayControl.Instance.indexTur == 5 && ShowText5 == false)
        {
            if (GameObject.Find("TextFX") != null)
            {
                TurGamePlayControl.Instance.Init(6);

            }

        }
    }
}
