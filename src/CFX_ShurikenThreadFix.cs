/*
 * On enable, turns off emission on every particle system in the object and its children, waits one
 * frame, then turns emission back on and restarts each system.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

	void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem system in systems)
            system.enableEmission = false;

        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        yield return null;
        foreach (ParticleSystem system in systems)
        {
            system.enableEmission = true;
            system.Play();
        }
    }
}
