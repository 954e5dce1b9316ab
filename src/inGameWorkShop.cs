using UnityEngine;

/// <summary>
/// The in-battle workshop, where the player upgrades all runics' stats for the running game; each
/// getUpgraded... is a multiplier.
/// </summary>
public class inGameWorkShop : MonoBehaviour
{
    public void onGameStart()
    {

    }

    public float getUpgradedAttack()
    {
        return 1;
    }

    public float getUpgradedArmor()
    {
        return 1;
    }

    public float getUpgradedHealth()
    {
        return 1;
    }

    public float getUpgradedAttackSpeed()
    {
        return 1;
    }
}
