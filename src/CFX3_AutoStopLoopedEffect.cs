/*
 * Counts effectDuration seconds down from each enable, then once stops the particle system with
 * its children and disables any CFX3_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;

	private float d;

	private void OnEnable()
	{
		d = effectDuration;
	}

	private void Update()
	{
		if (!(d > 0f))
		{
			return;
		}
		d -= Time.deltaTime;
		if (!(d <= 0f))
		{
			return;
		}
		base.GetComponent<ParticleSystem>().Stop(withChildren: true);
		CFX3_Demo_Translate translate = base.gameObject.GetComponent<CFX3_Demo_Translate>();
		if (translate != null)
		{
			translate.enabled = false;
		}
	}
}
