using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hero's HP bar (the statue's in defence mode).
/// </summary>
public class hpPlayerControl : MonoBehaviour
{
    public Image imgHp;

    /// <summary>
    /// value is the HP ratio, 0..1.
    /// </summary>
    public void Change(float value)
    {
        imgHp.fillAmount = value;
    }
}
