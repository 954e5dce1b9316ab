using UnityEngine;

/// <summary>
/// The Marksman class: Marksmen's attack speed is multiplied by xAmount and they crit yAmount
/// percent more often.
/// </summary>
public class Marksman : abstractKind
{
    void Awake()
    {
        kindID = "Marksman";
        xAmount = new float[] { 1f, 1.15f, 1.3f, 1.5f };
        yAmount = new float[] { 0f, 5f, 10f, 15f };
    }

    public override float getStatsMult(int statIndex)
    {
        if (statIndex == 4)
        {
            return xAmount[kindLevel];
        }
        return 1;
    }

    public override float[] calcSpecialAttackChance(float[] chance)
    {
        chance[0] += yAmount[kindLevel];
        return chance;
    }
}
