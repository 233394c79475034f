/*
 * Base MonoBehaviour for a playable character. It holds combat stats, skill cooldowns, damage
 * values and inventory bonuses, and passes Unity's Awake, OnEnable, OnDisable, Start and Update on
 * to protected virtual Do* hooks. Hit reactions and button handlers are empty virtuals here.
 * Shared helpers fade the renderer's _Black color toward a target through a MaterialPropertyBlock,
 * add up damage dealt, and heal on kills while updating the HP bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayerControl : MonoBehaviour {
	public enum PlayerState
	{
		idle,
		run,
		attack,
		hit,
		skill,
		dash,
		knockdown,
		die,
		wait,
		spawn
	}
	public Renderer _mat;
	protected MaterialPropertyBlock _block;
	/// <summary>
	/// Shader property ids, filled in by ChangeColor on each pass.
	/// </summary>
	protected int _fillPhase, _color;
	protected Color FillPhaseColor, tintColor;
	public Color _FillPhaseColor, _tintColor;
	public PlayerState playerState;
	public Rigidbody2D rb2d;
	public Animator animator;
	public float speed;
	/// <summary>
	/// Current HP; Hp is the maximum, as the clamp in HeallingKilled shows.
	/// </summary>
	public float _hp;
	public float Hp;
	public float Damage;
	public float Armor;
	public float coolDownSkill1;
	public float coolDownSkill2;
	public float coolDownSkill3;
	public float cooldownPassiveSkill1;
	public float cooldownPassiveSkill2;
	public float damageSkill1;
	public float damageSkill2;
	public float damageSkill3;
	public float damagePassiveSkill1;
	public float damagePassiveSkill2;
	public int elementCharacter;
	public int countHitAtk;
	protected bool isStun = false;
	protected PlayerBase playerBase;
	public Transform posHp;
	public Transform center;
	public bool isShake;
	protected BasePlayer basePlayer;
	public ValueInventory valueInventory;
	protected float healling;
	protected float sumDamage;
	public ParticleSystem stepParticle;
	public int scrollMax;
	public virtual void Init(string namePlayer)
	{
		// ChangeColor writes into _block, so Init has to run before any color fade starts.
		_block=new MaterialPropertyBlock();

		isStun=false;
	}
	public virtual void Spawn(int index)
	{
	}
	/// <summary>
	/// Each pass moves r, g and b at most 0.08 toward _FillPhaseColor, applies the color, waits
	/// 0.02 s and repeats until red has arrived. Red going from 1 to 0 takes 13 passes. Only red is
	/// tested, and the last assignment snaps every channel to the target.
	/// </summary>
	protected virtual IEnumerator ChangeColor()
	{       
		FillPhaseColor.r = Mathf.MoveTowards(FillPhaseColor.r, _FillPhaseColor.r, 0.08f);
		FillPhaseColor.g = Mathf.MoveTowards(FillPhaseColor.g, _FillPhaseColor.g, 0.08f);
		FillPhaseColor.b = Mathf.MoveTowards(FillPhaseColor.b, _FillPhaseColor.b, 0.08f);
		FillPhaseColor.a=0;
		_fillPhase=Shader.PropertyToID("_Black");
		_color=Shader.PropertyToID("_Color");
		_block.SetColor(_fillPhase,FillPhaseColor);
		_mat.SetPropertyBlock(_block);
		yield return new WaitForSeconds(.02f);
		if(FillPhaseColor.r==_FillPhaseColor.r)
		{
			FillPhaseColor=_FillPhaseColor;
			tintColor=_tintColor;
			_block.SetColor(_fillPhase,FillPhaseColor);
			_mat.SetPropertyBlock(_block);

		}
		else
		{
			// Starting the coroutine by name means StopCoroutine("ChangeColor") can end the chain.
			StartCoroutine("ChangeColor");
		}
	}
	/// <summary>
	/// Damage is added up only while the inventory grants heallingPerDamage; sumDamage is protected
	/// and is not read in this class.
	/// </summary>
	public void SumDamageAttack(float d)
	{
		if(valueInventory.heallingPerDamage>0)
		{
			sumDamage+=d;
		}
	}
	public virtual void HS()
	{
	}
	/// <summary>
	/// With Hp 100, _hp 95 and a bonus of 10, HP becomes 100 and 5 is shown. Nothing happens at
	/// full HP or when the bonus is zero.
	/// </summary>
	public void HeallingKilled()
	{
		if(valueInventory.heallingConstantKilled>0 && _hp<Hp)
		{
			float oldHp=_hp;
			_hp+=valueInventory.heallingConstantKilled;
			if(_hp>Hp)
			{
				_hp=Hp;
			}
			// The text shows the amount just added.
			GameManager.Instance.CreateTextHpHealling(transform.position,_hp-oldHp);
			GameManager.Instance.canvasUi.hpplayer.Change(_hp/Hp);
		}
	}
	protected void EmitStepFx()
	{
		// Random.Range with int bounds leaves out the upper bound, so this emits 2 or 3 particles.
		stepParticle.Emit(Random.Range(2, 4));
	}
	/// <summary>
	/// Each Unity message only calls its matching hook, so subclasses override the Do* methods.
	/// </summary>
	void Awake () {
		DoAwake();
	}
    protected virtual void DoAwake(){}
	void OnEnable () {
		DoEnable();
	}
    protected virtual void DoEnable(){}
	void OnDisable () {
		DoDisable();
    }
    protected virtual void DoDisable(){}
	void Start () {
        DoStart();   
    }
    protected virtual void DoStart(){

	}
	void Update () {
        DoUpdate();
    }
    protected virtual void DoUpdate(){}
	/// <summary>
	/// The hit reactions and input callbacks below do nothing unless a subclass overrides them.
	/// </summary>
	public virtual void hit(float damage,EnemyControl e){}
	public virtual void hitNor(float damage,EnemyControl e){}
	public virtual void hitKnockDownPlayer(float damage,EnemyControl e){}
	public virtual void Stun(float damage,float time,EnemyControl e){}
	public virtual void OnAttackBt(){}
	public virtual void OutAttackBt(){}
	public virtual void OnSkillBt(int indexSkill){}
	public virtual void OutSkillBt(){}
	public virtual void OnDashBt(){}
	public virtual void OutDashBt(){}
	public virtual void CallDie(){}
}
