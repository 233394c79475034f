/*
 * Base behaviour for enemies. Init scales stats from the EnemyBase entry at indexEnemy in
 * GameManager.enemyBase and sets moveState to spawn. Unity's Start and Update forward to the
 * virtual DoStart and DoUpdate, and the hit methods are empty virtual hooks for subclasses to
 * fill. DoStart sets up the property block and shader IDs that the colour-fade coroutines use to
 * push colours onto _mat. CreateDamageText splits one damage value into random weighted pieces and
 * shows them as staggered floating numbers through GameManager.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using Spine;

public class EnemyControl : MonoBehaviour
{
    public enum EnemyState
    {
        spawn,
        idle,
        run,
        attack,
        hit,
        knockdown,
        knockup,
        stun,
        die,
        wait,
    }

    public enum MoveState
    {
        none,
        spawn,
        rnd
    }

    /// <summary>
    /// Renderer that receives the MaterialPropertyBlock overrides written by ChangeColor and
    /// ChangeTintConlor.
    /// </summary>
    public Renderer _mat;
    protected MaterialPropertyBlock _block;
    /// <summary>
    /// Shader property ID for "_Black", set in DoStart; the fill-phase colour is written to it.
    /// </summary>
    protected int _fillPhase;
    protected int _color;
    /// <summary>
    /// Current fill and tint values, stepped toward the public targets _FillPhaseColor and
    /// _tintColor by the fade coroutines.
    /// </summary>
    protected Color FillPhaseColor;
    protected Color tintColor;
    public Color _FillPhaseColor;
    public Color _tintColor;

    public Transform Center;//tam
    public Transform posHp;
    public Transform posBar;

    public SkeletonAnimator ske;

    public int elementChar;
    public int indexEnemy;

    /// <summary>
    /// Init sets hp, _hp and oldHp to the same scaled value.
    /// </summary>
    protected float hp;
    protected float armor;
    protected float gold;

    protected float _hp;
    protected float damage;

    protected float oldHp;

    protected Transform uiHp;

    public float velocity;
    public float speedFall;
    public float startSpeedFall;
    public float timeFall;

    protected bool isFall;
    protected bool isFalling;


    protected bool isRunFireCoroutine;
    protected int countHitFire;
    protected Coroutine fireCoroutine;
    protected Transform fireObj;

    public EnemyState enemyState;
    public MoveState moveState;

    /// <summary>
    /// Stats are the asset value times the matching scale. For example, base hp 100 with hpScale
    /// 1.5 gives 150. The block is created only when absent, so Init works even if it runs before
    /// Start.
    /// </summary>
    public virtual void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)
    {
        if (_block == null)
        {
            _block = new MaterialPropertyBlock();
        }

        hp = GameManager.Instance.enemyBase[indexEnemy].hp * hpScale;
        armor = GameManager.Instance.enemyBase[indexEnemy].armor * scaleShield;
        gold = GameManager.Instance.enemyBase[indexEnemy].gold * scaleGold;

        _hp = hp;
        oldHp = hp;
        damage = scaledamage * GameManager.Instance.enemyBase[indexEnemy].damage;

        moveState = MoveState.spawn;
    }

    /// <summary>
    /// Fetches an hp bar once and parents it to posBar at zero local offset; while one is held,
    /// further calls do nothing.
    /// </summary>
    public virtual void ShowUIHp(bool isres = false)
    {
        if (uiHp == null)
        {
            uiHp = PoolPlayer.Instance.CreateUIHp();
            uiHp.parent = posBar;
            uiHp.localPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// Clearing the reference after handing the bar to PoolPlayer lets the next ShowUIHp fetch a
    /// new one.
    /// </summary>
    public virtual void CloseUiHP()
    {
        if (uiHp != null)
        {
            PoolPlayer.Instance.DesObj(uiHp);
            uiHp = null;
        }
    }

    private void Start()
    {
        DoStart();
    }

    /// <summary>
    /// Overrides should keep these assignments, for example by calling base, because both colour
    /// coroutines rely on _block, _fillPhase and _color.
    /// </summary>
    protected virtual void DoStart()
    {
        _block = new MaterialPropertyBlock();
        _fillPhase = Shader.PropertyToID("_Black");
        _color = Shader.PropertyToID("_Color");
    }

    private void Update()
    {
        DoUpdate();
    }

    protected virtual void DoUpdate() { }

    public virtual void Hit(float _damage, bool isCrit, PlayerControl player) { }
    public virtual void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0) { }

    public virtual void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0) { }

    public virtual void Stun(float _damage, float time, bool isCrit, PlayerControl player) { }

    public virtual void HitFireTime(float _damage, int counthit, PlayerControl player) { }

    /// <summary>
    /// Shows countD + 1 pieces. Each weight is an integer from 30 to 59 (the int overload of
    /// Random.Range excludes 60), and each piece shows _d * weight / total, so the pieces add up to
    /// _d. For example, countD 1 with weights 40 and 50 and _d 90 gives 40 then 50. Piece i is
    /// shifted 0.1 * i along the facing direction and 0.45 * (indexD + i) upward, one every 0.1 s.
    /// </summary>
    protected IEnumerator CreateDamageText(int indexD, int countD, float _d, Vector3 pos, int typeDame)
    {
        var weights = new float[countD + 1];
        float total = 0;

        for (var i = 0; i <= countD; i++)
        {
            weights[i] = Random.Range(30, 60);
            total += weights[i];
        }

        for (int i = 0; i <= countD; i++)
        {
            // typeDame outside 0 to 5 spawns nothing, but the 0.1 s wait still runs.
            switch (typeDame)
            {
                case 0:
                    GameManager.Instance.CreateTextHp(pos + new Vector3(0.1f * i * Mathf.Sign(transform.right.x), 0.45f * (indexD + i)), _d * weights[i] / total);
                    break;
                case 1:
                    GameManager.Instance.CreateTextHpCrit(pos + new Vector3(0.1f * i * Mathf.Sign(transform.right.x), 0.45f * (indexD + i)), _d * weights[i] / total);
                    break;
                case 2:
                    GameManager.Instance.CreateTextHpIncrease(pos + new Vector3(0.1f * i * Mathf.Sign(transform.right.x), 0.45f * (indexD + i)), _d * weights[i] / total);
                    break;
                case 3:
                    GameManager.Instance.CreateTextHpDecrease(pos + new Vector3(0.1f * i * Mathf.Sign(transform.right.x), 0.45f * (indexD + i)), _d * weights[i] / total);
                    break;
                case 4:
                    GameManager.Instance.CreateTextHpHealling(pos + new Vector3(0.1f * i * Mathf.Sign(transform.right.x), 0.45f * (indexD + i)), _d * weights[i] / total);
                    break;
                case 5:
                    GameManager.Instance.CreateTextHpPlayer(pos + new Vector3(0.1f * i * Mathf.Sign(transform.right.x), 0.45f * (indexD + i)), _d * weights[i] / total);
                    break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    protected virtual IEnumerator ChangeColor()
    {
        // Each RGB channel moves at most 0.08 toward the target per step, with alpha 0, one step
        // every 0.02 s. For example, red going from 0 to 1 needs 13 steps.
        FillPhaseColor = new Color(Mathf.MoveTowards(FillPhaseColor.r, _FillPhaseColor.r, 0.08f),
            Mathf.MoveTowards(FillPhaseColor.g, _FillPhaseColor.g, 0.08f),
            Mathf.MoveTowards(FillPhaseColor.b, _FillPhaseColor.b, 0.08f), 0);
        _block.SetColor(_fillPhase, FillPhaseColor);
        _mat.SetPropertyBlock(_block);

        yield return new WaitForSeconds(0.02f);
        // Only the red channel is compared. Once red matches, the whole _FillPhaseColor, alpha
        // included, is applied.
        if (FillPhaseColor.r == _FillPhaseColor.r)
        {
            FillPhaseColor = _FillPhaseColor;

            _block.SetColor(_fillPhase, FillPhaseColor);
            _mat.SetPropertyBlock(_block);
        }
        else
        {
            // The coroutine restarts itself by string name, so StopCoroutine("ChangeColor") can
            // end the chain.
            StartCoroutine("ChangeColor");
        }
    }

    /// <summary>
    /// Same stepping as ChangeColor, for the tint, with alpha forced to 1. The loop ends when the
    /// colour channels reach _tintColor, which is then applied whole.
    /// </summary>
    protected virtual IEnumerator ChangeTintConlor()
    {
        tintColor = new Color(Mathf.MoveTowards(tintColor.r, _tintColor.r, 0.08f),
            Mathf.MoveTowards(tintColor.g, _tintColor.g, 0.08f),
            Mathf.MoveTowards(tintColor.b, _tintColor.b, 0.08f), 1);
        _block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(_block);

        yield return new WaitForSeconds(0.02f);
        // The comparison target has alpha forced to 1 because tintColor's alpha is always 1 here,
        // while the final assignment copies _tintColor's own alpha.
        if (tintColor == new Color(_tintColor.r, _tintColor.g, _tintColor.b, 1))
        {
            tintColor = _tintColor;

            _block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(_block);
        }
        else
        {
            StartCoroutine("ChangeTintConlor");
        }
    }

    /// <summary>
    /// Hands this enemy's transform to PoolPlayer.DesObj.
    /// </summary>
    public void Des()
    {
        PoolPlayer.Instance.DesObj(transform);
    }
}
