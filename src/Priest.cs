using UnityEngine;

/// <summary>
/// The Priest class: every runic may be healed xAmount of its health above its health.
/// </summary>
public class Priest : abstractKind
{
    void Awake()
    {
        kindID = "Priest";
        xAmount = new float[] { 0f, 0.1f, 0.2f, 0.4f };
    }

    public override float calculateOverhealAmount(float amount)
    {
        return amount + xAmount[kindLevel];
    }
}
