using UnityEngine;
using TMPro;

/// <summary>
/// The selected runic's info panel: its atlas entry through runicsInfo (image, name, description,
/// kinds, skill), then its stars, current stats and skill text.
/// </summary>
public class runicDisplayManager : displayManager
{
    public runicsInfo info;
    public TextMeshProUGUI stats;
    public TextMeshProUGUI skillText;

    public override void updateDisplay(runic r)
    {
        info.initializeByRunicData(GameObject.Find("atlasManager").GetComponent<runicsAtlas>().getRunicDataByID(r.runicID));
        stats.text = new string('*', r.star) + "  ATK " + utils.floatToStr(r.attack, true, false) + "  ARM " + utils.floatToStr(r.armor, true, false)
            + "  HP " + utils.floatToStr(r.currentHealth, true, true) + "/" + utils.floatToStr(r.health, true, true)
            + "  RNG " + utils.floatToStr(r.range, true, false) + "  SPD " + utils.floatToStr(r.attackSpeed, true, false);
        skillText.text = r.inherentSkill == null ? "" : r.inherentSkill.skillName + ": " + r.inherentSkill.skillDescription;
    }
}
