using UnityEngine;

/// <summary>
/// An enemy walking in along a row; shots hit it by its "Enemy" collider tag.
/// </summary>
public class Enemy : creature
{
    public bool isBoss = false;
    /// <summary>
    /// Multiplies the reward for taking it down; shots multiply it by attackmodifier.rewardMult.
    /// </summary>
    public float rewardMult = 1f;

    public void endOfSecond()
    {

    }

    /// <summary>
    /// strong is passed when strength is 10 or more.
    /// </summary>
    public void applyKnockBack(float strength, bool strong)
    {

    }

    /// <summary>
    /// isPercentage marks amount as a percentage (attackmodifier.percentageDamage).
    /// </summary>
    public void takeDamage(float amount, runic source, bool isPercentage = false, bool isCritical = false)
    {

    }
}
