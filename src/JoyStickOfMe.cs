/*
 * Turns pointer presses and drags into a direction vector. The trs transform is rotated so its up
 * axis points from the touch toward trs. The stored direction is the opposite, from trs toward the
 * touch, and leaving the area resets it to zero.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class JoyStickOfMe : MonoBehaviour, IDragHandler, IPointerExitHandler, IPointerDownHandler {
	public static JoyStickOfMe Instance;
	private bool isMove;
	public Transform trs;
	private void Awake(){
		Instance = this;
	}
	private Vector2 direction;

	public virtual void OnPointerDown(PointerEventData point)
	{
		isMove = true;
		OnDrag(point);
	}

	public virtual void OnDrag(PointerEventData point)
	{
		if (isMove)
		{
            // Assigning up normalizes the vector, so GetDirection returns a unit vector while
            // dragging.
            trs.up = new Vector2(trs.position.x, trs.position.y) - point.position;
            direction = -trs.up;
		}
	}

	public virtual void OnPointerExit(PointerEventData point)
	{
		isMove=false;
        direction = Vector2.zero;
    }

	public Vector2 GetDirection()
	{
		return direction;
	}
}
