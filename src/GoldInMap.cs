using UnityEngine;

/// <summary>
/// Gold dropped by a defeated enemy: the coin c falls from the enemy's centre to the ground under
/// it, and the hero picks it up through its child collider.
/// </summary>
public class GoldInMap : MonoBehaviour
{
    public Transform c;
    public float speedFall = 5;
    float value;

    public void Init(Transform center, float v)
    {
        value = v;
        // Z copies the world y so the coin sorts by depth like the other actors.
        c.localPosition = new Vector3(0, center.position.y - transform.position.y, transform.position.y);
    }

    void Update()
    {
        if (c.localPosition.y > 0)
        {
            c.localPosition = new Vector3(0, Mathf.MoveTowards(c.localPosition.y, 0, speedFall * Time.deltaTime), c.localPosition.z);
        }
    }

    public void Collect()
    {
        GameManager.Instance.gold += value;
        GameManager.Instance.CreateTextCoins(transform.position, value);
        PoolPlayer.Instance.DesObj(transform);
    }
}
