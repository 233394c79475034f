/*
 * Breakable barrel enemy whose Init sets four hit points regardless of its scale arguments. The
 * normal and knockdown overrides each decrement hp by one, add armor-reduced damage to the
 * player's total, then break the barrel, stun it by chance or play a hit reaction; the Hit
 * override changes no hp here. CallDie runs once, dropping gold, playing effects and destroying
 * the parent object.
 */
using UnityEngine;

public class BarrelControl : EnemyControl
{
    public Animator animator;
    public float hpori;
    public float amorori;
    public float goldori;
    public override void Init(float hpScale, float scaleShield, float scaleGold, float scaleSpeed, float scaledamage)
    {

        if (_block == null)
            _block = new MaterialPropertyBlock();
        
        hp = 4;
        armor = amorori;
        gold = goldori;


        _hp = hp;
        oldHp = hp;
        elementChar = 100;
        enemyState = EnemyState.idle;

    }
    protected override void DoStart()
    {
        base.DoStart();
        Init(1, 1, 1, 1, 1);
    }

    public override void Hit(float _damage, bool isCrit, PlayerControl player)
    {
        base.Hit(_damage, isCrit, player);
        // Skips everything after base.Hit once dead, so late hits add no damage and cannot repeat
        // CallDie.
        if (enemyState == EnemyState.die)
            return;
        // ArmorPen removes a percentage of armor, then the remaining armor removes a percentage of
        // damage: armor 20 and ArmorPen 50 give effective armor 10, so 100 damage becomes 90.
        _damage = (_damage * (100 - armor * (100 - player.valueInventory.ArmorPen) / 100) / 100);
        oldHp = hp;
        if (hp <= 0)
        {
            CallDie();
        }
        GameManager.Instance.player.SumDamageAttack(_damage);
    }

    public override void Hitnormal(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.Hitnormal(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die)
            return;
        _damage = (_damage * (100 - armor * (100 - player.valueInventory.ArmorPen) / 100) / 100);
        // When GameManager.CheckOnHit is true, the damage reported becomes the current hp.
        if (GameManager.Instance.CheckOnHit())
            _damage = hp;
        oldHp = hp;

        // hp drops by exactly one per hit; the computed damage only feeds the player's total.
        hp--;
        player.SumDamageAttack(_damage);
        PoolAudio.Instance.CreateEnemy("hitedbar", 0);
        if (hp <= 0)
        {
            CallDie();
        }
        else if (player.valueInventory.stunChance > 0)
        {
            if (UnityEngine.Random.Range(0f, 100f) < player.valueInventory.stunChance)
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
    /// <summary>
    /// Same flow as Hitnormal, except the non-stun reaction is CallKnockDown.
    /// </summary>
    public override void HitKnockdown(float _damage, bool isCrit, PlayerControl player, int indexDamage = 0, int countDamage = 0)
    {
        base.HitKnockdown(_damage, isCrit, player, indexDamage, countDamage);
        if (enemyState == EnemyState.die)
            return;
        _damage = (_damage * (100 - armor * (100 - player.valueInventory.ArmorPen) / 100) / 100);
        if (GameManager.Instance.CheckOnHit())
            _damage = hp;
        oldHp = hp;
        
        hp --;
        PoolAudio.Instance.CreateEnemy("hitedbar", 0);
        player.SumDamageAttack(_damage);
        if (hp <= 0)
        {
            CallDie();
        }
        else if (player.valueInventory.stunChance > 0)
        {
            if (UnityEngine.Random.Range(0f, 100f) < player.valueInventory.stunChance)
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

    void CallHit()
    {
        // Spawns an impact up to 0.25 from Center, flashes white only while active, since
        // coroutines need an active object, and replays hit from frame zero.
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = this.Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        if (this.gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        animator.Play("hit", 0, 0);

    }
    void CallKnockDown()
    {
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = this.Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        if (this.gameObject.activeInHierarchy)
        {
            FillPhaseColor = Color.white;
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        animator.Play("hit", 0, 0);

    }

    void CallDie()
    {

        if (enemyState == EnemyState.die)
            return;
        // The die state is set before any drop, so a second call returns at the guard above.
        enemyState = EnemyState.die;
        int coinCount;
        // Integer Random.Range excludes the max, so more than 3 gold drops 1 or 2 coins; 10 gold
        // over 2 coins gives 5 each.
        if (gold > 3)
            coinCount = Random.Range(1, 3);
        else
            coinCount = 1;
        for (int i = 0; i < coinCount; i++)
        {
            Transform coin = PoolPlayer.Instance.CreateGold();
            coin.position = this.transform.position;
            coin.GetComponent<GoldInMap>().Init(this.Center, gold / coinCount);
        }
        Transform impact = PoolPlayer.Instance.CreatePlayer("hitimpact");
        impact.position = this.Center.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.25f, 0.25f), -0.05f);
        PoolAudio.Instance.CreateEnemy("barbreak", Random.Range(0, 2));
        GameManager.Instance.player.HeallingKilled();
        Transform deathEffect = PoolPlayer.Instance.CreateE("EffDesBar");
        deathEffect.GetComponent<EffDesE>().Init(this.transform, Center.transform,elementChar);
        Destroy(this.transform.parent.gameObject);
    }
}
