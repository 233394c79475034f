/*
 * Serializable stat records: an id and value pair, wrappers around float arrays, and a property
 * definition with a name, ids, a rate and value arrays.
 */
using UnityEngine;

[System.Serializable]
public class ValueProperties
{
	public float Id;
	public float Value;
}

[System.Serializable]
public class BaseValuePropertiesStruct
{
	public float[] Value;
}
[System.Serializable]
public class BaseValueInventory
{
	public float[] Value;
}
[System.Serializable]
public class BaseValueProperties
{
	public string Name;
	public int Id;
	public int IdQuality;
	public float rate;
	public BaseValuePropertiesStruct[] Value;
}
