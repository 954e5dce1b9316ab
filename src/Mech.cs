using UnityEngine;

/// <summary>
/// The Mech race: Mechs gain xAmount armor and work faster (yAmount is their haste).
/// </summary>
public class Mech : abstractKind
{
    void Awake()
    {
        kindID = "Mech";
        xAmount = new float[] { 0f, 4f, 10f, 20f };
        yAmount = new float[] { 0f, 0.1f, 0.2f, 0.35f };
    }

    public override float getStatsBonus(int statIndex)
    {
        if (statIndex == 1)
        {
            return xAmount[kindLevel];
        }
        return 0;
    }

    public override float getHaste()
    {
        return yAmount[kindLevel];
    }
}
