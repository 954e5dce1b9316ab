using UnityEngine;

/// <summary>
/// A piece of equipment on the board: made on the result slot by crafting a runic alone, or
/// dragged out of the backpack. Dropped on an owned runic that wears none, it equips it (the
/// runic's equipped1) and its appliedSkill works for the wearer as the wearer's own skill does;
/// dropped anywhere else, it goes into the backpack.
/// </summary>
public class abstractEquipment : placeableObject
{
    public skill appliedSkill;
    public equipmentData data;

    /// <summary>
    /// Makes its skill from the data, under it: the crafted runic's skill at the data's level, or
    /// an equipmentSkill raising the library item's stat.
    /// </summary>
    public void applyEquipmentData(equipmentData data)
    {
        this.data = data;
        if (appliedSkill != null)
        {
            Destroy(appliedSkill.gameObject);
        }
        appliedSkill = Instantiate(Resources.Load<skill>("skillsPrefab/" + (data.fromRunic ? data.equipmentID : nameof(equipmentSkill))), transform);
        appliedSkill.skillID = data.equipmentID;
        appliedSkill.Init();
        // A library item's skill has no skill text for setLevel to fill in; its level is 1.
        if (appliedSkill is equipmentSkill)
        {
            ((equipmentSkill)appliedSkill).setStat(data.equipmentID);
        }
        else
        {
            appliedSkill.setLevel(data.level);
        }
        iconImage.GetComponent<SpriteRenderer>().sprite = data.getSprite();
    }

    /// <summary>
    /// Dragged out of the backpack (DragCardCommand): it lands where it was dropped.
    /// </summary>
    public override void acquiredByPlayer()
    {
        if (forceDragging)
        {
            endDragging();
        }
    }

    public override void endDragging()
    {
        Vector3 mouse = utils.mouse2World(theCamera, Input.mousePosition);
        isdragging = dragged = forceDragging = forceShift = false;
        gamemanager.isDraggingObject = gamemanager.isForceDragging = false;
        foreach (runic r in playermanager.ownedRunics)
        {
            if (r.equipped1 == null && r.placedgrid != null && r.placedgrid.isOnGrid(mouse))
            {
                equip(r);
                return;
            }
        }
        playermanager.knapsackpanel.getItem(data);
        Destroy(gameObject);
    }

    /// <summary>
    /// The wearer takes its skill (grid effects, stats and hooks); the equipment itself goes
    /// hidden under the wearer.
    /// </summary>
    public void equip(runic r)
    {
        bool onBoard = r.placedgrid != null && r.placedgrid.isValidGrid;
        if (onBoard)
        {
            r.applyGridAffects(-1);
        }
        r.equipped1 = this;
        appliedSkill.Owner = r;
        appliedSkill.transform.parent = r.transform;
        transform.parent = r.transform;
        gameObject.SetActive(false);
        appliedSkill.onApplyedToRunic();
        if (onBoard)
        {
            r.applyGridAffects(1);
        }
        r.resetBaseStats();
    }
}

/// <summary>
/// The skill of a library item: it raises one stat by its amount, scaled by level like any
/// skill's stats bonus. The items in stat order: attack, armor, health, range, attack speed, and
/// mana, which comes each second.
/// </summary>
public class equipmentSkill : skill
{
    static string[] ids = { "IronSword", "OakShield", "RubyAmulet", "HunterBow", "SwiftBoots", "SageStaff" };
    static float[] amounts = { 4, 2, 40, 1, 0.2f, 5 };

    public void setStat(string id)
    {
        int i = System.Array.IndexOf(ids, id);
        if (i >= 0)
        {
            statsBonus[i] = amounts[i];
            hasStatsBonus = true;
        }
    }

    public override void triggerEndOfSec()
    {
        Owner.regenMana(statsBonus[5]);
    }
}
