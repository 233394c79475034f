/*
 * ScriptableObject asset, creatable from the asset menu, holding one editable list of floats.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ArrayValue : ScriptableObject
{
    public List<float> ListValue;
}
