/*
 * Serializable set of equipment bonuses; the constructor zeroes every field, so a bonus that no
 * gear grants has no effect. PlayerControl reads two of them directly: one switches on damage
 * summing and the other sets flat healing per kill.
 */
using UnityEngine;
[System.Serializable]
public class ValueInventory
{
	public float critChance;
	public float critDamageConstant;
	public float critDamagePer;
	public float increaseDamageConstant;
	public float increaseDamagePer;
	public float heallingConstant;
	public float heallingPerHealth;
	public float onehit;
	/// <summary>
	/// Any value above zero makes PlayerControl.SumDamageAttack add up the damage dealt.
	/// </summary>
	public float heallingPerDamage;
	public float ArmorPen;
	public float armorConstant;
	public float armorPer;
	public float HpConstant;
	public float armorPerLv;
	public float hpPerLv;
	public float decreaseHitAnimPer;
	public float reflectDamage;
	public float notHitAnim;
	public float evadePer;

	public float notKnockDown;

	public float decreaseElementDamage;
	public float hpPer;
	public float increaseSkillDamage;

	public float cooldown;
	public float decreaseTimeHit;
	public float increaseGold;
	public float luckyitem;
	public float goldbonus;
	public float lucky;
	public float heallingPerSecond;
	/// <summary>
	/// Flat HP that PlayerControl.HeallingKilled restores per kill, capped at max HP.
	/// </summary>
	public float heallingConstantKilled;
	public float stunChance;
	public float cooldown1s;

	public ValueInventory()
	{
		critChance=0;
		critDamageConstant=0;
		critDamagePer=0;
		heallingPerHealth=0;
		increaseDamageConstant=0;
		increaseDamagePer=0;
		heallingConstant=0;
		heallingPerDamage=0;
		heallingConstantKilled=0;
		onehit=0;
		ArmorPen=0;
		armorConstant=0;
		armorPer=0;
		HpConstant=0;
		hpPer=0;
		decreaseTimeHit=0;
		decreaseHitAnimPer=0;
		reflectDamage=0;
		evadePer=0;
		notKnockDown=0;
		notHitAnim=0;
		decreaseElementDamage=0;
		increaseSkillDamage=0;
		heallingPerSecond=0;
		increaseGold=0;
		stunChance=0;
		cooldown1s=0;
		lucky=0;
		goldbonus=0;
		luckyitem=0;
		cooldown=0;
		armorPerLv=0;
		hpPerLv=0;
	}
}
