/*
 * Trigger hitbox that passes each enemy-tagged collider it touches to Par's hitKnockDown method
 * through SendMessage, with the areaExactly bounds and the skill name. Without Par it knocks the
 * enemy down directly with damage 1. Init sets Par and the skill name before contacts.
 */
using UnityEngine;

public class HitKnockDown : MonoBehaviour
{

    GameObject Par;
    public float[] areaExactly;
    public Transform chil;
    public Transform render;
    string nameSkill;
    public int countD;
    public int direction = 1;
    /// <summary>
    /// Only when both render and trs are given, it moves to trs and faces opposite trs.right.
    /// Render's z becomes 0.05 times the sign of trs.right.x times direction; for example, trs
    /// facing left with direction 1 gives -0.05.
    /// </summary>
    public void Init(GameObject par, Transform trs = null, string names = "attack1")
    {
        Par = par;
        nameSkill = names;

        if (render != null && trs != null)
        {
            transform.position = trs.position;
            transform.right = -trs.right;

            render.localPosition = new Vector3(render.localPosition.x, render.localPosition.y, 0.05f * Mathf.Sign(trs.right.x) * direction);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "enemy")
        {
            if (Par != null)
            {

                // areaExactly needs at least two entries, read as miny and maxy.
                Par.SendMessage("hitKnockDown", new ValueCheckKnockCustomPlayer
                {
                    e = collision.GetComponent<EnemyControl>(),
                    miny = areaExactly[0],
                    maxy = areaExactly[1],
                    pos= chil,
                    namskill = nameSkill,
                    indexDamage=0,
		    countDamage= countD
                });
            }
            else
            {
                // Assumes every enemy-tagged collider carries an EnemyControl.
                collision.GetComponent<EnemyControl>().HitKnockdown(1, false, GameManager.Instance.player);
            }
        }
    }

    void Shake()
    {
        GameManager.Instance.camControl.Shake(1, 0.25f);
    }

    void CallSound()
    {
        PoolAudio.Instance.CreatePlayer("playerskillexp", 2);
    }

    void CallSumHit()
    {
        GameManager.Instance.CallSumHit();
    }
}
