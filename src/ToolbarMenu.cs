/*
 * Lays out a vertical toolbar whose background height is split into six equal slots, with the
 * selected button taking two slots and every other button one. ChangeBt snaps the whole layout to
 * a selection at once and is used on Start. changeCallBt only records the new selection and moves
 * the arrow; Update then eases the dividers, icons and highlight toward the new layout over
 * several frames. The bt, line and img arrays are read with the same index, so line and img need
 * at least as many entries as bt.
 */
using UnityEngine;

public class ToolbarMenu : MonoBehaviour {

    public RectTransform imgBg;
    public RectTransform[] bt;

    public RectTransform[] line;

    public Animator[] img;

    /// <summary>
    /// Height of one slot (a sixth of the background); sizeTrs is half the background height and is
    /// the local y that slot positions are counted down from.
    /// </summary>
    private float sizeBt;
    private float sizeTrs;

    public RectTransform trsBg;
	public arrowToolBar arrowTool;

    /// <summary>
    /// True while the eased layout is still moving toward the current selection; cleared once the
    /// highlight is within 0.5 units of its target.
    /// </summary>
    private bool ischange;
    /// <summary>
    /// Selection used on the previous frame, compared with the current one so animation clips
    /// restart only on the first frame after a change.
    /// </summary>
    private int lastCu;

    // Use this for initialization
    void Start () {
        sizeBt = imgBg.rect.height / 6;

        sizeTrs = imgBg.rect.height /2;

        // Starts with button 2 selected. For a 600-high background, sizeBt is 100 and sizeTrs is
        // 300, so the highlight lands at 300 - 3*100 = 0, covering the two slots from 100 to -100.
        ChangeBt(2);

        ischange = false;
    }

    /// <summary>
    /// Starts at 4, but Start replaces it with 2.
    /// </summary>
    private int indexSelect = 4;
    /// <summary>
    /// Does nothing when the index is already selected, so no animation restarts; otherwise the
    /// arrow jumps at once and the rest follows through Update.
    /// </summary>
    public void changeCallBt(int index)
    {
        if (indexSelect != index)
        {

            indexSelect = index;

            arrowTool.ChangePos(new Vector3(0, sizeTrs - (indexSelect + 1) * sizeBt, 0));

            ischange = true;
        }
    }

    public void ChangeBt(int index)
    {
        indexSelect = index;

        arrowTool.ChangePos(new Vector3(0, sizeTrs - (indexSelect + 1) * sizeBt, 0));

        lastCu = index;

        // Buttons before the selection sit one slot each from the top. The selected button sits
        // one slot lower and spans two slots, and buttons after it are pushed one slot further
        // down; that is why their dividers use i + 2 and their icons i + 1.5.
        for (int i = 0; i < bt.Length; i++)
        {
            if (i < indexSelect)
            {

                line[i].localPosition = new Vector3(0, sizeTrs - (i + 1) * sizeBt, 0);

                img[i].transform.localPosition = new Vector3(0, sizeTrs - (i + 0.5f) * sizeBt, 0);

                bt[i].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeBt);

                img[i].Play("idle", 0, 0);

                img[i].transform.localScale = Vector3.one;

            }
            else
                if (i == indexSelect)
            {
                line[i].localPosition = new Vector3(0, sizeTrs - (i + 2) * sizeBt, 0);

                img[i].transform.localPosition = new Vector3(0, sizeTrs - (i + 1f) * sizeBt, 0);

                bt[i].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeBt * 2);

                trsBg.localPosition = new Vector3(0, sizeTrs - (i + 1) * sizeBt, 0);

				arrowTool.ChangePos(new Vector3(0, sizeTrs - (i + 1) * sizeBt, 0));

                img[i].Play("run", 0, 0);

                img[i].transform.localScale = new Vector3(1.15f,1.15f,1.15f);
            }
            else
            {
                line[i].localPosition = new Vector3(0, sizeTrs - (i + 2) * sizeBt, 0);

                img[i].transform.localPosition = new Vector3(0, sizeTrs - (i + 1.5f) * sizeBt, 0);

                bt[i].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeBt);

                img[i].Play("idle", 0, 0);

                img[i].transform.localScale = Vector3.one;

            }
        }
    }

    // Update is called once per frame
    void Update () {
        ChangeBtUpdate(indexSelect);
    }

    /// <summary>
    /// Uses the same targets as ChangeBt but moves each position 30% of the remaining gap per
    /// frame. A 100-unit move therefore shrinks below 0.5 after about 15 frames.
    /// </summary>
    void ChangeBtUpdate(int index)
    {
        if (ischange)
        {
            for (int i = 0; i < bt.Length; i++)
            {
                if (i < indexSelect)
                {

                    line[i].localPosition = new Vector3(0, Mathf.Lerp(line[i].localPosition.y, sizeTrs - (i + 1) * sizeBt, 0.3f), 0);

                    img[i].transform.localPosition = new Vector3(0, Mathf.Lerp(img[i].transform.localPosition.y, sizeTrs - (i + 0.5f) * sizeBt, 0.3f), 0);

                    bt[i].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeBt);

                    // This only holds on the first frame after changeCallBt, because lastCu is set
                    // to index at the end of every call.
                    if (lastCu != index)
                        img[i].Play("idle", 0, 0);

                    img[i].transform.localScale = Vector3.one;

                }
                else
                if (i == indexSelect)
                {
                    line[i].localPosition = new Vector3(0, Mathf.Lerp(line[i].localPosition.y, sizeTrs - (i + 2) * sizeBt, 0.3f), 0);

                    img[i].transform.localPosition = new Vector3(0, Mathf.Lerp(img[i].transform.localPosition.y, sizeTrs - (i + 1f) * sizeBt, 0.3f), 0);

                    bt[i].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeBt * 2);

					trsBg.localPosition = new Vector3(0, Mathf.Lerp(trsBg.localPosition.y,sizeTrs - (i + 1) * sizeBt,0.3f), 0);

                    if (lastCu != index)
                        img[i].Play("run", 0, 0);

                    img[i].transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);

                    // Only the highlight's distance ends the easing; the dividers and icons stop
                    // wherever they are when it clears.
                    if (Mathf.Abs(trsBg.localPosition.y - (sizeTrs - (i + 1) * sizeBt)) < 0.5f)
                        ischange = false;

                }
                else
                {
                    line[i].localPosition = new Vector3(0, Mathf.Lerp(line[i].localPosition.y, sizeTrs - (i + 2) * sizeBt, 0.3f), 0);

                    img[i].transform.localPosition = new Vector3(0, Mathf.Lerp(img[i].transform.localPosition.y, sizeTrs - (i + 1.5f) * sizeBt, 0.3f), 0);

                    bt[i].SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeBt);

                    if (lastCu != index)
                        img[i].Play("idle", 0, 0);

                    img[i].transform.localScale = Vector3.one;

                }
            }
        }
        lastCu = index;
    }
}
