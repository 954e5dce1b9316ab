using UnityEngine;

/// <summary>
/// One piece of equipment as data: a library item raising one stat (runicsAtlas builds one per
/// equipment text entry, as (key, key, false, 1, -1)), or, fromRunic, the skill of a runic crafted
/// alone, at the runic's star and tier.
/// </summary>
public class equipmentData
{
    /// <summary>
    /// The library key (IronSword...), or the skill's class name when fromRunic.
    /// </summary>
    public string equipmentID;
    /// <summary>
    /// Key into runicsAtlas.equipmentsTextAtlas, or into runicsAtlas.skillsTextAtlas when fromRunic.
    /// </summary>
    public string textKey;
    public bool fromRunic;
    /// <summary>
    /// The level of its skill, 1 to 4.
    /// </summary>
    public int level;
    /// <summary>
    /// The tier of the runic it came from; -1 for the library's items.
    /// </summary>
    public int tier;

    public equipmentData(string equipmentID, string textKey, bool fromRunic, int level, int tier)
    {
        this.equipmentID = equipmentID;
        this.textKey = textKey;
        this.fromRunic = fromRunic;
        this.level = level;
        this.tier = tier;
    }

    /// <summary>
    /// Its name and descriptions, or null when the text atlas has none.
    /// </summary>
    public description getDescription()
    {
        if (fromRunic)
        {
            return (description)runicsAtlas.skillsTextAtlas[textKey];
        }
        return (description)GameObject.Find("atlasManager").GetComponent<runicsAtlas>().equipmentsTextAtlas[textKey];
    }

    /// <summary>
    /// The colour of the runic's tier; white for the library's items.
    /// </summary>
    public Color getColor()
    {
        return tier > 0 ? runic.qualityColors[tier - 1] : Color.white;
    }

    /// <summary>
    /// The picture of its skill.
    /// </summary>
    public Sprite getSprite()
    {
        return Resources.Load("skillsImages/" + equipmentID, typeof(Sprite)) as Sprite;
    }
}
