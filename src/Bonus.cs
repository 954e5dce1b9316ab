using System;
using UnityEngine;

/// <summary>
/// Reward the player can choose; picking it runs its action, if set, and then notifies the player.
/// </summary>
public class Bonus
{
    public string id = "";// id is used for identifying unique card bonuses and their owned effects
    public float xAmount;// xmount = default amount
    public Action<playerManager, Bonus> onSelectedAction;

    public Bonus(string id = "", Action<playerManager, Bonus> action = null, float xAmount = 0f)
    {
        this.id = id;
        this.onSelectedAction = action;
        this.xAmount = xAmount;
    }

    public void SetOnSelectedAction(Action<playerManager, Bonus> action)
    {
        this.onSelectedAction = action;
    }

    public virtual void onSelected(playerManager player)
    {
        onSelectedAction?.Invoke(player, this);
        player.onPickBonus();
    }

}
