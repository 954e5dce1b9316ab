using UnityEngine;

/// <summary>
/// Positive power (atlas positive pool): the holder's health does not fall below 1 while it
/// lasts.
/// </summary>
public class eternity : power
{
    void Awake()
    {
        id = "eternity";
    }

    public override float damageTaken(float damage, creature holder, creature attacker)
    {
        return Mathf.Min(damage, Mathf.Max(holder.currentHealth - 1, 0));
    }
}
