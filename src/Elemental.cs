using UnityEngine;

/// <summary>
/// The Elemental race. Elemental skills add vitality times xAmount (by kind level) and compare
/// runic.getSkillBoost() with the thresholds.
/// </summary>
public class Elemental : abstractKind
{
    /// <summary>
    /// Three ascending thresholds.
    /// </summary>
    public static float[] vitalityBuffThresholds = { 30f, 60f, 100f };

    void Awake()
    {
        kindID = "Elemental";
        xAmount = new float[] { 1f, 1.5f, 2f, 3f };
    }
}
