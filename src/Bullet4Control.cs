/*
 * Moves a lobbed projectile sideways while its rendered child falls under gravity. It spawns an
 * effect and disappears when the child lands, or when it hits a player whose height is inside a
 * vertical band.
 */
using UnityEngine;

public class Bullet4Control : MonoBehaviour
{
    public Transform render;
    public float g;
    public float speedMove;
    private float t;
    private float damage;
    public GameObject eff;
   /// <summary>
   /// Call right after spawning. The render child starts 0.8 units up, and z is set equal to y so
   /// that lower objects draw in front.
   /// </summary>
   public void Init(float[] _exactly, Transform trs, float _damage)
    {
        render.localPosition = new Vector2(-1, 0.8f);
        t = 0;
        exactly = _exactly;
        transform.position = trs.position;
        transform.right = trs.right;
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
        damage = _damage;
    }
    private void Update()
    {
        t += Time.deltaTime;
        // Each frame adds g·t·dt, so the height changes faster over time, like a parabola.
        render.localPosition += new Vector3(0, g * t * Time.deltaTime, 0);
        transform.position -= new Vector3(transform.right.x, 0, 0) * speedMove * Time.smoothDeltaTime;
        if (render.localPosition.y <= 0)
        {
            Destroy(this.gameObject);
            Instantiate(eff, transform.position, Quaternion.identity);
        }
    }
    public void hitPlayer(Transform trs)
    {
        if (CheckExactlyAttack(trs.position))
        {
            trs.GetComponent<PlayerControl>().hit(damage, null);
            Destroy(this.gameObject);
            Instantiate(eff, render.position, Quaternion.identity);
        }
    }
    private float[] exactly;
    /// <summary>
    /// Returns true only when bullet y minus player y lies within exactly[0]..exactly[1],
    /// inclusive.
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
