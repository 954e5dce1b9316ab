using UnityEngine;

/// <summary>
/// The Dark race: Dark runics' crits deal xAmount percent more.
/// </summary>
public class Dark : abstractKind
{
    void Awake()
    {
        kindID = "Dark";
        xAmount = new float[] { 0f, 30f, 60f, 120f };
    }

    public override float[] calcSpecialAttackFactor(float[] factor)
    {
        factor[0] += xAmount[kindLevel];
        return factor;
    }
}
