using UnityEngine;

/// <summary>
/// The Warrior class: Warriors gain xAmount attack and yAmount health.
/// </summary>
public class Warrior : abstractKind
{
    void Awake()
    {
        kindID = "Warrior";
        xAmount = new float[] { 0f, 3f, 8f, 16f };
        yAmount = new float[] { 0f, 40f, 100f, 200f };
    }

    public override float getStatsBonus(int statIndex)
    {
        if (statIndex == 0)
        {
            return xAmount[kindLevel];
        }
        if (statIndex == 2)
        {
            return yAmount[kindLevel];
        }
        return 0;
    }
}
