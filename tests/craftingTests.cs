/*
 * Exercises crafting: runics dragged into the crafting slots at y = 4.5 and combined with the c
 * key become equipment, a higher-tier runic or a tier-6 recipe result in the result slot at (-28,
 * -4.5). owned fetches or acquires a runic by ID, drag moves any component from its own position,
 * and slots fills consecutive slots 3.5 apart from x = -28. Later tests cover equipping from the
 * result slot and the backpack, the backpack in card mode, and workshop upgrades.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class craftingTests
{
    /// <summary>
    /// A battle after the tutorial; save, when given, edits the fresh save first.
    /// </summary>
    static void battle(System.Action<playerData> save = null)
    {
        play.start(tutorialDone: true, save: save);
        play.type("click startBattle");
    }

    static T at<T>(float x, float y) where T : Component
    {
        GameObject go = Host.Pick(x, y);
        // Checking for null makes at return null over an empty point instead of throwing.
        return go == null ? null : go.GetComponent<T>();
    }

    /// <summary>
    /// The owned runic of that ID, acquired onto the bench if there is none.
    /// </summary>
    static runic owned(string id)
    {
        foreach (runic r in scene.pm.ownedRunics)
        {
            // Returns the first match, so with duplicates the earlier owned runic is used.
            if (r.runicID == id) return r;
        }
        scene.pm.acquireRunic(id);
        // After the wait, the last entry of ownedRunics is taken to be the runic just acquired.
        play.type("wait 0.1");
        return (runic)scene.pm.ownedRunics[scene.pm.ownedRunics.Count - 1];
    }

    static string drag(Component from, float x, float y)
    {
        Vector3 p = from.transform.position;
        // Starts the drag from the component's current world position, so callers need only give
        // the target.
        return play.type(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", p.x, p.y, x, y));
    }

    /// <summary>
    /// The runics into the crafting slots, left to right.
    /// </summary>
    static void slots(params string[] ids)
    {
        for (int i = 0; i < ids.Length; i++)
        {
            // Slot i is at x = -28 + 3.5i, so the third runic goes to (-21, 4.5).
            drag(owned(ids[i]), -28 + 3.5f * i, 4.5f);
        }
    }

    [Fact]
    public void oneRunicBecomesEquipmentAndSpendsACraftUntilNoneAreLeft()
    {
        battle();
        Assert.Equal("craftText: Crafts left 3", play.shown("craftText"));
        // Kept to check that crafting destroys it; Unity's == reports a destroyed object as equal
        // to null.
        runic hunter = owned("Hunter");
        slots("Hunter");
        // Runics in crafting slots do not count towards the population.
        Assert.Equal("populationText: Population 0/4", play.shown("populationText"));
        string changed = play.type("key c");
        Assert.Contains("+ craftText: Crafts left 2", changed);
        // One runic and the c key spend a craft and leave equipment carrying that runic's Rapid
        // Shot in the result slot.
        Assert.Contains("+ image skillsImages/RapidShot at (-28, -4.5)", changed);
        Assert.True(hunter == null);
        Assert.Single(scene.pm.ownedRunics);
        abstractEquipment e = at<abstractEquipment>(-28, -4.5f);
        Assert.Equal("RapidShot", e.appliedSkill.skillID);
        Assert.Equal(e, scene.gm.resultingGrids.placedObject);

        // With no crafts left the key only turns the craft text red, and the Vanguard stays in its
        // slot.
        scene.pm.setCraftingAvaliable(0);
        slots("Vanguard");
        Assert.Contains("+ craftText: Crafts left 0 colour #FF0000", play.type("key c"));
        Assert.Equal("Vanguard", at<runic>(-28, 4.5f).runicID);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void twoRunicsGiveOneOfAHigherTierWithTheirXPToDragOutWhenThereIsRoom()
    {
        battle();
        // XP of 100 and 25 give a tier 2 runic with 100 XP whose inherent skill is at level 2.
        owned("Hunter").xp = 100;
        owned("Vanguard").xp = 25;
        slots("Hunter", "Vanguard");
        Assert.Contains("+ craftText: Crafts left 2", play.type("key c"));
        runic made = at<runic>(-28, -4.5f);
        Assert.Equal(2, made.tier);
        Assert.Equal(100, made.xp, 3);
        Assert.Equal(2, made.inherentSkill.level);
        // Both ingredients are consumed, and the result is not owned until dragged out.
        Assert.Empty(scene.pm.ownedRunics);

        // Filling the bench and the population leaves no room, so the drag out is refused and the
        // runic stays in the result slot; with the population at 0 the same drag places it and
        // makes it owned.
        foreach (runicData rd in scene.atlas.library)
        {
            if (scene.pm.hasSpareSpec()) scene.pm.acquireRunic(rd.runicID);
        }
        scene.pm.setCurrentPopulation(scene.pm.getMaxPopulation());
        drag(made, -15.75f, -7);
        Assert.Equal(made, at<runic>(-28, -4.5f));
        Assert.False(scene.pm.ownedRunics.Contains(made));

        scene.pm.setCurrentPopulation(0);
        drag(made, -15.75f, -7);
        Assert.Equal(made, at<runic>(-15.75f, -7));
        Assert.True(scene.pm.ownedRunics.Contains(made));
    }

    [Fact]
    public void theBattleEndTakesTheCraftedRunicAndTheSelectedRunicsPanelWithIt()
    {
        // A crafted runic left in the result slot and a runic open in the info panel must both be
        // gone after returning to the menu and starting a new battle.
        battle();
        slots("Vanguard");
        play.type("key c");
        play.type("drag -15.75 -16 -15.75 -7");
        play.type("rclick -15.75 -7");
        Assert.NotNull(at<placeableObject>(-28, -4.5f));
        Assert.NotNull(play.shown("runicName"));
        play.type("key escape");
        play.type("click backToMenuButton");
        play.type("click backToMenu");
        play.type("click startBattle");
        Assert.Null(at<placeableObject>(-28, -4.5f));
        Assert.Null(play.shown("runicName"));
    }

    [Fact]
    public void twoRunicsDrawTheTierAboveOneOfTheirTiers()
    {
        battle();
        // owned acquires a fresh Hunter and Crescent on each loop, since crafting consumes them;
        // clearing the result slot and resetting crafts to 3 lets the next loop craft.
        HashSet<int> tiers = new HashSet<int>();
        for (int i = 0; i < 20; i++)
        {
            slots("Hunter", "Crescent");
            play.type("key c");
            runic made = at<runic>(-28, -4.5f);
            tiers.Add(made.tier);
            scene.gm.resultingGrids.placedObject = null;
            Object.Destroy(made.gameObject);
            scene.pm.setCraftingAvaliable(3);
        }
        // Every tier must be 2, 3 or 4, and at least two of them must appear, so one fixed outcome
        // fails.
        Assert.Subset(new HashSet<int> { 2, 3, 4 }, tiers);
        Assert.True(tiers.Count > 1);
    }

    [Fact]
    public void threeRunicsInAnyOrderGiveTheTierSixOfAnUnlockedRecipe()
    {
        // Card 5 is a forbidden pack, which unlocks the tier-6 recipe used here.
        battle(d => d.cardBonuses = new[] { 5 });
        slots("Vanguard", "Hunter", "KingSlayer");
        // Vanguard, Hunter and KingSlayer match no unlocked recipe, so nothing is made and no
        // craft is spent.
        play.type("key c");
        Assert.Null(at<runic>(-28, -4.5f));
        Assert.Equal("craftText: Crafts left 3", play.shown("craftText"));

        // The Vanguard goes back to the bench and Web Builder takes its slot, giving Web Builder,
        // Hunter and KingSlayer, which craft the tier-6 DoomBringer.
        drag(owned("Vanguard"), -15.75f, -16);
        slots("Web Builder");
        Assert.Contains("+ craftText: Crafts left 2", play.type("key c"));
        Assert.Equal("DoomBringer", at<runic>(-28, -4.5f).runicID);
        Assert.Equal(6, at<runic>(-28, -4.5f).tier);
    }

    [Fact]
    public void aLockedRecipeCraftsNothing()
    {
        battle();
        // The same three runics without the card bonus craft nothing.
        slots("Web Builder", "KingSlayer", "Hunter");
        play.type("key c");
        Assert.Null(at<runic>(-28, -4.5f));
        Assert.Equal("craftText: Crafts left 3", play.shown("craftText"));
    }

    [Fact]
    public void anOccupiedResultSlotLetsOnlyOneRunicCraft()
    {
        battle();
        slots("Hunter", "Vanguard");
        play.type("key c");
        runic made = at<runic>(-28, -4.5f);
        slots("Acolyte", "Serpant");
        // With the result slot still taken, the two-runic craft does nothing: no craft is spent,
        // the result is unchanged and the Acolyte stays in the first slot.
        Assert.DoesNotContain("craftText", play.type("key c"));
        Assert.Equal(made, at<runic>(-28, -4.5f));
        Assert.Equal("Acolyte", at<runic>(-28, 4.5f).runicID);
    }

    [Fact]
    public void equipmentFromTheResultSlotOrTheBackpackEquipsARunic()
    {
        battle();
        runic vanguard = owned("Vanguard");
        // The Vanguard is placed first, so equipment dropped on its tile equips it.
        drag(vanguard, -15.75f, -7);
        float attack = vanguard.attack;
        slots("Crescent");
        play.type("key c");
        abstractEquipment deft = at<abstractEquipment>(-28, -4.5f);
        // Dropping Deft from the result slot onto the Vanguard's tile removes its image, fills
        // equipped1 and makes the Vanguard the skill's owner.
        Assert.Contains("- image skillsImages/Deft at (-28, -4.5)", play.type("drag -28 -4.5 -15.75 -7"));
        Assert.Equal(deft, vanguard.equipped1);
        Assert.Equal(vanguard, deft.appliedSkill.Owner);
        Assert.True(vanguard.attack > attack);

        runic hunter = owned("Hunter");
        drag(hunter, -12.25f, -7);
        attack = hunter.attack;
        // Two items go into the backpack; key b opens it with one card per item, and pressing b
        // again closes it.
        scene.pm.knapsackpanel.getItem(scene.atlas.allEquipmentsLibrary.Find(d => d.equipmentID == "IronSword"));
        scene.pm.knapsackpanel.getItem(scene.atlas.getRunicDataByID("Ghoul"));
        string opened = play.type("key b");
        Assert.Contains("+ cardName: Iron Sword", opened);
        Assert.Contains("+ cardName: Ghoul", opened);
        play.type("uidrag IronSword -12.25 -7");
        play.type("key b");
        Assert.Equal("IronSword", hunter.equipped1.data.equipmentID);
        Assert.True(hunter.attack > attack);
        // A runic dragged from the backpack lands on the board and becomes owned, leaving the
        // backpack empty.
        play.type("uidrag Ghoul -8.75 -7");
        Assert.Equal("Ghoul", at<runic>(-8.75f, -7).runicID);
        Assert.True(scene.pm.ownedRunics.Contains(at<runic>(-8.75f, -7)));
        Assert.Equal(0, scene.pm.knapsackpanel.transform.childCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void aBackpackItemUsedInCardModeIsNoCardDiscarded()
    {
        play.start(tutorialDone: true);
        play.type("click cardModeToggle");
        play.type("click startBattle");
        scene.pm.knapsackpanel.getItem(scene.atlas.getRunicDataByID("Ghoul"));
        play.type("key b");
        // In card mode a runic played from the backpack is not counted as a discarded card.
        play.type("uidrag Ghoul -8.75 -7");
        Assert.Equal("Ghoul", at<runic>(-8.75f, -7).runicID);
        Assert.Equal("discardCount: 0", play.shown("discardCount"));
    }

    [Fact]
    public void theWorkshopSellsUpgradesThatRaiseEveryRunic()
    {
        battle();
        runic hunter = owned("Hunter");
        float attack = hunter.attack;
        // Key w opens the workshop; the first attack upgrade costs $5 and adds 10% to every
        // runic's attack, and the next costs $10.
        Assert.Contains("+ upgradeAttackText: ATK +0%  Upgrade $ 5", play.type("key w"));
        string changed = play.type("click upgradeAttack");
        Assert.Contains("+ cashText: $ 15", changed);
        Assert.Contains("+ upgradeAttackText: ATK +10%  Upgrade $ 10", changed);
        Assert.Equal(attack * 1.1f, hunter.attack, 3);
        scene.pm.setCash(9);
        // With $9 against the $10 price the click changes neither cash nor attack.
        Assert.DoesNotContain("upgradeAttackText", play.type("click upgradeAttack"));
        Assert.Equal("cashText: $ 9", play.shown("cashText"));
        Assert.Equal(attack * 1.1f, hunter.attack, 3);
    }
}
