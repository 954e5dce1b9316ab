using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool); Awaken checks it as "focus". The holder deals 25%
/// more; weak is its mirror.
/// </summary>
public class focus : power
{
    void Awake()
    {
        id = "focus";
    }

    public override float damageDealt(float damage)
    {
        return damage * 1.25f;
    }

    public override power mirror()
    {
        return mirrorAs<weak>();
    }
}
