using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder's hits do no harm.
/// </summary>
public class enslave : power
{
    void Awake()
    {
        id = "enslave";
        isDebuff = true;
    }

    public override float damageDealt(float damage)
    {
        return 0;
    }
}
