/// <summary>
/// The ability a kind unlocks and at which level; abilityKey matches abstractAbility.abilityID.
/// </summary>
public class AbilityBonusData
{
    public string abilityKey = "";
    public int abilityLevel = 0;
}
