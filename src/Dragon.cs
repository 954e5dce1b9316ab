using UnityEngine;

/// <summary>
/// The Dragon race: Dragons' attack, armor and health are multiplied by xAmount. There are only
/// three Dragons, so the kind has two levels.
/// </summary>
public class Dragon : abstractKind
{
    void Awake()
    {
        kindID = "Dragon";
        levelThresholds = new int[] { 2, 3 };
        xAmount = new float[] { 1f, 1.15f, 1.3f };
        yAmount = new float[] { 0f, 0f, 0f };
    }

    public override float getStatsMult(int statIndex)
    {
        if (statIndex <= 2)
        {
            return xAmount[kindLevel];
        }
        return 1;
    }
}
