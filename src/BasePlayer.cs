/*
 * Serializable save record for one character, holding its levels, the string ids of the equipped
 * weapon, armor, ring and accessory, skill levels and skill points. The constructor starts with
 * zeros, null ids and the character not selected.
 */
using UnityEngine;

[System.Serializable]
public class BasePlayer {

	public int levelChar;
	public int levelAwakenChar;
	public string idWeapon;
	public string idArmor;
	public string idRing;
	public string idAccessory;

	public int levelSkill1;
	public int levelSkill2;
	public int levelSkill3;
	public int levelPassiveSkill1;
	public int levelPassiveSkill2;
	public int skillPoint;
	public bool isSelect;
	
	public BasePlayer()
	{
		levelChar=0;
		levelAwakenChar=0;
		idWeapon=null;
		idArmor=null;
		idRing=null;
		idAccessory=null;

		levelSkill1=0;
		levelSkill2=0;
		levelSkill3=0;
		levelPassiveSkill1=0;
		levelPassiveSkill2=0;
		skillPoint=0;
		isSelect=false;
	}
}
