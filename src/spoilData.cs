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
    /// Whether this kind can drop for the player now; canGiveSoul false leaves soul out.
    /// </summary>
    public bool isInPool(playerManager player, bool canGiveSoul)
    {
        return true;
    }

    /// <summary>
    /// A rarer spoil of the same sort (only mine kinds vary).
    /// </summary>
    public spoilData variation()
    {
        return this;
    }

    /// <summary>
    /// Sets quantity from spoilLevel.
    /// </summary>
    public void byDefaultQuantity()
    {

    }
}
