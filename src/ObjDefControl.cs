/*
 * A PlayerControl variant whose own _hp drives a bar and the lose condition. HS resets _hp to half
 * of Hp, restores the player layer, spawns an effect and pushes the camera. Each of the three hit
 * overrides subtracts the damage, clamps at zero, triggers the loss, shows the damage text and
 * refreshes the bar.
 */
using UnityEngine;

public class ObjDefControl : PlayerControl {
    public barDefControl bardef;
    public override void HS()
    {
        base.HS();
        _hp = Hp/2;
        gameObject.layer = LayerMask.NameToLayer("player");
        bardef.Init(_hp, 150, 0);

        Transform ef = PoolPlayer.Instance.CreatePlayer("skill3Player1");
        ef.GetComponent<HitKnockDown>().Init(null,null,string.Empty);
        ef.transform.position = transform.position + new Vector3(0, 0.1f, 0);
        GameManager.Instance.camControl.PushsizeCame();
    }

    public override void hit(float damage, EnemyControl e)
    {
        base.hit(damage,e);
        // The three hit overrides repeat this same sequence, so a change to damage handling has to
        // be made in each of them.
        _hp -= damage;
        if(_hp <= 0)
        {
            _hp = 0;
            // On death the object moves to the playerskill layer, which changes which collisions
            // reach it, and HS moves it back to player.
            gameObject.layer = LayerMask.NameToLayer("playerskill");
            GameManager.Instance.canvasUi.Lose();
        }
        GameManager.Instance.CreateTextHpPlayer(posHp.position, damage);
        bardef.Init(_hp, 150, 0);
    }

    public override void hitKnockDownPlayer(float damage, EnemyControl e)
    {
        base.hitKnockDownPlayer(damage, e);
        _hp -= damage;
        if (_hp <= 0)
        {
            _hp = 0;
            gameObject.layer = LayerMask.NameToLayer("playerskill");
            GameManager.Instance.canvasUi.Lose();
        }
        GameManager.Instance.CreateTextHpPlayer(posHp.position, damage);
        bardef.Init(_hp, 150, 0);
    }

    public override void hitNor(float damage, EnemyControl e)
    {
        base.hitNor(damage,e);
        _hp -= damage;
        if (_hp <= 0)
        {
            _hp = 0;
            gameObject.layer = LayerMask.NameToLayer("playerskill");
            GameManager.Instance.canvasUi.Lose();
        }
        GameManager.Instance.CreateTextHpPlayer(posHp.position, damage);
        bardef.Init(_hp, 150, 0);
    }
}
