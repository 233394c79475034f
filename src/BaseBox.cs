/*
 * Plain data classes pairing ids with values; all but ValueItemBox are marked serializable, and
 * ValueItemBox instead holds a display name and two sprites.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class BaseBox
{
	public int id;
	public float rate;
	public float scale;
	public bool isRes;
	public float[] count;
}
[System.Serializable]
public class ValueBox
{
	public int id;
	public int count;
}
[System.Serializable]
public class ListValueBox
{
	public List<ValueBox> listValueBox;
}
public class ValueItemBox
{
	public string name;
	public Sprite sprIvn;
	public Sprite sprStar;
}
