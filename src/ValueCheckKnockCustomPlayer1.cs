using UnityEngine;

/// <summary>
/// Plain holder linking an enemy to a skill name, a damage index and a count.
/// </summary>
public class ValueCheckKnockCustomPlayer1 {

	public EnemyControl e;
	public string namskill;
	public int indexDamage;
	public int countDamage;
}
