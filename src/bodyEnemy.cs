/*
 * Calls the named method on E through SendMessage, passing no argument.
 */
using UnityEngine;

public class bodyEnemy : MonoBehaviour
{
    public GameObject E;

    public void SendMessegeNormal(string name)
    {
        E.SendMessage(name);
    }
}
