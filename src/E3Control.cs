/*
 * Runs one melee enemy as a state machine over EnemyState, moving it on a PolyNav navigation mesh
 * and animating it through an Animator and a Spine skeleton. Each frame DoUpdate reads enemyState:
 * idle uses CheckFocus and CheckAttack to schedule a delayed CallAttack or CallRun through Invoke,
 * run steers the agent toward the target or a random point, and knockdown moves the sprite through
 * a vertical arc until CallKnockUp lands it. The flags isCallAttack, isCallRun and isMoveToPlayer
 * record which delayed calls are pending and what the run aims at, and each Call... method clears
 * the ones it conflicts with and cancels the matching Invoke. Incoming damage goes through the Hit
 * methods, which apply armor and element counters, show damage text and then flash, stun, knock
 * down or kill via CallDie.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Adds its own state entry methods named Call... and exit methods named Out..., each setting
/// animator parameters, enemyState and currentAnim together so that later string checks on
/// currentAnim stay consistent with the animator.
/// </summary>
public class E3Control : EnemyControl
{
    public Animator animator;
    /// <summary>
    /// Its destination is set to the enemy's own position whenever the enemy must stand still; its
    /// reached and invalid events are wired in OnEnable.
    /// </summary>
    public PolyNavAgent agent;
    /// <summary>
    /// isCallAttack and isCallRun are true while an Invoke of CallAttack or CallRun is pending,
    /// which stops DoUpdate from scheduling it again every frame; isMoveToPlayer is true when the
    /// run aims at the player or defended object rather than a random point.
    /// </summary>
    private bool isMoveToPlayer, isCallAttack, isCallRun;
    /// <summary>
    /// currentAnim is compared by string in OutStun, OutAttack, OutKnockUp and HitPlayer to ignore
    /// calls that arrive after the state has already changed.
    /// </summary>
    private string currentAnim;
    /// <summary>
    /// lastAnim holds the state in force before a stun, so OutStun can resume a knockdown instead
    /// of going idle.
    /// </summary>
    private string lastAnim;
    /// <summary>
    /// Loaded once in Init and kept across later Init calls; supplies speed, delays, attack and
    /// focus areas and score.
    /// </summary>
    private EnemyBase enemyBase;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps exactly one handler of each per enable
    /// cycle, even when the same object is disabled and enabled again.
    /// </summary>
    private void OnEnable()
    {
        agent.OnDestinationReached += MoveFinishOnTarget;
        // An unreachable destination triggers a new random pick; MoveRandom does nothing while the
        // enemy is chasing a target.
        agent.OnDestinationInvalid += MoveRandom;
    }

    private void OnDisable()
    {
        agent.OnDestinationReached -= MoveFinishOnTarget;
        agent.OnDestinationInvalid -= MoveRandom;
    }

    /// <summary>
    /// Hàm khởi tạo cho enemy theo hệ số của spawnwave
    /// </summary>
    public override void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)
    {
        // The base initialisation runs first, then the enemy enters spawn on the dying layer
        // "edie" so it can't be targeted until OutSpawn moves it to "enemy".
        base.Init(hpScale, scaleShield, scaleGold, scaleSpeed, scaledamage);
        enemyState = EnemyState.spawn;
        animator.Play("spawn", 0, 0f);
        animator.SetBool("die", false);
        gameObject.layer = LayerMask.NameToLayer("edie");

        if (enemyBase == null)
        {
            // Only the first Init loads the asset; later calls reuse it.
            enemyBase = Resources.Load("Database/Enemy/Skeleton3") as EnemyBase;
        }

        // Wave scaling applies only to speed here; for example a base speed of 2 with scaleSpeed
        // 1.5 gives a maximum agent speed of 3.
        agent.SetMaxSpeed(enemyBase.speed * scaleSpeed);

        // Must run before movement starts, because it also sets the first agent destination to the
        // spawn point.
        SetPositionInit();
        speedFall = 0.0f;
        // Reset here because a burn ended by CallDie is stopped before HitDamageFire reaches its
        // own reset, which would otherwise block the next burn.
        isRunFireCoroutine = false;
        // elementChar is an int compared against the ElementCharacter values; any value not listed
        // falls back to the "normal" skin.
        switch (elementChar)
        {
            case (int)ElementCharacter.Earth:
                ske.initialSkinName = ("nature");
                break;
            case (int)ElementCharacter.Water:
                ske.initialSkinName = ("water");
                break;
            case (int)ElementCharacter.Fire:
                ske.initialSkinName = ("fire");
                break;
            default:
                ske.initialSkinName = ("normal");
                break;
        }
        // Called after initialSkinName is set so that initialisation picks up the element skin.
        ske.Initialize(true);

    }

    /// <summary>
    /// Enters idle directly rather than through CallIdle, so no pending Invoke is cancelled and the
    /// agent destination is left as SetPositionInit set it.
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
    }

    /// <summary>
    /// Only idle, run and knockdown do work here; other states wait for their own exit methods or
    /// timers.
    /// </summary>
    protected override void DoUpdate()
    {
        base.DoUpdate();
        switch (enemyState)
        {
            case EnemyState.idle:
                if (!isCallAttack) // chưa gọi hàm gọi attack, kiểm tra điều kiện để gọi attack hoặc chạy tới player
                {
                    if (CheckFocus()) // focus đã targte được vào player
                    {
                        if (CheckAttack()) // focus  target và đủ điều kiện gọi attack
                        {
                            isCallAttack = true;
                            // The first attack uses DelayFirstAttack, while repeats scheduled from
                            // OutAttack, OutStun and OutKnockUp use DelayLoopAttack.
                            Invoke("CallAttack",
                                UnityEngine.Random.Range(enemyBase.DelayFirstAttack[0],
                                    enemyBase.DelayFirstAttack[1]));
                        }
                        else if (!isCallRun)
                        {
                            // ko đủ điều kiện đánh thì run với idle đến player
                            isCallRun = true;
                            Invoke("CallRun",
                                UnityEngine.Random.Range(enemyBase.DelayIdle[0],
                                    enemyBase.DelayIdle[1]));
                            // Set so that CallRun skips MoveRandom and DoUpdate's run branch keeps
                            // steering toward the target.
                            isMoveToPlayer = true;
                        }
                    }
                    else // chưa target được tới player
                    {
                        if (!isCallRun)
                        {
                            // đếm tg random chạy ngẫu nhiên
                            isCallRun = true;
                            Invoke("CallRun",
                                UnityEngine.Random.Range(enemyBase.DelayIdle[0],
                                    enemyBase.DelayIdle[1]));
                            // False makes CallRun pick a random wander point through MoveRandom.
                            isMoveToPlayer = false;
                        }
                    }
                }

                break;
            case EnemyState.run:
                // While chasing, the destination is refreshed every frame so the agent follows a
                // moving target; losing focus stops the agent and returns to idle.
                if (isMoveToPlayer)
                {
                    if (CheckFocus())
                    {
                        // đã focus dc target, giờ đến vị trí đánh hay tiếp tục move
                        if (CheckAttack())
                        {
                            // đến vị trí đánh, stop move và callidle
                            agent.SetDestination(transform.position);
                            CallIdle();
                        }
                        else
                        {
                            // In normal and tutorial modes the target is the player; in every
                            // other mode it is objDefControl.
                            if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal ||
                                WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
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
                    // While wandering, gaining focus either stops the enemy if already in range or
                    // turns the wander into a chase; without focus it keeps wandering until
                    // MoveFinishOnTarget fires.
                    if (CheckFocus())
                    {
                        // đã focus dc target, giờ đến vị trí đánh hay chạy tới player
                        if (CheckAttack())
                        {
                            // đến vị trí đánh, stop move và callidle
                            CallIdle();
                        }
                        else
                        {
                            // chạy tới player để đánh
                            if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal ||
                                WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
                            {
                                agent.SetDestination(GameManager.Instance.player.transform.position);
                            }
                            else
                            {
                                agent.SetDestination(GameManager.Instance.objDefControl.transform.position);
                            }
                            isMoveToPlayer = true;
                            // Re-enters run with isMoveToPlayer already true, so no random point
                            // is picked, and any pending attack Invoke is cancelled.
                            CallRun();
                        }
                    }
                }
                // anim run direction
                if (agent.movingDirection.x > 0)
                {
                    // Yaw 180 faces +x and yaw 0 faces -x, which matches the side test in
                    // CheckAttack; a zero x direction keeps the current facing.
                    transform.eulerAngles = new Vector2(0, 180);
                }
                else if (agent.movingDirection.x < 0)
                {
                    transform.eulerAngles = new Vector2(0, 0);
                }

                break;
            case EnemyState.knockdown:
                if (isFall)
                {
                    // timeFall advances 1.5 times faster than real time, which shortens the arc.
                    timeFall += Time.deltaTime * 1.5f;
                    if (!isFalling)
                    {
                        // đang bị bậc lên, tốc độ bậc lên tính từ vận tốc ban đầu, nếu Trong 1.0 thì nó giảm đi tốc độ 
                        if (Time.deltaTime != 0)
                            speedFall = startSpeedFall + velocity * timeFall;
                    }
                    else
                    {
                        // đè xuống sẽ rơi nhanh hơn
                        if (Time.deltaTime != 0)
                            speedFall = startSpeedFall / 1.8f + velocity * timeFall;
                    }

                    // Only the animator child moves up and down; the root stays on the navigation
                    // mesh, and the child's z is set from the root's y.
                    animator.transform.localPosition = new Vector3(animator.transform.localPosition.x,
                        animator.transform.localPosition.y + speedFall * Time.deltaTime,
                        transform.position.y);
                    // đè nhân vật theo chiều ngược lại ~ đè thẳng lên trên 2
                    agent.SetDestination(transform.position + transform.right * 2f);
                    // đã đè lên xong
                    if (animator.transform.localPosition.y <= 0 && speedFall <= 0)
                    {
                        CallKnockUp();
                    }
                }

                break;

        }

        // Runs in every state so the sprite's z always equals the root's y, giving sprites lower
        // on screen a smaller z.
        animator.transform.position = new Vector3(animator.transform.position.x, animator.transform.position.y,
            transform.position.y);
    }

    public override void ShowUIHp(bool isres=false)
    {
        base.ShowUIHp(isres);
        // Fire ticks pass isres true; direct hits use the default false.
        uiHp.GetComponent<BarInGame>().Init(hp, oldHp, this._hp, 0 , isres);
    }

    public override void Hit(float _damage, bool isCrit, PlayerControl player)
    {
        // The base call runs even on an already dead enemy; only this override returns early.
        base.Hit(_damage, isCrit, player);
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Armor reduction: for example armor 20 and ArmorPen 50 give 20*50/100 = 10, so damage is
        // multiplied by 90/100 and 100 becomes 90.
        _damage = _damage * (100 - (armor * (100 - player.valueInventory.ArmorPen)) / 100) / 100;
        // text damage
        if (isCrit)
        {
            // In this method a crit skips the element counter, so its shown and applied damage is
            // the armor-reduced value.
            GameManager.Instance.CreateTextHpCrit(posBar.position, _damage);
        }
        else
        {
            // A positive counter multiplies by 1.25 and a negative one by 0.75, for example 90
            // becomes 112.5 or 67.5, and the text shows the adjusted number.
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
        // Credits damage to GameManager.Instance.player rather than the player argument that
        // Hitnormal and HitKnockdown credit.
        GameManager.Instance.player.SumDamageAttack(_damage);
        ShowUIHp();
        // màu hiệu ứng hit
        if (gameObject.activeInHierarchy)
        {
            // StartCoroutine needs an active GameObject, so the white flash is restarted only when
            // active; stopping by name first keeps a single flash running.
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }

        // hit mũi tên
        if (hp <= 0)
        {
            // This method never stuns, knocks down or plays a hit reaction; surviving damage only
            // changes hp and the flash.
            CallDie();
        }
    }

    public override void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0,
        int countDamage = 0)
    {
        base.Hitnormal(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Same armor reduction as Hit.
        _damage = _damage * (100 - (armor * (100 - player.valueInventory.ArmorPen)) / 100) / 100;

        if (GameManager.Instance.CheckOnHit())
        {
            // When CheckOnHit is true the damage becomes the current hp before the crit and
            // element steps are applied.
            _damage = hp;
        }

        // text damage
        if (isCrit)
        {
            // Hits of 3 or less show text exactly at posHp; larger hits jitter the text by up to
            // 0.15 in x and y, or with indexDamage or countDamage set pass to CreateDamageText,
            // whose last argument is 1 for crit, 2 for increased, 3 for decreased and 0 for plain.
            if (_damage <= 3)
            {
                GameManager.Instance.CreateTextHpCrit(posHp.position, _damage);
            }
            else
            {
                if (indexDamage == 0 && countDamage == 0)
                {
                    GameManager.Instance.CreateTextHpCrit(
                        posHp.position +
                        new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.15f, 0.15f),
                            0), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 1));
                }
            }

        }
        else
        {
            // mạnh yếu hop kháng chế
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
                        GameManager.Instance.CreateTextHpIncrease(
                            posHp.position + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f),
                                UnityEngine.Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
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
                        GameManager.Instance.CreateTextHpDecrease(
                            posHp.position + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f),
                                UnityEngine.Random.Range(-0.15f, 0.15f), 0), _damage);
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
                        GameManager.Instance.CreateTextHp(
                            posHp.position + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f),
                                UnityEngine.Random.Range(-0.15f, 0.15f), 0), _damage);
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
        // The int Random.Range excludes its upper bound, so the sound variant is 0 to 4.
        PoolAudio.Instance.CreateEnemy("hited", UnityEngine.Random.Range(0, 5));
        player.SumDamageAttack(_damage);
        ShowUIHp();
        // hit mũi tên
        if (hp <= 0)
        {
            CallDie();
        }
        else
        {
            // stunChance is a percentage: a value of 25 stuns when the roll over 0 to 100 falls
            // below 25, about one hit in four, for 1 second.
            if (player.valueInventory.stunChance > 0)
            {
                // stun
                if (UnityEngine.Random.Range(0f, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1, false, null);
                }
                else
                {
                    // check anim
                    if (enemyState == EnemyState.knockdown)
                    {
                        // A hit during a knockdown starts the arc again, letting consecutive hits
                        // keep the enemy in the air; otherwise CallHit only flashes and spawns an
                        // impact without changing state.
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
                // check anim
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

    public override void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0,
        int countDamage = 0)
    {
        // Same damage, text and stun path as Hitnormal, except that a surviving enemy that isn't
        // stunned is always knocked down.
        base.HitKnockdown(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die)
        {
            return;
        }
        _damage = _damage * (100 - (armor * (100 - player.valueInventory.ArmorPen)) / 100) / 100;

        if (GameManager.Instance.CheckOnHit())
        {
            _damage = hp;
        }

        // text damage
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
                    GameManager.Instance.CreateTextHpCrit(
                        posHp.position +
                        new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.15f, 0.15f),
                            0), _damage);
                }
                else
                {
                    StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 1));
                }
            }

        }
        else
        {
            // mạnh yếu hop kháng chế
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
                        GameManager.Instance.CreateTextHpIncrease(
                            posHp.position + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f),
                                UnityEngine.Random.Range(-0.15f, 0.15f), 0), _damage);
                    }
                    else
                    {
                        StartCoroutine(CreateDamageText(indexDamage, countDamage, _damage, posHp.position, 2));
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
                        GameManager.Instance.CreateTextHpDecrease(
                            posHp.position + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f),
                                UnityEngine.Random.Range(-0.15f, 0.15f), 0), _damage);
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
                        GameManager.Instance.CreateTextHp(
                            posHp.position + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f),
                                UnityEngine.Random.Range(-0.15f, 0.15f), 0), _damage);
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
        PoolAudio.Instance.CreateEnemy("hited", UnityEngine.Random.Range(0, 5));
        player.SumDamageAttack(_damage);
        ShowUIHp();
        // hit mũi tên
        if (hp <= 0)
        {
            CallDie();
        }
        else
        {
            if (player.valueInventory.stunChance > 0)
            {
                // stun
                if (UnityEngine.Random.Range(0f, 100f) < player.valueInventory.stunChance)
                {
                    Stun(0, 1, false, null);
                }
                else
                {
                    // check anim
                    CallKnockDown();
                }
            }
            else
            {
                // check anim
                CallKnockDown();
            }
        }
    }

    public override void HitFireTime(float _damage, int counthit, PlayerControl player)
    {
        base.HitFireTime(_damage, counthit, player);
        if (enemyState == EnemyState.die)
        {
            return;
        }

        int counter = GameManager.Instance.GetCounter(player.elementCharacter, elementChar);

        // The count is written before the counter check, so a negative counter still refreshes the
        // count of a burn already running while never starting a new one.
        countHitFire = counthit;
        if (counter < 0)
        {
            return;
        }
        // yếu hơn x2 số lần thời gian cháy
        if (counter > 0)
        {
            // A positive counter doubles the ticks and halves the tick interval; for example
            // counthit 4 gives 8 ticks every 0.25 s instead of 4 every 0.5 s, so the total burn
            // time stays 2 s.
            countHitFire += counthit;
            // With a burn already running only countHitFire changes; the running coroutine keeps
            // its first damage and interval.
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
    /// Burn ticks skip armor and element scaling and deal at least 1 each; the fire effect is
    /// created once and parented to Center.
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
            if (dama < 1)
            {
                dama = 1;
            }
            oldHp = hp;
            hp -= dama;
            GameManager.Instance.CreateTextHpDecrease(Center.position, dama);
            countHitFire--;
            ShowUIHp(true);
            // chỉnh màu vàng
            tintColor = new Color32(255, 174, 0, 1);
            
            StopCoroutine("ChangeTintConlor");
            StartCoroutine("ChangeTintConlor");
            // CallDie stops this coroutine and releases fireObj itself, so the cleanup after the
            // loop runs only when the ticks run out.
            if (hp <= 0)
            {
                CallDie();
            }

            yield return new WaitForSeconds(0.5f / (isIncrease ? 2 : 1));
        }

        PoolPlayer.Instance.DesObj(fireObj);
        fireObj = null;
        isRunFireCoroutine = false;
    }

    public override void Stun(float _damage, float time, bool isCrit, PlayerControl player)
    {
        base.Stun(_damage, time, isCrit, player);
        // A repeated stun keeps the state from before the first stun in lastAnim, rather than
        // overwriting it with "stun".
        if (currentAnim != "stun") lastAnim = currentAnim;
        currentAnim = "stun";
        // Speed 0 freezes the animation; CallKnockDown and CallDie read animator.speed == 0 to
        // detect an active stun.
        animator.speed = 0f;
        enemyState = EnemyState.stun;
        agent.SetDestination(transform.position);

        if (isCallAttack) // đang trong thời gian chờ attack
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }

        if (isCallRun) // đang chờ run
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

        // ngất
        CancelInvoke("OutStun");
        // Cancelling first means a new stun replaces the old timer, so the latest duration decides
        // when the stun ends.
        Invoke("OutStun", time);
    }

    void OutStun()
    {
        animator.speed = 1f;
        // A stun taken mid-knockdown resumes the arc, because isFall and the arc values are left
        // unchanged by Stun.
        if (lastAnim == "knockdown")
        {
            currentAnim = lastAnim;
            enemyState = EnemyState.knockdown;
        }
        else
        {
            // If currentAnim isn't "stun" the call is ignored. After going idle the enemy either
            // schedules an attack or, with a 50% chance, a run; otherwise it waits for DoUpdate to
            // schedule one.
            if (currentAnim == "stun")
            {
                CallIdle();
                if (CheckAttack())
                {
                    isCallAttack = true;
                    Invoke("CallAttack",
                        UnityEngine.Random.Range(enemyBase.DelayLoopAttack[0],
                            enemyBase.DelayLoopAttack[1]));
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        isCallRun = true;
                        Invoke("CallRun",
                            UnityEngine.Random.Range(enemyBase.DelayIdle[0],
                                enemyBase.DelayIdle[1]));
                    }
                }
            }
        }
    }

    private void MoveRandom()
    {
        if (!isMoveToPlayer)
        {
            // x is drawn from the camera clamp range shrunk by sizeScreen.x on each side, and y
            // from -2.2 to 0.8, the same area SetPositionInit uses in normal modes.
            Vector2 pos = new Vector2(
                UnityEngine.Random.Range(GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x,
                    GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x),
                UnityEngine.Random.Range(-2.2f, 0.8f));
            // check nếu target quá gần 
            if (Vector2.Distance(pos, new Vector2(transform.position.x, transform.position.y)) <=
                agent.stoppingDistance * 1.5f)
            {
                // Points within 1.5 times the stopping distance are rejected and redrawn, for
                // example within 0.3 when stoppingDistance is 0.2, so the run doesn't end at once.
                MoveRandom();
            }
            else
            {
                agent.SetDestination(pos);
            }
        }
    }

    private void SetPositionInit()
    {
        Vector2 pos;
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal ||
            WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            pos = new Vector2(
                UnityEngine.Random.Range(GameManager.Instance.camControl.clampx[0] +
                                         GameManager.Instance.sizeScreen.x,
                    GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x),
                UnityEngine.Random.Range(-2.2f, 0.8f));
        }
        else
        {
            // Outside normal and tutorial modes, the enemy spawns 1.5 to 3 units past one side of
            // the camera clamp area, picked at random, and walks in.
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                pos = new Vector2(
                    GameManager.Instance.camControl.clampx[0] + GameManager.Instance.sizeScreen.x -
                    UnityEngine.Random.Range(1.5f, 3f),
                    UnityEngine.Random.Range(-2.2f, 0.8f));
            }
            else
            {
                pos = new Vector2(
                    GameManager.Instance.camControl.clampx[1] - GameManager.Instance.sizeScreen.x +
                    UnityEngine.Random.Range(1.5f, 3f),
                    UnityEngine.Random.Range(-2.2f, 0.8f));
            }
        }

        // Redraws recursively until the navigation mesh accepts the point.
        if (!agent.polyNav.PointIsValid(pos))
        {
            SetPositionInit();
        }
        else
        {
            transform.position = pos;
            animator.transform.position = new Vector3(transform.position.x, transform.position.y,
                transform.position.y);
            // Setting the destination to the spawn point leaves the agent standing still until the
            // first run.
            agent.SetDestination(pos);
        }
    }

    void MoveFinishOnTarget()
    {
        // Reaching the destination ends a run in idle, where DoUpdate schedules the next attack or
        // run; in other states arrival is ignored.
        if (enemyState == EnemyState.run)
        {
            CallIdle();
        }
    }

    #region Base attack

    /// <summary>
    /// Kiểm tra có được gọi attack hay không, ở đây là check khoảng cách chỗ gọi anim attack
    /// </summary>
    bool CheckAttack()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal ||
            WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            // The target must be on the side the enemy faces; Mathf.Sign returns 1 for 0, so a
            // target at the same x counts as in front of an enemy facing -x.
            if (Mathf.Sign(-GameManager.Instance.player.transform.position.x + transform.position.x) ==
                transform.right.x)
            {
                // For example, an enemy at x 4 facing -x with the player at x 3 passes the side
                // test and gives offset.x = -1, which must lie between AreaAttack[0].x and
                // AreaAttack[1].x.
                Vector3 offset = GameManager.Instance.player.transform.position - transform.position;
                // AreaAttack[0] is the lower-left and [1] the upper-right corner of the attack
                // box, relative to the enemy. Note that the normal branch measures target minus
                // enemy and the other measures enemy minus target.
                if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x &&
                    offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        if (Mathf.Sign(-GameManager.Instance.objDefControl.transform.position.x + transform.position.x) ==
            transform.right.x)
        {
            Vector3 offset = -GameManager.Instance.objDefControl.transform.position + transform.position;
            if (offset.x <= enemyBase.AreaAttack[1].x && offset.x >= enemyBase.AreaAttack[0].x &&
                offset.y <= enemyBase.AreaAttack[1].y && offset.y >= enemyBase.AreaAttack[0].y)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Kiểm tra target, focus đã target được vào player hay chưa
    /// </summary>
    bool CheckFocus()
    {
        if (WaveDetails.Instance.typePlay == WaveDetails.TypePlay.normal ||
            WaveDetails.Instance.typePlay == WaveDetails.TypePlay.tur)
        {
            // A zero-distance box cast works as an overlap test of a box centred at
            // CenterAreaFocus, with its x mirrored by facing so a positive x lies in front; only
            // colliders on layer mask 4096 count.
            RaycastHit2D hit = Physics2D.BoxCast(
                transform.position +
                new Vector3(enemyBase.CenterAreaFocus.x * -Mathf.Sign(transform.right.x),
                    enemyBase.CenterAreaFocus.y,
                    0),
                enemyBase.SizeAreaFocus, 0f, Vector2.zero, 0f, 4096);
            if (hit.collider != null)
            {
                return true;
            }

            return false;
        }

        // Outside normal and tutorial modes, the defended object always counts as in focus.
        return true;
    }

    /// <summary>
    /// Vào trạng thái Idle
    /// </summary>
    void CallIdle()
    {
        // Resets every animator parameter this class uses, cancels both pending Invokes and stops
        // the agent, so idle is a clean state for DoUpdate to schedule from.
        animator.SetInteger("move", 0);
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", false);
        animator.SetBool("die", false);
        enemyState = EnemyState.idle;
        currentAnim = "idle";
        if (isCallAttack) // đang trong thời gian chờ attack
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }

        if (isCallRun) // đang chờ run
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }

        isMoveToPlayer = false;
        agent.SetDestination(transform.position);
    }

    /// <summary>
    /// Chạy tới player mỗi khi được target
    /// </summary>
    void CallRun()
    {
        // isCallRun stays true after the Invoke fires; CallIdle, CallAttack, Stun, CallKnockDown
        // and CallDie clear it.
        if (!isMoveToPlayer)
        {
            MoveRandom();
        }

        animator.SetInteger("move", 1);
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", false);
        animator.SetBool("die", false);
        enemyState = EnemyState.run;
        currentAnim = "run";
        if (isCallAttack) // đang trong thời gian chờ attack
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }
    }

    /// <summary>
    /// The agent stops for the attack; OutAttack returns to idle and reschedules, and HitPlayer
    /// deals damage only while currentAnim is "attack".
    /// </summary>
    void CallAttack()
    {
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", true);
        animator.SetBool("die", false);
        enemyState = EnemyState.attack;
        animator.SetInteger("move", 0);
        currentAnim = "attack";
        if (isCallRun) // đang chờ run
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }

        isMoveToPlayer = false;
        agent.SetDestination(transform.position);
    }

    /// <summary>
    /// Only visual: flash and an impact at Center jittered by up to 0.25, with z offset 0.05; state
    /// and movement are unchanged.
    /// </summary>
    void CallHit()
    {
        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }

        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position +
                      new Vector3(UnityEngine.Random.Range(-0.25f, 0.25f), UnityEngine.Random.Range(-0.25f, 0.25f),
                          0.05f);
    }

    #endregion

    #region Knockdown

    void CallKnockDown()
    {
        // dừng ngất để bậc lên
        if (animator.speed == 0)
        {
            animator.speed = 1f;
            CancelInvoke("OutStun");
            OutStun();
        }
        else
        {
            // The animation is restarted at frame 0 only when not stunned; the stunned case relies
            // on the knockdown bool set below.
            animator.Play("knockdown", 0, 0f);
        }

        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(UnityEngine.Random.Range(-0.25f, 0.25f),
            UnityEngine.Random.Range(-0.25f, 0.25f), 0.05f);
        animator.SetBool("knockdown", true);
        animator.SetBool("attack", false);
        animator.SetBool("die", false);
        enemyState = EnemyState.knockdown;
        animator.SetInteger("move", 0);
        currentAnim = "knockdown";
        agent.SetDestination(transform.position);

        if (gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }

        agent.SetDestination(transform.position);

        if (isCallAttack) // đang trong thời gian chờ attack
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }

        if (isCallRun) // đang chờ run
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }

        isMoveToPlayer = false;

        // bậc
        isFall = true;
        timeFall = 0;
        // A nonzero speedFall means an arc is already under way, so isFalling selects the reduced
        // start in DoUpdate; CallKnockUp and Init zero speedFall between arcs.
        if (speedFall != 0)
        {
            // đang bậc lên
            isFalling = true;
        }
        else
        {
            // đang rơi xuống
            isFalling = false;
        }

        // The arc restarts from startSpeedFall with timeFall reset to 0.
        speedFall = startSpeedFall;
    }

    #endregion

    #region Die

    void CallDie()
    {
        // The guard stops a second kill in the same frame, for example from a burn tick and a hit,
        // from paying gold and score twice.
        if (enemyState == EnemyState.die)
        {
            return;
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

        int coinCount;
        // Gold above 3 splits into 1 to 3 coins, since the int Random.Range excludes 4; each coin
        // gets gold / coinCount, so 9 gold over 3 coins gives 3 each.
        if (gold > 3)
        {
            coinCount = UnityEngine.Random.Range(1, 4);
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

        if (WaveDetails.Instance != null)
        {
            WaveDetails.Instance.checkEnemy(transform);
        }

        // dừng ngất để chết
        if (animator.speed == 0)
        {
            animator.speed = 1f;
            CancelInvoke("OutStun");
            // Unfreezes a stunned enemy so the death animation plays; OutStun's scheduled calls
            // are cancelled further down.
            OutStun();
        }

        GameManager.Instance.player.HeallingKilled();
        GameManager.Instance.ChangeScore(enemyBase.score);
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = Center.position + new Vector3(UnityEngine.Random.Range(-0.25f, 0.25f),
            UnityEngine.Random.Range(-0.25f, 0.25f), -0.05f);
        gameObject.layer = LayerMask.NameToLayer("edie");
        animator.SetBool("knockdown", false);
        animator.SetBool("attack", false);
        animator.SetBool("die", true);
        enemyState = EnemyState.knockdown;
        animator.SetInteger("move", 0);
        currentAnim = "die";
        // uiBar
        if (uiHp != null)
        {
            PoolPlayer.Instance.DesObj(uiHp);
            uiHp = null;
        }

        agent.SetDestination(transform.position);

        if (isCallAttack) // đang trong thời gian chờ attack
        {
            isCallAttack = false;
            CancelInvoke("CallAttack");
        }

        if (isCallRun) // đang chờ run
        {
            isCallRun = false;
            CancelInvoke("CallRun");
        }

        // eff khi chết
        Transform deathEffect = PoolPlayer.Instance.CreateE("EffDesE3");
        deathEffect.GetComponent<EffDesE>().Init(transform, Center.transform, elementChar);

        isMoveToPlayer = false;
        // back màu theo màu ban đầu
        FillPhaseColor = _FillPhaseColor;
        tintColor = _tintColor;

        _block.SetColor(_fillPhase, FillPhaseColor);
        _block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(_block);
        // The state becomes die only after all cleanup, which is the value the guard at the top of
        // this method and the hit methods test.
        enemyState = EnemyState.die;
        Des();
    }

    #endregion

    #region Knock up

    void CallKnockUp()
    {
        agent.SetDestination(transform.position);
        // While getting up the enemy uses the "enemyknock" layer; OutKnockUp restores "enemy".
        gameObject.layer = LayerMask.NameToLayer("enemyknock");
        enemyState = EnemyState.knockup;
        isFall = false;
        // Puts the sprite back on the ground, with z taken from the root's world y as in DoUpdate.
        animator.transform.localPosition = new Vector3(0, 0, transform.position.y);
        speedFall = 0;
        currentAnim = "knockup";
        animator.Play("knockup", 0, 0f);
    }

    void OutKnockUp()
    {
        // xóa gọi anim dậy, nếu thoát hàm knockup thì ko thoát ở dây
        if (currentAnim == "knockup")
        {
            gameObject.layer = LayerMask.NameToLayer("enemy");
            animator.SetBool("knockdown", false);
            // gọi lại hàm idle
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke("CallAttack",
                    UnityEngine.Random.Range(enemyBase.DelayLoopAttack[0],
                        enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                // With no attack in range there is a 50% chance to schedule a run; otherwise
                // DoUpdate's idle branch schedules one on a later frame.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun",
                        UnityEngine.Random.Range(enemyBase.DelayIdle[0],
                            enemyBase.DelayIdle[1]));
                }
            }
        }
    }

    void OutAttack()
    {
        // xóa gọi attack, nếu đang là anim attack,..., thì xóa gọi nhảy xuống đánh, còn nếu ngắt thì cx xóa gọi attack
        if (currentAnim == "attack")
        {
            // gọi lại hàm idle
            CallIdle();
            if (CheckAttack())
            {
                isCallAttack = true;
                Invoke("CallAttack",
                    UnityEngine.Random.Range(enemyBase.DelayLoopAttack[0],
                        enemyBase.DelayLoopAttack[1]));
            }
            else
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isCallRun = true;
                    Invoke("CallRun",
                        UnityEngine.Random.Range(enemyBase.DelayIdle[0],
                            enemyBase.DelayIdle[1]));
                }
            }
        }
    }

    void OutKnockDown()
    {
        // xóa gọi anim dậy, nếu thoát hàm knockup thì ko thoát ở dây
        if (currentAnim == "knockdown")
        {
        }
    }

    #endregion

    #region Hit anim ninja3,là char chính nên tuỳ thuộc vào anim để kiểm tra hit người chơi ( gọi trong anim)

    public bool CheckExactlyAttack(Vector3 player)
    {
        // Checks only the vertical band: for example with AreaExactly -0.3 to 0.3, a player 0.2
        // above the enemy gives -0.2 and passes.
        if (transform.position.y - player.y >= enemyBase.AreaExactly[0] &&
            transform.position.y - player.y <= enemyBase.AreaExactly[1])
        {
            return true;
        }

        return false;
    }

    public void HitPlayer(PlayerControl p)
    {
        // Requires both the vertical band and an attack in progress, and deals the enemy's damage
        // value to the player.
        if (CheckExactlyAttack(p.transform.position) && currentAnim == "attack")
        {
            p.hit(damage, this);
        }
    }

    #endregion

    #region anim ToDo

    void CreateSlash1()
    {
        Transform slash = PoolPlayer.Instance.CreateE("slash1E3");
        // Parented to the animator, so the slash moves and turns with the sprite.
        slash.parent = animator.transform;
        slash.localEulerAngles = Vector3.zero;
        // z is -0.05 when the slash's right axis points to +x and 0.05 when it points to -x.
        slash.localPosition = new Vector3(0, 0, -Mathf.Sign(slash.right.x) * 0.05f);
    }

    void CreateSlash2()
    {
        // Unlike the first slash it isn't parented to the animator; its angles and position are
        // copied once, with z set to the animator's y plus 0.05.
        Transform slash = PoolPlayer.Instance.CreateE("slash2E3");
        slash.localEulerAngles = animator.transform.eulerAngles;
        slash.localPosition = new Vector3(animator.transform.position.x,
            animator.transform.position.y,
            animator.transform.position.y + 0.05f);
    }

    #endregion
}
