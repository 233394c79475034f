/*
 * Orbits the object around rotationCenter about world up at speed degrees per second whenever the
 * static rotating flag, shared by every instance, is set.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
	public static bool rotating = true;

	public Transform rotationCenter;

	public float speed = 30f;

	private void Update()
	{
		if (rotating)
		{
			base.transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}
