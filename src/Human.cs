using UnityEngine;

/// <summary>
/// The Human race: every runic, whatever its kinds, gains xAmount attack and yAmount health.
/// </summary>
public class Human : abstractKind
{
    void Awake()
    {
        kindID = "Human";
        xAmount = new float[] { 0f, 2f, 4f, 8f };
        yAmount = new float[] { 0f, 20f, 40f, 80f };
    }

    public override float[] calcGlobalStatsBonus(float[] stats)
    {
        stats[0] += xAmount[kindLevel];
        stats[2] += yAmount[kindLevel];
        return stats;
    }
}
