using UnityEngine;

/// <summary>
/// The Beast race: Beasts' attack is multiplied by xAmount and they gain yAmount attack speed.
/// </summary>
public class Beast : abstractKind
{
    void Awake()
    {
        kindID = "Beast";
        xAmount = new float[] { 1f, 1.1f, 1.2f, 1.35f };
        yAmount = new float[] { 0f, 0.1f, 0.2f, 0.35f };
    }

    public override float getStatsBonus(int statIndex)
    {
        if (statIndex == 4)
        {
            return yAmount[kindLevel];
        }
        return 0;
    }

    public override float getStatsMult(int statIndex)
    {
        if (statIndex == 0)
        {
            return xAmount[kindLevel];
        }
        return 1;
    }
}
