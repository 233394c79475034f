/*
 * Moves the body along x only, by transform.right.x times speed per second.
 */
using UnityEngine;

public class Skill2Player1 : MonoBehaviour {
    public float speed;
    public Rigidbody2D rb2d;
	void Update () {
        rb2d.position += new Vector2(transform.right.x, 0) *speed*Time.smoothDeltaTime;
	}
}
