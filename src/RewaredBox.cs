/*
 * Fills one reward tile from an item id: restarts its intro animation from the first frame and
 * sets the item and star sprites looked up through OpenBox.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewaredBox : MonoBehaviour
{
    public Animator anim;
    public Image sprAva;
    public Image sprStar;
    public Text txtCount;

    public void Init(int id, int count)
    {
        if(anim == null)
        {
            anim = GetComponent<Animator>();
        }
        anim.Play("rewaredBoxInit", 0, 0f);
        var info = OpenBox.Instance.GetInfoItem(id);
        sprAva.sprite = info.sprIvn;
        sprAva.SetNativeSize();
        if(info.sprStar != null)
        {
            sprStar.gameObject.SetActive(true);
            sprStar.sprite = info.sprStar;
        }
        else
        {
            sprStar.gameObject.SetActive(false);
        }
        // The label appears only for counts above 1, as x3 for 3; a count of 1 or less hides it.
        if (count > 1)
        {
            txtCount.gameObject.SetActive(true);
            txtCount.text = "x" + count;
        }
        else
        {
            txtCount.gameObject.SetActive(false);
        }
    }
}
