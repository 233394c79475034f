/*
 * Drives one melee enemy through spawn, idle, run, attack, hit, stun, knockdown, knock-up and
 * death, using the enemyState value, an Animator and a navigation agent. DoUpdate polls every
 * frame. Its idle branch schedules an attack or a run through delayed Invoke calls, and
 * isCallAttack and isCallRun record whether one is pending. Its run branch steers toward the
 * player or the defended object, or wanders. The hit methods scale incoming damage by armour and
 * element matchup, show floating numbers, subtract hp and choose a reaction. The Call methods
 * switch state and cancel pending Invokes that would override it, and the Out methods resume idle
 * behaviour only if currentAnim still names their state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class E1Control : EnemyControl
{
    public Animator animator;
    public PolyNavAgent agent;
    /// <summary>
    /// Counts consecutive light hits in the current hit chain. CallHit increments it, and the third
    /// hit in a row turns into a knockdown. Every state change other than a hit resets it to zero.
    /// </summary>
    int counthit;
    /// <summary>
    /// True while the current run targets the player or the defended object rather than a random
    /// point. MoveRandom refuses to pick a new point while it is set.
    /// </summary>
    bool isMoveToPlayer;
    /// <summary>
    /// Set while an Invoke of CallAttack is pending. The idle branch uses it to avoid scheduling
    /// again every frame, and other state changes use it to cancel that Invoke.
    /// </summary>
    bool isCallAttack;
    bool isCallRun;
    /// <summary>
    /// String mirror of the animation state. The Out methods compare it, and HitPlayer does too, so
    /// that late calls are ignored once another state has taken over.
    /// </summary>
    string currentAnim;
    /// <summary>
    /// Animation that was active when a stun began. OutStun reads it to resume a knockdown instead
    /// of returning to idle.
    /// </summary>
    string lastAnim;

    /// <summary>
    /// Data asset holding speed, attack and idle delay ranges, attack and focus areas, the vertical
    /// hit band and the score. Init loads a default from Resources when none is assigned.
    /// </summary>
    public EnemyBase enemyBase;

    /// <summary>
    /// Each enable adds the two agent handlers and each disable removes them, so repeated enable
    /// and disable cycles leave exactly one subscription of each.
    /// </summary>
    private void OnEnable()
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
    /// Resets the enemy for a new spawn. The spawn clip restarts from frame 0, the die flag is
    /// cleared and the layer is set to "edie" until OutSpawn moves it to "enemy". Agent speed is
    /// the asset speed times scaleSpeed, so speed 2 with scaleSpeed 1.5 gives 3. The start position
    /// is then placed, and the fall and fire flags are cleared so that no knockdown or burn carries
    /// over.
    /// </summary>
    public override void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)
    {
        base.Init(hpScale, scaleShield, scaleGold, scaleSpeed, scaledamage);
        enemyState = EnemyState.spawn;
        animator.Play("spawn", 0, 0);
        animator.SetBool("die", false);
        gameObject.layer = LayerMask.NameToLayer("edie");
        if(enemyBase == null)
        {
            enemyBase = Resources.Load("Database/Enemy/Skeleton1") as EnemyBase;
        }
        agent.SetMaxSpeed(enemyBase.speed * scaleSpeed);
        SetPositionInit();
        speedFall = 0f;
        isRunFireCoroutine = false;
        // The skin is chosen by comparing elementChar with the ElementCharacter values. Any other
        // value falls to "normal". The name is set before ske.Initialize(true) is called.
        switch(elementChar)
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
    /// Ends the spawn phase by restarting the idle clip, entering the idle state and moving the
    /// object back to the "enemy" layer.
    /// </summary>
    void OutSpawn()
    {
        animator.Play("idle", 0, 0);
        enemyState = EnemyState.idle;
        gameObject.layer = LayerMask.NameToLayer("enemy");
    }
    protected override void DoStart()
    {
        base.DoStart();
        counthit = 0;
    }
    
    /// <summary>
    /// Runs the per-frame state machine after the base update. Only idle, run and knockdown have
    /// per-frame logic here. The other states wait for their Out method or for a new hit.
    /// </summary>
    protected override void DoUpdate()
    {
        base.DoUpdate();
        switch (enemyState)
        {
            case EnemyState.idle:
                // Nothing is scheduled while an attack is already pending. The outcome depends on
                // CheckFocus and CheckAttack. In focus and in range, an attack is scheduled after
                // a random delay from DelayFirstAttack. In focus but out of range, a chase run is
                // scheduled after a DelayIdle delay. Out of focus, a random wander is scheduled
                // instead. Setting isMoveToPlayer after the Invoke is fine because CallRun only
                // runs after the delay.
                if(!isCallAttack)
                {
                    if (CheckFocus())
                    {
                        if (CheckAttack())
                        {
                            isCallAttack = true;
                            Invoke(nameof(CallAttack), Random.Range(enemyBase.DelayFirstAttack[0], enemyBase.DelayFirstAttack[1]));
                        }
                        else if (!isCallRun)
                        {
                            isCallRun = true;
                            Invoke(nameof(CallRun), Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                            isMoveToPlayer = true;
                        }
                    }
                    else if (!isCallRun)
                    {
                        isCallRun = true;
                        Invoke(nameof(CallRun), Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                        isMoveToPlayer = false;
                    }
                }
                break;
            case EnemyState.run:
                // While chasing, the destination is refreshed every frame toward the player in
                // normal or tur mode, and toward objDefControl in any other mode. Losing focus or
                // getting into attack range stops the agent and drops to idle. From idle, the next
                // frame schedules the attack.
                if(isMoveToPlayer)
                {
                    if(CheckFocus())
                    {
                        if(CheckAttack())
                        {
                            agent.SetDestination(transform.position);
                            CallIdle();
                        }
                        else
                        {
                            if(WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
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
                    // While wandering, the enemy only reacts once the target comes into focus. In
                    // range it stops into idle. Otherwise it switches to chasing, and CallRun then
                    // skips MoveRandom because isMoveToPlayer is already true.
                    if(CheckFocus())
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
                            CallRun();
                        }
                            
                    }
                }
                
                // The enemy faces the way the agent moves. Rightward motion sets Y rotation to 180
                // and leftward motion sets it to 0. An x of exactly 0 keeps the current facing.
                // The inequality guards avoid rewriting the rotation on every frame.
                if (agent.movingDirection.x > 0)
                {
                    if(transform.eulerAngles.y != 180)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                    }
                }
                else if (agent.movingDirection.x < 0)
                {
                    if (transform.eulerAngles.y != 0)
                    {
                        transform.eulerAngles = new Vector2(0, 0);
                    }
                }
                break;
            case EnemyState.knockdown:
                // The airborne arc uses timeFall, which advances 1.5 times faster than real time.
                // Speed is startSpeedFall plus velocity times timeFall, and a second launch while
                // still airborne starts from startSpeedFall divided by 1.8. For the sprite to come
                // down, velocity must be negative. With startSpeedFall 6 and velocity -10, the
                // speed reaches 0 at timeFall 0.6, which is 0.4 seconds of real time. The
                // deltaTime guards keep the speed frozen while time is stopped.
                if(isFall)
                {
                    timeFall += Time.deltaTime * 1.5f;
                    if (!isFalling)
                    { 
                        if(Time.deltaTime != 0f)
                        {
                            speedFall = startSpeedFall + velocity * timeFall;
                        }
                    }   
                    else
                    {
                        if (Time.deltaTime != 0f)
                        {
                            speedFall = startSpeedFall / 1.8f + velocity * timeFall;
                        }
                    }
                    // Only the animator child rises and falls, while the root stays on the ground
                    // plane. Landing is detected when the child's local y is back at or below 0
                    // and the speed is no longer upward.
                    animator.transform.localPosition = new Vector3(animator.transform.localPosition.x,animator.transform.localPosition.y + speedFall * Time.deltaTime, transform.position.y);
                    // While knocked down, the agent is pushed toward a point 2 units along
                    // transform.right, which makes the body slide during the fall.
                    agent.SetDestination(transform.position + transform.right * 2);
                    if (animator.transform.localPosition.y <= 0 && speedFall <= 0)
                    {
                        CallKnockUp();
                    }
                }
                break;
        }
        // Sets the visual's z to the root's y every frame, so depth ordering follows vertical
        // position on screen.
        animator.transform.position = new Vector3(animator.transform.position.x, animator.transform.position.y, transform.position.y);
    }
    /// <summary>
    /// isres is forwarded to the base and to the bar. The fire ticks in HitDamageFire pass true.
    /// </summary>
    public override void ShowUIHp(bool isres = false)
    {
        base.ShowUIHp(isres);
        uiHp.GetComponent<BarInGame>().Init(hp, oldHp, _hp, 0, isres);
    }

    /// <summary>
    /// Shared damage path used by Hit, Hitnormal and HitKnockdown. Armour is reduced by the
    /// attacker's ArmorPen percentage and the remainder cuts damage as a percentage. With damage
    /// 40, armor 20 and ArmorPen 50, effective armour is 10 and the damage becomes 36. This variant
    /// places its numbers at posBar and changes no animation state, but it still flashes the sprite
    /// and can kill.
    /// </summary>
    public override void Hit(float _damage, bool isCrit, PlayerControl player)
    {
        base.Hit(_damage, isCrit, player);
        if (enemyState == EnemyState.die) { return; }
        _damage = (_damage * (100 - armor * (100 - player.valueInventory.ArmorPen) / 100)) / 100;
        if (isCrit)
        {
            GameManager.Instance.CreateTextHpCrit(posBar.position, _damage);
        }
        else
        {
            // GetCounter compares the two elements. A positive result means the attacker has the
            // advantage (damage times 1.25, so 36 becomes 45), and a negative one means a
            // disadvantage (times 0.75, so 36 becomes 27). Critical hits skip this scaling
            // entirely.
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
        ShowUIHp();
        // The colour-flash coroutine is only started while the object is active, because Unity
        // cannot start coroutines on an inactive object.
        if(gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine(nameof(ChangeColor));
            StartCoroutine(nameof(ChangeColor));
        }
        if(hp <= 0)
        {
            CallDie();
        }
        GameManager.Instance.player.SumDamageAttack(_damage);
    }
    /// <summary>
    /// Light-hit handler. After armour scaling, a true CheckOnHit replaces the damage with the
    /// current hp. Floating text is chosen three ways: damage of 3 or less is shown plainly at
    /// posHp, a single hit (index and count both 0) is shown with up to 0.15 units of random
    /// jitter, and multi-hit attacks go through CreateDamageText. The last argument of
    /// CreateDamageText is the text kind: 0 plain, 1 crit, 2 increased, 3 decreased.
    /// </summary>
    public override void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.Hitnormal(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die) { return; }
        _damage = (_damage * (100 - armor * (100 - player.valueInventory.ArmorPen) / 100)) / 100;
        if (GameManager.Instance.CheckOnHit()) {
            _damage = hp;
        }
        if (isCrit)
        {
            if (_damage <= 3f)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else if(indexDamage == 0 && countDamage == 0)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f,0.15f), Random.Range(-0.15f,0.15f),0f), _damage);
            }
            else
            {
                StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 1));
            }
        }
        else
        {
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage *= 1.25f;
                if (_damage <= 3f)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
                }
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                }
            }
            else if (counter < 0)
            {
                _damage *= 0.75f;
                if (_damage <= 3f)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                }
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 3));
                }
            }
            else
            {
                if (_damage <= 3f)
                {
                    GameManager.Instance.CreateTextHp(posHp.position, _damage);
                }
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHp(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 0));
                }
            }
        }
        oldHp = hp;
        hp -= _damage;
        player.SumDamageAttack(_damage);
        // One of five "hited" sounds always plays, and a "hurtE" sound from ten variants is added
        // with a 50 percent chance.
        PoolAudio.Instance.CreateEnemy("hited", Random.Range(0, 5));
        if (Random.Range(0, 2) == 0)
        {
            PoolAudio.Instance.CreateEnemy("hurtE", Random.Range(0, 10));
        }
        ShowUIHp();
        // Reaction for a surviving target. A stun roll succeeds when a value drawn from 0 to 100
        // falls below stunChance, so a stunChance of 25 stuns on about a quarter of hits.
        // Otherwise a target that is already knocked down gets a fresh knockdown, which keeps it
        // airborne, and any other target gets a flinch from CallHit.
        if (hp <= 0)
        {
            CallDie();
        }
        else
        {
            if(player.valueInventory.stunChance > 0)
            {
                if(Random.Range(0f,100f) < player.valueInventory.stunChance)
                {
                    Stun(0.0f, 1f, false,null);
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
            else if (enemyState == EnemyState.knockdown)
            {
                CallKnockDown();
            }  
            else
            {
                CallHit();
            }   
        }
    }
    /// <summary>
    /// Heavy-hit handler. Damage, text and sound work as in Hitnormal, but a surviving target is
    /// always knocked down unless the stun roll succeeds.
    /// </summary>
    public override void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.HitKnockdown(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die) { return; }
        _damage = (_damage * (100 - armor * (100 - player.valueInventory.ArmorPen) / 100)) / 100;
        if (GameManager.Instance.CheckOnHit()) {
            _damage = hp;
        }
        if (isCrit)
        {
            if (_damage <= 3f)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else if (indexDamage == 0 && countDamage == 0)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f), _damage);
            }
            else
            {
                StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 1));
            }
        }
        else
        {
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage *= 1.25f;
                if (_damage <= 3f)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
                }
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                }
            }
            else if (counter < 0)
            {
                _damage *= 0.75f;
                if (_damage <= 3f)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                }
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 3));
                }
            }
            else
            {
                if (_damage <= 3f)
                {
                    GameManager.Instance.CreateTextHp(posHp.position, _damage);
                }
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHp(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0f), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 0));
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
                    Stun(0.0f, 1f, false, null);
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
    /// Starts or refreshes a burn. The counthit parameter hides the field of the same name, so the
    /// hit-chain counter is left untouched. The tick count is always overwritten first. A
    /// disadvantaged attacker then returns without starting anything. An advantaged one doubles the
    /// count and ticks twice as often, so counthit 4 gives 8 ticks 0.25 s apart instead of 4 ticks
    /// 0.5 s apart, both 2 s in total. A burn already in progress just picks up the new count.
    /// </summary>
    public override void HitFireTime(float _damage, int counthit, PlayerControl player)
    {   
        base.HitFireTime(_damage, counthit, player);
        if (enemyState == EnemyState.die) { return; }
        int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
        countHitFire = counthit;
        if (counter < 0) { return; }
        if (counter > 0) {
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
                fireCoroutine = StartCoroutine(HitDamageFire(_damage));
            }
        }
            
    }
    /// <summary>
    /// Applies one burn tick per loop, with at least 1 damage each, until countHitFire reaches
    /// zero. The pooled fire effect is created once, attached to Center, and returned to the pool
    /// after the loop. If CallDie stops this coroutine, the cleanup after the loop does not run, so
    /// CallDie releases the effect itself.
    /// </summary>
    IEnumerator HitDamageFire(float dama, bool isIncrease = false)
    {
        isRunFireCoroutine = true;
        if(fireObj == null)
        {
            fireObj = PoolPlayer.Instance.CreateE("fire");
            fireObj.parent = Center;
            fireObj.localPosition = Vector3.zero;
        }
        while (countHitFire > 0)
        {
            if(dama < 1f)
            {
                dama = 1f;
            }
            oldHp = hp;
            hp -= dama;
            GameManager.Instance.CreateTextHpDecrease(Center.position, dama);
            countHitFire--;
            ShowUIHp(true);
            tintColor = new Color32(255, 174, 0, 1);
            StopCoroutine(nameof(ChangeTintConlor));
            StartCoroutine(nameof(ChangeTintConlor));
            if (hp <= 0)
            {
                CallDie();
            }
            yield return new WaitForSeconds(0.5f / (!isIncrease? 1f : 2f));
        }
        PoolPlayer.Instance.DesObj(fireObj);
        fireObj = null;
        isRunFireCoroutine = false;
    }
    /// <summary>
    /// Called when the knockdown arc lands. It stops the agent, moves the object to the
    /// "enemyknock" layer, snaps the visual back to local height 0 and clears speedFall so that the
    /// next knockdown starts as a fresh launch. The knock-up clip then plays from the start.
    /// </summary>
    void CallKnockUp()
    {
        agent.SetDestination(transform.position);
        gameObject.layer = LayerMask.NameToLayer("enemyknock");
        enemyState = EnemyState.knockup;
        isFall = false;
        animator.transform.localPosition = new Vector3(0, 0, transform.position.y);
        speedFall = 0f;
        currentAnim = "knockup";
        animator.Play("knockup", 0, 0);
    }
    /// <summary>
    /// Freezes the enemy by setting the animator speed to 0 and cancels any pending attack or run.
    /// The pre-stun animation is saved only if the enemy was not already stunned, so repeated stuns
    /// keep the original one. Cancelling before re-invoking OutStun makes a new stun restart the
    /// timer instead of stacking two wake-ups.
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
            CancelInvoke(nameof(CallAttack));
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke(nameof(CallRun));
        }
        isMoveToPlayer = false;
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine(nameof(ChangeColor));
            StartCoroutine(nameof(ChangeColor));
        }
        CancelInvoke(nameof(OutStun));
        Invoke(nameof(OutStun), time);
    }
    /// <summary>
    /// Unfreezes the animator. A stun that interrupted a knockdown goes back to the knockdown
    /// state, and isFall is still set, so the fall resumes. Otherwise, if the stun is still
    /// current, the enemy goes idle and either schedules an attack after a DelayLoopAttack delay
    /// or, with a 50 percent chance, a run.
    /// </summary>
    void OutStun()
    {
        animator.speed = 1;
        if(lastAnim == "knockdown")
        {
            currentAnim = lastAnim;
            enemyState = EnemyState.knockdown;
        }
        else if(currentAnim == "stun")
        {
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke(nameof(CallAttack), Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if(Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke(nameof(CallRun), Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }
    /// <summary>
    /// Picks a random wander point. Its x lies between the camera clamp limits, each moved inward
    /// by sizeScreen.x, and its y lies in the band from -2.2 to 0.8. A point within 1.5 times the
    /// stopping distance of the current position is rejected and a new one drawn, so each move
    /// covers some distance. Nothing happens during a knockdown or a chase. The method also serves
    /// as the handler for invalid destinations.
    /// </summary>
    void MoveRandom()
    {
        if (enemyState != EnemyState.knockdown && !isMoveToPlayer)
        {
            Vector2 pos = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), Random.Range(-2.2f, 0.8f));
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
    /// Chooses a spawn point and retries until the nav map accepts it. Normal and tur modes spawn
    /// anywhere inside the playable band. Other modes spawn 1.5 to 3 units beyond either inner
    /// edge, chosen with even odds. With clampx[0] at -20 and sizeScreen.x at 8, the inner left
    /// edge is -12, so a left spawn lands between x -15 and -13.5.
    /// </summary>
    void SetPositionInit()
    {
        Vector2 pos;
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            pos = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), Random.Range(-2.2f, 0.8f));
        }
        else
        {
            if(Random.Range(0,2) == 1)
            {
                pos = new Vector2(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x - Random.Range(1.5f, 3f), Random.Range(-2.2f, 0.8f));
            }
            else
            {
                pos = new Vector2(GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x + Random.Range(1.5f, 3f), Random.Range(-2.2f, 0.8f));
            }
        }
        if (!agent.polyNav.PointIsValid(pos))
        {
            SetPositionInit();
        }
        else
        {
            transform.position = pos;
            animator.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
            agent.SetDestination(pos);
        }
    }
    /// <summary>
    /// Reaching the destination only matters while running, and it returns the enemy to idle.
    /// </summary>
    void MoveFinishOnTarget()
    {
        if(enemyState == EnemyState.run)
        {
            CallIdle();
        }    
    }
    /// <summary>
    /// In range means the sign of the enemy's x offset from the target equals transform.right.x, so
    /// the check depends on which way the enemy is turned. The full offset must also lie inside the
    /// box from AreaAttack[0] to AreaAttack[1]. With a box from (0.5, -0.3) to (1.5, 0.3), an
    /// offset of (1.0, 0.1) passes and (2.0, 0.1) does not. The target is the player in normal or
    /// tur mode and objDefControl otherwise.
    /// </summary>
    bool CheckAttack()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            if(Mathf.Sign(transform.position.x - GameManager.Instance.player.transform.position.x) ==  transform.right.x)
            {
                Vector3 offset = transform.position - GameManager.Instance.player.transform.position;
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
        else
        {
            if (Mathf.Sign(transform.position.x - GameManager.Instance.objDefControl.transform.position.x) == transform.right.x)
            {
                Vector3 offset = transform.position - GameManager.Instance.objDefControl.transform.position;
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
    /// A zero-distance BoxCast works as an overlap test against layer 12 only. The box centre is
    /// shifted by CenterAreaFocus, with its x mirrored by the facing. In modes other than normal
    /// and tur, focus is always true.
    /// </summary>
    bool CheckFocus()
    {
        if(WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal || WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            RaycastHit2D hit = Physics2D.BoxCast(transform.position + new Vector3(enemyBase.CenterAreaFocus.x * -Mathf.Sign(transform.right.x), enemyBase.CenterAreaFocus.y, 0), enemyBase.SizeAreaFocus,0,Vector2.zero,0, 1 << 12);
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
    /// Returns to idle by clearing all animator flags, cancelling any pending attack or run, ending
    /// the chase and stopping the agent in place. Callers that want the next action sooner schedule
    /// it right after this call.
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
            CancelInvoke(nameof(CallAttack));
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke(nameof(CallRun));
        }
        isMoveToPlayer = false;
        counthit = 0;
        agent.SetDestination(transform.position);
    }
    /// <summary>
    /// Starts a run. The destination comes from MoveRandom unless a chase is active, in which case
    /// DoUpdate sets it. A pending attack is cancelled, but the run Invoke is not, because CallRun
    /// itself is usually that Invoke.
    /// </summary>
    void CallRun()
    {
        if(!isMoveToPlayer)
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
            CancelInvoke(nameof(CallAttack));
        }
    }
    /// <summary>
    /// Starts an attack in place. It cancels a pending run and stops the chase. HitPlayer only
    /// deals damage while currentAnim is "attack".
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
            CancelInvoke(nameof(CallRun));
        }
        isMoveToPlayer = false;
        counthit = 0;
        agent.SetDestination(transform.position);
    }
    /// <summary>
    /// Flinch logic. An enemy in another state enters the hit state with a random hitindex of 0 or
    /// 1. An enemy already flinching replays the clip from frame 0 and toggles hitindex, so
    /// repeated hits alternate between poses. Example: the first hit sets counthit to 1 and enters
    /// hit, the second (2) replays the clip, and the third (3) becomes a knockdown. While stunned,
    /// the counter, the impact effect and the flash still happen, but the animation state is left
    /// alone.
    /// </summary>
    void CallHit()
    {
        counthit += 1;
        agent.SetDestination(transform.position);
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke(nameof(CallAttack));
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke(nameof(CallRun));
        }
        isMoveToPlayer = false;
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position +  new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine(nameof(ChangeColor));
            StartCoroutine(nameof(ChangeColor));
        }
        if (enemyState != EnemyState.stun)
        {
            if (enemyState == EnemyState.hit)
            {
                if (counthit <= 2)
                {
                    animator.Play("hit", 0, 0);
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
    /// A stunned enemy is thawed through OutStun before the knockdown is applied. Any other enemy
    /// restarts the knockdown clip. isFalling records whether the body was still airborne, judged
    /// by a nonzero speedFall, so DoUpdate can give a repeated launch the reduced start speed.
    /// </summary>
    void CallKnockDown()
    {
        if(animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke(nameof(OutStun));
            OutStun();
        }
        else
        {
            animator.Play("knockdown", 0, 0);
        }
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f,0.25f), Random.Range(-0.25f, 0.25f),-0.05f);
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
            StopCoroutine(nameof(ChangeColor));
            StartCoroutine(nameof(ChangeColor));
        }
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke(nameof(CallAttack));
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke(nameof(CallRun));
        }
        isMoveToPlayer = false;
        isFall = true;
        timeFall = 0f;
        if(speedFall != 0f)
        {
            isFalling = true;
        }
        else
        {
            isFalling = false;
        }
        speedFall = startSpeedFall;
    }
    
    void OutKnockDown()
    {
        if (currentAnim == "knockdown")
        {
        }
    }
    /// <summary>
    /// The early return makes death run once. An active burn is stopped and its effect released.
    /// Gold above 3 drops one or two coins (an integer Random.Range excludes its upper bound), and
    /// the gold is split evenly, so gold 10 over 2 coins gives 5 each. Gold of 3 or less drops a
    /// single coin.
    /// </summary>
    void CallDie()
    {
        if (enemyState == EnemyState.die) { return; }
        if(isRunFireCoroutine)
        {
            StopCoroutine(fireCoroutine);
        }
        if (fireObj != null)
        {
            PoolPlayer.Instance.DesObj(fireObj);
            fireObj = null;
        }
        int coinCount;
        if (gold > 3)
        {
            coinCount = Random.Range(1, 3);
        }
        else
        {
            coinCount = 1;
        }
        for (int i = 0; i < coinCount; i++)
        {
            var coin = PoolPlayer.Instance.CreateGold();
            coin.position = transform.position;
            coin.GetComponent<GoldInMap>().Init(Center, gold / coinCount);
        }

        if (WaveDetails.Instance != null)
        {
            WaveDetails.Instance.checkEnemy(transform);
        }
        // Thawing through OutStun can schedule a new attack or run. The cancellations further down
        // run after this, so nothing scheduled here survives the death.
        if (animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke(nameof(OutStun));
            OutStun();
        }
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        GameManager.Instance.ChangeScore(enemyBase.score);
        if (uiHp != null)
        {
            PoolPlayer.Instance.DesObj(uiHp);
            uiHp = null;
        }
        GameManager.Instance.player.HeallingKilled();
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
            CancelInvoke(nameof(CallAttack));
        }
        if (isCallRun)
        {
            isCallRun = false;
            CancelInvoke(nameof(CallRun));
        }
        Transform deathEffect = PoolPlayer.Instance.CreateE("EffDesE1");
        deathEffect.GetComponent<EffDesE>().Init(transform, Center, elementChar);
        isMoveToPlayer = false;
        // The base colours are restored through the material property block, so a flash or burn
        // tint in progress does not stay on the dying sprite. The state is then set to die before
        // Des is called.
        FillPhaseColor = _FillPhaseColor;
        tintColor = _tintColor;
        _block.SetColor(_fillPhase, FillPhaseColor);
        _block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(_block);
        enemyState = EnemyState.die;
        Des();
    }
    /// <summary>
    /// OutHit, OutKnockUp and OutAttack share one pattern. Each acts only if currentAnim still
    /// names its state, goes idle, then schedules an attack after a DelayLoopAttack delay when in
    /// range, or with even odds a run. When the roll fails, the idle branch of DoUpdate schedules
    /// the next action on its next pass and chooses between chase and wander by focus.
    /// </summary>
    void OutHit()
    {
        if (currentAnim == "hit")
        {
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke(nameof(CallAttack), Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke(nameof(CallRun), Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
            
        }
    }
    /// <summary>
    /// Leaving the knock-up also moves the object back to the "enemy" layer and clears the
    /// knockdown flag before the usual return to idle.
    /// </summary>
    void OutKnockUp()
    {
        if (currentAnim == "knockup")
        {
            gameObject.layer = LayerMask.NameToLayer("enemy");
            animator.SetBool("knockdown", false);
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke(nameof(CallAttack), Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke(nameof(CallRun), Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }
    void OutAttack()
    {
        if (currentAnim == "attack")
        {
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke(nameof(CallAttack), Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke(nameof(CallRun), Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }
            }
        }
    }
    /// <summary>
    /// True when the enemy's y minus the target's y lies within AreaExactly[0] to AreaExactly[1],
    /// bounds included. With a band of -0.3 to 0.3, an enemy at y 1.0 and a player at y 0.8 differ
    /// by 0.2 and pass.
    /// </summary>
    public bool CheckExactlyAttack(Vector3 player)
    {
        if(transform.position.y - player.y >= enemyBase.AreaExactly[0])
        {
            if (transform.position.y - player.y <= enemyBase.AreaExactly[1])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Damage is dealt only if the player is in the vertical band and the enemy is still in its
    /// attack animation, so an attack interrupted by a hit or stun lands nothing.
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
}
