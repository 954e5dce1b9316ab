/*
 * Checks the board, bench, shop, population, merging, selling and levelling of a battle by sending
 * play.type commands and reading screen lines and game state. battle starts a post-tutorial battle
 * at the default difficulty and, when runics are given, restocks the shop with them; at returns
 * the runic under a point, or null over empty ground. Coordinates follow one layout throughout:
 * the bench at y = -16, the shop at y = 13, board rows from y = -7 upward, the crafting slots at y
 * = 4.5, and (15.75, 13) as the sell spot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class boardTests
{
    /// <summary>
    /// A battle at difficulty 1 (the default once the tutorial is done), with the shop stocked
    /// from the given runics.
    /// </summary>
    static void battle(params string[] shop)
    {
        play.start(tutorialDone: true);
        play.type("click startBattle");
        // With no runics given, the shop keeps the stock the battle opened with.
        if (shop.Length > 0)
        {
            List<runicData> list = new List<runicData>();
            foreach (string id in shop)
            {
                list.Add(scene.atlas.getRunicDataByID(id));
            }
            scene.gm.refreshShop(true, list);
            play.type("wait 0.1");
        }
    }

    static runic at(float x, float y)
    {
        GameObject go = Host.Pick(x, y);
        // Checking for null lets at return null for an empty spot instead of throwing.
        return go == null ? null : go.GetComponent<runic>();
    }

    [Fact]
    public void startingABattleLaysOutBoardBenchAndShop()
    {
        battle();
        // A new battle opens with $20 and a Hunter and a Vanguard on the first two bench spots.
        Assert.Equal("cashText: $ 20", play.shown("cashText"));
        Assert.Equal("Hunter", at(-15.75f, -16).runicID);
        Assert.Equal("Vanguard", at(-12.25f, -16).runicID);
        // By integer division, friendlyGrids.Count must be between 25 and 29, and
        // specialGrids.Count exactly 10.
        Assert.Equal(5, scene.gm.friendlyGrids.Count / 5);
        Assert.Equal(7, scene.gm.specialGrids.Count - 3);
        foreach (shopGrid s in scene.gm.shopGrids)
        {
            // The price is (tier + 1) squared: tier 0 costs 1, tier 1 costs 4, tier 2 costs 9.
            Assert.Equal((s.inSlotItem.tier + 1) * (s.inSlotItem.tier + 1), s.price);
            // Each price label must be on screen at its slot's x, formatted with InvariantCulture
            // to match the screen text.
            Assert.Contains("price: $ " + s.price + " at (" + s.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture), play.type("screen"));
        }
    }

    [Fact]
    public void refreshingPaysARisingPriceOrFlickersWhenShort()
    {
        battle();
        // The first refresh costs 1, taking cash from 20 to 19, and raises the next refresh to 2.
        string changed = play.type("key d");
        Assert.Contains("+ cashText: $ 19", changed);
        Assert.Contains("+ refreshPriceText: Refresh $ 2", changed);
        // With $1 against a price of 2 the refresh is refused: the price text turns red, slot (0,
        // 0) keeps its runic and cash stays 1.
        scene.pm.setCash(1);
        runic before = scene.gm.shopGrids[0, 0].GetComponent<shopGrid>().inSlotItem;
        Assert.Contains("+ refreshPriceText: Refresh $ 2 colour #FF0000", play.type("key d"));
        Assert.Equal(before, scene.gm.shopGrids[0, 0].GetComponent<shopGrid>().inSlotItem);
        Assert.Equal("cashText: $ 1", play.shown("cashText"));
    }

    [Fact]
    public void buyingTakesThePriceAndIsRefusedWhenShortOrFull()
    {
        battle("Ghoul", "Acolyte", "Serpant");
        // Buying the Ghoul from the first shop slot costs 4, leaving $16.
        play.type("drag -8.75 13 -15.75 -7");
        Assert.Equal("Ghoul", at(-15.75f, -7).runicID);
        Assert.Contains(at(-15.75f, -7), scene.pm.ownedRunics.ToArray());
        Assert.Equal("cashText: $ 16", play.shown("cashText"));

        // $3 is short of the Acolyte's price, so it stays in its shop slot.
        scene.pm.setCash(3);
        play.type("drag -5.25 13 -12.25 -7");
        Assert.Equal("Acolyte", at(-5.25f, 13).runicID);

        scene.pm.setCash(100);
        // Acquiring these runics and raising the population to its maximum leaves no room, so the
        // Serpant purchase is refused and no cash is taken.
        string[] fill = { "StoneElemental", "TidalCaller", "FrostElemental", "ScoutDrone", "Skeleton Archer", "Engineer", "Cultist", "Gemcutter" };
        foreach (string id in fill)
        {
            scene.pm.acquireRunic(id);
        }
        scene.pm.setCurrentPopulation(scene.pm.getMaxPopulation());
        play.type("drag -1.75 13 -12.25 -7");
        Assert.Equal("Serpant", at(-1.75f, 13).runicID);
        Assert.Equal("cashText: $ 100", play.shown("cashText"));
    }

    [Fact]
    public void placedRunicsCountTowardsPopulationKindsAndStats()
    {
        battle();
        float attack = at(-15.75f, -16).attack;
        // Placing the Hunter counts 1 against a population cap of 4 at level 1.
        play.type("drag -15.75 -16 -15.75 -7");
        Assert.Equal("populationText: Population 1/4", play.shown("populationText"));
        play.type("drag -12.25 -16 -12.25 -7");
        // Key k shows the kinds: both placed runics count as Human, and the Hunter alone as
        // Marksman, level 0 at a count of 1.
        play.type("key k");
        Assert.Equal("Human: Human 2  Level 1", play.shown("Human"));
        Assert.Equal("Marksman: Marksman 1  Level 0", play.shown("Marksman"));
        Assert.True(at(-15.75f, -7).attack > attack);
        float onTile = at(-15.75f, -7).attack;
        // mapGrids[0][2] is the third tile of row 0, x = -8.75; its 0.5 bonus multiplies the
        // attack of the Hunter moved there by 1.5.
        scene.gm.mapGrids[0][2].editStatsBonus(new float[] { 0.5f }, 1);
        play.type("drag -15.75 -7 -8.75 -7");
        Assert.Equal(onTile * 1.5f, at(-8.75f, -7).attack, 3);
    }

    [Fact]
    public void aFullBoardSendsFurtherRunicsToTheBenchUntilTheLevelRises()
    {
        battle("Ghoul", "Acolyte", "Serpant", "Cultist");
        play.type("drag -15.75 -16 -15.75 -7");
        play.type("drag -12.25 -16 -12.25 -7");
        // Hunter, Vanguard, Ghoul and Acolyte fill the board to 4 of 4, so the Serpant bought next
        // goes to the bench instead.
        play.type("drag -8.75 13 -8.75 -7");
        play.type("drag -5.25 13 -5.25 -7");
        play.type("drag -1.75 13 -1.75 -7");
        Assert.Equal("Serpant", at(-1.75f, -16).runicID);
        // Moving it onto the full board is refused; it returns to the bench, now on its first
        // spot.
        play.type("drag -1.75 -16 -15.75 -3.5");
        Assert.Equal("Serpant", at(-15.75f, -16).runicID);
        Assert.Equal("populationText: Population 4/4", play.shown("populationText"));
        // A runic already on the board can still move to another tile while the board is full.
        play.type("drag -15.75 -7 -15.75 0");
        Assert.Equal("Hunter", at(-15.75f, 0).runicID);
        scene.pm.setCash(100);
        // Three XP purchases raise the level, and the population cap with it, to 5.
        play.type("key f");
        play.type("key f");
        play.type("key f");
        play.type("drag -15.75 -16 -15.75 -3.5");
        Assert.Equal("Serpant", at(-15.75f, -3.5f).runicID);
        Assert.Equal("populationText: Population 5/5", play.shown("populationText"));

        // From a crafting slot onto a taken tile with board and bench full: the runic it displaces,
        // dropped where nothing takes it, can still be picked up and sold.
        foreach (runicData rd in scene.atlas.library)
        {
            // Acquires runics from the whole library until hasSpareSpec reports no room.
            if (scene.pm.hasSpareSpec()) scene.pm.acquireRunic(rd.runicID);
        }
        // The bench Serpant goes to the first crafting slot and the Cultist takes the freed bench
        // spot, so bench and board are both full again.
        play.type("drag -15.75 -16 -28 4.5");
        scene.pm.acquireRunic("Cultist");
        runic hunter = at(-15.75f, 0);
        // Dropping the slot runic on the Hunter's tile displaces the Hunter; it is then dragged to
        // (0, -20), where nothing takes it, and from there to the sell spot, which removes it from
        // ownedRunics.
        play.type("drag -28 4.5 -15.75 0");
        play.type("drag -15.75 0 0 -20");
        play.type("drag 0 -20 15.75 13");
        Assert.DoesNotContain(hunter, scene.pm.ownedRunics.ToArray());
    }

    [Fact]
    public void aThirdCopyMergesIntoTheNextStarAndChains()
    {
        battle("Hunter", "Hunter");
        scene.pm.setCash(100);
        // The starting Hunter and two bought copies make three, which merge into one 2-star Hunter
        // with twice the base attack.
        play.type("drag -8.75 13 -8.75 -16");
        play.type("drag -5.25 13 -5.25 -16");
        Assert.Equal(2, Assert.Single(hunters()).star);
        Assert.Equal(2 * scene.atlas.getRunicDataByID("Hunter").baseAttack, hunters()[0].attack);
        // Six more Hunters merge into two further 2-stars, and the three 2-stars chain into one
        // 3-star.
        for (int i = 0; i < 6; i++)
        {
            scene.pm.acquireRunic("Hunter");
        }
        play.type("wait 0.1");
        Assert.Equal(3, Assert.Single(hunters()).star);
    }

    static List<runic> hunters()
    {
        // Collects every owned Hunter; the merge test expects exactly one after each merge.
        List<runic> found = new List<runic>();
        foreach (runic r in scene.pm.ownedRunics)
        {
            if (r.runicID == "Hunter") found.Add(r);
        }
        return found;
    }

    [Fact]
    public void sellingPaysTheSellPriceAndRemovesTheRunic()
    {
        battle();
        // Selling the Vanguard at the sell spot adds $4 to the starting 20, empties its bench spot
        // and leaves only the Hunter owned.
        play.type("drag -12.25 -16 15.75 13");
        Assert.Equal("cashText: $ 24", play.shown("cashText"));
        Assert.Null(at(-12.25f, -16));
        Assert.Single(scene.pm.ownedRunics);
    }

    [Fact]
    public void buyingXPRaisesLevelPopulationAndTierChances()
    {
        battle();
        // One XP purchase costs $4 and gives 4 of the 12 XP needed at level 1.
        Assert.Contains("+ levelText: Level 1  XP 4/12", play.type("key f"));
        Assert.Equal("cashText: $ 16", play.shown("cashText"));
        scene.pm.setCash(200);
        // Holding f for 3 seconds keeps buying; the cap becomes 3 plus the level, and drawChance
        // comes from that level's entry, with level 1 at index 0.
        play.type("hold f 3");
        Assert.True(scene.pm.playerLevel >= 3);
        Assert.Equal("populationText: Population 0/" + (3 + scene.pm.playerLevel), play.shown("populationText"));
        Assert.Equal(scene.atlas.allLevelDatas[scene.pm.playerLevel - 1].chance, scene.pm.drawChance);
    }

    [Fact]
    public void selectingShowsTheInfoPanelAndEmptyGroundClearsIt()
    {
        battle();
        // A right click selects the Hunter and fills the info panel, including its Marksman kind
        // icon; a drag that starts and ends on the same empty point at (25, -20) clears the
        // selection.
        play.type("rclick -15.75 -16");
        Assert.Equal("runicName: Hunter", play.shown("runicName"));
        Assert.StartsWith("runicStats: *  ATK", play.shown("runicStats"));
        Assert.StartsWith("runicSkill: Rapid Shot", play.shown("runicSkill"));
        Assert.Contains("icon(Clone) [image kindsImages/Marksman]", play.type("screen"));
        play.type("drag 25 -20 25 -20");
        Assert.Null(play.shown("runicName"));
        Assert.Null(scene.ui.selectedRunic);
    }

    [Fact]
    public void kindLevelsFollowTheCountOfDifferentRunics()
    {
        // Built as a bare ScriptableObject, outside any battle, so only calculateKindLevel is
        // exercised.
        abstractKind k = ScriptableObject.CreateInstance<Warrior>();
        int[] levels = new int[8];
        for (int n = 0; n < 8; n++)
        {
            k.count = n;
            k.calculateKindLevel();
            levels[n] = k.kindLevel;
        }
        // The kind level is count / 2 by integer division: 0 or 1 gives 0, 2 or 3 gives 1, 6 or 7
        // gives 3.
        Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3, 3 }, levels);
    }
}
