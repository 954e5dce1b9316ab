using UnityEngine;

/// <summary>
/// The Elemental race. Elemental skills compare runic.getSkillBoost() with the thresholds.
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
    }
}
