/*
 * These tests cover runes from start to finish. They check how a battle's score sets a rune's
 * tier, entries and sizes, and the rune page where runes are dragged onto slots, upgraded with
 * rune energy, shattered or put back. They also check the buffs the placed runes add up to. The
 * rune helper builds a rune from a 1000 score and then overrides its tier, id and entries, so
 * every entry has size 0.5 at level 10. Slot numbers start at 1 and equal the equipped value saved
 * on a rune. save() reads back the JSON file the game writes, to prove each change was stored.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// playerData.techtree indices used in saves: 17 runeSlots, 19 unlockRunes.
/// </summary>
public class runesTests
{
    /// <summary>
    /// A rune of the given tier whose entries raise the given buffs by half a point per level.
    /// </summary>
    static runeData rune(int tier, params int[] entries)
    {
        // Building from a 1000 score gives level 10, so each 0.5 entry is worth 10 × 0.5 = 5.
        runeData r = new runeData(1000);
        r.tier = tier;
        r.runeSpoilID = "rune" + tier;
        r.entries = entries;
        r.sizes = new float[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            r.sizes[i] = 0.5f;
        }
        return r;
    }

    static runeSlot slot(int number)
    {
        // Slot numbers start at 1 while allRuneSlots starts at 0. On the page the slots sit at x =
        // -7, -3.5, 0, 3.5 and 7.
        return scene.pm.ownedRunePage.allRuneSlots[number - 1];
    }

    static string save()
    {
        return File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "playerData.json"));
    }

    [Fact]
    public void aBattleEndingAtAThousandOrMoreGivesARuneShownInTheSpoilsAndTheOwnedRunes()
    {
        play.start(tutorialDone: true, save: d => d.techtree[19] = 1);
        play.type("click difficultyUp");
        play.type("click startBattle");
        // Setting the wave number to 49 before starting a wave, then killing every enemy, pushes
        // the score to 1000 or more at difficulty 1.
        waveManager.waveNumber = 49;
        scene.gm.GetComponent<waveManager>().waveStart(null);
        play.type("wait 0.02");
        foreach (Enemy e in scene.gm.enemiesList.ToArray())
        {
            // The damage is far above any enemy's health. ToArray copies the list, because deaths
            // can remove enemies while the loop runs.
            e.takeDamage(1e6f, null);
        }
        Assert.True(scene.pm.score >= 1000);
        play.type("key escape");
        string end = play.type("click backToMenuButton");
        Assert.Contains("+ rune1: Plain Rune", end);
        Assert.Contains("+ rune1 [image runeImages/rune1]", end);
        Assert.Single(scene.pm.ownedRunes);
        Assert.Equal(10, scene.pm.ownedRunes[0].level);
        Assert.Single(scene.pm.ownedRunes[0].entries);
        play.type("wait 1");
        Assert.Contains("\"runeSpoilID\":\"rune1\"", save());

        play.type("click backToMenu");
        string page = play.type("click runePageButton");
        Assert.Contains("+ rune1: Plain Rune", page);
        // By default slot 3 is open and slot 4 is grey, because it is locked.
        Assert.Contains("+ runeSlot3 runeSlot at (0, 0)", page);
        Assert.Contains("+ runeSlot4 runeSlot colour #7F7F7F at (3.5, 0)", page);

        // Below a thousand, or with runes locked, no rune.
        play.type("click closeRunePage");
        play.type("click startBattle");
        play.type("key escape");
        play.type("click backToMenuButton");
        Assert.Single(scene.pm.ownedRunes);
        // The battle above scored nothing, so no second rune was given. A new start without
        // techtree[19] then locks runes, so even a 5000 score gives none.
        play.start(tutorialDone: true);
        play.type("click startBattle");
        scene.pm.setScore(5000);
        play.type("key escape");
        play.type("click backToMenuButton");
        Assert.Empty(scene.pm.ownedRunes);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void aRuneDraggedOntoAnOpenSlotGivesItsBuffsInTheNextBattleAndIsPutBack()
    {
        play.start(tutorialDone: true, save: d => d.ownedRunes.Add(rune(2, 0, 13)));
        Assert.Contains("+ rune2: Fine Rune colour #1EFF00", play.type("click runePageButton"));

        // A locked slot refuses it: it stays among the owned runes.
        play.type("uidrag rune2 3.5 0");
        // Slot 4 is locked, so the rune stays in the owned list and no slot holds it.
        Assert.Null(slot(4).placedRune);
        Assert.Equal("rune2: Fine Rune colour #1EFF00", play.shown("rune2"));

        // On its slot, grey while the pointer is over it (placeableObject's hover tint).
        string placed = play.type("uidrag rune2 -3.5 0");
        Assert.Contains("+ image runeImages/rune2 colour #7F7F7F at (-3.5, 0)", placed);
        Assert.Contains("- rune2: Fine Rune colour #1EFF00", placed);
        // It landed on slot 2 at x = -3.5, so equipped holds 2. Its entries 0 and 13 each add 5.
        Assert.Equal(2, scene.pm.ownedRunes[0].equipped);
        Assert.Contains("\"equipped\":2", save());
        Assert.Equal(5, scene.pm.ownedRunePage.allRuneBuff.buffs[0]);
        Assert.Equal(5, scene.pm.ownedRunePage.allRuneBuff.buffs[13]);
        string shown = play.type("rclick -3.5 0");
        Assert.Contains("+ runeTitle: Fine Rune", shown);
        Assert.Contains("+ runeStats: Level 10 / +5% attack / +5 cash per wave", shown);
        Assert.Contains("+ putBackRune [button]", shown);

        // In battle: 5% more attack, and 5 cash at the end of each wave (as in the end-of-wave test in wavesTests).
        play.type("click closeRunePage");
        play.type("click difficultyUp");
        play.type("click startBattle");
        // An attack buff of 5 adds 5%, so a base of 1 becomes 1.05.
        Assert.Equal(1.05f, scene.pm.calcAttackMult(1, new string[0]), 4);
        play.type("drag -12.25 -16 -1.75 0");
        scene.gm.GetComponent<waveManager>().waveStart(new waveSpecifier(5, 1, new[] { 0 }, new[] { 0 }, new[] { 1 }, false));
        play.type("wait 1");
        foreach (Enemy e in scene.gm.enemiesList.ToArray())
        {
            e.takeDamage(1e6f, null);
        }
        Assert.Contains("+ cashText: $ 27", play.type("wait 0.1"));
        play.type("key escape");
        play.type("click backToMenuButton");
        play.type("wait 1");
        play.type("click backToMenu");

        // Put back: among the owned runes again, the buffs gone.
        play.type("click runePageButton");
        play.type("rclick -3.5 0");
        string back = play.type("click putBackRune");
        Assert.Contains("- image runeImages/rune2 colour #7F7F7F at (-3.5, 0)", back);
        Assert.Contains("+ rune2: Fine Rune colour #1EFF00", back);
        Assert.Equal(0, scene.pm.ownedRunes[0].equipped);
        // With no rune placed, all 17 buffs are zero.
        Assert.Equal(new float[17], scene.pm.ownedRunePage.allRuneBuff.buffs);
        Assert.Contains("\"equipped\":0", save());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void upgradingCostsRuneEnergyAndRaisesTheLevelShatteringGivesEnergy()
    {
        play.start(tutorialDone: true, save: d => { d.runeEnergy = 15; d.ownedRunes.Add(rune(1, 0)); });
        play.type("click runePageButton");
        string shown = play.type("click rune1");
        Assert.Contains("+ runeStats: Level 10 / +5% attack", shown);
        // The asserted costs fit 10 × tier × (upgrades + 1), and the shatter gain is half of that.
        // Tier 1 with no upgrades costs 10 and gives 5 back.
        Assert.Contains("+ upgradeCost: <sprite=\"runeEnergy\" index=0> 10", shown);
        Assert.Contains("+ shatterGain: <sprite=\"runeEnergy\" index=0> + 5", shown);
        Assert.Contains("+ putBackRune [button greyed]", shown);

        shown = play.type("click upgradeRune");
        Assert.Contains("+ runeEnergyText: <sprite=\"runeEnergy\" index=0>5", shown);
        // One upgrade takes the level from 10 to 11, so the entry becomes 11 × 0.5 = 5.5%. The
        // next cost is 20, shown red because only 5 energy is left.
        Assert.Contains("+ runeStats: Level 11 / +5.5% attack", shown);
        Assert.Contains("+ upgradeCost: <sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> 20 colour #FF0000", shown);
        Assert.Contains("+ upgradeRune [button greyed]", shown);
        Assert.Contains("\"upgrades\":1", save());

        // Refused when short, even if asked directly.
        scene.pm.ownedRunes[0].upgrade();
        Assert.Equal(1, scene.pm.ownedRunes[0].upgrades);
        Assert.Equal(5, scene.pm.runeEnergy);

        shown = play.type("click shatterRune");
        // Shattering gives half of 20, so the energy goes from 5 to 15.
        Assert.Contains("+ runeEnergyText: <sprite=\"runeEnergy\" index=0>15", shown);
        Assert.Contains("- rune1: Plain Rune", shown);
        Assert.Contains("- runeStats: Level 11 / +5.5% attack", shown);
        Assert.Empty(scene.pm.ownedRunes);
        Assert.Contains("\"ownedRunes\":[]", save());

        // A placed rune shatters off its slot.
        scene.pm.receiveRune(rune(3, 6, 7, 8));
        play.type("click closeRunePage");
        play.type("click runePageButton");
        play.type("uidrag rune3 -7 0");
        play.type("rclick -7 0");
        shown = play.type("click shatterRune");
        Assert.Contains("- image runeImages/rune3 colour #7F7F7F at (-7, 0)", shown);
        // A tier 3 rune with no upgrades would cost 30 to upgrade, so shattering it gives 15,
        // taking the energy from 15 to 30. The slot is emptied and the buffs are cleared.
        Assert.Contains("+ runeEnergyText: <sprite=\"runeEnergy\" index=0>30", shown);
        Assert.Null(slot(1).placedRune);
        Assert.Equal(new float[17], scene.pm.ownedRunePage.allRuneBuff.buffs);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void theScoreSetsTheTierTheEntriesAndTheirSize()
    {
        play.start();
        runeData plain = new runeData(1000);
        // A 1000 score makes tier 1, with one entry of size 0.5 at level 10, worth 5.
        Assert.Equal(new object[] { 1, "rune1", 1, 10 }, new object[] { plain.tier, plain.runeSpoilID, plain.entries.Length, plain.level });
        Assert.Equal(0.5f, plain.sizes[0]);
        Assert.Equal(5, plain.entryValue(0));
        runeData rare = new runeData(4000);
        // 4000 is the lowest score for tier 3 and 3999 still gives tier 2. Tier 3 has three
        // different entries, each of size 1.
        Assert.Equal(new object[] { 3, "rune3", 3 }, new object[] { rare.tier, rare.runeSpoilID, rare.entries.Length });
        Assert.Equal(new float[] { 1, 1, 1 }, rare.sizes);
        Assert.Equal(3, new System.Collections.Generic.HashSet<int>(rare.entries).Count);
        Assert.Equal(2, new runeData(3999).tier);
        runeData legendary = new runeData(100000);
        Assert.Equal(5, legendary.tier);
        Assert.Equal(5, legendary.sizes[0]);
        foreach (int e in legendary.entries)
        {
            // A tier 5 rune never rolls entries 5, 9 or 10.
            Assert.DoesNotContain(e, new[] { 5, 9, 10 });
        }
        // Tier 5 takes the colour at index 4 of runic.qualityColors.
        Assert.Equal(runic.qualityColors[4], legendary.getRuneColor());
    }

    [Fact]
    public void theLevelIsTheTechTreesBasePlusTheUpgradesAndCostsGrowWithBoth()
    {
        play.start(save: d => d.techtree[24] = 2);
        // techtree[24] at level 2 raises the base level from 10 to 12. Full-tree level 1 gives 11
        // in techTreeTests.
        Assert.Equal(12, playerManager.runeLevelBase);
        runeData r = rune(2, 0);
        r.upgrades = 3;
        r.calcLevel();
        // Level 15 is the base of 12 plus 3 upgrades, so the entry is 15 × 0.5 = 7.5. The cost is
        // 10 × 2 × 4 = 80, and shattering gives half, 40.
        Assert.Equal(15, r.level);
        Assert.Equal(7.5f, r.entryValue(0));
        Assert.Equal(80, r.calcUpgradeCost());
        Assert.Equal(40, r.calcShatterGain());
        Assert.Equal(10, rune(1, 0).calcUpgradeCost());
        Assert.Equal(50, rune(5, 0).calcUpgradeCost());
    }

    [Fact]
    public void theBuffsAreTheSumOfTheRunesOnTheSlotsAndMoreSlotsOpenInTheTechTree()
    {
        play.start(save: d =>
        {
            // Level 2 of techtree[17] opens slot 5. Rune 0 goes on slot 1 and rune 1 on slot 5,
            // while rune 2 stays off the page.
            d.techtree[17] = 2;
            d.ownedRunes.Add(rune(2, 0, 13));
            d.ownedRunes.Add(rune(1, 0));
            d.ownedRunes.Add(rune(1, 8));
            d.ownedRunes[0].equipped = 1;
            d.ownedRunes[1].equipped = 5;
        });
        string page = play.type("click runePageButton");
        Assert.Contains("+ image runeImages/rune2 colour #1EFF00 at (-7, 0)", page);
        Assert.Contains("+ image runeImages/rune1 at (7, 0)", page);
        Assert.Contains("+ rune1: Plain Rune", page);
        Assert.False(slot(5).locked);
        float[] buffs = scene.pm.ownedRunePage.allRuneBuff.buffs;
        // Entry 0 sums 5 from each placed rune, giving 10. Entry 13 comes only from the tier 2
        // rune, and entry 8 is 0 because its rune is unplaced.
        Assert.Equal(10, buffs[0]);
        Assert.Equal(5, buffs[13]);
        Assert.Equal(0, buffs[8]);

        // Damage reduction is capped at 80% wherever the sum goes.
        scene.pm.ownedRunes[2].sizes[0] = 10;
        rune placed = Object.Instantiate(scene.pm.rune).GetComponent<rune>();
        placed.runedata = scene.pm.ownedRunes[2];
        slot(3).acceptRune(placed);
        scene.pm.ownedRunePage.updateBuff();
        // A size of 10 at level 10 puts 100 in buff 8. Damage taken is 100 × (1 - 0.8) = 20, so
        // the reduction stops at 80%.
        Assert.Equal(100, scene.pm.ownedRunePage.allRuneBuff.buffs[8]);
        Assert.Equal(20, scene.pm.calculateDamageRunicsTaken(100), 3);
        Assert.Empty(Host.Errors);
    }
}
