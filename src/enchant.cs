using UnityEngine;

/// <summary>
/// Power SealedSun gathers on its owner during an enchant; id "Enchant".
/// </summary>
public class enchant : power
{
    /// <summary>
    /// The fraction of the enchant amount below a whole stack.
    /// </summary>
    public float remainder = 0;

    void Awake()
    {
        id = "Enchant";
    }
}
