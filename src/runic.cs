using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit the player buys, places, merges and crafts with; it attacks through its skill and
/// equipment.
/// </summary>
public class runic : creature
{
    /// <summary>
    /// Indexed by tier - 1 (tiers 1 to 6) and by mine type 0 to 4.
    /// </summary>
    public static Color[] qualityColors = {
        new Color(1f, 1f, 1f),
        new Color(30 / 255f, 1f, 0f),
        new Color(0f, 112 / 255f, 221 / 255f),
        new Color(163 / 255f, 53 / 255f, 238 / 255f),
        new Color(1f, 128 / 255f, 0f),
        new Color(230 / 255f, 0f, 0f)
    };
    /// <summary>
    /// The same colours as qualityColors, for TMP rich text (color="#RRGGBB").
    /// </summary>
    public static string[] qualityColorStrings = { "#FFFFFF", "#1EFF00", "#0070DD", "#A335EE", "#FF8000", "#E60000" };

    public string runicID = "";
    public float attack = 1;
    public float actualRange = 1;
    public skill inherentSkill;
    public abstractEquipment equipped1;

    public void endOfSecond()
    {

    }

    public void endOfWave()
    {

    }

    public void onEnemySpawn(Enemy e)
    {

    }

    public attackmodifier getAttackModifier()
    {
        return new attackmodifier();
    }

    /// <summary>
    /// target null lets the runic choose one. The flag meanings are read from the callers:
    /// skill strikes pass (true, false, false), spawn reactions (false, true, false) and the heal
    /// shot of Grace (true, false, true). Returns whether an attack was made.
    /// </summary>
    public bool attackAction(float damage, attackmodifier modifier, GameObject target, bool isMainAttack, bool ignoreOthers, bool isHealing, bulletEffect effect = null, int variant = 0)
    {
        return false;
    }

    public void doMultiAttack(float damage, attackmodifier modifier, int count, int maxTargets, bool isMainAttack, bool distinctTargets, bulletEffect effect)
    {

    }

    /// <summary>
    /// angle is in radians.
    /// </summary>
    public void targetlessAttack(float damage, float speed, float angle, attackmodifier modifier, bool canPierce, bulletEffect effect = null)
    {

    }

    public void hitboxAttack(float damage, Vector3 offset, float range, attackmodifier modifier)
    {

    }

    public void loseHealth(float amount, creature source = null)
    {

    }

    public void regenMana(float amount)
    {

    }

    public power findPowerByStr(string id)
    {
        foreach (power p in powers)
        {
            if (p.id == id)
            {
                return p;
            }
        }
        return null;
    }

    public void removePowerByStr(string id)
    {
        power p = findPowerByStr(id);
        while (p != null)
        {
            powers.Remove(p);
            p = findPowerByStr(id);
        }
    }

    /// <summary>
    /// Compared with Elemental.vitalityBuffThresholds.
    /// </summary>
    public float getSkillBoost()
    {
        return 0;
    }

    public bool getValidity()
    {
        return false;
    }

    public List<abstractKind> getRunicClass()
    {
        return new List<abstractKind>();
    }

    public List<abstractKind> getRunicRace()
    {
        return new List<abstractKind>();
    }

    public void absorbXP(runic other, float ratio = 1f, bool fromCrafting = false)
    {

    }

    public bool canMergeBy2()
    {
        return false;
    }

    public bool isEquivalent(runic other)
    {
        return false;
    }

    public bool isEquivalent(string id, int star)
    {
        return false;
    }

    public void resetStarsByStar()
    {

    }

    public void resetAllStats()
    {

    }

    public void sacrificeToEquipment(Vector3 position)
    {

    }

    public void generateAnimatedText(string prefix, string content, string postfix, Color color, float stayTime)
    {

    }

    public override void select()
    {
        base.select();
    }

    public override void unselect()
    {
        base.unselect();
    }

    public override void applyGridAffects(int magnitude)
    {
        base.applyGridAffects(magnitude);
    }

    public override void resetBaseStats()
    {
        base.resetBaseStats();
    }

    public override void acquiredByPlayer()
    {
        base.acquiredByPlayer();
    }

    public override void remove()
    {
        base.remove();
    }
}
