using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder moves and attacks at half speed.
/// </summary>
public class freeze : power
{
    void Awake()
    {
        id = "freeze";
        isDebuff = true;
    }

    public override float pace()
    {
        return 0.5f;
    }
}
