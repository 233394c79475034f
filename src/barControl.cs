/*
 * Resizes a UI image bar along one axis to a fraction of startSize.
 */
using UnityEngine;
using UnityEngine.UI;

public class barControl : MonoBehaviour
{
    public float startSize;
    public Image imgBar;
    public void ChangeHorizontal(float value)
    {
        // Clamps to 0 to 1 so the bar never exceeds startSize or goes negative; startSize 200 with
        // value 1.5 gives 200.
        if(value>1)
        {
            value = 1;
        }
        else if(value<0)
        {
            value = 0;
        }
        imgBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, startSize * value);
    }

    public void ChangeVertical(float value)
    {
        if (value > 1)
        {
            value = 1;
        }
        else if (value < 0)
        {
            value = 0;
        }
        imgBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, startSize * value);
    }
}
