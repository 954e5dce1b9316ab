using TMPro;
using UnityEngine;

/// <summary>
/// The in-battle workshop (W): for cash the player upgrades the attack, armor, health or attack
/// speed of all runics for the running game. Each level adds step to that stat's multiplier
/// (getUpgraded...); the next level costs pricePerLevel more.
/// </summary>
public class inGameWorkShop : MonoBehaviour
{
    static string[] statNames = { "ATK", "ARM", "HP", "SPD" };

    public playerManager player;
    /// <summary>
    /// One text per stat, in the order of levels: attack, armor, health, attack speed.
    /// </summary>
    public TextMeshProUGUI[] upgradeTexts = new TextMeshProUGUI[0];
    public int[] levels = new int[4];
    public float step = 0.1f;
    public int pricePerLevel = 5;

    public void onGameStart()
    {
        levels = new int[4];
        updateTexts();
    }

    public float getUpgradedAttack()
    {
        return 1 + step * levels[0];
    }

    public float getUpgradedArmor()
    {
        return 1 + step * levels[1];
    }

    public float getUpgradedHealth()
    {
        return 1 + step * levels[2];
    }

    public float getUpgradedAttackSpeed()
    {
        return 1 + step * levels[3];
    }

    public int getPrice(int stat)
    {
        return pricePerLevel * (levels[stat] + 1);
    }

    /// <summary>
    /// An upgrade button (stat as in levels): paid, the stat of every runic rises at once; short
    /// of cash nothing happens.
    /// </summary>
    public void upgrade(int stat)
    {
        if (!player.useCash(getPrice(stat)))
        {
            return;
        }
        levels[stat]++;
        player.updateRunicStats();
        updateTexts();
    }

    void updateTexts()
    {
        for (int i = 0; i < upgradeTexts.Length; i++)
        {
            upgradeTexts[i].text = statNames[i] + " +" + utils.floatToStr(step * levels[i] * 100, true, true) + "%  " + runicsAtlas.UITextAtlas[28] + " $ " + getPrice(i);
        }
    }
}
