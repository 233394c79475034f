/*
 * Sets up a box dropped during play and hands it to the player when collected. Init finds the
 * box's entry in OpenBox.boxDatabase by id and chooses a skin from its name, trying "Wood",
 * "Silver" and "Gold" in that order. If a matching entry has none of those in its name, no skin is
 * set and the drop animation doesn't play.
 */
using UnityEngine;
using Spine.Unity;
public class BoxInGameControl : MonoBehaviour
{
    /// <summary>
    /// The box id, which Colloct adds to GameManager.listBox.
    /// </summary>
    int index;
    public Transform c;
    public SkeletonAnimator ske;
    public Animator anim;
    public void Init(Transform t, int id)
    { transform.position = t.position;
        // The child's z follows the drop y, matching the depth rule the enemies use.
        c.localPosition = new Vector3(c.localPosition.x, c.localPosition.y, transform.position.y);
        index = id;
        // The whole database is scanned without breaking, so every entry with a matching id is
        // applied, and the last match wins.
        for (int i = 0; i < OpenBox.Instance.boxDatabase.Length; i++)
        {
            if (id == OpenBox.Instance.boxDatabase[i].id)
            {
                if (OpenBox.Instance.boxDatabase[i].name.Contains("Wood"))
                {
                    ske.initialSkinName = "box1";
                    ske.Initialize(true);
                    anim.Play("ingame-drop", 0, 0);
                }
                else
                {
                    if (OpenBox.Instance.boxDatabase[i].name.Contains("Silver"))
                    {
                        ske.initialSkinName = "box2";
                        ske.Initialize(true);
                        anim.Play("ingame-drop", 0, 0);
                    }
                    else
                    {
                        if (OpenBox.Instance.boxDatabase[i].name.Contains("Gold"))
                        {
                            ske.initialSkinName = "box3";
                            ske.Initialize(true);
                            anim.Play("ingame-drop", 0, 0);
                        }
                    }
                }
            }
        }
    }
    public void Colloct()
    {
        // Records the id, plays the "hom" sound and destroys the object, so it can be collected
        // only once.
        GameManager.Instance.listBox.Add(index);
        PoolAudio.Instance.CreateFx("hom", 0);
        Destroy(gameObject);
    }
}
