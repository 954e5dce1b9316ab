/// <summary>
/// One piece of equipment as data; runicsAtlas builds the library with one per equipment text
/// entry, as (key, text key, false, 1, -1).
/// </summary>
public class equipmentData
{
    public string equipmentID;
    /// <summary>
    /// Key into runicsAtlas.equipmentsTextAtlas.
    /// </summary>
    public string textKey;
    public bool isUpgraded;
    public int level;
    /// <summary>
    /// -1 for the library's entries.
    /// </summary>
    public int tier;

    public equipmentData(string equipmentID, string textKey, bool isUpgraded, int level, int tier)
    {
        this.equipmentID = equipmentID;
        this.textKey = textKey;
        this.isUpgraded = isUpgraded;
        this.level = level;
        this.tier = tier;
    }
}
