/// <summary>
/// Kinds of spoil. The values carry meaning (playerManager.receiveSpoilContent, gameManager):
/// soul is 0; mine1 to mine5 are 1 to 5, so (int)kind - 1 is the mine index and looking a mine
/// kind up by "mine" + n works; every kind up to oil goes to the mines, so the other resources
/// come after it; the five crystals are one block whose offset from baCrystal is the crystal
/// index 0 to 4.
/// </summary>
public enum spoilKind
{
    soul = 0,
    mine1 = 1,
    mine2 = 2,
    mine3 = 3,
    mine4 = 4,
    mine5 = 5,
    /// <summary>
    /// Closes the mine block; no spoil pool holds it.
    /// </summary>
    oil = 6,
    runeEnergy = 7,
    enemyShard = 8,
    timeFlask = 9,
    baCrystal = 10,
    crystal2 = 11,
    crystal3 = 12,
    crystal4 = 13,
    gsCrystal = 14
}
