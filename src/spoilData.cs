using UnityEngine;

/// <summary>
/// A spoil: a kind of resource, an amount and the colour it is shown in. runicsAtlas.allSpoilsPool
/// holds one of each kind that can drop.
/// </summary>
public class spoilData
{
    public spoilKind spoilKind;
    public float quantity;
    public Color color;
    public int spoilLevel = 1;

    public spoilData(spoilKind kind, float quantity, Color color)
    {
        this.spoilKind = kind;
        this.quantity = quantity;
        this.color = color;
    }

    /// <summary>
    /// Whether this kind can drop for the player now; canGiveSoul false leaves soul out. Common ore
    /// always can, and each level of mining ability opens the next ore; the other resources need
    /// their tech-tree unlock.
    /// </summary>
    public bool isInPool(playerManager player, bool canGiveSoul)
    {
        switch (spoilKind)
        {
            case spoilKind.soul: return canGiveSoul;
            case spoilKind.runeEnergy: return player.unlockedRunes;
            case spoilKind.enemyShard: return player.unlockedShards;
            case spoilKind.timeFlask: return player.unlockedTimeFlask;
        }
        return spoilKind <= spoilKind.mine5 && (int)spoilKind - 1 <= playerManager.miningAbility;
    }

    /// <summary>
    /// A rarer spoil of the same sort: the next mine (mine5 stays). Only mine kinds vary.
    /// </summary>
    public spoilData variation()
    {
        spoilKind next = spoilKind < spoilKind.mine5 ? spoilKind + 1 : spoilKind.mine5;
        return new spoilData(next, quantity, runic.qualityColors[(int)next - 1]);
    }

    /// <summary>
    /// Sets quantity from spoilLevel: per level 10 souls, 5 rune energy, 1 enemy shard, 3 / n of
    /// mine n (whole, at least 1); one time flask.
    /// </summary>
    public void byDefaultQuantity()
    {
        switch (spoilKind)
        {
            case spoilKind.soul: quantity = 10 * spoilLevel; break;
            case spoilKind.runeEnergy: quantity = 5 * spoilLevel; break;
            case spoilKind.enemyShard: quantity = spoilLevel; break;
            case spoilKind.timeFlask: quantity = 1; break;
            default: quantity = Mathf.Max(1, Mathf.Floor(3f * spoilLevel / (int)spoilKind)); break;
        }
    }
}
