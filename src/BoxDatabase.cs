/*
 * Asset-menu ScriptableObject pairing an id and name with an array of BaseBox entries.
 */
using UnityEngine;

[CreateAssetMenu]
public class BoxDatabase : ScriptableObject
{
    public int id;
    public string name;
    public BaseBox[] Item;
}
