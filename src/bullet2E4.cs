/*
 * Flies a projectile straight along its facing. It stuns a player whose height lies in a vertical
 * band and then disappears; if it hits nothing, it destroys itself after three seconds.
 */
using UnityEngine;
public class bullet2E4 : MonoBehaviour
{
    public float speedMove;
    private float damage;
    public void Init(float[] _exactly, Transform trs, float _damage)
    {
        exactly = _exactly;
        transform.position = trs.position;
        transform.right = trs.right;
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
        damage = _damage;
        Invoke("Des", 3);
    }
    private void Update()
    {
        transform.position -= new Vector3(transform.right.x, 0, 0) * speedMove * Time.smoothDeltaTime;
    }
    public void hitPlayer(Transform trs)
    {
        if(CheckExactlyAttack(trs.position))
        {
            trs.GetComponent<PlayerControl>().Stun(damage, 1, null);

            Destroy(gameObject);
            // Cancelling the timer stops the pending Des call from running after a hit.
            CancelInvoke("Des");
        }
    }
    private void Des()
    {
        Destroy(this.gameObject);
    }
    private float[] exactly;
    /// <summary>
    /// Uses the same inclusive band test as the other bullets: bullet y minus player y must fall
    /// within exactly[0]..exactly[1].
    /// </summary>
    public bool CheckExactlyAttack(Vector3 player)
    {
        if (transform.position.y - player.y >= exactly[0])
            if (transform.position.y - player.y <= exactly[1])
            {
                return true;
            }
        return false;
    }
}
