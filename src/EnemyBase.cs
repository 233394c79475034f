/*
 * Data asset of per-enemy-type stats and attack timing, creatable from the asset menu;
 * EnemyControl.Init reads hp, armor, gold and damage from GameManager's array of these.
 */
using UnityEngine;

[CreateAssetMenu]
public class EnemyBase : ScriptableObject
{
    public float hp;
    public float damage;
    public float armor;
    public float speed;
    public float gold;
    public float score;

    public Vector2 CenterAreaFocus;
    public Vector2 SizeAreaFocus;

    //attack

    public Vector2[] AreaAttack;
    public float[] DelayFirstAttack;
    public float[] DelayLoopAttack;
    public float[] DelayIdle;
    public float[] AreaExactly;
}
