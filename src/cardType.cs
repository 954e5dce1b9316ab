/// <summary>
/// What a hand card holds (cardManager.type).
/// </summary>
public enum cardType
{
    runicCard,
    bonusCard
}
