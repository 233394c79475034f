/*
 * ScriptableObject, creatable from the asset menu, that holds one character's element, its stat
 * arrays, its upgrade costs and its passive and active skill values.
 */
using UnityEngine;
[CreateAssetMenu]
public class PlayerBase:ScriptableObject
{
	public int ElementCharacter;
	public float[] ScaleDamageAttack;
	public float[] ArrayHp;
	public float[] ArrayDamage;
	public float[] ArrayArmor;
	public float[] pieceChar;
	public float[] priceUpgrade;
	public ArrayValueSkill[] valueSkillPassive;
	public ArrayValueSkill[] valueSkillActive;
	public float[] areaExactly;
}
