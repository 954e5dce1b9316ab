/*
 * These tests cover the tech tree, the shop and persistence. They check node prices, locks and
 * upgrades through the tech tree panel, node effects on a fully levelled tree, rebuilding the
 * scene from the saved files, time flasks earned from real elapsed time, and shop chests that
 * reveal their spoils over time. index() looks up a node's position by key, so tests do not depend
 * on the node order. now() gives Unix seconds, matching the saved lastTimeFlaskCollection.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// playerData.techtree indices used in saves: 18 flaskTick, 20 unlockTimeFlask, 22 miningAbility.
/// </summary>
public class techTreeTests
{
    static int index(string key)
    {
        return scene.pm.ownedTechTree.allNodes.FindIndex(n => n.key == key);
    }

    static long now()
    {
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    [Fact]
    public void aNodeShowsItsPricesAndUpgradesForTheNextBattle()
    {
        play.start(tutorialDone: true, save: d => d.souls = 25);
        play.type("click techTreeButton");
        string shown = play.type("click attackBonus");
        Assert.Contains("+ nodeName: Sharp Edges", shown);
        Assert.Contains("+ nodeLevel: L 0 / 5", shown);
        Assert.Contains("+ UpgradeText: LOCKED", shown);
        // The price is red in both places where it exceeds the souls held: 30 against 25 here, and
        // 40 against 5 after the upgrade.
        Assert.Contains("+ Price: 30 colour #FF0000", shown);
        Assert.Contains("+ upgradeNode [button greyed]", shown);

        shown = play.type("click startingCash");
        Assert.Contains("+ UpgradeText: UPGRADE", shown);
        Assert.Contains("+ Price: 20\n", shown);
        Assert.Contains("+ upgradeNode [button]", shown);
        shown = play.type("click upgradeNode");
        // The first level costs 20, taking 25 souls to 5. The next level costs 2 × 20 = 40.
        Assert.Contains("+ soulText: <sprite=\"soul\" index=0>5", shown);
        Assert.Contains("+ nodeLevel: L 1 / 5", shown);
        Assert.Contains("+ nodeBuff: +2", shown);
        Assert.Contains("+ Price: 40 colour #FF0000", shown);

        play.type("click unlockTimeFlask");
        // The first click only selects the node. The added souls then pay for it.
        scene.pm.getSoul(100, false);
        play.type("click unlockTimeFlask");
        shown = play.type("click upgradeNode");
        Assert.Contains("+ UpgradeText: MAX", shown);
        Assert.Contains("+ nodeBuff: <sprite=\"check\" index=0 color=\"#00FF31\">", shown);
        Assert.True(scene.pm.unlockedTimeFlask);

        // A drag on empty space closes the node panel.
        play.type("drag 0 0 0 0");
        Assert.Null(play.shown("nodeName"));
        play.type("click closeTechTree");
        play.type("click startBattle");
        // A battle starts with 20 cash, and startingCash level 1 adds 2.
        Assert.Equal("cashText: $ 22", play.shown("cashText"));
    }

    [Fact]
    public void progressSurvivesARestart()
    {
        play.start(tutorialDone: true, save: d =>
        {
            d.souls = 50; d.mines = new float[] { 1, 2, 3, 4, 5 }; d.enemyShards = 6; d.timeFlask = 7; d.runeEnergy = 8;
            d.crystals = new int[] { 0, 1, 0, 0, 2 }; d.maxWaves[1] = 12; d.stars[1] = 2; d.cardBonuses = new int[] { 3 };
            d.ownedRunes.Add(new runeData(1500) { runeSpoilID = "rune2", equipped = 2 });
        });
        play.type("click techTreeButton");
        play.type("click startingCash");
        play.type("click upgradeNode");

        // Rebuilding the scene reloads everything from the streaming-assets save. The values
        // checked below therefore come from disk, including the 50 - 20 = 30 souls left after the
        // upgrade.
        scene.build(Application.streamingAssetsPath);
        Host.Run(0.5f);
        playerManager p = scene.pm;
        Assert.Equal(30, p.soul);
        Assert.Equal(new float[] { 1, 2, 3, 4, 5 }, p.mines);
        Assert.Equal(new float[] { 6, 7, 8 }, new float[] { p.enemyShards, p.timeFlask, p.runeEnergy });
        Assert.Equal(new int[] { 0, 1, 0, 0, 2 }, p.crystals);
        Assert.Equal(12, p.maxWaves[1]);
        Assert.Equal(2, p.stars[1]);
        Assert.Equal(new int[] { 3 }, p.cardsBonuses);
        Assert.Equal(1500, p.ownedRunes[0].score);
        Assert.Equal("rune2", p.ownedRunes[0].runeSpoilID);
        Assert.Equal(2, p.ownedRunes[0].equipped);
        Assert.Equal(1, p.ownedTechTree.allNodes[index("startingCash")].level);
        // The tree saves as 44 levels, one for each node.
        Assert.Equal(44, p.ownedTechTree.toIntArr().Length);
    }

    [Fact]
    public void flasksAccrueWithRealTimeOnceUnlocked()
    {
        // 2500 seconds have passed: two full 1200-second ticks plus 100.
        long last = now() - 2 * 1200 - 100;
        play.start(tutorialDone: true, save: d => { d.timeFlask = 1; d.lastTimeFlaskCollection = last; });
        play.type("wait 1");
        // While the flask is locked, nothing accrues.
        Assert.Equal(1, scene.pm.timeFlask);

        play.start(tutorialDone: true, save: d => { d.timeFlask = 1; d.lastTimeFlaskCollection = last; d.techtree[20] = 1; });
        Assert.Contains("+ timeFlaskText: <sprite=\"timeFlask\" index=0>3", play.type("wait 1"));
        // Unlocked, it adds 2 flasks, taking the count from 1 to 3. The collection time moves
        // forward by exactly 2400 and not to now, so the 100 spare seconds count toward the next
        // tick. The second wait adds nothing.
        Assert.Equal(last + 2400, scene.pm.timeFlaskCollectedTime);
        play.type("wait 1");
        Assert.Equal(3, scene.pm.timeFlask);

        play.start(tutorialDone: true, save: d => { d.lastTimeFlaskCollection = last; d.techtree[20] = 1; d.techtree[18] = 5; });
        play.type("wait 1");
        // flaskTick level 5 cuts a tick to 600 seconds. Full-tree level 1 gives 1080, so each
        // level cuts 120. 2500 seconds make 4 full ticks, so 0 becomes 4.
        Assert.Equal(600, scene.pm.timeFlaskTicks, 2);
        Assert.Equal(4, scene.pm.timeFlask);
    }

    [Fact]
    public void aChestIsPaidRevealsItsSpoilsAndEmptiesOnClose()
    {
        play.start(tutorialDone: true, save: d => { d.souls = 600; d.crystals[1] = 1; });
        string shown = play.type("click shopButton");
        Assert.Contains("+ smallChestSouls [button]", shown);
        Assert.Contains("+ bigChestSouls [button greyed]", shown);
        Assert.Contains("+ bigChestCrystal [button]", shown);
        Assert.Contains("+ smallChestCrystal [button greyed]", shown);
        Assert.Contains("+ smallChestQuantity: x5", shown);

        // The small soul chest costs 500, taking 600 to 100.
        Assert.Contains("+ soulText: <sprite=\"soul\" index=0>100", play.type("click smallChestSouls"));
        Assert.Equal("smallChestSouls [button greyed]", play.shown("smallChestSouls"));
        Transform items = GameObject.Find("shopItems").transform;
        Assert.Equal(0, items.childCount);
        play.type("wait 0.5");
        // Spoils appear one at a time: after half a second there are between 1 and 4, and after
        // 3.5 seconds all 5.
        Assert.InRange(items.childCount, 1, 4);
        play.type("wait 3");
        Assert.Equal(5, items.childCount);
        // Each small chest item adds 30 to mine 0, so 5 × 30 = 150. The big chest's 10 items add
        // 90 each, giving 150 + 900 = 1050.
        Assert.Equal(5 * 30, scene.pm.mines[0]);
        Assert.Contains("\"souls\":100", File.ReadAllText(Application.streamingAssetsPath + "/playerData.json"));

        play.type("click closeShopItems");
        Assert.Equal(0, items.childCount);
        Assert.Null(play.shown("closeShopItems"));
        play.type("click bigChestCrystal");
        Assert.Equal(0, scene.pm.crystals[1]);
        play.type("wait 4");
        Assert.Equal(10, items.childCount);
        Assert.Equal(150 + 10 * 90, scene.pm.mines[0]);
    }

    [Fact]
    public void eachLevelCostsItsNumberTimesTheFirstAndIsPaidInFull()
    {
        play.start(tutorialDone: true, save: d => { d.souls = 1000; d.enemyShards = 35; d.techtree[1] = 1; });
        abstractNode n = scene.pm.ownedTechTree.allNodes[index("attackMult")];
        Assert.True(n.unlocked());
        Assert.Equal(new float[] { 100, 10 }, new float[] { n.soulPrice, n.enemyShardPrice });
        n.upgrade();
        // Level n costs n times the first price: 200 souls and 20 shards for level 2. Paying 100
        // and 10 left 900 and 25.
        Assert.Equal(new float[] { 200, 20, 900, 25 }, new float[] { n.soulPrice, n.enemyShardPrice, scene.pm.soul, scene.pm.enemyShards });
        n.upgrade();
        Assert.Equal(2, n.level);
        Assert.Equal(new float[] { 700, 5 }, new float[] { scene.pm.soul, scene.pm.enemyShards });
        Assert.False(n.playerCanAffordShard());
        n.upgrade();
        // Level 3 would cost 30 shards against 5 held, so the upgrade is refused whole: no souls
        // are taken either.
        Assert.Equal(new float[] { 2, 700, 5 }, new float[] { n.level, scene.pm.soul, scene.pm.enemyShards });

        abstractNode mining = scene.pm.ownedTechTree.allNodes[index("miningEfficiency")];
        Assert.False(mining.unlocked());
        Assert.Equal(new float[] { 10, 0, 0, 0, 0 }, mining.minesPrice);
        // Mines start at zero here, so a 10 price in mine 0 cannot be paid.
        Assert.False(mining.playerCanAffordMine(0));
    }

    [Fact]
    public void eachNodeGivesItsEffect()
    {
        play.start(tutorialDone: true, save: d =>
        {
            // Every one of the 44 nodes is set to level 1, so each value below is one level's
            // effect.
            for (int i = 0; i < 44; i++)
            {
                d.techtree[i] = 1;
            }
        });
        playerManager p = scene.pm;
        techtreeManager t = p.ownedTechTree;
        Assert.Equal(22, t.calculateStartingCash(20));
        Assert.Equal(new float[] { 1, 1, 10, 0.5f, 0.05f, 5 }, t.calcBonusStats(new float[6]));
        Assert.Equal(new float[] { 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1 }, t.calcStatsMult(new float[] { 1, 1, 1, 1, 1, 1 }));
        Assert.Equal(2, p.numOfSpecRows);
        Assert.Equal(11, p.spoilsDropRate, 4);
        Assert.Equal(2, p.spoilLevel);
        Assert.Equal(1.1f, p.runicUpgradeHaste, 4);
        Assert.Equal(20000, p.readLimit);
        Assert.Equal(1, p.extraSlotsUnlocked);
        Assert.Equal(1080, p.timeFlaskTicks, 2);
        Assert.True(p.unlockedRunes && p.unlockedTimeFlask && p.unlockedShards);
        Assert.Equal(1, playerManager.miningAbility);
        Assert.Equal(1.1f, p.miningEfficiency, 4);
        Assert.Equal(11, playerManager.runeLevelBase);
        abstractKind mage = ((abstractKind)scene.atlas.kindsAtlas["Mage"]).makecopy();
        Assert.Equal("kindMage", mage.relatedKindNode.key);
        Assert.Equal(0.1f, mage.relatedKindNode.getAAmount(), 4);

        play.type("click startBattle");
        Assert.Equal(20, scene.gm.specGrids.Length);
    }
}
