using UnityEngine;

/// <summary>
/// The Judger class: Judgers' attack is multiplied by xAmount.
/// </summary>
public class Judger : abstractKind
{
    void Awake()
    {
        kindID = "Judger";
        xAmount = new float[] { 1f, 1.15f, 1.3f, 1.5f };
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
