/*
 * Toggles a shop tab's look: index 0 sprites with white text when focused, index 1 sprites with
 * grey text otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class buttopShop : MonoBehaviour
{
    public Image imgAva;
    public Image imgBt;
    public Sprite[] sprAva;
    public Sprite[] sprBt;
    public Text t;
    public void Focus()
    {
        imgAva.sprite = sprAva[0];
        imgBt.sprite = sprBt[0];
        t.color = Color.white;
    }
    public void OutFocus()
    {
        imgAva.sprite = sprAva[1];
        imgBt.sprite = sprBt[1];
        t.color = new Color32(191, 191, 191, 255);
    }
}
