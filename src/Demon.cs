using UnityEngine;

/// <summary>
/// The Demon race: Demons gain xAmount attack.
/// </summary>
public class Demon : abstractKind
{
    void Awake()
    {
        kindID = "Demon";
        xAmount = new float[] { 0f, 6f, 15f, 30f };
    }

    public override float getStatsBonus(int statIndex)
    {
        if (statIndex == 0)
        {
            return xAmount[kindLevel];
        }
        return 0;
    }
}
