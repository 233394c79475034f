using UnityEngine;

/// <summary>
/// Death debris of an enemy or barrel. Each ChilEffDesE piece sends EndFade here when it has
/// faded; once all have, this goes back to the pool.
/// </summary>
public class EffDesE : MonoBehaviour
{
    public ChilEffDesE[] chils;
    int countFade;

    public void Init(Transform enemy, Transform center, int element)
    {
        transform.position = enemy.position;
        countFade = 0;
        for (int i = 0; i < chils.Length; i++)
        {
            chils[i].Init(center, element);
        }
    }

    void EndFade()
    {
        countFade++;
        if (countFade >= chils.Length)
        {
            PoolPlayer.Instance.DesObj(transform);
        }
    }
}
