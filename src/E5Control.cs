/*
 * Runs one enemy type: a shield that comes and goes on a timer, movement over a PolyNav mesh, and
 * a state machine driven by enemyState and animator parameters. Each frame DoUpdate reads the
 * state and does one of three things: it schedules a delayed CallAttack or CallRun through Invoke,
 * steers the agent toward the player, the defended object or a random point, or moves the sprite
 * through a knockdown arc. Damage arrives through Hit, Hitnormal, HitKnockdown and HitFireTime,
 * which apply shield, armor and element rules, show damage numbers and subtract hp. They then hand
 * off to CallHit, CallKnockDown, Stun or CallDie. OutHit, OutAttack, OutKnockUp and OutStun return
 * to idle and schedule the next action, each first checking currentAnim so a late call does
 * nothing. Init must run before the enemy acts, because it fills enemyBase, places the enemy and
 * starts the six-second shield timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hp, armor, gold, element, fall and color fields used below come from EnemyControl; this
/// class only reads and writes them.
/// </summary>
public class E5Control : EnemyControl
{
    /// <summary>
    /// Only this child transform moves up and down during a knockdown, and its z is tied to the
    /// body's y, while the root transform stays on the ground.
    /// </summary>
    public Animator animator;
    /// <summary>
    /// Every SetDestination(transform.position) call in this class stops the agent in place.
    /// </summary>
    public PolyNavAgent agent;


    /// <summary>
    /// Counts hits taken in a row without leaving the hit state; CallHit knocks the enemy down on
    /// the third. CallIdle, CallRun, CallAttack, CallKnockDown, CallDie and DoStart reset it.
    /// </summary>
    private int counthit;
    /// <summary>
    /// True while chasing the target, false while wandering; MoveRandom and the wander step in
    /// CallRun do nothing while it is set.
    /// </summary>
    private bool isMoveToPlayer;
    /// <summary>
    /// Set when a CallAttack Invoke is pending or an attack is playing. Every path that clears it
    /// also calls CancelInvoke("CallAttack"), so at most one attack is queued.
    /// </summary>
    private bool isCallAttack;
    /// <summary>
    /// Same pattern for CallRun, except that CallRun itself leaves the flag set; the next CallIdle,
    /// CallAttack, CallHit, CallKnockDown, Stun or CallDie clears it.
    /// </summary>
    private bool isCallRun;

    /// <summary>
    /// Logical animation name. The Out methods and HitPlayer compare against it rather than
    /// querying the Animator.
    /// </summary>
    private string currentAnim;
    /// <summary>
    /// The animation that was running when a stun began, so OutStun can go back into a knockdown.
    /// </summary>
    private string lastAnim;

    /// <summary>
    /// Stats asset supplying speed, delay ranges, attack and focus areas and score; Init loads a
    /// default asset when none is assigned.
    /// </summary>
    public EnemyBase enemyBase;

    /// <summary>
    /// Seconds from spawn, or from the shield breaking, until the shield comes back.
    /// </summary>
    private float timeRateShield = 6f;
    /// <summary>
    /// While true, hits deal 0 damage, and CallHit and CallKnockDown show only the flash and
    /// impact, with no reaction.
    /// </summary>
    private bool enableShield;
    /// <summary>
    /// Hits the shield can still take; ChangeIsShield sets it to 5, and only Hitnormal and
    /// HitKnockdown count down from it.
    /// </summary>
    private int countShield;

    public Animator shieldAnim;




    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a pooled, disabled enemy from reacting
    /// to agent events.
    /// </summary>
    void OnEnable()
    {
        agent.OnDestinationReached += MoveFinishOnTarget;
        // An unreachable destination triggers a new random pick, which only happens while
        // wandering.
        agent.OnDestinationInvalid += MoveRandom;
    }
    void OnDisable()
    {
        agent.OnDestinationReached -= MoveFinishOnTarget;
        agent.OnDestinationInvalid -= MoveRandom;
    }
    /// <summary>
    /// Resets a pooled instance for a new spawn and scales its stats through base.Init.
    /// </summary>
    public override void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)        //set chi so
    {

        base.Init(hpScale, scaleShield, scaleGold, scaleSpeed, scaledamage);

        enemyState = EnemyState.spawn;
        animator.Play("spawn",0, 0);
        animator.SetBool("die", false);
        // Stays on the "edie" layer, the same one CallDie uses, until OutSpawn moves it to
        // "enemy".
        gameObject.layer = LayerMask.NameToLayer("edie");
        if (enemyBase == null)
        {
            enemyBase = Resources.Load("Database/Enemy/Snake2") as EnemyBase;
        }
        // For example, a base speed of 2 with scaleSpeed 1.5 gives a max speed of 3.
        agent.SetMaxSpeed(enemyBase.speed * scaleSpeed);
        SetPositionInit();

        enableShield = false;
        // The first shield goes up timeRateShield seconds after spawning; OutShield repeats the
        // timer each time the shield breaks.
        Invoke("ChangeIsShield", timeRateShield);

        // Starting at 0 makes the first CallKnockDown treat the enemy as grounded, so it uses the
        // full launch speed.
        speedFall = 0;
        // CallDie stops the burn coroutine without clearing this flag, so it must be reset here or
        // HitFireTime would never start another burn.
        isRunFireCoroutine = false;
    }


    /// <summary>
    /// Raises the shield with five hits of charge.
    /// </summary>
    void ChangeIsShield()
    {
        enableShield = true;
        shieldAnim.gameObject.SetActive(true);
        countShield = 5;
    }

    /// <summary>
    /// Lowers the shield and queues the next one timeRateShield seconds later.
    /// </summary>
    void OutShield()
    {
        Invoke("ChangeIsShield", timeRateShield);
        enableShield = false;
        shieldAnim.gameObject.SetActive(false);
    }


    /// <summary>
    /// Ends the spawn state that Init set: the enemy goes idle and moves to the "enemy" layer.
    /// </summary>
    void OutSpawn()
    {
        animator.Play("idle",0 , 0);
        enemyState = EnemyState.idle;
        gameObject.layer = LayerMask.NameToLayer("enemy");
    }
    protected override void DoStart()
    {
        base.DoStart();
        counthit = 0;
    }
    /// <summary>
    /// Each frame runs the base update, then the branch for the current state, and finally re-syncs
    /// the sprite's depth.
    /// </summary>
    protected override void DoUpdate()
    {
        base.DoUpdate();
        switch (enemyState)
        {
            case EnemyState.idle:
                // Nothing new is scheduled while an attack is pending; isCallRun likewise keeps
                // more than one run from being queued.
                if (isCallAttack == false)
                {
                    if (CheckFocus() == true)
                    {
                        if (CheckAttack() == true)
                        {
                            isCallAttack = true;
                            // Float Random.Range includes both ends, so the delay lies anywhere in
                            // DelayFirstAttack[0]..[1].
                            Invoke("CallAttack", Random.Range(enemyBase.DelayFirstAttack[0], enemyBase.DelayFirstAttack[1]));
                        }
                        else
                        {
                            if (isCallRun == false)
                            {
                                isCallRun = true;
                                Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                                // The run that follows heads for the target instead of picking a
                                // random point.
                                isMoveToPlayer = true;
                            }

                        }
                    }
                    else
                    {
                        if (isCallRun == false)
                        {
                            isCallRun = true;
                            Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                            // Without focus, the scheduled run wanders to a random point.
                            isMoveToPlayer = false;
                        }
                    }
                }

                break;

            case EnemyState.run:
                // Chasing: the destination is refreshed every frame so the agent follows a moving
                // target, and the chase stops once the target is in range or focus is lost.
                if (isMoveToPlayer == true)
                {
                    if (CheckFocus() == true)
                    {
                        if (CheckAttack() == true)
                        {
                            agent.SetDestination(transform.position);
                            CallIdle();
                        }
                        else
                        {

                            // In normal and tur modes the target is the player; in any other mode it
                            // is the defended object. CheckAttack and CheckFocus follow the same
                            // split.
                            if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
                                agent.SetDestination(GameManager.Instance.player.transform.position);
                            else
                                agent.SetDestination(GameManager.Instance.objDefControl.transform.position);
                            isMoveToPlayer = true;
                        }
                    }
                    else
                    {
                        agent.SetDestination(transform.position);
                        CallIdle();
                    }
                }
                else
                {
                    if (CheckFocus() == true)
                    {
                        if (CheckAttack() == true)
                        {
                            CallIdle();
                        }
                        else
                        {
                            if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
                                agent.SetDestination(GameManager.Instance.player.transform.position);
                            else
                                agent.SetDestination(GameManager.Instance.objDefControl.transform.position);
                            isMoveToPlayer = true;

                            // isMoveToPlayer is already true, so CallRun skips MoveRandom and
                            // keeps the destination just set.
                            CallRun();
                        }
                    }
                }

                // Moving right sets rotation y to 180 and moving left sets 0; a zero x component
                // keeps the current facing. CheckAttack and CheckFocus depend on the facing this
                // produces through transform.right.x.
                if (agent.movingDirection.x > 0)
                {
                    if (transform.eulerAngles.y != 180)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                        // The shield's local z is flipped along with the facing so it stays on the
                        // same depth side of the body.
                        shieldAnim.transform.localPosition = new Vector3(shieldAnim.transform.localPosition.x, shieldAnim.transform.localPosition.y, 0.05f);
                    }
                }
                else if (agent.movingDirection.x < 0)
                {
                    if (transform.eulerAngles.y != 0)
                    {
                        transform.eulerAngles = new Vector2(0, 0);
                        shieldAnim.transform.localPosition = new Vector3(shieldAnim.transform.localPosition.x, shieldAnim.transform.localPosition.y, -0.05f);
                    }
                }

                break;

            // Knockdown arc. The vertical speed is startSpeedFall, divided by 1.8 if the enemy was
            // already airborne when hit, plus velocity times timeFall. timeFall runs at 1.5 times
            // game time.
            case EnemyState.knockdown:
                if (isFall == true)
                {
                    timeFall += Time.deltaTime * 1.5f;
                    if (isFalling == true)
                    {
                        // speedFall is left unchanged while Time.deltaTime is 0.
                        if (Time.deltaTime != 0)
                            speedFall = (startSpeedFall / 1.8f) + velocity * timeFall;
                    }
                    else
                    {
                        if (Time.deltaTime != 0)
                            speedFall = startSpeedFall + velocity * timeFall;
                    }
                    // Only the animator child rises; the root stays on the ground and is pushed
                    // along by the agent.
                    animator.transform.localPosition = new Vector3(animator.transform.localPosition.x, animator.transform.localPosition.y + speedFall * Time.deltaTime, transform.position.y);
                    // Targets 2 units along transform.right, which is opposite the facing that
                    // movement sets, so the enemy slides away from where it faces.
                    agent.SetDestination(transform.position + transform.right * 2.0f);
                    // Landing needs the sprite back at or below rest height and speedFall no
                    // longer positive. With, say, startSpeedFall 6 and velocity -10, the speed
                    // reaches 0 at timeFall 0.6, which is 0.4 s of game time.
                    if (animator.transform.localPosition.y <= 0.0f && speedFall <= 0.0f)
                    {
                        CallKnockUp();
                    }
                }
                break;
        }
        // Ties the sprite's world z to the body's y on every frame, whatever the state, so depth
        // follows vertical position.
        animator.transform.position = new Vector3(animator.transform.position.x, animator.transform.position.y, transform.position.y);
    }

    public override void ShowUIHp(bool isres = false)
    {
        base.ShowUIHp(isres);
        // Passes the current and previous hp so the bar can show the change; isres is passed
        // through unchanged.
        uiHp.GetComponent<BarInGame>().Init(hp, oldHp, _hp, 0, isres);
    }

    /// <summary>
    /// Applies damage with no hit reaction, and a shield here zeroes the damage without using up
    /// any of its charge.
    /// </summary>
    public override void Hit(float _damage, bool isCrit, PlayerControl player)
    {
        base.Hit(_damage, isCrit, player);
        if (enemyState == EnemyState.die)
            return;

        if (enableShield == true)
        {
            _damage = 0;
        }
        else
        {
            // Armor is reduced by the attacker's ArmorPen percentage, then removes that percentage
            // of damage. For example, 50 damage, armor 20 and ArmorPen 25 give an effective armor
            // of 15 and a result of 42.5.
            _damage = _damage * (100f - armor * (100f - player.valueInventory.ArmorPen) / 100f) / 100f;
        }
        // A crit skips the element multiplier below.
        if (isCrit == true)
        {
            GameManager.Instance.CreateTextHpCrit(posBar.position, _damage);
        }
        else
        {
            // A positive counter means the attacker's element beats this enemy's: ×1.25. A
            // negative one means it is resisted: ×0.75.
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage = _damage * 1.25f;
                GameManager.Instance.CreateTextHpIncrease(posBar.position, _damage);
            }
            else if (counter < 0)
            {
                _damage = _damage * 0.75f;
                GameManager.Instance.CreateTextHpDecrease(posBar.position, _damage);
            }
            else
            {
                GameManager.Instance.CreateTextHp(posBar.position, _damage);
            }
        }
        oldHp = hp;
        hp -= _damage;
        // Credits the damage to GameManager's player, not to the player parameter.
        GameManager.Instance.player.SumDamageAttack(_damage);

        ShowUIHp();

        // StartCoroutine needs an active object, so the white flash is skipped when inactive.
        if (gameObject.activeInHierarchy == true)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        if (hp <= 0)
        {
            
            CallDie();
        }

    }
    /// <summary>
    /// Regular hit. The shield absorbs it and loses one charge; otherwise the damage is mitigated,
    /// shown and subtracted. Then comes a stun roll, a relaunch or a flinch.
    /// </summary>
    public override void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.Hitnormal(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die)
            return;

        if (enableShield == true)
        {
            _damage = 0;

            shieldAnim.Play("shieldhit", 0, 0f);
            countShield--;
            // The fifth absorbed hit breaks the shield and restarts its timer.
            if (countShield <= 0)
                OutShield();
        }
        else
        {

            // Integer Random.Range(0, 2) returns 0 or 1, so the hurt sound plays on about half of
            // unshielded hits.
            if (Random.Range(0, 2) == 0)
                PoolAudio.Instance.CreateEnemy("hurtE", Random.Range(0, 10));
            _damage = _damage * (100f - armor * (100f - player.valueInventory.ArmorPen) / 100f) / 100f;
        }
        // When CheckOnHit is true, the damage becomes the remaining hp, even through the shield.
        // The element multiplier below still applies, so a non-crit lands as hp × 1.25, hp or hp ×
        // 0.75.
        if (GameManager.Instance.CheckOnHit() == true)
            _damage = hp;
        if (isCrit == true)
        {
            // Damage of 3 or less shows at posHp exactly. A larger single hit is jittered by up to
            // 0.15 on each axis. A hit that is part of a multi-hit (indexDamage or countDamage
            // nonzero) goes to CreateDamageText with a style code: 1 crit, 2 increase, 3 decrease,
            // 0 plain.
            if (_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else
            {
                if (indexDamage == 0 && countDamage == 0)
                    GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 1));
                }
            }
        }
        else
        {
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage = _damage * 1.25f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                        GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                    }
                }
            }
            else if (counter < 0)
            {
                _damage = _damage * 0.75f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                        GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 3));
                    }
                }
            }
            else
            {
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHp(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                        GameManager.Instance.CreateTextHp(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 0));
                    }
                }
            }
        }
        oldHp = hp;
        hp -= _damage;
        PoolAudio.Instance.CreateEnemy("hited", Random.Range(0, 5));
        player.SumDamageAttack(_damage);

        ShowUIHp();

        if (hp <= 0)
        {
            
            CallDie();
        }
        else
        {
            // stunChance is a percentage. With 15, Random.Range(0, 100f) falls below it on about
            // 15% of hits, giving a 1-second stun with no damage.
            if (player.valueInventory.stunChance > 0)
            {
                if (Random.Range(0, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1, false, null);
                }
                else
                {
                    // A hit taken while already knocked down relaunches the enemy instead of
                    // playing a flinch.
                    if (enemyState == EnemyState.knockdown)
                    {
                        CallKnockDown();
                    }
                    else
                    {
                        CallHit();
                    }
                }
            }
            else
            {
                if (enemyState == EnemyState.knockdown)
                {
                    CallKnockDown();
                }
                else
                {
                    CallHit();
                }
            }
        }
    }
    /// <summary>
    /// Same damage path as Hitnormal. The reaction is always a knockdown, unless the stun roll
    /// succeeds.
    /// </summary>
    public override void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.HitKnockdown(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die)
            return;

        if (enableShield == true)
        {
            _damage = 0;

            shieldAnim.Play("shieldhit", 0, 0f);
            countShield--;
            if (countShield <= 0)
                OutShield();
        }
        else
        {
            // The hurt sound plays on about one hit in five here (0..4).
            if (Random.Range(0, 5) == 0)
                PoolAudio.Instance.CreateEnemy("hurtE", Random.Range(0, 10));
            _damage = _damage * (100f - armor * (100f - player.valueInventory.ArmorPen) / 100f) / 100f;
        }

        if (GameManager.Instance.CheckOnHit() == true)
            _damage = hp;

        if (isCrit == true)
        {
            if (_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else
            {
                if (indexDamage == 0 && countDamage == 0)
                    GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 1));
                }
            }
        }
        else
        {
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage = _damage * 1.25f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                        GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                    }
                }
            }
            else if (counter < 0)
            {
                _damage = _damage * 0.75f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                        GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 3));
                    }
                }
            }
            else
            {
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHp(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                        GameManager.Instance.CreateTextHp(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 0));
                    }
                }
            }
        }
        oldHp = hp;
        hp -= _damage;
        PoolAudio.Instance.CreateEnemy("hited", Random.Range(0, 5));
        player.SumDamageAttack(_damage);

        ShowUIHp();

        if (hp <= 0)
        {
            
            CallDie();
        }
        else
        {
            if (player.valueInventory.stunChance > 0)
            {
                if (Random.Range(0, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1, false, null);
                }
                else
                {
                    CallKnockDown();
                }
            }
            else
            {
                CallKnockDown();
            }

        }
    }

    /// <summary>
    /// Starts or extends a burn. The parameter named counthit shadows the field of the same name,
    /// which this method leaves alone.
    /// </summary>
    public override void HitFireTime(float _damage, int counthit, PlayerControl player)
    {
        base.HitFireTime(_damage, counthit, player);
        if (enemyState == EnemyState.die)
            return;


        int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
        // countHitFire is overwritten before the element check. With a resisted element no burn
        // starts, but a burn already running carries on with this new count.
        countHitFire = counthit;
        if (counter < 0)
            return;
        if (counter > 0)
        {
            // A countering element doubles the ticks, e.g. 4 becomes 8, and halves the tick
            // interval in HitDamageFire.
            countHitFire += counthit;
            if (isRunFireCoroutine == false)
                fireCoroutine = StartCoroutine(HitDamageFire(_damage, true));
        }
        else
        {
            if (isRunFireCoroutine == false)
                fireCoroutine = StartCoroutine(HitDamageFire(_damage, false));
        }
    }

    /// <summary>
    /// Each tick deals at least 1 damage with no armor reduction and shows it as decreased damage.
    /// With 4 ticks at 0.5 s, the burn lasts about 2 s; with 8 ticks at 0.25 s it lasts the same.
    /// </summary>
    IEnumerator HitDamageFire(float dama, bool isIncrease)
    {
        isRunFireCoroutine = true;
        // The fire effect comes from the pool and is parented to Center so it follows the body; it
        // is released when the loop ends or in CallDie.
        if (fireObj == null)
        {
            fireObj = PoolPlayer.Instance.CreateE("fire");
            fireObj.parent = Center;
            fireObj.localPosition = Vector3.zero;
        }
        while (countHitFire > 0)
        {
            if (dama < 1)
                dama = 1;
            oldHp = hp;
            hp -= dama;
            GameManager.Instance.CreateTextHpDecrease(Center.position, dama);
            countHitFire--;

            ShowUIHp(true);
            tintColor = new Color32(255, 174, 0, 1);
            StopCoroutine("ChangeTintConlor");
            StartCoroutine("ChangeTintConlor");
            if (hp <= 0)
            {
                
                // CallDie stops this coroutine and releases fireObj, so after a killing tick the
                // loop does not resume.
                CallDie();
            }
            yield return new WaitForSeconds(0.5f / (isIncrease == false ? 1 : 2));
        }
        PoolPlayer.Instance.DesObj(fireObj);
        fireObj = null;
        isRunFireCoroutine = false;
    }

    /// <summary>
    /// Freezes the animator, stops movement and cancels pending actions. Calling it again while
    /// stunned restarts the OutStun timer.
    /// </summary>
    public override void Stun(float _damage, float time, bool isCrit, PlayerControl player)
    {
        base.Stun(_damage, time, isCrit, player);
        // Keeps the pre-stun animation across repeated stuns, so OutStun can still tell a stunned
        // knockdown apart.
        if (currentAnim != "stun") lastAnim = currentAnim;
        currentAnim = "stun";
        animator.speed = 0;
        enemyState = EnemyState.stun;
        agent.SetDestination(transform.position);

        if (isCallAttack == true)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun == true)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        if (gameObject.activeInHierarchy == true)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        CancelInvoke("OutStun");
        Invoke("OutStun", time);
    }

    /// <summary>
    /// A stun during a knockdown drops back into the knockdown state, and the fall resumes because
    /// isFall is still set. Otherwise the enemy goes idle and picks its next action.
    /// </summary>
    void OutStun()
    {
        animator.speed = 1;
        // lastAnim is not cleared here; the next Stun overwrites it.
        if (lastAnim == "knockdown")
        {
            currentAnim = lastAnim;
            enemyState = EnemyState.knockdown;
        }
        else if (currentAnim == "stun")
        {
            CallIdle();
            if (CheckAttack() == true)
            {
                isCallAttack = true;
                Invoke("CallAttack", Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                // When no run is scheduled, the idle branch of DoUpdate schedules one on the next
                // frame.
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }

    }
    /// <summary>
    /// Also runs when the agent reports an unreachable destination, so a wandering enemy keeps
    /// moving.
    /// </summary>
    void MoveRandom()
    {
        if (isMoveToPlayer == false)
        {
            Vector2 pos;
            // x lies within the camera clamp, inset by sizeScreen.x on both sides; y lies in
            // -2.7..0.8.
            pos = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), Random.Range(-2.7f, 0.8f));
            // A point within 1.5 × stoppingDistance of the current position is redrawn through
            // recursion, so each wander covers a real distance.
            if (Vector2.Distance(pos, new Vector2(transform.position.x, transform.position.y)) <= agent.stoppingDistance * 1.5f)
            {
                MoveRandom();
            }
            else
            {
                agent.SetDestination(pos);
            }
        }
    }

    /// <summary>
    /// Random spawn point. In normal and tur modes it is inside the camera bounds. In other modes it
    /// is 1.5 to 3 units beyond the left or right inset edge. The call recurses until PolyNav
    /// accepts the point.
    /// </summary>
    void SetPositionInit()
    {
        Vector2 pos;



        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
            pos = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), Random.Range(-2.2f, 0.8f));
        else
        {
            if (Random.Range(0, 2) == 1)
                pos = new Vector2(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x - Random.Range(1.5f, 3f), Random.Range(-2.2f, 0.8f));
            else
                pos = new Vector2(GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x + Random.Range(1.5f, 3f), Random.Range(-2.2f, 0.8f));
        }

        // PointIsValid checks the point against the PolyNav map; each retry draws a fresh random
        // point.
        if (!agent.polyNav.PointIsValid(pos))
        {
            SetPositionInit();
        }
        else
        {
            transform.position = pos;
            // Puts the sprite at the new spot with z equal to y, matching the per-frame sync in
            // DoUpdate.
            animator.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
            // A destination equal to the current position leaves the agent at rest on arrival.
            agent.SetDestination(pos);
        }
    }

    /// <summary>
    /// Ends a run, whether a chase or a wander, when the agent arrives. Destinations set in other
    /// states, such as the knockdown push, do not change the state.
    /// </summary>
    void MoveFinishOnTarget()
    {
        if (enemyState == EnemyState.run)
        {
            CallIdle();
        }
    }
    /// <summary>
    /// Requires facing the target and having the offset (enemy minus target) inside the AreaAttack
    /// box. For example, at rotation y 0 (right.x = 1) with the enemy at x 3 and the target at x 2,
    /// the sign is 1, so the enemy faces the target. The offset x of 1 must then lie in
    /// AreaAttack[0].x..AreaAttack[1].x.
    /// </summary>
    bool CheckAttack()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            // Mathf.Sign returns 1 for 0, so a target at exactly the same x counts as faced only
            // when right.x is 1.
            if (Mathf.Sign(-GameManager.Instance.player.transform.position.x + transform.position.x) == transform.right.x)
            {
                Vector3 offset = -GameManager.Instance.player.transform.position + transform.position;
                if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x && offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
        {
            if (Mathf.Sign(-GameManager.Instance.objDefControl.transform.position.x + transform.position.x) == transform.right.x)
            {
                Vector3 offset = -GameManager.Instance.objDefControl.transform.position + transform.position;
                if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x && offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// In normal and tur modes the enemy has focus when a zero-length box cast, mirrored to the facing
    /// side, finds a collider on the given layer mask. Other modes always have focus.
    /// </summary>
    bool CheckFocus()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            // The focus box centre is mirrored by the facing: with CenterAreaFocus.x 1.5 and
            // right.x 1, it sits 1.5 units to the left. 4096 is 1 << 12, so only colliders on
            // layer index 12 count.
            RaycastHit2D hit = Physics2D.BoxCast(transform.position + new Vector3(enemyBase.CenterAreaFocus.x * -Mathf.Sign(transform.right.x), enemyBase.CenterAreaFocus.y, 0f), enemyBase.SizeAreaFocus, 0, Vector2.zero, 0, 4096);
            if (hit.collider != null)
            {
                return true;
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Clears every action flag and pending Invoke, stops the agent and resets the hit streak. The
    /// Out methods call it before scheduling the next action.
    /// </summary>
    void CallIdle()
    {
        animator.SetInteger("move", 0);
        animator.SetBool("hit", false);
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", false);
        animator.SetBool("die", false);
        enemyState = EnemyState.idle;
        currentAnim = "idle";
        if (isCallAttack == true)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun == true)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        counthit = 0;
        agent.SetDestination(transform.position);
    }

    /// <summary>
    /// Sets the agent's destination only when wandering. A chase destination must already be set,
    /// as DoUpdate does before calling this.
    /// </summary>
    void CallRun()
    {
        if (isMoveToPlayer == false)
        {
            MoveRandom();
        }

        counthit = 0;
        animator.SetInteger("move", 1);
        animator.SetBool("hit", false);
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", false);
        animator.SetBool("die", false);
        enemyState = EnemyState.run;
        currentAnim = "run";
        if (isCallAttack == true)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }

    }



    /// <summary>
    /// Stops the agent and starts the attack animation. isCallAttack stays set until OutAttack's
    /// CallIdle, so DoUpdate schedules nothing more during the swing.
    /// </summary>
    void CallAttack()
    {
        animator.SetBool("hit", false);
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", true);
        animator.SetBool("die", false);
        enemyState = EnemyState.attack;
        animator.SetInteger("move", 0);
        currentAnim = "attack";
        if (isCallRun == true)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        counthit = 0;
        agent.SetDestination(transform.position);

    }



    /// <summary>
    /// Flinch. Hits taken while already in the hit state replay the flinch while counthit is at
    /// most 2. The third hit in a row (counthit 3) becomes a knockdown.
    /// </summary>
    void CallHit()
    {
        if (gameObject.activeInHierarchy == true)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), 0.05f);
        // With the shield up only the flash and impact are shown, and the streak is not counted.
        if (enableShield == false)
        {
            counthit++;
            agent.SetDestination(transform.position);
            if (isCallAttack == true)
            {
                isCallAttack = false;
                CancelInvoke("CallAttack");
            }
            if (isCallRun == true)
            {
                isCallRun = false;
                CancelInvoke("CallRun");
            }
            isMoveToPlayer = false;
            // While stunned, the hit is counted but the frozen pose is kept.
            if (enemyState != EnemyState.stun)
            {
                if (enemyState == EnemyState.hit)
                {
                    if (counthit <= 2)
                    {
                        animator.Play("hit",0,0f);
                        // A repeat flinch alternates hitindex between 0 and 1 so consecutive
                        // flinches differ.
                        if (animator.GetFloat("hitindex") == 1)
                        {
                            animator.SetFloat("hitindex", 0);
                        }
                        else
                        {
                            animator.SetFloat("hitindex", 1);
                        }

                        animator.SetBool("hit", true);
                        animator.SetBool("knockdown", false);
                        animator.SetBool("attack", false);
                        animator.SetBool("die", false);
                        enemyState = EnemyState.hit;
                        animator.SetInteger("move", 0);
                        currentAnim = "hit";
                    }
                    else
                    {
                        CallKnockDown();
                    }
                }
                else
                {
                    animator.SetBool("hit", true);
                    animator.SetBool("knockdown", false);
                    animator.SetBool("attack", false);
                    animator.SetBool("die", false);
                    enemyState = EnemyState.hit;
                    animator.SetInteger("move", 0);
                    currentAnim = "hit";
                    // Integer Random.Range(0, 2) picks the first flinch variant, 0 or 1.
                    animator.SetFloat("hitindex", Random.Range(0, 2));
                }
            }
        }
    }


    /// <summary>
    /// Launches or relaunches the knockdown arc that DoUpdate plays; the shield blocks it entirely.
    /// </summary>
    void CallKnockDown()
    {


        if (gameObject.activeInHierarchy == true)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), 0.05f);


        if (enableShield == false)
        {
            // When the animator is frozen by a stun, the stun ends now. Any attack or run OutStun
            // schedules is cancelled a few lines below, because the flags those checks read are
            // set.
            if (animator.speed == 0)
            {
                animator.speed = 1;
                CancelInvoke("OutStun");
                OutStun();
            }
            else
            {
                animator.Play("knockdown",0,0f);
            }
            animator.SetBool("hit", false);
            animator.SetBool("knockdown", true);
            animator.SetBool("attack", false);
            animator.SetBool("die", false);
            enemyState = EnemyState.knockdown;
            animator.SetInteger("move", 0);
            counthit = 0;
            currentAnim = "knockdown";
            agent.SetDestination(transform.position);
            if (isCallAttack == true)
            {
                isCallAttack = false;
                CancelInvoke("CallAttack");
            }
            if (isCallRun == true)
            {
                isCallRun = false;
                CancelInvoke("CallRun");
            }
            isMoveToPlayer = false;
            isFall = true;
            timeFall = 0;
            // A nonzero speedFall means the enemy is still airborne, so DoUpdate relaunches it at
            // startSpeedFall / 1.8. speedFall is 0 after Init and after CallKnockUp.
            if (speedFall != 0)
                isFalling = true;
            else
                isFalling = false;
            speedFall = startSpeedFall;
        }
    }


    void OutKnockDown()
    {
        if (currentAnim == "knockdown")
        {

        }
    }

    /// <summary>
    /// Handles death once: the guard reads enemyState, which is set to die only near the end of
    /// this method.
    /// </summary>
    void CallDie()
    {
        if(enemyState == EnemyState.die)
        {
            return;
        }
        // Stops the burn and returns its effect to the pool; isRunFireCoroutine stays set until
        // the next Init.
        if (isRunFireCoroutine == true)
            StopCoroutine(fireCoroutine);
        if (fireObj != null)
        {
            PoolPlayer.Instance.DesObj(fireObj);
            fireObj = null;
        }

        var coinCount = 0;
        // Gold above 3 splits into 1 to 4 drops (integer Random.Range excludes 5), each worth gold
        // / coinCount. Otherwise there is a single drop.
        if (gold > 3)
        {
            coinCount = Random.Range(1, 5);
        }
        else
        {
            coinCount = 1;
        }
        // Each coin appears at the enemy's position and receives Center and its share of the gold.
        for (int i = 0; i < coinCount; i++)
        {
            Transform coin = PoolPlayer.Instance.CreateGold();
            coin.position = transform.position;
            coin.GetComponent<GoldInMap>().Init(Center, gold / coinCount);
        }

        if (WaveDetails.Instance != null)
        {
            WaveDetails.Instance.checkEnemy(transform);
        }

        // Unfreezes a stunned animator so the die animation can play. Whatever OutStun schedules
        // is cancelled below by the isCallAttack and isCallRun checks.
        if (animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke("OutStun");
            OutStun();
        }

        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);

        // Hides the shield and cancels its pending return, so a dead enemy never raises it.
        shieldAnim.gameObject.SetActive(false);

        GameManager.Instance.player.HeallingKilled();
        GameManager.Instance.ChangeScore(enemyBase.score);

        CancelInvoke("ChangeIsShield");
        gameObject.layer = LayerMask.NameToLayer("edie");
        animator.SetBool("hit", false);
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", false);
        animator.SetBool("die", true);
        enemyState = EnemyState.knockdown;
        animator.SetInteger("move", 0);
        counthit = 0;
        currentAnim = "die";
        agent.SetDestination(transform.position);

        // The hp bar is returned to the pool and the reference cleared.
        if (uiHp != null)
        {
            PoolPlayer.Instance.DesObj(uiHp);
            uiHp = null;
        }
        if (isCallAttack == true)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun == true)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }

        Transform deathEffect = PoolPlayer.Instance.CreateE("EffDesE5");
        deathEffect.GetComponent<EffDesE>().Init(transform, Center.transform, elementChar);

        isMoveToPlayer = false;
        // Restores the stored default fill and tint colors and writes them straight to the
        // property block, undoing the white flash and orange burn tint.
        FillPhaseColor = _FillPhaseColor;
        tintColor = _tintColor;
        _block.SetColor(_fillPhase, FillPhaseColor);
        _block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(_block);
        enemyState = EnemyState.die;
        
        Des();


    }

    /// <summary>
    /// Landing: the sprite snaps back to rest height, and speedFall is reset so the next knockdown
    /// starts as grounded. The enemy is on the "enemyknock" layer until OutKnockUp.
    /// </summary>
    void CallKnockUp()
    {
        agent.SetDestination(transform.position);
        gameObject.layer = LayerMask.NameToLayer("enemyknock");
        enemyState = EnemyState.knockup;
        isFall = false;
        animator.transform.localPosition = new Vector3(0, 0, transform.position.y);
        speedFall = 0;
        currentAnim = "knockup";
        animator.Play("knockup",0, 0);
    }

    /// <summary>
    /// Runs only while the hit animation is current, then goes idle and chooses the next action.
    /// Attacks use the DelayLoopAttack range rather than the first-attack delay.
    /// </summary>
    void OutHit()
    {
        if (currentAnim == "hit")
        {
            CallIdle();
            if (CheckAttack() == true)
            {
                isCallAttack = true;
                Invoke("CallAttack", Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }
    /// <summary>
    /// Ends the get-up: restores the "enemy" layer and clears knockdown before choosing the next
    /// action the same way OutHit does.
    /// </summary>
    void OutKnockUp()
    {
        if (currentAnim == "knockup")
        {
            gameObject.layer = LayerMask.NameToLayer("enemy");
            animator.SetBool("knockdown", false);
            CallIdle();
            if (CheckAttack() == true)
            {
                isCallAttack = true;
                Invoke("CallAttack", Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }

    /// <summary>
    /// After an attack, it chains straight into another if the target is still in range; otherwise
    /// it may schedule a run.
    /// </summary>
    void OutAttack()
    {
        if (currentAnim == "attack")
        {
            CallIdle();
            if (CheckAttack() == true)
            {
                isCallAttack = true;
                Invoke("CallAttack", Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }


    /// <summary>
    /// Checks only the vertical offset: enemy y minus target y must lie in AreaExactly[0]..[1]. For
    /// example, enemy at -1.0 and player at -1.3 give 0.3, which hits when the bounds are
    /// -0.2..0.4.
    /// </summary>
    public bool CheckExactlyAttack(Vector3 player)
    {

        if (transform.position.y - player.y >= enemyBase.AreaExactly[0])
        {
            if (transform.position.y - player.y <= enemyBase.AreaExactly[1])
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Deals damage only while the attack animation is current and the player is within the
    /// vertical band, so contact outside an attack does nothing.
    /// </summary>
    public void HitPlayer(PlayerControl p)
    {
        if (CheckExactlyAttack(p.transform.position) && currentAnim == "attack")
        {
            p.hit(damage, this);
        }
    }

}
