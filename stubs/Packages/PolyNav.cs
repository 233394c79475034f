// Stand-in for the PolyNav package: an agent that moves its object in a straight line toward its
// destination inside the map's walkable area, and tells when it arrives or when a point is refused.
using System;
using System.Linq;
using UnityEngine;

/// <summary>The walkable area of a map: a rectangle (set by the scene).</summary>
public class PolyNav2D : MonoBehaviour
{
    public Vector2 min = new Vector2(-1000, -1000);
    public Vector2 max = new Vector2(1000, 1000);
    public bool PointIsValid(Vector2 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
}

public class PolyNavAgent : MonoBehaviour
{
    public float maxSpeed = 3.5f;
    public float stoppingDistance = 0.1f;
    public PolyNav2D map;
    public event Action OnDestinationReached;
    public event Action OnDestinationInvalid;
    public Vector2 movingDirection { get; private set; }
    bool hasPath;
    Vector2 destination;

    public PolyNav2D polyNav => map != null ? map : map = (PolyNav2D)Host.Objects.Select(g => g.GetComponent<PolyNav2D>()).FirstOrDefault(n => n != null);

    public void SetMaxSpeed(float speed) => maxSpeed = speed;

    public bool SetDestination(Vector2 goal)
    {
        if (polyNav != null && !polyNav.PointIsValid(goal))
        {
            hasPath = false;
            OnDestinationInvalid?.Invoke();
            return false;
        }
        destination = goal;
        hasPath = true;
        return true;
    }

    void Update()
    {
        if (!hasPath) return;
        Vector2 pos = transform.position;
        if (Vector2.Distance(pos, destination) <= stoppingDistance)
        {
            hasPath = false;
            movingDirection = Vector2.zero;
            OnDestinationReached?.Invoke();
            return;
        }
        Vector2 next = Vector2.MoveTowards(pos, destination, maxSpeed * Time.deltaTime);
        movingDirection = (next - pos) / Math.Max(1e-6f, Vector2.Distance(next, pos));
        transform.position = new Vector3(next.x, next.y, transform.position.z);
    }
}
