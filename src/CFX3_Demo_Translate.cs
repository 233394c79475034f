/*
 * Picks a random start orientation, 0–360 degrees per Euler axis scaled by rotation, then moves
 * the object along its local axis at speed units per second.
 */
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour
{
	public float speed = 30f;

	public bool gravity;

	public Vector3 rotation = Vector3.forward;

	public Vector3 axis = Vector3.forward;

	private Vector3 dir;

	private void Start()
	{
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
		dir.Scale(rotation);
		base.transform.localEulerAngles = dir;
	}

	private void Update()
	{
		base.transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
