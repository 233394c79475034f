/*
 * Drives one melee enemy, built on EnemyControl, through spawn, idle, run, attack, hit, stun,
 * knockdown, knockup and death. Each frame, DoUpdate reads enemyState: idle and run poll
 * CheckFocus and CheckAttack, and later moves are scheduled with Invoke. The Call methods set
 * animator parameters, enemyState and currentAnim together and cancel whatever Invoke is still
 * pending. The Out methods go back to idle only if currentAnim still names their clip, so a newer
 * reaction wins. Damage arrives through four Hit entry points that scale by armor and element,
 * spawn floating text and choose the reaction, while the PolyNavAgent moves the body and reports
 * arrival or an invalid destination.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E2Control : EnemyControl
{
    /// <summary>
    /// Animator on the child that holds the sprite. Its transform is also moved on its own for the
    /// knockdown arc and for depth, with z set from the body's y.
    /// </summary>
    public Animator animator;
    /// <summary>
    /// Navigation agent that moves the root transform. SetDestination(transform.position) is used
    /// all through the class to make it stand still.
    /// </summary>
    public PolyNavAgent agent;
    /// <summary>
    /// Consecutive-hit counter for CallHit. It goes up by one per light hit, and every other state
    /// change resets it to 0.
    /// </summary>
    private int counthit;

    /// <summary>
    /// True while the enemy is chasing its target, either the player or the defended object. False
    /// means it is wandering to random points from MoveRandom.
    /// </summary>
    bool isMoveToPlayer;
    /// <summary>
    /// Set while a CallAttack Invoke is pending or an attack is playing. It stops the idle branch
    /// from scheduling a second attack.
    /// </summary>
    bool isCallAttack;

    /// <summary>
    /// Set while a CallRun Invoke is pending or a run is under way. It stops DoUpdate from
    /// re-invoking CallRun every frame.
    /// </summary>
    bool isCallRun;

    /// <summary>
    /// Name of the clip the code last asked for. The Out handlers and HitPlayer compare against it,
    /// so it must be updated together with enemyState.
    /// </summary>
    string currentAnim;
    /// <summary>
    /// Clip that was playing before a stun began. OutStun uses it to resume a knockdown.
    /// </summary>
    string lastAnim;


    /// <summary>
    /// Stats asset with speed, delays, attack and focus boxes, and score. Init loads a default when
    /// none is assigned in the inspector.
    /// </summary>
    public EnemyBase enemyBase;

    /// <summary>
    /// OnEnable and OnDisable form a pair, which keeps one subscription per handler across repeated
    /// enable and disable cycles.
    /// </summary>
    void OnEnable()
    {
        agent.OnDestinationReached += MoveFinishOnTarget;
        agent.OnDestinationInvalid += MoveRandom;
    }

    void OnDisable()
    {
        agent.OnDestinationReached -= MoveFinishOnTarget;
        agent.OnDestinationInvalid -= MoveRandom;
    }
    /// <summary>
    /// Resets the enemy for a new spawn. The base values come first, then the spawn clip and layer,
    /// speed, a valid start point and the element skin. Example: enemyBase.speed 2 with scaleSpeed
    /// 1.5 gives an agent max speed of 3.
    /// </summary>
    public override void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)
    {
        base.Init(hpScale, scaleShield, scaleGold, scaleSpeed, scaledamage);

        enemyState = EnemyState.spawn;
        animator.Play("spawn", 0, 0);
        // The spawn uses the "edie" layer, the same one CallDie sets. OutSpawn switches it back to
        // "enemy" when the spawn ends.
        this.gameObject.layer = LayerMask.NameToLayer("edie");
        animator.SetBool("die", false);
        if (enemyBase == null)
        {
            enemyBase = Resources.Load("Database/Enemy/Skeleton2") as EnemyBase;
        }
        agent.SetMaxSpeed(enemyBase.speed * scaleSpeed);
        SetPositionInit();

        // Clears fall speed and the burn flag. Otherwise a reused instance would treat its first
        // knockdown as a relaunch or skip starting a burn.
        speedFall = 0;
        isRunFireCoroutine = false;

        // Chooses the skin by element before ske.Initialize(true) rebuilds the skeleton, so the
        // new skin name must be set first.
        switch (elementChar)
        {
            case (int)ElementCharacter.Earth:
                ske.initialSkinName = "nature";
                break;

            case (int)ElementCharacter.Water:
                ske.initialSkinName = "water";
                break;

            case (int)ElementCharacter.Fire:
                ske.initialSkinName = "fire";
                break;

            default:
                ske.initialSkinName = "normal";
                break;
        }
        ske.Initialize(true);
    }
    /// <summary>
    /// Ends the spawn by entering idle, so DoUpdate starts polling for focus from the next frame.
    /// </summary>
    void OutSpawn()
    {
        animator.Play("idle", 0, 0);
        enemyState = EnemyState.idle;
        this.gameObject.layer = LayerMask.NameToLayer("enemy");
    }
    protected override void DoStart()
    {
        base.DoStart();
        
        counthit = 0;
    }
    protected override void DoUpdate()
    {
        base.DoUpdate();

        // Only idle, run and knockdown have per-frame logic. All other states wait for an Invoke
        // or a handler call to move on.
        switch (enemyState)
        {
            case EnemyState.idle:
                // Idle. If the target is both focused and in the attack box, an attack is
                // scheduled after a random DelayFirstAttack wait. If it is focused but out of
                // range, a chase run is scheduled. If nothing is focused, a wander run is
                // scheduled. The flags ensure only one Invoke is pending at a time.
                if (!isCallAttack)
                {
                    if (CheckFocus())
                    {
                        if (CheckAttack())
                        {
                            isCallAttack = true;
                            Invoke("CallAttack", UnityEngine.Random.Range(enemyBase.DelayFirstAttack[0], enemyBase.DelayFirstAttack[1]));
                        }
                        else
                        {
                            if (!isCallRun)
                            {
                                isCallRun = true;
                                Invoke("CallRun", UnityEngine.Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                                isMoveToPlayer = true;

                            }
                        }
                    }
                    else
                    {
                        if (!isCallRun)
                        {
                            isCallRun = true;
                            Invoke("CallRun", UnityEngine.Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));

                            isMoveToPlayer = false;
                        }
                    }
                }
                break;
            case EnemyState.run:
                // Run while chasing: the destination is refreshed every frame to the target's
                // current position, and the enemy stops and goes idle once it is in range or loses
                // focus.
                if (isMoveToPlayer)
                {
                    if (CheckFocus())
                    {
                        if (CheckAttack())
                        {
                            agent.SetDestination(transform.position);
                            CallIdle();
                             
                        }
                        else
                        {
                            // The modes normal and tur chase the player, and every other mode goes
                            // for the defended object. CheckAttack and MoveRandom make the same
                            // split.
                            if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
                            {
                                agent.SetDestination(GameManager.Instance.player.transform.position);
                            }else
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
                    // Run while wandering: a focused target out of range switches to a chase. The
                    // focused target in range stops at once. With no focus the wander goes on
                    // until MoveFinishOnTarget fires.
                    if (CheckFocus())
                    {
                        if (CheckAttack())
                        {
                            CallIdle();
                        }
                        else
                        {
                            isMoveToPlayer = true;
                            if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
                            {
                                agent.SetDestination(GameManager.Instance.player.transform.position);
                            }
                            else
                            {
                                agent.SetDestination(GameManager.Instance.objDefControl.transform.position);
                            }
                            // isMoveToPlayer is already true here, so CallRun skips MoveRandom and
                            // keeps the chase destination set just above.
                            CallRun();
                        }
                    }
                }

                
                
                // chan sang trai voi sang phai
                if (agent.movingDirection.x > 0)
                {
                    // Moving right gives a Y rotation of 180, so transform.right.x becomes -1.
                    // Moving left gives 0. When x is exactly 0 the last facing stays. CheckAttack
                    // and CheckFocus read this sign.
                    transform.eulerAngles = new Vector2(0, 180);
                }
                else if(agent.movingDirection.x < 0)
                {
                    transform.eulerAngles = new Vector2(0, 0);

                }

                break;
            case EnemyState.knockdown:
                // Knockdown arc. timeFall runs at 1.5 times real time, and speed is startSpeedFall
                // plus velocity times timeFall. A relaunch while still airborne starts from
                // startSpeedFall / 1.8. For example, with an assumed startSpeedFall of 6 and
                // velocity of -12, the speed reaches 0 at timeFall 0.5, which is 1/3 of a real
                // second.
                if (isFall)
                {
                    timeFall += Time.deltaTime * 1.5f;
                    if (!isFalling)
                    {
                        // With a zero deltaTime, as when the game is paused, the previous
                        // speedFall is kept.
                        if (Time.deltaTime != 0)
                            speedFall = startSpeedFall + velocity * timeFall;
                    }
                    else
                    {
                        if (Time.deltaTime != 0)
                            speedFall = startSpeedFall / 1.8f + velocity * timeFall;
                    }

                    // Only the sprite child rises and falls. The root, and with it the agent,
                    // stays on the ground plane.
                    animator.transform.localPosition = new Vector3(animator.transform.localPosition.x, animator.transform.localPosition.y + speedFall * Time.deltaTime, transform.position.y);
                    // Drags the body 2 units along transform.right. Facing flips right.x against
                    // the direction of motion, so the push goes away from where the enemy was
                    // heading.
                    agent.SetDestination(transform.position + transform.right * 2);
                    // Lands only when the sprite is at or below ground and moving down, so the
                    // first frames of the upward launch do not count as a landing.
                    if (animator.transform.localPosition.y <= 0 && speedFall <= 0)
                    {
                        CallKnockUp();
                    }
                }
                break;
        }
        // Sets the sprite's world z to the body's y on every frame, in every state, so draw order
        // between units follows their height on screen.
        animator.transform.position = new Vector3(animator.transform.position.x, animator.transform.position.y, transform.position.y);
    }

    /// <summary>
    /// Forwards the current and previous hp, together with _hp, to the bar. isres is true for burn
    /// ticks and false for direct hits.
    /// </summary>
    public override void ShowUIHp(bool isres = false)
    {
        base.ShowUIHp(isres);
        uiHp.GetComponent<BarInGame>().Init(hp, oldHp, _hp, 0, isres);
    }


    /// <summary>
    /// Direct damage with no animation reaction. It reduces by armor, applies the element counter
    /// only on non-crits, flashes white and dies at 0 hp. The text is placed at posBar, not posHp.
    /// </summary>
    public override void Hit(float _damage, bool isCrit, PlayerControl player)
    {
        base.Hit(_damage, isCrit, player);
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Armor, reduced by the player's ArmorPen percent, is used as a percent cut. Example:
        // damage 50, armor 20, ArmorPen 25 gives 20 × 75 / 100 = 15, then 50 × 85 / 100 = 42.5.
        _damage = (_damage * (100 - (armor * (100 - player.valueInventory.ArmorPen))/100)) / 100;
        if (isCrit)
        {
            GameManager.Instance.CreateTextHpCrit(posBar.position, _damage);
        }
        else
        {
            // A positive counter means the player's element beats this one, for ×1.25 damage. A
            // negative counter means it is resisted, for ×0.75. Zero leaves the damage unchanged.
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage *= 1.25f;
                GameManager.Instance.CreateTextHpIncrease(posBar.position, _damage);
            }
            else if (counter < 0)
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
        // Credits the damage to GameManager's player, not to the player argument.
        GameManager.Instance.player.SumDamageAttack(_damage);

        ShowUIHp(false);

        // StartCoroutine fails on an inactive object, so the flash is started only while the
        // object is active in the hierarchy.
        if (gameObject.activeInHierarchy)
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
    /// Light hit. Damage is worked out as in Hit, then the text placement is chosen, hp and sounds
    /// are updated, and the result is death, a random stun, a juggle when already down, or a hit
    /// reaction through CallHit.
    /// </summary>
    public override void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.Hitnormal(_damage, isCrit, player,indexDamage,countDamage);
        if (enemyState == EnemyState.die)
        {
            return;
        }
        _damage = (_damage * (100 - (armor * (100 - player.valueInventory.ArmorPen)) / 100)) / 100;

        // When CheckOnHit is true, the damage is set to the full remaining hp, so hp drops to
        // exactly 0 and CallDie runs below.
        if (GameManager.Instance.CheckOnHit())
        {
            _damage = hp;
        }
        

        if (isCrit)
        {
            // Values of 3 or less sit exactly on posHp. Larger single hits jitter by up to 0.15 on
            // each axis, and hits that are part of a multi-hit go through CreateDamageText with
            // their index and count. The last argument is 1 for crit, 2 for boosted, 3 for
            // resisted and 0 for neutral.
            if(_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);

            }else
            {
                if(indexDamage==0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);

                }else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,1));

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
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,2));

                    }
                }
            }
            else if (counter < 0)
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
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,3));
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
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,0));

                    }
                }

            }

        }

        oldHp = hp;

        hp -= _damage;
        // The integer Random.Range excludes its upper bound, so "hited" picks from 0 to 4 and the
        // 50% "hurtE" sound picks from 0 to 9.
        PoolAudio.Instance.CreateEnemy("hited", Random.Range(0, 5));
        if (Random.Range(0, 2) == 0)
        {
            PoolAudio.Instance.CreateEnemy("hurtE", Random.Range(0, 10));
        }
        player.SumDamageAttack(_damage);
        ShowUIHp(false);

        if (hp <= 0)
        {
            CallDie();
        }
        else
        {
            if (player.valueInventory.stunChance > 0)
            {
                // stunChance is a percentage: a value of 30 stuns on about 30% of non-lethal hits,
                // for 1 second.
                if (Random.Range(0f, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1, false, null);
                }
                else
                {
                    // An enemy that is already down is relaunched into the air instead of playing
                    // a standing hit.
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
    /// Heavy hit. The damage and text work as in Hitnormal, but any hit that neither kills nor
    /// stuns starts or restarts a knockdown.
    /// </summary>
    public override void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.HitKnockdown(_damage, isCrit, player, indexDamage, countDamage);

        if (enemyState == EnemyState.die)
        {
            return;
        }

        _damage = (_damage * (100 - (armor * (100 - player.valueInventory.ArmorPen))/100)) / 100;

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
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,1));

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
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,2));

                    }

                }
            }
            else if (counter < 0)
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
                            StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,3));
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
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,0));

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
        player.SumDamageAttack(_damage);
        ShowUIHp(false);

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
    /// Starts or refreshes a burn. The counthit parameter hides the field of the same name, and it
    /// sets the tick count before the element check. So a resisted element starts nothing, yet an
    /// already running burn continues with the new count.
    /// </summary>
    public override void HitFireTime(float _damage, int counthit, PlayerControl player)
    {
        base.HitFireTime(_damage, counthit, player);

        if(enemyState == EnemyState.die)
        {
            return;
        }

        int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);

        countHitFire = counthit;

        if (counter < 0)
        {
            return;
        }

        // A favourable element doubles the ticks, and HitDamageFire halves the interval. Example:
        // 4 ticks every 0.5 s becomes 8 ticks every 0.25 s, so the burn still lasts 2 s but does
        // twice the damage.
        if (counter > 0)
        {
            countHitFire += counthit;

            // While a burn is running, only countHitFire is refreshed. The damage per tick stays
            // the value the running coroutine started with.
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

    /// <summary>
    /// Burn loop. It attaches one fire effect to Center and, once per tick, removes at least 1 hp,
    /// shows text and tints. It ends when countHitFire reaches 0, then releases the effect and
    /// clears the running flag so a new burn can start.
    /// </summary>
    IEnumerator HitDamageFire(float dama,bool isIncrease)
    {
        isRunFireCoroutine = true;

        if (fireObj == null)
        {
            fireObj = PoolPlayer.Instance.CreateE("fire");
            fireObj.parent = Center;
            fireObj.localPosition = Vector3.zero;
        }
        while(countHitFire > 0)
        {
            if(dama < 1)
            {
                dama = 1;
            }
            oldHp = hp;
            hp -= dama;
            GameManager.Instance.CreateTextHpDecrease(Center.position, dama);
            countHitFire--;
            ShowUIHp(true);
            // Restarts the tint routine each tick so every tick flashes, even when ticks come
            // faster than the tint lasts.
            tintColor = new Color32(255, 174, 0, 1);
            StopCoroutine("ChangeTintConlor");
            StartCoroutine("ChangeTintConlor");
            if (hp <= 0)
            {
                CallDie();
            }
            yield return new WaitForSeconds(0.5f / ((isIncrease == true) ? 2f : 1));
        }

        PoolPlayer.Instance.DesObj(fireObj);
        fireObj = null;

        isRunFireCoroutine = false;
    }

    /// <summary>
    /// Freezes the animator at its current frame and stops movement. It cancels any pending attack
    /// or run and schedules OutStun. A second stun restarts the timer, and lastAnim is not
    /// overwritten with "stun", so the clip from before the first stun is kept.
    /// </summary>
    public override void Stun(float _damage, float time, bool isCrit, PlayerControl player)
    {
        base.Stun(_damage, time, isCrit, player);
        if (currentAnim != "stun") lastAnim = currentAnim;
        currentAnim = "stun";
        animator.speed = 0;

        enemyState = EnemyState.stun;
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
    /// Unfreezes the animator. If the stun hit during a knockdown, the knockdown state comes back
    /// and the fall goes on, because isFall was never cleared. Otherwise the enemy goes idle and
    /// then either schedules an attack with DelayLoopAttack or, with a 50% chance, a run.
    /// </summary>
    void OutStun()
    {
        animator.speed = 1;
        if (lastAnim == "knockdown")
        {
            currentAnim = lastAnim;
            enemyState = EnemyState.knockdown;
        }
        else if (currentAnim == "stun")
        {
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke("CallAttack", UnityEngine.Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", UnityEngine.Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }

    /// <summary>
    /// Wander target, and also the handler for an invalid destination. Points are drawn inside the
    /// camera's x limits, inset by sizeScreen.x on each side, with y between -2.2 and 0.8. Points
    /// closer than 1.5 times the stopping distance are drawn again. With a stopping distance of
    /// 0.2, any point within 0.3 is rejected. It does nothing while chasing.
    /// </summary>
    void MoveRandom()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            if (!isMoveToPlayer)
            {
                Vector2 pos = new Vector2(UnityEngine.Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), UnityEngine.Random.Range(-2.2f, 0.8f));
                if (Vector2.Distance(pos, new Vector2(transform.position.x, transform.position.y)) <= agent.stoppingDistance * 1.5f)
                {
                    MoveRandom();
                }
                else
                {
                    agent.SetDestination(pos);
                    
                }
            }
        }else
        {
            // In defence mode the enemy heads for the defended object.
            agent.SetDestination(GameManager.Instance.objDefControl.transform.position);
        }
    }

    /// <summary>
    /// Places a new spawn and draws again until polyNav accepts the point. In normal and tur the
    /// point is anywhere in the play strip. In the other modes it is 1.5 to 3 units outside the
    /// left or right limit, with even odds for each side.
    /// </summary>
    void SetPositionInit()
    {
        Vector2 pos;
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            pos = new Vector2(UnityEngine.Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), UnityEngine.Random.Range(-2.2f, 0.8f));
        }
        else
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                pos = new Vector2(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x - UnityEngine.Random.Range(1.5f, 3f), UnityEngine.Random.Range(-2.2f, 0.8f));
            }
            else
            {
                pos = new Vector2(GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x + UnityEngine.Random.Range(1.5f, 3f),
                    UnityEngine.Random.Range(-2.2f, 0.8f));
            }
        }
        if (!agent.polyNav.PointIsValid(pos))
        {
            SetPositionInit();
        }
        else
        {
            transform.position = pos;
            // The sprite child is placed with z equal to y right away, so the first frame already
            // sorts correctly.
            animator.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
            // Setting the destination to the spawn point makes the agent stand still.
            agent.SetDestination(pos);
        }
    }

    /// <summary>
    /// Arrival only matters while running. Destinations set during knockdown or other states do not
    /// send the enemy to idle.
    /// </summary>
    void MoveFinishOnTarget()
    {
        if (enemyState == EnemyState.run)
        {
            CallIdle();
        }
    }
    /// <summary>
    /// True when the enemy faces its target and the offset from the target to the enemy lies inside
    /// the AreaAttack box, with [0] as the lower corner and [1] as the upper. The box is in world
    /// axes and does not mirror with facing. Mathf.Sign(0) is 1, so a target at the exact same x
    /// counts only when right.x is 1.
    /// </summary>
    bool CheckAttack()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            // Facing test. For example, with the enemy at x 2 and the player at x 3, the sign is
            // -1, so right.x must be -1, which is the Y-180 rotation set while moving right,
            // toward the player.
            if (Mathf.Sign(-GameManager.Instance.player.transform.position.x + transform.position.x) == transform.right.x)
            {
                Vector3 offset = -GameManager.Instance.player.transform.position + transform.position;
                if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x && offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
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
        }else
        {
            if (Mathf.Sign(-GameManager.Instance.objDefControl.transform.position.x + transform.position.x) == transform.right.x)
            {
                Vector3 offset = -GameManager.Instance.objDefControl.transform.position + transform.position;
                if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x && offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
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
    /// Checks for overlap with a box in front of the enemy: a BoxCast with zero distance that only
    /// tests bit 12 of the layer mask. The x offset of CenterAreaFocus flips with facing, so an
    /// offset of 1 with right.x at -1 places the box 1 unit to the right. Modes other than normal
    /// and tur always count as focused.
    /// </summary>
    bool CheckFocus()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            RaycastHit2D hit = Physics2D.BoxCast(transform.position + new Vector3(enemyBase.CenterAreaFocus.x
            * -Mathf.Sign(transform.right.x),
                enemyBase.CenterAreaFocus.y, 0), enemyBase.SizeAreaFocus, 0, Vector2.zero, 0, 1 << 12);

            if (hit.collider != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns to a neutral idle. It clears every animator flag, cancels pending Invokes, resets
    /// the hit counter and stops the agent. The Out handlers call it before scheduling their next
    /// Invoke, because calling it after would cancel that Invoke.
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
    /// Enters run. A wander target is chosen only when not chasing. isCallRun stays true while
    /// running and is cleared by CallIdle and the other transitions.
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
    /// Starts the attack clip in place. isCallAttack is left set until OutAttack goes through
    /// CallIdle, and only then can a new attack be scheduled.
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
    /// Hit reaction with a combo limit. From any other state the hit clip plays with a random
    /// hitindex of 0 or 1. During hit, the first two consecutive hits replay the clip with hitindex
    /// swapped, and the third calls CallKnockDown. While stunned, only the counter, the impact and
    /// the flash happen, and the animation stays as it is.
    /// </summary>
    void CallHit()
    {
        counthit++;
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
        var impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f,0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }

        // The enemy stays frozen and stunned through extra hits. Otherwise those hits would start
        // a clip while the animator speed is 0.
        if (enemyState != EnemyState.stun)
        {
            if (enemyState == EnemyState.hit)
            {
                if (counthit <= 2)
                {
                    animator.Play("hit", 0, 0);

                    if(animator.GetFloat("hitindex") == 1)
                    {
                        animator.SetFloat("hitindex", 0);

                    }else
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
    /// Launches or relaunches the enemy. A stunned enemy is unfrozen first through OutStun, and
    /// then the knockdown settings below replace whatever state OutStun chose. isFalling records
    /// whether the enemy was still airborne, which makes DoUpdate use the weaker relaunch speed.
    /// </summary>
    void CallKnockDown()
    {
        if(animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke("OutStun");
            OutStun();
        }else
        {
            animator.Play("knockdown", 0, 0);
        }

        var impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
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
        // Run Fall 
        timeFall = 0;
        if (speedFall != 0)
        {
            isFalling = true;
        }
        else
        {
            isFalling = false;
        }
        // DoUpdate recomputes speedFall from timeFall every frame, so this value only matters
        // until the next update runs.
        speedFall = startSpeedFall;

    }
    /// <summary>
    /// Runs the death once. It stops the burn, drops gold, heals the player, reports to
    /// WaveDetails, adds score, removes the HP bar and plays the death. The guard at the top relies
    /// on enemyState becoming die just before Des.
    /// </summary>
    void CallDie()
    {
        if(enemyState == EnemyState.die)
        {
            return;
        }
        if (isRunFireCoroutine)
        {
            StopCoroutine(fireCoroutine);
        }
        if(fireObj != null)
        {
            PoolPlayer.Instance.DesObj(fireObj);
            fireObj = null;
        }

        int coinCount;
        // Gold is split into 1 or 2 pickups only when it is above 3. Each pickup gets
        // gold/coinCount, so 7 gold split in two gives 3.5 each if gold is a float type.
        if (gold > 3)
        {
            coinCount = Random.Range(1,3);
        }
        else
        {
            coinCount = 1;
        }

        for (int i = 0; i < coinCount; i++)
        {
            var coin = PoolPlayer.Instance.CreateGold();
            coin.position = transform.position;
            // Each coin receives Center together with its share of the gold.
            coin.GetComponent<GoldInMap>().Init(Center, gold/coinCount);

        }
        GameManager.Instance.player.HeallingKilled();
        // check result level
        if (WaveDetails.Instance != null)
        {
            WaveDetails.Instance.checkEnemy(transform);
        }

        // A stunned corpse is unfrozen so the die clip can play, and OutStun is cancelled so it
        // cannot fire later.
        if (animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke("OutStun");
            OutStun();
        }


        var impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);

        GameManager.Instance.ChangeScore(enemyBase.score);
       
        if (uiHp != null)
        {
            PoolPlayer.Instance.DesObj(uiHp);
            uiHp = null;
        }

        // Switches to the "edie" layer on death, the same layer used during spawn.
        this.gameObject.layer = LayerMask.NameToLayer("edie");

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

        var deathEffect = PoolPlayer.Instance.CreateE("EffDesE2");
        deathEffect.GetComponent<EffDesE>().Init(transform, Center.transform, elementChar);

        isMoveToPlayer = false;

        // Puts back the original fill and tint colours, through _block into _mat, so flashes that
        // are still running do not leave the corpse white or orange.
        FillPhaseColor = _FillPhaseColor;
        tintColor = _tintColor;

        _block.SetColor(_fillPhase, FillPhaseColor);
        _block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(_block);

        enemyState = EnemyState.die;
        Des();

    }
    /// <summary>
    /// Landing from a knockdown. It puts the sprite back on the ground, uses the "enemyknock" layer
    /// while getting up and plays knockup. OutKnockUp restores the "enemy" layer.
    /// </summary>
    void CallKnockUp()
    {

        agent.SetDestination(transform.position);
        this.gameObject.layer = LayerMask.NameToLayer("enemyknock");
        enemyState = EnemyState.knockup;

        isFall = false;

        animator.transform.localPosition = new Vector3(0, 0, transform.position.y);
        speedFall = 0;
        currentAnim = "knockup";
        animator.Play("knockup", 0, 0);
    }


    void OutKnockDown()
    {
    }
    /// <summary>
    /// Runs only while currentAnim is still "hit", so a hit clip that was cut short by a knockdown
    /// or stun cannot send the enemy back to idle.
    /// </summary>
    void OutHit()
    {
        if (currentAnim == "hit")
        {
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke("CallAttack", UnityEngine.Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", UnityEngine.Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }

    /// <summary>
    /// Runs only when the knockup was not replaced. It puts the enemy back on the normal layer and
    /// clears the knockdown flag before going idle.
    /// </summary>
    void OutKnockUp()
    {

        if (currentAnim == "knockup")
        {
            this.gameObject.layer = LayerMask.NameToLayer("enemy");

            animator.SetBool("knockdown", false);
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke("CallAttack", UnityEngine.Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", UnityEngine.Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }

    }

    /// <summary>
    /// After an attack the enemy attacks again with DelayLoopAttack if still in range, or otherwise
    /// schedules a run with a 50% chance.
    /// </summary>
    void OutAttack()
    {
        if (currentAnim == "attack")
        {
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke("CallAttack", UnityEngine.Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", UnityEngine.Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }

    /// <summary>
    /// Vertical depth check. It is true when enemy y minus target y lies within the AreaExactly
    /// range. With a range of -0.3 to 0.3, an enemy at y 1.0 and a player at y 0.8 give 0.2, which
    /// is true.
    /// </summary>
    public bool CheckExactlyAttack(Vector3 player)
    {
        if (this.transform.position.y - player.y >= enemyBase.AreaExactly[0] )
        {
            if( this.transform.position.y - player.y <= enemyBase.AreaExactly[1])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Deals damage only when the depth check passes and the attack clip is still current, so a
    /// swing that was interrupted does no damage.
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

    /// <summary>
    /// Parents the slash to the sprite with zero local rotation, so it follows the sprite's facing.
    /// A Y rotation of 180 reverses local z, and the offset sign flips with it, so in both facings
    /// the slash ends 0.05 toward negative world z.
    /// </summary>
    void CreateSlash()
    {
        var slash = PoolPlayer.Instance.CreateE("slashE2");
        slash.parent = animator.transform;
        slash.localEulerAngles = Vector3.zero;
        slash.localPosition = new Vector3(0, 0, -Mathf.Sign(slash.right.x) * 0.05f);
    }
}
