/*
 * Plain holder linking an enemy to a skill hit, a position, y bounds and damage counters.
 */
using UnityEngine;

public class ValueCheckKnockCustomPlayer {

	public EnemyControl e;
	public Transform pos;
	public float miny;
	public float maxy;
	public string namskill;
	public int indexDamage;
	public int countDamage;
}
