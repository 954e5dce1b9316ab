using UnityEngine;

/// <summary>
/// A creature summoned for a runic (SummonSkeleton); stats are set on the prefab before each
/// Instantiate.
/// </summary>
public class puppet : creature
{
    public float attack = 1;
    public runic Owner;
    public SpriteRenderer puppetSprite;

    public void endOfSecond()
    {

    }
}
