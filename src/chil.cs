/*
 * Forwards any Player-tagged trigger contact to the parent's hitPlayer method, passing the
 * player's transform.
 */
using UnityEngine;

public class chil : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        { 
            transform.parent.gameObject.SendMessage("hitPlayer", collision.transform);
        }
    }
}
