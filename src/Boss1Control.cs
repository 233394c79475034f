/*
 * Drives the first boss as a state machine over idle, run, attack, stun and die. DoUpdate advances
 * it each frame, and delayed Invoke calls to CallRun, CallAttack and OutStun advance it too. The
 * isCallAttack and isCallRun flags track which of those invokes is pending, so any state change
 * can cancel them; CallIdle, Stun and CallDie clear both. After three normal attacks build up
 * countAttack, the next CallAttack fires a skill: either a standing one or a dash that moves the
 * transform directly. Once hp falls to half of _hp, isNo stays true and the dash tracks the player
 * live.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Boss1Control : EnemyControl
{
    /// <summary>
    /// Plays the boss animation; its "move", "attack", "skill", "indexskill", "finishstart" and
    /// "canoutskill" parameters are written throughout the state changes below.
    /// </summary>
    public Animator animator;
    public PolyNavAgent agent;

    /// <summary>
    /// True while the boss should chase the player rather than wander. CallRun skips MoveRandom
    /// when it is set, and MoveRandom returns early when it is set.
    /// </summary>
    private bool isMoveToPlayer;
    /// <summary>
    /// Mirrors a pending Invoke of CallAttack so that CallIdle, CallRun, Stun and CallDie know
    /// whether to cancel it.
    /// </summary>
    private bool isCallAttack;
    private bool isCallRun;
    /// <summary>
    /// True only during the dash skill (indexskill 1). It gates movement in the attack branch of
    /// DoUpdate, contact handling in OnPlayer, and the self-stun in MoveRandom.
    /// </summary>
    private bool moveSkill;
    /// <summary>
    /// Compared as a string ("idle", "run", "attack", "stun", "die") by OutAttack, OutSkill2,
    /// OutStun and HitPlayer to decide whether they act.
    /// </summary>
    private string currentAnim;
    private string lastAnim;
    public EnemyBase enemyBase;
    public bool isNo;
    /// <summary>
    /// Dash target, captured in CallAttack and captured again in FinishStart; the dash ends when
    /// MoveTowards lands exactly on it.
    /// </summary>
    private Vector2 PosPlayer;
    /// <summary>
    /// Counts normal attacks since the last skill; CallAttack resets it to 0 when the skill fires.
    /// </summary>
    int countAttack;

    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so each enable adds exactly one handler
        // for each event.
        agent.OnDestinationReached += MoveFinishOnTarget;
        // Whenever the agent raises OnDestinationInvalid, MoveRandom either picks a new wander
        // point or, during a dash, stuns the boss.
        agent.OnDestinationInvalid += MoveRandom;
    }

    private void OnDisable()
    {
        agent.OnDestinationReached -= MoveFinishOnTarget;
        agent.OnDestinationInvalid -= MoveRandom;
    }

    protected override void DoStart()
    {
        base.DoStart();
    }

    public override void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)
    {
        base.Init(hpScale, scaleShield, scaleGold, scaleSpeed, scaledamage);
        // The "edie" layer is kept through setup and only swapped for "enemy" in OutSpawn once the
        // boss is placed.
        gameObject.layer = LayerMask.NameToLayer("edie");
        if (enemyBase == null)
        {
            // Falls back to the Boss1 asset when none is assigned, because the delays, attack
            // areas and speed below all read from enemyBase.
            enemyBase = Resources.Load("Database/Enemy/Boss1") as EnemyBase;
        }

        // Example: enemyBase.speed 2 with scaleSpeed 1.5 gives a max speed of 3, and the dash then
        // moves at 3 × 2 or 3 × 3 units per second.
        agent.SetMaxSpeed(enemyBase.speed * scaleSpeed);
        SetPositionInit();
        isRunFireCoroutine = false;
        OutSpawn();
    }




    public override void ShowUIHp(bool isres = false)
    {
        base.ShowUIHp(isres);
        uiHp.GetComponent<BarInGame>().Init(hp, oldHp, _hp, 0, isres);
    }

    void OutSpawn()
    {
            animator.Play("idle", 0, 0);
            // Entering idle lets the next DoUpdate schedule the first attack or run.
            enemyState = EnemyState.idle;
            gameObject.layer = LayerMask.NameToLayer("enemy");
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        // Only idle, run and attack have per-frame logic here; in stun and die the state changes
        // come from invokes and hits.
        switch (enemyState)
        {
            case EnemyState.idle:
                // While an attack is pending, idle does nothing, so the boss waits out the random
                // first-attack delay.
                if (!isCallAttack)
                {
                    // Passing true means a charged countAttack (3 or more) counts as in range, so
                    // the skill is scheduled even when the player is far away.
                    if (CheckAttack(true))
                    {
                        isCallAttack = true;
                        Invoke("CallAttack", Random.Range(enemyBase.DelayFirstAttack[0], enemyBase.DelayFirstAttack[1]));
                    }
                    else if (!isCallRun)
                    {
                        isCallRun = true;
                        Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                        // Setting this before CallRun runs makes CallRun skip MoveRandom and makes
                        // the run branch chase the player.
                        isMoveToPlayer = true;
                    }
                }

                break;
            case EnemyState.run:
                if (isMoveToPlayer)
                {
                    // Once the player enters the attack box, the boss stops in place and goes
                    // idle; CallIdle clears isCallAttack, so the idle branch schedules the attack
                    // on the next frame.
                    if (CheckAttack(true))
                    {
                        agent.SetDestination(transform.position);
                        CallIdle();
                    }
                    else
                    {
                        agent.SetDestination(GameManager.Instance.player.transform.position);
                        isMoveToPlayer = true;
                    }
                }
                // A rightward move faces y=180 and a leftward move faces y=0; a zero x component
                // keeps the current facing.
                if (agent.movingDirection.x > 0)
                {
                    if (transform.eulerAngles.y != 180)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                    }
                }
                else if (agent.movingDirection.x < 0)
                {
                    if (transform.eulerAngles.y != 0)
                    {
                        transform.eulerAngles = new Vector2(0f, 0);
                    }
                }
                break;
            case EnemyState.attack:
                // The dash moves only after FinishStart has set "finishstart", which CallAttack
                // clears when the skill starts.
                if (moveSkill && animator.GetBool("finishstart"))
                {
                  
                    Vector2 nextPos = Vector2.zero;
                    // With isNo set, the dash follows the player's current position at three times
                    // the max speed; otherwise it heads to the stored PosPlayer at twice the
                    // speed, without turning.
                    if (isNo)
                    {
                        nextPos = Vector2.MoveTowards(transform.position, GameManager.Instance.player.transform.position,
                        agent.maxSpeed * 3f * Time.smoothDeltaTime);
                        if (transform.position.x - GameManager.Instance.player.transform.position.x < 0)
                        {
                            if (transform.eulerAngles.y != 180)
                            {
                                transform.eulerAngles = new Vector2(0, 180);
                            }
                        }
                        else if (transform.position.x - GameManager.Instance.player.transform.position.x > 0)
                        {
                            if (transform.eulerAngles.y != 0)
                            {
                                transform.eulerAngles = new Vector2(0f, 0);
                            }
                        }
                    }
                    else
                    {
                        nextPos = Vector2.MoveTowards(transform.position, PosPlayer,
                            agent.maxSpeed * 2f * Time.smoothDeltaTime);

                    }
                    // A step off the walkable mesh ends the dash with a one-second self-stun and a
                    // camera shake at three times the usual rate.
                    if (!agent.polyNav.PointIsValid(nextPos))
                    {
                        Stun(0, 1, false, null);
                        GameManager.Instance.camControl.Shake(0, GameManager.Instance.camControl.shakeRate * 3);
                    }
                    else
                    {
                    
                        // The transform is moved directly, and the agent destination is set to the
                        // same point so the agent stays put.
                        transform.position = nextPos;
                        agent.SetDestination(nextPos);
                        // MoveTowards returns the target exactly once the remaining distance is
                        // within one step, so this equality marks arrival.
                        if (nextPos == PosPlayer)
                        {
                            animator.SetBool("skill", false);
                            moveSkill = false;
                        }
                    }
                }
                break;
        }
      
        // The animator's z follows the world y, so depth order tracks vertical position.
        animator.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
    }

    /// <summary>
    /// Returns true when the player is in front of the boss and their offset lies in the AreaAttack
    /// box. With check set, it also returns true whenever countAttack is 3 or more, without looking
    /// at position.
    /// </summary>
    bool CheckAttack( bool check = false)
    {
        if (check)
        {
            if (countAttack >= 3)
            {
             
                return true;
            }
        }
        // In front means the sign of (boss x − player x) equals transform.right.x; at y rotation
        // 0, right.x is 1, so the boss must be right of the player.
        if (Mathf.Sign(-GameManager.Instance.player.transform.position.x + transform.position.x) == transform.right.x)
        {
            // Offset is boss minus player. Example: boss (5, 0), player (3.5, 0.1) gives (1.5,
            // −0.1), which passes if AreaAttack[0] is (0.5, −0.3) and AreaAttack[1] is (2, 0.3).
            // Every bound is inclusive.
            Vector3 offset = -GameManager.Instance.player.transform.position + transform.position;
            if (offset.x <= enemyBase.AreaAttack[1].x)
            {
                if (offset.x >= enemyBase.AreaAttack[0].x)
                {
                    if (offset.y <= enemyBase.AreaAttack[1].y)
                    {
                        if (offset.y >= enemyBase.AreaAttack[0].y)
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    void MoveRandom()
    {
        // An invalid destination during a dash ends it with a one-second stun instead of a new
        // wander point.
        if (moveSkill)
        {
            Stun(0, 1, false, null);
            return;
        }
        // While chasing the player, the run branch of DoUpdate sets destinations, so no random
        // point is picked.
        if (isMoveToPlayer)
        {
            return;
        }
        // x is drawn from the camera clamp range shrunk by sizeScreen.x on each side, and y from
        // −2.7 to 0.8. Validity isn't checked here; if the agent rejects the point, its
        // OnDestinationInvalid event calls this method again.
        Vector2 posRandom = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), Random.Range(-2.7f, 0.8f));
        // Points within 1.5 × stoppingDistance are redrawn; for example, with stoppingDistance
        // 0.2, any pick within 0.3 units of the boss is retried.
        if (Vector2.Distance(posRandom, new Vector2(transform.position.x, transform.position.y)) <= agent.stoppingDistance * 1.5f)
        {
            MoveRandom();
        }
        else
        {
            agent.SetDestination(posRandom);
        }
    }

    /// <summary>
    /// Places the boss at a random spawn point, using the same x range as MoveRandom and y from
    /// −2.2 to 0.8, and redraws recursively until polyNav accepts the point.
    /// </summary>
    void SetPositionInit()
    {
        Vector2 posrandom = new Vector2(Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x, GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x), Random.Range(-2.2f, 0.8f));
        if (!agent.polyNav.PointIsValid(posrandom))
        {
            SetPositionInit();
        }
        else
        {
            transform.position = posrandom;
            // Syncs the animator depth right away rather than waiting for the next DoUpdate.
            animator.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
            agent.SetDestination(posrandom);
        }
    }

    void MoveFinishOnTarget()
    {
       
            // Arrival ends a run in idle; arrivals in other states are ignored.
            if (enemyState == EnemyState.run)
            {
                CallIdle();
        }
    }

    /// <summary>
    /// Returns to idle and resets the shared flags: clears the animator move/attack parameters,
    /// cancels any pending CallAttack or CallRun, and stops the agent. This makes the idle branch
    /// of DoUpdate schedule the next step from a clean slate.
    /// </summary>
    void CallIdle()
    {
        animator.SetInteger("move", 0);
        animator.SetBool("attack", false);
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
        moveSkill = false;
        isMoveToPlayer = false;
        agent.SetDestination(transform.position);
       
    }

    void CallRun()
    {
        // When chasing, no wander target is set here; the run branch retargets the player each
        // frame.
        if (!isMoveToPlayer)
        {
            MoveRandom();
        }
        animator.SetInteger("move", 1);
        animator.SetBool("attack", false);
        enemyState = EnemyState.run;
        currentAnim = "run";
        if (isCallAttack)
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
    }

    /// <summary>
    /// Invoked after a delay. Calls that find countAttack below 3 do a normal attack and increment
    /// it; the call that finds 3 fires the skill and resets it. So calls 1–3 raise the count to 1,
    /// 2 and 3, and call 4 is the skill.
    /// </summary>
    void CallAttack()
    {
        if (countAttack >= 3)
        {
            // Both flags start cleared for the skill; FinishStart later sets "finishstart", and
            // OutAttack, OutSkill2 or Stun set "canoutskill".
            animator.SetBool("finishstart", false);
            animator.SetBool("canoutskill", false);
            countAttack = 0;
            animator.SetBool("skill", true);

            // The standing skill (index 0) is used only when the player is already in the attack
            // box and isNo is false; in every other case the dash (index 1) runs.
            if (CheckAttack(false) && !isNo)
            {
                animator.SetInteger("indexskill", 0);
            }
            else
            {
                animator.SetInteger("indexskill", 1);
                moveSkill = true;
                // The target is snapshotted and the boss turned to face it: y=180 when the player
                // is to the right, 0 when to the left.
                PosPlayer = GameManager.Instance.player.transform.position;
                if (transform.position.x - PosPlayer.x < 0)
                {
                    if (transform.eulerAngles.y != 180)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                    }
                }
                else if (transform.position.x - PosPlayer.x > 0)
                {
                    if (transform.eulerAngles.y != 0)
                    {
                        transform.eulerAngles = new Vector2(0f, 0);
                    }
                }
            }

            enemyState = EnemyState.attack;
            animator.SetInteger("move", 0);
            currentAnim = "attack";
            if (isCallRun)
            {
                isCallRun = false;
                CancelInvoke("CallRun");
            }
            agent.SetDestination(transform.position);
        }
        else
        {
            countAttack++;
            animator.SetBool("attack", true);
            enemyState = EnemyState.attack;
            animator.SetInteger("move", 0);
            currentAnim = "attack";
            if (isCallRun)
            {
                isCallRun = false;
                CancelInvoke("CallRun");
            }
            isMoveToPlayer = false;
            moveSkill = false;
            agent.SetDestination(transform.position);
        }
    }

    /// <summary>
    /// Acts only while currentAnim is "attack". It ends the attack, goes idle, then re-attacks
    /// after a DelayLoopAttack wait if the player is still in the box. Otherwise it schedules a run
    /// on a coin flip; when the flip fails, the idle branch of DoUpdate decides on the next frame.
    /// </summary>
    void OutAttack()
    {
        if (currentAnim == "attack")
        {
            animator.SetBool("attack", false);
            animator.SetBool("skill", false);
            animator.SetBool("canoutskill", true);
            CallIdle();
            if (CheckAttack(false))
            {
                isCallAttack = true;
                Invoke("CallAttack", Random.Range(enemyBase.DelayLoopAttack[0], enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so this picks 0 or 1 with equal
                // odds.
                if (Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun", Random.Range(enemyBase.DelayIdle[0], enemyBase.DelayIdle[1]));
                }

            }
        }

    }
    void OutSkill2()
    {
        if (currentAnim == "attack")
        {
            animator.SetBool("attack", false);
            animator.SetBool("canoutskill", true);
            // With isNo set and the dash chosen, "skill" is left set and the method returns
            // without going idle, so the boss stays in the attack state.
            if (isNo)
            {
                if (animator.GetInteger("indexskill") == 1)
                {
                    animator.SetBool("skill", true);
                    return;
                }
            }
            Debug.Log(1);
            animator.SetBool("skill", false);
            CallIdle();
            if (CheckAttack(false))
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

    public override void Hit(float _damage, bool isCrit, PlayerControl player)
    {
        base.Hit(_damage, isCrit, player);
        // Armor is reduced by the attacker's ArmorPen percent, and the rest removes that
        // percentage of damage. Example: damage 200, armor 40, ArmorPen 25: 40 × 75 / 100 = 30, so
        // 200 × 70 / 100 = 140.
        _damage = (_damage * (100f - (armor * (100f - player.valueInventory.ArmorPen) / 100f))) / 100f;
  
        // Crits skip the element factor; otherwise an advantaged element multiplies by 1.25 (140 →
        // 175) and a disadvantaged one by 0.75 (140 → 105), each with its own text style.
        if (isCrit)
        {
            GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
        }
        else
        {
            int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
            if (counter > 0)
            {
                _damage *= 1.25f;
                GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
            }
            else
            {
                if (counter < 0)
                {
                    _damage *= 0.75f;
                    GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                }
                else
                {
                    GameManager.Instance.CreateTextHp(posHp.position, _damage);
                }
            }
        }
        oldHp = hp;
        hp -= _damage;
        // Reaching half of _hp sets isNo for good; no branch here clears it.
        if (hp <= _hp / 2f)
        {
            if (!isNo)
            {
                isNo = true;
            }

        }
        ShowUIHp();
        if (hp <= 0)
        {
            CallDie();
        }
        FillPhaseColor = Color.white;
        StopCoroutine("ChangeColor");
        StartCoroutine("ChangeColor");
        GameManager.Instance.player.SumDamageAttack(_damage);
    }

    public override void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.Hitnormal(_damage, isCrit, player, indexDamage, countDamage);
        _damage = (_damage * (100f - (armor * (100f - player.valueInventory.ArmorPen) / 100f))) / 100f;

        // The same damage text rules apply in each element branch: 3 or less shows at the anchor;
        // a single hit (both indices 0) is jittered by up to 0.15; multi-hits go through
        // CreateDamageText. Style code 1 is crit, 2 increase, 3 decrease and 0 plain.
        if (isCrit)
        {
            if (_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else if (indexDamage == 0 && countDamage == 0)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);

            }
            else
            {
              
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position,1));
              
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
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);

                }
                else
                {
                 
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                 
                }
            }
            else
            {
                if (counter < 0)
                {
                    _damage *= 0.75f;
                    if (_damage <= 3)
                    {
                        GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                    }
                    else if (indexDamage == 0 && countDamage == 0)
                    {
                        GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);

                    }
                    else
                    {
                      
                            StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 3));
                     
                    }
                }
                else
                {
                    if (_damage <= 3)
                    {
                        GameManager.Instance.CreateTextHp(posHp.position, _damage);
                    }
                    else if (indexDamage == 0 && countDamage == 0)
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
        if (hp <= _hp / 2f)
        {
            if (!isNo)
            {
                isNo = true;
             
            }
        }
        player.SumDamageAttack(_damage);
        ShowUIHp();
        if (hp <= 0)
        {
            CallDie();
        }
        else
        {
            // stunChance is a percentage; at 20, a roll from 0 to 100 below 20 stuns for one
            // second about one time in five, and otherwise plays only the hit flash.
            if (player.valueInventory.stunChance > 0)
            {
                if (Random.Range(0f, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1, false, null);
                }
                else
                {
                    CallHit();
                }
            }
            else
            {
                CallHit();
            }
        }
    }

    public override void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.HitKnockdown(_damage, isCrit, player, indexDamage, countDamage);
        // Same armor formula as Hit; the only difference from Hitnormal is that a surviving hit
        // without a stun calls CallKnockDown.
        _damage = (_damage * (100f - (armor * (100f - player.valueInventory.ArmorPen) / 100f))) / 100f;

        if (isCrit)
        {
            if (_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else if (indexDamage == 0 && countDamage == 0)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);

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
                if (_damage <= 3)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position, _damage);
                }
                else if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpIncrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);

                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
                }
            }
            else
            {
                if (counter < 0)
                {
                    _damage *= 0.75f;
                    if (_damage <= 3)
                    {
                        GameManager.Instance.CreateTextHpDecrease(posHp.position, _damage);
                    }
                    else if (indexDamage == 0 && countDamage == 0)
                    {
                        GameManager.Instance.CreateTextHpDecrease(posHp.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f), 0), _damage);

                    }
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 3));
                    }
                }
                else
                {
                    if (_damage <= 3)
                    {
                        GameManager.Instance.CreateTextHp(posHp.position, _damage);
                    }
                    else if (indexDamage == 0 && countDamage == 0)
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
        if (hp <= _hp / 2f)
        {
            if (!isNo)
            {
                isNo = true;
             
            }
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

    public override void HitFireTime(float _damage, int counthit, PlayerControl player)
    {
        base.HitFireTime(_damage, counthit, player);
        if (enemyState == EnemyState.die) return;
        int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);
        // The remaining tick count is overwritten before the element check, so even a
        // disadvantaged hit resets the ticks of a burn already running.
        countHitFire = counthit;

        if (counter < 0)
        {
            return;
        }
        else
        {
            if (counter > 0)
            {
                // An advantaged element doubles the ticks and halves their interval; for example,
                // counthit 4 gives 8 ticks 0.25 s apart.
                countHitFire += counthit;
                // Only one burn coroutine runs at a time; later calls just refill countHitFire,
                // which the running loop keeps consuming.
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
    }

    /// <summary>
    /// Every tick deals at least 1 damage. A tick that takes HP to 0 or below calls CallDie.
    /// </summary>
    IEnumerator HitDamageFire(float dama, bool isIncrease = false)
    {
        isRunFireCoroutine = true;
        // The fire effect is taken from the pool once, parented to Center and returned to the pool
        // when the ticks run out.
        if (fireObj == null)
        {
            fireObj = PoolPlayer.Instance.CreateE("fire");
            fireObj.parent = Center;
            fireObj.localPosition = Vector3.zero;

        }

        while (countHitFire > 0)
        {
            if (dama < 1)
            {
                dama = 1;
            }
            oldHp = hp;
            hp -= dama;
            GameManager.Instance.CreateTextHpDecrease(Center.position, dama);
            countHitFire -= 1;
            ShowUIHp(isres: true);
            tintColor = new Color32(255, 174, 0, 1);
            StopCoroutine("ChangeTintConlor");
            StartCoroutine("ChangeTintConlor");
            if (hp <= 0)
            {
                CallDie();
            }
            // The wait is 0.5 s per tick, or 0.25 s when isIncrease is set.
            yield return new WaitForSeconds(0.5f / (isIncrease ? 2 : 1));
        }

        PoolPlayer.Instance.DesObj(fireObj);
        fireObj = null;
        isRunFireCoroutine = false;
    }

    public override void Stun(float _damage, float time, bool isCrit, PlayerControl player)
    {
        base.Stun(_damage, time, isCrit, player);
        // Freezes the animator, cancels pending attack and run invokes, clears the skill flags,
        // stops the agent and plays a hit flash.
        lastAnim = currentAnim;
        currentAnim = "stun";
        animator.speed = 0;
        enemyState = EnemyState.stun;
        Transform hitEffect = PoolPlayer.Instance.CreatePlayer("hitimpact");
        hitEffect.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        FillPhaseColor = Color.white;
        StopCoroutine("ChangeColor");
        StartCoroutine("ChangeColor");
        animator.SetBool("attack", false);
        animator.SetBool("skill", false);
        animator.SetBool("canoutskill", true);
        animator.SetBool("finishstart", false);
        isMoveToPlayer = false;
        moveSkill = false;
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
        moveSkill = false;
        FillPhaseColor = Color.white;
        StopCoroutine("ChangeColor");
        StartCoroutine("ChangeColor");
        // Cancelling first means a new stun restarts the timer instead of stacking a second
        // OutStun.
        CancelInvoke("OutStun");
        Invoke("OutStun", time);
    }

    void OutStun()
    {
        animator.speed = 1;
        // A death during the stun leaves currentAnim at "die", and then nothing is rescheduled.
        if (currentAnim != "die")
        {
            CallIdle();
            if (CheckAttack(false))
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

    void CallHit()
    {
        Transform hitEffect = PoolPlayer.Instance.CreatePlayer("hitimpact");
        hitEffect.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        FillPhaseColor = Color.white;
        StopCoroutine("ChangeColor");
        StartCoroutine("ChangeColor");
    }

    void CallKnockDown()
    {
        Transform hitEffect = PoolPlayer.Instance.CreatePlayer("hitimpact");
        hitEffect.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        FillPhaseColor = Color.white;
        StopCoroutine("ChangeColor");
        StartCoroutine("ChangeColor");
    }

    /// <summary>
    /// Ends the fight for this boss: reports to WaveDetails, stops the burn, releases the fire
    /// effect and HP bar, heals the player, switches to the "edie" layer and plays "die".
    /// </summary>
    void CallDie()
    {
        if (WaveDetails.Instance != null)
        {
            WaveDetails.Instance.checkEnemy(transform);
        }
        if (isRunFireCoroutine)
        {
            StopCoroutine(fireCoroutine);
        }
        if (fireObj != null)
        {
            PoolPlayer.Instance.DesObj(fireObj);
            fireObj = null;
        }
        // A stunned boss is unfrozen through OutStun first. That call may schedule CallAttack or
        // CallRun, which the cancellations just below then remove, since currentAnim only becomes
        // "die" afterwards.
        if (animator.speed == 0)
        {
            animator.speed = 1;
            CancelInvoke("OutStun");
            OutStun();
        }
        Transform hitEffect = PoolPlayer.Instance.CreatePlayer("hitimpact");
        hitEffect.position = Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);

        if (uiHp != null)
        {
            PoolPlayer.Instance.DesObj(uiHp);
            uiHp = null;
        }
        GameManager.Instance.player.HeallingKilled();
        gameObject.layer = LayerMask.NameToLayer("edie");
        animator.SetBool("attack", false);
        enemyState = EnemyState.knockdown;
        animator.SetInteger("move", 0);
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
        animator.Play("die", 0, 0);
        // Restores the base fill and tint through the property block so the die animation doesn't
        // keep a hit flash.
        FillPhaseColor = _FillPhaseColor;
        tintColor = _tintColor;
        _block.SetColor(_fillPhase, FillPhaseColor);
        _block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(_block);
        enemyState = EnemyState.die;
        isMoveToPlayer = false;
        moveSkill = false;
    }

    /// <summary>
    /// Retargets the dash to the player's current position, turns to face it, and sets
    /// "finishstart", which lets the attack branch of DoUpdate start moving.
    /// </summary>
    void FinishStart()
    {
        PosPlayer = GameManager.Instance.player.transform.position;
        if (transform.position.x - PosPlayer.x < 0)
        {
            if (transform.eulerAngles.y != 180)
            {
                transform.eulerAngles = new Vector2(0, 180);
            }
        }
        else if (transform.position.x - PosPlayer.x > 0)
        {
            if (transform.eulerAngles.y != 0)
            {
                transform.eulerAngles = new Vector2(0f, 0);
            }
        }
        animator.SetBool("finishstart", true);
    }

    /// <summary>
    /// True when boss y minus player y lies within AreaExactly, inclusive. For example, with bounds
    /// −0.3 and 0.3, a player 0.2 below the boss passes and one 0.5 below does not.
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

    public void HitPlayer(PlayerControl p)
    {
        // Damage lands only during the "attack" animation and only inside the vertical band.
        if (CheckExactlyAttack(p.transform.position) && currentAnim == "attack")
            p.hit(damage, this);
    }
    /// <summary>
    /// Receives trigger contacts from the dash box. During a dash, a player in the band ends the
    /// dash. Unless the player is dashing, using a skill or dead, they are stunned for 1.1 s and
    /// the camera shakes.
    /// </summary>
    void OnPlayer(PlayerControl p)
    {
        if (moveSkill)
        {
            if (CheckExactlyAttack(p.transform.position))
            {
                agent.SetDestination(transform.position);
                animator.SetBool("skill", false);
                moveSkill = false;
                if (p.playerState != PlayerControl.PlayerState.dash
                    && p.playerState != PlayerControl.PlayerState.skill  &&
                    p.playerState != PlayerControl.PlayerState.die)
                {
                    p.Stun(damage, 1.1f, this);
                    GameManager.Instance.camControl.Shake(0, GameManager.Instance.camControl.shakeRate * 3);
                }
            }
        }
    }
}
