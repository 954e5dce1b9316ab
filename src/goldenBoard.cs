using UnityEngine;

/// <summary>
/// The "Golden Board" ability.
/// </summary>
public class goldenBoard : abstractAbility
{
    public bool activated = false;
    public GameObject backGround;
    /// <summary>
    /// yAmount[0] is the seconds coroutineHandler.goldenBoardActivation waits.
    /// </summary>
    public float[] yAmount = new float[4];

    void Awake()
    {
        abilityID = "Golden Board";
    }
}
