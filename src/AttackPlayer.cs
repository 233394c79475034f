/*
 * When a Player-tagged collider enters this trigger while par is active, sends par HitPlayer with
 * that collider's PlayerControl.
 */
using UnityEngine;

public class AttackPlayer : MonoBehaviour
{
    public GameObject par;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && par.gameObject.gameObject!=null && par.gameObject.activeInHierarchy)
        {
            par.SendMessage("HitPlayer", collision.GetComponent<PlayerControl>());
        }
    }
}
