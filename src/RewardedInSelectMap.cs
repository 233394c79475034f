/*
 * Shows one reward slot: sets and natively sizes the item image, then shows the star image with
 * the given sprite, or hides it when that sprite is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedInSelectMap : MonoBehaviour
{
    public Image ava;
    public Image star;

    public void Init(Sprite a, Sprite s)
    {
        ava.sprite = a;
        ava.SetNativeSize();
        if(s == null)
        {
            if (star.gameObject.activeSelf)
            {
                star.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!star.gameObject.activeSelf)
            {
                star.gameObject.SetActive(true);
            }
            star.sprite = s;
        }
    }
}
