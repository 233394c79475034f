/*
 * Serializable skill data: a cooldown and value pair, and a named, described skill that has a
 * sprite and an array of those pairs.
 */
using UnityEngine;

[System.Serializable]
public class ValueSkill
{
	public float CoolDown;
	public float Value;
}
[System.Serializable]
public class ArrayValueSkill
{
	public string nameSkill;
	public string desSkill;
	public Sprite spr;
	public string stringvalua;
	public string stringcooldown;
	public ValueSkill[] valueSkill;
}
