/*
 * Drives one kind of enemy through a state machine of spawn, idle, run, attack, hit, knockdown,
 * knockup, stun and death, on top of EnemyControl. DoUpdate polls each frame. In idle and run it
 * uses CheckSafe, CheckFocus and CheckAttack to decide whether to retreat to GetPointSafe, chase
 * the target, wander with MoveRandom or schedule an attack. Delayed steps go through Invoke and
 * are tracked by isCallRun and isCallAttack, so later state changes can cancel them. The Call*
 * methods set animator parameters, enemyState and currentAnim together, and the Out* methods act
 * only while currentAnim still names the animation they end. The target is the player in the
 * normal and tur play types and GameManager's objDefControl otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E4Control : EnemyControl
{
    public Animator animator;
    /// <summary>
    /// Navigation agent whose arrival and invalid-destination events are wired in OnEnable; most
    /// Call* methods stop it by setting the destination to the current position.
    /// </summary>
    public PolyNavAgent agent;
    /// <summary>
    /// Hits taken in a row with no idle, run, attack or knockdown in between; CallHit turns the
    /// third one into a knockdown.
    /// </summary>
    int counthit = 0;
    /// <summary>
    /// True while the agent heads for the target rather than a random point; CallRun only picks a
    /// random destination when it is false, and MoveRandom does nothing while it is true.
    /// </summary>
    bool isMoveToPlayer = false;
    /// <summary>
    /// True while an Invoke of CallAttack is pending; it stops DoUpdate from scheduling a second
    /// one, and the state changes that cancel the invoke clear it too.
    /// </summary>
    bool isCallAttack = false;
    /// <summary>
    /// Same role as isCallAttack, for a pending Invoke of CallRun.
    /// </summary>
    bool isCallRun = false;
    /// <summary>
    /// Set while the enemy moves to GetPointSafe after being found too close to the target; while
    /// set, the idle and run cases of DoUpdate make no new decisions. MoveFinishOnTarget, Stun,
    /// CallHit, CallKnockDown, CallDie and Init clear it.
    /// </summary>
    bool isRunSafe = false;
    /// <summary>
    /// Name of the state last entered by a Call* method; the Out* handlers compare against it, so a
    /// late call for an animation that was already left does nothing.
    /// </summary>
    string currentAnim = null;
    /// <summary>
    /// The currentAnim from before the latest stun, used by OutStun to resume a knockdown.
    /// </summary>
    string lastAnim = null;
    public EnemyBase enemyBase;
    public GameObject bl1;
    public GameObject bl2;
    Vector2 PosSafe;
    /// <summary>
    /// Attacks since the last skill; CallAttack sets the skill flag on every third one.
    /// </summary>
    int countAttack = 0;

    /// <summary>
    /// Subscriptions are added here and removed in OnDisable, so disabling and enabling the object
    /// again leaves exactly one subscription; an invalid destination falls back to a random wander
    /// point.
    /// </summary>
    void OnEnable()
    {
        agent.OnDestinationReached += MoveFinishOnTarget;
        agent.OnDestinationInvalid += MoveRandom;
    }

    private void OnDisable()
    {
        agent.OnDestinationReached -= MoveFinishOnTarget;
        agent.OnDestinationInvalid -= MoveRandom;
    }

    /// <summary>
    /// Resets the enemy for a new start: spawn state, spawn animation from frame 0 and the 'edie'
    /// layer, which OutSpawn swaps back to 'enemy'. Speed is enemyBase.speed times scaleSpeed, so
    /// enemyBase must be assigned or loadable before that line runs. Retreat, attack count, fall
    /// speed and fire-coroutine state are cleared so nothing from a previous Init carries over.
    /// </summary>
    public override void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)
    {
        base.Init(hpScale, scaleShield, scaleGold, scaleSpeed, scaledamage);
        enemyState = EnemyState.spawn;
        animator.SetBool("die", false);
        animator.Play("spawn", 0, 0f);
        gameObject.layer = LayerMask.NameToLayer("edie");
        // Falls back to an EnemyBase asset loaded through Resources when none is assigned on the
        // component.
        if (enemyBase == null)
        {
            enemyBase = Resources.Load("Database/Enemy/Snake1") as EnemyBase;
        }
        agent.SetMaxSpeed(enemyBase.speed * scaleSpeed);
        // Placement runs after the speed is set and also points the agent at the chosen spot, so
        // the enemy starts standing still.
        SetPositionInit();
        countAttack = 0;
        speedFall = 0;
        isRunSafe = false;
        isRunFireCoroutine = false;
    }

    /// <summary>
    /// Ends the spawn phase: plays idle from its start, enters the idle state so DoUpdate begins
    /// deciding, and moves the object back to the 'enemy' layer.
    /// </summary>
    void OutSpawn()
    {
        animator.Play("idle", 0, 0f);
        enemyState = EnemyState.idle;
        gameObject.layer = LayerMask.NameToLayer("enemy");
    }

    protected override void DoStart()
    {
        base.DoStart();
        counthit = 0;
    }

    /// <summary>
    /// Runs the per-frame part of the state machine after the base update. Only idle, run and
    /// knockdown have cases here; in every other state this method only updates the sprite depth at
    /// the end.
    /// </summary>
    protected override void DoUpdate()
    {
        base.DoUpdate();
        switch (enemyState)
        {
            case EnemyState.idle:
                // While a retreat is under way, idle makes no decisions until MoveFinishOnTarget
                // or a hit reaction clears isRunSafe.
                if (!isRunSafe)
                {
                    // Too close to the target: CallRun sets the run animation and state, the
                    // destination is then replaced by the retreat point, and any pending run or
                    // attack invoke is cancelled so it cannot cut the retreat short.
                    if (!CheckSafe())
                    {
                        isRunSafe = true;
                        CallRun();
                        agent.SetDestination(GetPointSafe());
                        if (isCallRun)
                        {
                            isCallRun = false;
                            CancelInvoke("CallRun");
                        }
                        if (isCallAttack)
                        {
                            isCallAttack = false;
                            CancelInvoke("CallAttack");
                        }
                    }
                    else if (!isCallAttack)
                    {
                        // Reached only when no attack is pending. With the target in focus and in
                        // attack range, an attack is scheduled after a random DelayFirstAttack; in
                        // focus but out of range, a chase run is scheduled after a random
                        // DelayIdle. Both are two-element ranges read by float Random.Range.
                        if (CheckFocus())
                        {
                            if (CheckAttack())
                            {
                                isCallAttack = true;
                                Invoke("CallAttack", Random.Range(enemyBase.DelayFirstAttack[0], enemyBase.DelayFirstAttack[1]));
                            }
                            else
                            {
                                if (!isCallRun)
                                {
                                    isCallRun = true;
                                    Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                                    isMoveToPlayer = true;
                                }
                            }

                        }
                        else
                        {
                            // Target not in focus: a wander is scheduled after DelayIdle, with
                            // isMoveToPlayer false so CallRun picks a random point when it fires.
                            if (!isCallRun)
                            {
                                isCallRun = true;
                                Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                                isMoveToPlayer = false;
                            }
                        }
                    }
                }
                break;
            case EnemyState.run:
                if (!isRunSafe)
                {
                    if (!CheckSafe())
                    {
                        isRunSafe = true;
                        // CallIdle first clears isMoveToPlayer and the pending invokes, so the
                        // CallRun after it picks a random point, which the next line then replaces
                        // with the retreat point.
                        CallIdle();
                        CallRun();
                        agent.SetDestination(GetPointSafe());
                        if (isCallRun)
                        {
                            isCallRun = false;
                            CancelInvoke("CallRun");
                        }
                        if (isCallAttack)
                        {
                            isCallAttack = false;
                            CancelInvoke("CallAttack");
                        }
                    }
                    else
                        if (isMoveToPlayer)
                    {
                        // Chasing: stop and go idle once in attack range, and idle then schedules
                        // the attack. While the target stays in focus, the destination is
                        // refreshed to its current position every frame. When focus is lost, the
                        // enemy stops and goes idle.
                        if (CheckFocus())
                        {
                            if (CheckAttack())
                            {
                                agent.SetDestination(transform.position);
                                CallIdle();
                            }
                            else
                            {
                                if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
                                {
                                    agent.SetDestination(GameManager.Instance.player.transform.position);
                                }
                                else
                                {
                                    agent.SetDestination(GameManager.Instance.objDefControl.transform.position);
                                }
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
                        // Wandering: once the target comes into focus, either stop when in range
                        // or switch to chasing. Out of focus, the wander goes on until
                        // MoveFinishOnTarget ends it.
                        if (CheckFocus())
                        {
                            if (CheckAttack())
                            {
                                CallIdle();
                            }
                            else
                            {
                                if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
                                {
                                    agent.SetDestination(GameManager.Instance.player.transform.position);
                                }
                                else
                                {
                                    agent.SetDestination(GameManager.Instance.objDefControl.transform.position);
                                }
                                isMoveToPlayer = true;
                                // isMoveToPlayer is already true, so this CallRun only refreshes
                                // the run animation and state without drawing a random point.
                                CallRun();
                            }
                        }
                    }
                }
                // Yaw 180 when moving right and 0 when moving left; a zero x component keeps the
                // last facing. CheckAttack and CheckFocus read transform.right.x, so this facing
                // decides on which side the enemy can strike.
                if (agent.movingDirection.x > 0)
                {
                    transform.eulerAngles = new Vector2(0, 180);
                }
                else
                {
                    if (agent.movingDirection.x < 0)
                    {
                        transform.eulerAngles = new Vector2(0, 0);
                    }
                }
                break;
            case EnemyState.knockdown:
                // The airborne arc after a knockdown is integrated by hand: timeFall advances at
                // 1.5 times game time and speedFall = start speed + velocity × timeFall. Example
                // with startSpeedFall 6 and velocity −12: after 0.2 s, timeFall is 0.3 and
                // speedFall is 6 − 3.6 = 2.4.
                if (isFall)
                {
                    timeFall += Time.deltaTime * 1.5f;
                    // isFalling is set when a knockdown arrives while speedFall is still nonzero,
                    // that is before CallKnockUp ended the previous fall. The launch speed is then
                    // divided by 1.8, so a start speed of 9 relaunches at 5.
                    if (!isFalling)
                    {
                        // speedFall is only recomputed on frames where time advances.
                        if (Time.deltaTime != 0)
                        {
                            speedFall = startSpeedFall + velocity * timeFall;
                        }
                    }
                    else
                    {
                        if (Time.deltaTime != 0)
                        {
                            speedFall = (startSpeedFall / 1.8f) + velocity * timeFall;
                        }
                    }

                    // Moves the sprite child up or down by speedFall × deltaTime while the root
                    // stays on the ground, and sets its local z from the root's y.
                    animator.transform.localPosition = new Vector3(animator.transform.localPosition.x, animator.transform.localPosition.y + (speedFall * Time.deltaTime), transform.position.y);
                    // Keeps the agent heading for a point two units along transform.right every
                    // frame, so the body slides that way while airborne.
                    agent.SetDestination(transform.position + transform.right * 2);
                    // Landing needs both the sprite at or below its ground offset and a speed of
                    // zero or less, so the rising part of the arc cannot trigger it.
                    if (animator.transform.localPosition.y <= 0 && speedFall <= 0)
                    {
                        CallKnockUp();
                    }
                }
                break;
        }
        // Sets the sprite's world z to the root's y in every state, tying its depth to its
        // vertical position on screen.
        animator.transform.position = new Vector3(animator.transform.position.x, animator.transform.position.y, transform.position.y);

    }

    /// <summary>
    /// After the base handling, passes the current hp, the hp before the last change and _hp to the
    /// bar. isres is forwarded as given, and the fire ticks pass true.
    /// </summary>
    public override void ShowUIHp(bool isres = false)
    {
        base.ShowUIHp(isres);
        uiHp.GetComponent<BarInGame>().Init(hp, oldHp, _hp, 0, isres);
    }

    /// <summary>
    /// Damage path with no reaction: it lowers hp, shows text at posBar, flashes and dies at zero
    /// hp. It never stuns, staggers or knocks down and plays no sound. Crits skip the element
    /// counter.
    /// </summary>
    public override void Hit(float _damage, bool isCrit, PlayerControl player)
    {
        base.Hit(_damage, isCrit, player);
        if (enemyState == EnemyState.die) return;
        // Armor is first reduced by the player's ArmorPen percentage and then removed as a
        // percentage of the damage. Example: damage 100, armor 20, ArmorPen 50 gives 100 × (100 −
        // 20 × 50 / 100) / 100 = 90.
        _damage = _damage * (100f - armor * (100f - player.valueInventory.ArmorPen) / 100f) / 100f;
        if (isCrit)
        {
            GameManager.Instance.CreateTextHpCrit(posBar.position, _damage);
        }
        else
        {
            // GetCounter compares the two elements: a positive result scales damage by 1.25, a
            // negative one by 0.75 and zero leaves it. Each case uses its own text style.
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage *= 1.25f;
                GameManager.Instance.CreateTextHpIncrease(posBar.position, _damage);
            }
            else
            if (counter < 0)
            {
                _damage *= 0.75f;
                GameManager.Instance.CreateTextHpDecrease(posBar.position, _damage);
            }
            else
            {
                GameManager.Instance.CreateTextHp(posBar.position, _damage);
            }
        }
        oldHp = hp;
        hp -= _damage;
        player.SumDamageAttack(_damage);
        ShowUIHp();
        // StartCoroutine only works on an active object, so the white flash is skipped when
        // inactive; stopping first restarts a flash that is already running.
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        // hp may go below zero; CallDie handles any value at or under it and ignores repeat calls.
        if (hp <= 0)
        {
            CallDie();
        }
    }
    /// <summary>
    /// Main melee damage path: same armor and element scaling as Hit, then text, sound and a
    /// reaction. Damage of 3 or less is shown at posHp directly, and larger single hits get a ±0.15
    /// jitter. Hits that are part of a sequence (nonzero indexDamage or countDamage) go through the
    /// CreateDamageText coroutine with style code 1 for crit, 2 for increased, 3 for decreased and
    /// 0 for normal.
    /// </summary>
    public override void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.Hitnormal(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die) return;
        _damage = _damage * (100f - armor * (100f - player.valueInventory.ArmorPen) / 100f) / 100f;
        // When CheckOnHit returns true, the damage becomes the current hp. This happens before the
        // element scaling below, so a negative counter still cuts it to three quarters of hp.
        if (GameManager.Instance.CheckOnHit())
        {
            _damage = hp;
        }
        if (isCrit)
        {
            if (_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else
            {
                if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                }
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
                _damage *= 1.25f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                    {
                        GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                    }
                }
            }
            else
            if (counter < 0)
            {
                _damage *= 0.75f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                    {
                        GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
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
                    {
                        GameManager.Instance.CreateTextHp(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 0));
                    }
                }
            }
        }
        oldHp = hp;
        hp -= _damage;
        // Always plays one of five hit sounds and, on a coin flip, one of ten hurt sounds; integer
        // Random.Range excludes its upper bound, so the indexes are 0–4 and 0–9.
        PoolAudio.Instance.CreateEnemy("hited", Random.Range(0, 5));
        if (Random.Range(0, 2) == 0)
        {
            PoolAudio.Instance.CreateEnemy("hurtE", Random.Range(0, 10));
        }
        player.SumDamageAttack(_damage);
        ShowUIHp();
        if (hp <= 0)
        {
            CallDie();
        }
        else
        {
            // stunChance is a percentage. With 25, Random.Range(0f, 100f) falls under it about one
            // time in four, and the enemy is stunned for one second with no extra damage.
            // Otherwise an enemy already in knockdown is launched again and any other state gets a
            // stagger.
            if (player.valueInventory.stunChance > 0)
            {
                if (Random.Range(0f, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1);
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
    /// Same damage, text and sound handling as Hitnormal, but unless the stun roll succeeds the
    /// reaction is always CallKnockDown, whatever the current state.
    /// </summary>
    public override void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.HitKnockdown(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die) return;
        _damage = _damage * (100f - armor * (100f - player.valueInventory.ArmorPen) / 100f) / 100f;
        if (GameManager.Instance.CheckOnHit())
        {
            _damage = hp;
        }
        if (isCrit)
        {
            if (_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else
            {
                if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                }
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
                _damage *= 1.25f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                    {
                        GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                    }
                }
            }
            else
            if (counter < 0)
            {
                _damage *= 0.75f;
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                }
                else
                {
                    if (indexDamage == 0 && countDamage == 0)
                    {
                        GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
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
                    {
                        GameManager.Instance.CreateTextHp(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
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
        if (Random.Range(0, 2) == 0)
        {
            PoolAudio.Instance.CreateEnemy("hurtE", Random.Range(0, 10));
        }
        GameManager.Instance.player.SumDamageAttack(_damage);
        ShowUIHp();
        if (hp <= 0)
        {
            CallDie();
        }
        else
        {
            if (player.valueInventory.stunChance > 0)
            {
                if (Random.Range(0f, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1);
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
    /// Starts or renews a burn. The tick count is set to counthit rather than added, and it is
    /// doubled when the element counter is positive. Example: counthit 4 with a positive counter
    /// gives 8 ticks 0.25 s apart, and with no counter 4 ticks 0.5 s apart. A call while the
    /// coroutine runs only resets the count, so the running burn keeps its first damage and speed.
    /// With a negative counter the count is still overwritten but no coroutine is started.
    /// </summary>
    public override void HitFireTime(float _damage, int counthit, PlayerControl player)
    {
        base.HitFireTime(_damage, counthit, player);
        if (enemyState == EnemyState.die) return;
        int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
        countHitFire = counthit;
        if (counter < 0)
        {
            return;
        }
        else
        {
            if (counter > 0)
            {
                countHitFire += counthit;
                if (!isRunFireCoroutine)
                {
                    fireCoroutine = StartCoroutine(HitDamageFire(_damage, true));
                }
            }
            else
            {
                if (!isRunFireCoroutine)
                {
                    fireCoroutine = StartCoroutine(HitDamageFire(_damage, false));
                }
            }
        }
    }
    /// <summary>
    /// Burn loop tied to isRunFireCoroutine, fireObj and countHitFire. It attaches one fire effect
    /// under Center; each tick deals damage, shows it, lowers the count, refreshes the bar and
    /// tints the sprite, waiting 0.5 s per tick or 0.25 s when increased. At zero ticks it returns
    /// the effect to the pool and clears the flag. CallDie stops it early and releases the effect
    /// itself.
    /// </summary>
    IEnumerator HitDamageFire(float dama, bool isIncrease)
    {
        isRunFireCoroutine = true;
        if (fireObj == null)
        {
            fireObj = PoolPlayer.Instance.CreateE("fire");
            fireObj.parent = Center;
            fireObj.localPosition = Vector3.zero;
        }
        while (countHitFire > 0)
        {
            // Per-tick damage below 1 is raised to 1.
            if (dama < 1)
            {
                dama = 1;
            }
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
                CallDie();
            }
            yield return new WaitForSeconds(0.5f / (!isIncrease ? 1 : 2));
        }
        PoolPlayer.Instance.DesObj(fireObj);
        fireObj = null;
        isRunFireCoroutine = false;
    }
    /// <summary>
    /// Freezes the animator and the agent for time seconds, clears retreat, chase and pending
    /// invokes, and flashes. lastAnim is only updated when not already stunned, so a second stun
    /// keeps the animation from before the first and restarts the OutStun timer. A frozen animator
    /// is what CallKnockDown and CallDie test to detect a stun.
    /// </summary>
    public override void Stun(float _damage, float time, bool isCrit = false, PlayerControl player = null)
    {
        base.Stun(_damage, time, isCrit, player);
        if (currentAnim != "stun") lastAnim = currentAnim;
        currentAnim = "stun";
        animator.speed = 0;
        enemyState = EnemyState.stun;
        isRunSafe = false;
        agent.SetDestination(transform.position);
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        CancelInvoke("OutStun");
        Invoke("OutStun", time);
    }
    /// <summary>
    /// Unfreezes the animator. A stun that interrupted a knockdown resumes it, and the fall case in
    /// DoUpdate carries on. Otherwise, if still stunned, the enemy goes idle and schedules an
    /// attack after DelayLoopAttack when in range, or a run after DelayIdle on a coin flip.
    /// CallKnockDown and CallDie call it directly to end a stun early.
    /// </summary>
    void OutStun()
    {
        animator.speed = 1;
        if (lastAnim == "knockdown")
        {
            currentAnim = lastAnim;
            enemyState = EnemyState.knockdown;
        }
        else
        {
            if (currentAnim == "stun")
            {
                CallIdle();
                if (CheckAttack())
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
    }

    /// <summary>
    /// Picks a wander point: x inside the camera clamp range inset by sizeScreen.x on each side, y
    /// in the fixed band −2.2 to 0.8, the same band GetPointSafe keeps to. A point within 1.5 ×
    /// stoppingDistance of the enemy is redrawn by recursion, so the agent is not given a target it
    /// would count as reached almost at once. Does nothing while chasing.
    /// </summary>
    void MoveRandom()
    {
        if (!isMoveToPlayer)
        {
            Vector2 pos = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x),
                                                Random.Range(-2.2f, 0.8f));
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
    /// Places the enemy at spawn. In normal and tur play the point is anywhere inside the inset
    /// camera range. Otherwise it lies 1.5–3 units beyond the left or right inset edge, chosen by
    /// coin flip; for example, clampx[0] 0 and sizeScreen.x 8 put a left spawn between x 5 and 6.5.
    /// Points the nav polygon rejects are redrawn by recursion.
    /// </summary>
    void SetPositionInit()
    {
        Vector2 pos;
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            pos = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x),
                                            Random.Range(-2.2f, 0.8f));
        }
        else
        {
            if (Random.Range(0, 2) == 1)
            {
                pos = new Vector2(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x - Random.Range(1.5f, 3f),
                                            Random.Range(-2.2f, 0.8f));
            }
            else
            {
                pos = new Vector2(GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x + Random.Range(1.5f, 3f),
                                            Random.Range(-2.2f, 0.8f));
            }
        }
        if (!agent.polyNav.PointIsValid(pos))
        {
            SetPositionInit();
            return;
        }
        transform.position = pos;
        // The sprite child moves with the root and gets z = y. The destination is set to the spawn
        // point so the agent does not walk toward an earlier target.
        animator.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
        agent.SetDestination(pos);
    }

    /// <summary>
    /// Arrival ends any run, whether wander, chase or retreat: a retreat clears isRunSafe so
    /// decisions resume, then the enemy goes idle. Arrivals in other states are ignored.
    /// </summary>
    void MoveFinishOnTarget()
    {
        if (enemyState == EnemyState.run)
        {
            if (isRunSafe)
            {
                isRunSafe = false;
            }
            CallIdle();

        }
    }

    /// <summary>
    /// True when the enemy faces the target and the offset enemy − target lies inside the
    /// AreaAttack box. Facing means Mathf.Sign(enemy.x − target.x) equals transform.right.x, which
    /// is 1 at yaw 0 and −1 at yaw 180; Mathf.Sign returns 1 for zero. Example: AreaAttack from (1,
    /// −0.5) to (4, 0.5), enemy at (3, 0) with yaw 0, target at (0, 0.2): the offset (3, −0.2) is
    /// inside and the signs match.
    /// </summary>
    bool CheckAttack()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            if (Mathf.Sign(-GameManager.Instance.player.transform.position.x + transform.position.x) == transform.right.x)
            {
                Vector3 offset = -GameManager.Instance.player.transform.position + transform.position;
                if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x &&
                    offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (Mathf.Sign(-GameManager.Instance.objDefControl.transform.position.x + transform.position.x) == transform.right.x)
            {
                Vector3 offset = -GameManager.Instance.objDefControl.transform.position + transform.position;
                if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x &&
                    offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// In normal and tur play a zero-distance BoxCast works as an overlap test: anything on layer
    /// 12 inside a SizeAreaFocus box counts as focus. The box centre is CenterAreaFocus, with its x
    /// flipped by −sign(transform.right.x), so a positive CenterAreaFocus.x lies on the side the
    /// enemy last moved toward. Other play types always have focus.
    /// </summary>
    bool CheckFocus()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            RaycastHit2D hit = Physics2D.BoxCast(transform.position + new Vector3(enemyBase.CenterAreaFocus.x * -Mathf.Sign(transform.right.x), enemyBase.CenterAreaFocus.y, 0), enemyBase.SizeAreaFocus, 0, Vector2.zero, 0, 1 << 12);
            if (hit.collider != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// Common reset into idle: clears the animator flags, cancels pending run and attack invokes,
    /// ends chasing, zeroes the hit count and stops the agent. Callers set up their next step after
    /// it, since it would undo anything set before.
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
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        counthit = 0;
        agent.SetDestination(transform.position);
    }

    /// <summary>
    /// Enters run. A destination is only chosen here when not chasing; chase targets come from
    /// DoUpdate and retreat points from the caller right after. It cancels a pending attack but
    /// leaves isCallRun as it was; CallIdle and the other state changes clear it.
    /// </summary>
    void CallRun()
    {
        if (!isMoveToPlayer)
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
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
    }

    /// <summary>
    /// Starts an attack and counts it: countAttack 1 and 2 play the normal attack, while 3 sets the
    /// skill flag and resets to 0, so every third attack is the skill. Stops the agent and cancels
    /// a pending run. OutAttack clears skill again.
    /// </summary>
    void CallAttack()
    {
        animator.SetBool("hit", false);
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", true);
        animator.SetBool("die", false);
        enemyState = EnemyState.attack;
        countAttack += 1;
        if (countAttack >= 3)
        {
            countAttack = 0;
            animator.SetBool("skill", true);
        }
        else
        {
            animator.SetBool("skill", false);
        }
        animator.SetInteger("move", 0);
        currentAnim = "attack";
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        counthit = 0;
        agent.SetDestination(transform.position);
    }

    /// <summary>
    /// Stagger reaction. counthit rises first, and the checks below use the new value. From any
    /// other state, a hit sets the hit flags with a random hitindex of 0 or 1. While already in
    /// hit, the second hit replays the animation from the start with hitindex flipped, and the
    /// third (counthit 3) becomes a knockdown. In stun the flags and state stay as they are, but
    /// the count, flash, impact effect and cancellations still happen.
    /// </summary>
    void CallHit()
    {
        counthit += 1;
        isRunSafe = false;
        agent.SetDestination(transform.position);
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        if (enemyState != EnemyState.stun)
        {
            if (enemyState == EnemyState.hit)
            {
                if (counthit <= 2)
                {
                    animator.Play("hit", 0, 0f);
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
                animator.SetFloat("hitindex", Random.Range(0, 2));
            }
        }
    }

    /// <summary>
    /// Launches the enemy into the air. A frozen animator means a stun, which OutStun ends first;
    /// otherwise the knockdown animation restarts from frame 0. Sets isFall and zeroes timeFall for
    /// the arc in DoUpdate, and starts speedFall at startSpeedFall. isFalling is decided before
    /// that assignment, from whether speedFall was still nonzero.
    /// </summary>
    void CallKnockDown()
    {
        if (animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke("OutStun");
            OutStun();
        }
        else
        {
            animator.Play("knockdown", 0, 0f);
        }
        isRunSafe = false;
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        animator.SetBool("hit", false);
        animator.SetBool("knockdown", true);
        animator.SetBool("attack", false);
        animator.SetBool("die", false);
        enemyState = EnemyState.knockdown;
        animator.SetInteger("move", 0);
        counthit = 0;
        currentAnim = "knockdown";
        agent.SetDestination(transform.position);
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        isMoveToPlayer = false;
        isFall = true;
        timeFall = 0;
        if (speedFall != 0)
        {
            isFalling = true;
        }
        else
        {
            isFalling = false;
        }
        speedFall = startSpeedFall;
    }

    /// <summary>
    /// Runs once: later calls return at the guard, because the state ends as die. It stops burning,
    /// drops coins, heals the player and reports to the wave. It then ends any stun, returns the hp
    /// bar, adds score, plays the death effect, writes the base colours straight into the property
    /// block and calls Des.
    /// </summary>
    void CallDie()
    {
        if (enemyState == EnemyState.die) return;
        isRunSafe = false;
        // A stopped coroutine does not run its own cleanup, so the fire effect is returned to the
        // pool here.
        if (isRunFireCoroutine)
        {
            StopCoroutine(fireCoroutine);
        }
        if (fireObj != null)
        {
            PoolPlayer.Instance.DesObj(fireObj);
            fireObj = null;
        }
        int coinCount;
        // Integer Random.Range(1, 4) gives 1–3 coins when gold exceeds 3, and each coin carries
        // gold divided by the count. Example: gold 9 with 3 coins gives 3 per coin; gold 3 always
        // gives one coin of 3.
        if (gold > 3)
        {
            coinCount = Random.Range(1, 4);
        }
        else
        {
            coinCount = 1;
        }

        for (int i = 0; i < coinCount; i++)
        {
            Transform coin = PoolPlayer.Instance.CreateGold();
            coin.position = transform.position;
            coin.GetComponent<GoldInMap>().Init(Center, gold / coinCount);
        }
        GameManager.Instance.player.HeallingKilled();
        if (WaveDetails.Instance != null)
        {
            WaveDetails.Instance.checkEnemy(transform);
        }
        if (animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke("OutStun");
            OutStun();
        }
        if (uiHp != null)
        {
            PoolPlayer.Instance.DesObj(uiHp);
            uiHp = null;
        }
        GameManager.Instance.ChangeScore(enemyBase.score);
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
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
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }
        Transform deathEffect = PoolPlayer.Instance.CreateE("EffDesE4");
        deathEffect.GetComponent<EffDesE>().Init(transform, Center.transform, elementChar);
        isMoveToPlayer = false;
        FillPhaseColor = _FillPhaseColor;
        tintColor = _tintColor;
        _block.SetColor(_fillPhase, FillPhaseColor);
        _block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(_block);
        enemyState = EnemyState.die;
        Des();
    }

    void OutKnockDown()
    {
        if (currentAnim == "knockdown")
        {
        }
    }

    /// <summary>
    /// Called from DoUpdate when the fall lands. It stops the agent, switches to the 'enemyknock'
    /// layer, ends the fall and puts the sprite back at its ground offset with z = y. speedFall is
    /// zeroed so the next knockdown is a full launch, then knockup plays; OutKnockUp later restores
    /// the 'enemy' layer.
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
        animator.Play("knockup", 0, 0f);
    }

    /// <summary>
    /// Ends a stagger only while currentAnim is still hit. After going idle the enemy retreats when
    /// too close. Otherwise it schedules an attack after DelayLoopAttack when in range, or a run
    /// after DelayIdle on a coin flip. If neither is scheduled, the idle case in DoUpdate decides
    /// on the next frame.
    /// </summary>
    void OutHit()
    {
        if (currentAnim == "hit")
        {
            CallIdle();
            if (!CheckSafe())
            {
                isRunSafe = true;
                CallRun();
                agent.SetDestination(GetPointSafe());
                if (isCallRun)
                {
                    isCallRun = false;
                    CancelInvoke("CallRun");
                }
                if (isCallAttack)
                {
                    isCallAttack = false;
                    CancelInvoke("CallAttack");
                }
            }
            else
            {
                if (CheckAttack())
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
    }

    /// <summary>
    /// Same follow-up as OutHit, after the 'enemy' layer is restored and the knockdown flag is
    /// cleared.
    /// </summary>
    void OutKnockUp()
    {
        if (currentAnim == "knockup")
        {
            gameObject.layer = LayerMask.NameToLayer("enemy");
            animator.SetBool("knockdown", false);
            CallIdle();
            if (!CheckSafe())
            {
                isRunSafe = true;
                CallRun();
                agent.SetDestination(GetPointSafe());
                if (isCallRun)
                {
                    isCallRun = false;
                    CancelInvoke("CallRun");
                }
                if (isCallAttack)
                {
                    isCallAttack = false;
                    CancelInvoke("CallAttack");
                }
            }
            else
            {
                if (CheckAttack())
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
    }

    /// <summary>
    /// Same follow-up as OutHit, after the skill flag is cleared.
    /// </summary>
    void OutAttack()
    {
        if (currentAnim == "attack")
        {
            animator.SetBool("skill", false);
            CallIdle();
            if (!CheckSafe())
            {
                isRunSafe = true;
                CallRun();
                agent.SetDestination(GetPointSafe());
                if (isCallRun)
                {
                    isCallRun = false;
                    CancelInvoke("CallRun");
                }
                if (isCallAttack)
                {
                    isCallAttack = false;
                    CancelInvoke("CallAttack");
                }
            }
            else
            {
                if (CheckAttack())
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
    }

    /// <summary>
    /// Spawns a copy of the bl1 prefab and gives it the AreaExactly band, this transform and the
    /// current damage.
    /// </summary>
    void CallBullet1()
    {
        GameObject bullet = Instantiate(bl1);
        bullet.GetComponent<Bullet4Control>().Init(enemyBase.AreaExactly, transform, damage);
    }

    /// <summary>
    /// Like CallBullet1, using bl2 at double damage.
    /// </summary>
    void CallBullet2()
    {
        GameObject bullet = Instantiate(bl2);
        bullet.GetComponent<bullet2E4>().Init(enemyBase.AreaExactly, transform, damage * 2);
    }

    /// <summary>
    /// Vertical band test: enemy.y − target.y must lie between AreaExactly[0] and AreaExactly[1].
    /// Example: with a band of −0.3 to 0.3, an enemy at y 0 and a target at y 0.5 give −0.5, which
    /// is outside.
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
    /// False means too close: the offset enemy − player lies in the AreaAttack box with each bound
    /// divided by 1.5. Example: x bounds 1 and 6 become about 0.67 and 4, so an enemy 3 units right
    /// of the player (with y in range) must retreat while one 5 units away stays. Unlike
    /// CheckAttack, facing is not checked. Other play types never retreat.
    /// </summary>
    bool CheckSafe()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            Vector3 offset = -GameManager.Instance.player.transform.position + transform.position;
            if (offset.x <= enemyBase.AreaAttack[1].x / 1.5f && offset.x >= enemyBase.AreaAttack[0].x / 1.5f &&
            offset.y <= enemyBase.AreaAttack[1].y / 1.5f && offset.y >= enemyBase.AreaAttack[0].y / 1.5f)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Retreat point on the enemy's current side of the player, AreaAttack[1].x away, at the
    /// player's y. If that x passes the inset camera edge, x is clamped to the edge and y moves
    /// instead: to player.y − AreaAttack[1].y when the enemy is below the player, else to player.y
    /// + AreaAttack[0].y. If that leaves the −2.2 to 0.8 band, the point moves to the player's
    /// other side at the band limit. Example: player x 10, AreaAttack[1].x 4, inset right edge 12
    /// clamps x from 14 to 12.
    /// </summary>
    Vector2 GetPointSafe()
    {
        Vector2 PosSafe;
        if (transform.position.x > GameManager.Instance.player.transform.position.x)
        {
            PosSafe = GameManager.Instance.player.transform.position + new Vector3(enemyBase.AreaAttack[1].x, 0, 0);
            if (PosSafe.x > GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x)
            {
                PosSafe.x = GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x;
                if (transform.position.y < GameManager.Instance.player.transform.position.y)
                {
                    if (GameManager.Instance.player.transform.position.y - enemyBase.AreaAttack[1].y < -2.2f)
                    {
                        PosSafe = new Vector2(GameManager.Instance.player.transform.position.x - enemyBase.AreaAttack[1].x, -2.2f);
                    }
                    else
                    {
                        PosSafe.y = GameManager.Instance.player.transform.position.y - enemyBase.AreaAttack[1].y;
                    }
                }
                else
                {
                    if (GameManager.Instance.player.transform.position.y + enemyBase.AreaAttack[0].y > 0.8f)
                    {
                        PosSafe = new Vector2(GameManager.Instance.player.transform.position.x - enemyBase.AreaAttack[1].x, 0.8f);
                    }
                    else
                    {
                        PosSafe.y = GameManager.Instance.player.transform.position.y + enemyBase.AreaAttack[0].y;
                    }
                }
            }
        }
        else
        {
            PosSafe = GameManager.Instance.player.transform.position - new Vector3(enemyBase.AreaAttack[1].x, 0, 0);
            if (PosSafe.x < GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x)
            {
                PosSafe.x = GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x;
                if (transform.position.y < GameManager.Instance.player.transform.position.y)
                {
                    if (GameManager.Instance.player.transform.position.y - enemyBase.AreaAttack[1].y < -2.2f)
                    {
                        PosSafe = new Vector2(GameManager.Instance.player.transform.position.x + enemyBase.AreaAttack[1].x, -2.2f);
                    }
                    else
                    {
                        PosSafe.y = GameManager.Instance.player.transform.position.y - enemyBase.AreaAttack[1].y;
                    }
                }
                else
                {
                    if (GameManager.Instance.player.transform.position.y + enemyBase.AreaAttack[0].y > 0.8f)
                    {
                        PosSafe = new Vector2(GameManager.Instance.player.transform.position.x + enemyBase.AreaAttack[1].x, 0.8f);
                    }
                    else
                    {
                        PosSafe.y = GameManager.Instance.player.transform.position.y + enemyBase.AreaAttack[0].y;
                    }
                }
            }
        }
        return PosSafe;
    }

    /// <summary>
    /// Deals damage only while the attack animation is current and the player is inside the
    /// AreaExactly vertical band.
    /// </summary>
    public void HitPlayer(PlayerControl p)
    {
        if (CheckExactlyAttack(p.transform.position))
        {
            if (currentAnim == "attack")
            {
                p.hit(damage, this);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
        }
    }
}
