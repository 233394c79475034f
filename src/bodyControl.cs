/*
 * Relays calls to the player object through SendMessage. Each method forwards its string argument
 * under a fixed method name, except SendMesseageNormal, which calls the named method with no
 * argument. Every method does nothing while player is unset.
 */
using UnityEngine;

/// <summary>
/// Ham goi Message toi playercontrol va bullet
/// </summary>
public class bodyControl : MonoBehaviour
{
    public GameObject player;

    //ham nay de goi cac message toi player InitHit
    public void SendMessageInitHit(string name)
    {
        if (player == null)
            return;
        // SendMessage here uses the default option, which logs an error if no component on player
        // has the method.
        player.SendMessage("InitHit", name);
    }

    //cac message khac
    public void SendMesseageNormal(string nameFucntion)
    {
        if (player == null)
            return;
        player.SendMessage(nameFucntion);
    }

    public void SendMesseageOnAttack(string value)
    {
        if (player == null)
            return;
        player.SendMessage("OnAttack", value);
    }
    public void SendMesseageOutAttack (string value)
    {
        if (player == null)
            return;
        player.SendMessage("OutAttack", value);
    }

    public void ChangeCanoutAttack(string value)
    {
        if (player == null)
            return;
        player.SendMessage("ChangeCanoutAttack", value);
    }

    public void ChangeCanAttack(string value)
    {
        if (player == null)
            return;
        player.SendMessage("ChangeCanAttack", value);
    }

    public void OnSkill(string value)
    {
        if (player == null)
            return;
        player.SendMessage("OnSkill", value);
    }

    public void OutSkill(string value)
    {
        if (player == null)
            return;
        player.SendMessage("OutSkill", value);
    }
}
