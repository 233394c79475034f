/*
 * Swaps a UI button's image between two sprites, resizes it to the sprite's native size and moves
 * it to a matching height above its parent.
 */
using UnityEngine;
using UnityEngine.UI;
public class BTOnTopSkill : MonoBehaviour
{
    public Image bt;
    public Sprite[] spr;
    public RectTransform trs;
    public void Show(int index)
    {
        if (index == 0)
        {
            bt.sprite = spr[0];
            trs.localPosition = new Vector3(0, 64, 0);
            bt.SetNativeSize();
        }
        else
        {
            bt.sprite = spr[1];
            trs.localPosition = new Vector3(0, 69, 0);
            bt.SetNativeSize();
        }
    }
}
