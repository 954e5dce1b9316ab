using UnityEngine;

/// <summary>
/// Debuff (atlas negative pool): half the holder's hits miss; blindImmune is its mirror.
/// </summary>
public class blinded : power
{
    void Awake()
    {
        id = "blinded";
        isDebuff = true;
    }

    public override float damageDealt(float damage)
    {
        return Random.Range(0f, 1f) < 0.5f ? 0 : damage;
    }

    public override power mirror()
    {
        return mirrorAs<blindImmune>();
    }
}
