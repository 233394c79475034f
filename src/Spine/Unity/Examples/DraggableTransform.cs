/*
 * Each frame records how far the mouse moved in world space; while this object is dragged with the
 * mouse, it is moved by that amount.
 */
using UnityEngine;

namespace Spine.Unity.Examples
{
	public class DraggableTransform : MonoBehaviour
	{
		void Start()
		{
			this.mainCamera = Camera.main;
		}

		void Update()
		{
			var mousePos = Input.mousePosition;
			// The depth passed is the camera's distance to the z = 0 plane for a camera at
			// negative z, so the point lands on that plane.
			var mouseWorldPos = (Vector2)mainCamera.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, -mainCamera.transform.position.z));
			this.mouseDeltaWorld = mouseWorldPos - mousePreviousWorld;
			this.mousePreviousWorld = mouseWorldPos;
		}

		private void OnMouseDrag()
		{
			this.transform.Translate(mouseDeltaWorld);
		}

		private Vector2 mousePreviousWorld;
		private Vector2 mouseDeltaWorld;
		private Camera mainCamera;
	}
}
