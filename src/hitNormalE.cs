/*
 * Trigger hitbox that forwards each enemy-tagged collider, with the skill name from Init, to par's
 * hitNormalE method. On disable it asks par to heal, totals the combo and clears player shaking.
 */
using UnityEngine;

public class hitNormalE : MonoBehaviour
{
    public string namea;
    public GameObject par;
    public void Init(string n)
    {
        namea = n;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("enemy")) {
            par.SendMessage("hitNormalE", new ValueCheckKnockCustomPlayer1
            {
                e = collision.GetComponent<EnemyControl>(),
                namskill = namea
            });
        }
    }

    private void OnDisable()
    {

        par.SendMessage("Healling");
        GameManager.Instance.CallSumHit();

        GameManager.Instance.player.isShake = false;
    }
}
