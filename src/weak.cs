using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): the holder deals 25% less; focus is its mirror.
/// </summary>
public class weak : power
{
    void Awake()
    {
        id = "weak";
        isDebuff = true;
    }

    public override float damageDealt(float damage)
    {
        return damage * 0.75f;
    }

    public override power mirror()
    {
        return mirrorAs<focus>();
    }
}
