using UnityEngine;

/// <summary>
/// The Assassin class: Assassins crit more often (xAmount, percent) and harder (yAmount, percent).
/// </summary>
public class Assassin : abstractKind
{
    void Awake()
    {
        kindID = "Assassin";
        xAmount = new float[] { 0f, 10f, 20f, 35f };
        yAmount = new float[] { 0f, 25f, 50f, 100f };
    }

    public override float[] calcSpecialAttackChance(float[] chance)
    {
        chance[0] += xAmount[kindLevel];
        return chance;
    }

    public override float[] calcSpecialAttackFactor(float[] factor)
    {
        factor[0] += yAmount[kindLevel];
        return factor;
    }
}
