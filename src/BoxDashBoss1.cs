/*
 * Forwards each Player-tagged collider that enters or stays in this trigger to the par enemy's
 * OnPlayer method through SendMessage.
 */
using UnityEngine;

public class BoxDashBoss1 : MonoBehaviour
{
    public EnemyControl par;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag== "Player")
        {
            par.SendMessage("OnPlayer", collision.GetComponent<PlayerControl>());
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Repeats every physics step while the player overlaps the trigger.
            par.SendMessage("OnPlayer", collision.GetComponent<PlayerControl>());
        }
    }
}
