/*
 * Builds everything used between battles: the node display, one tech tree node per table row plus
 * one per creature kind, and the menu shop with two chests and a card pack. Nodes are built in two
 * passes over the table. The first pass creates every node and indexes it by key, and the second
 * links each node to its prerequisite. A few nodes are then given prices in other currencies.
 * Every node shares the one display and pm, and each is added to pm.ownedTechTree.allNodes in
 * table order.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Between battles: the tech tree's nodes and the panel showing the selected one, the menu shop
/// with its chests and the card pack, and the menu buttons that open and close them.
/// </summary>
public static partial class scene
{
    static partial void techTree()
    {
        Transform menu = ui.menuUI.transform;
        Transform treeUI = ui.techTreeUI.transform;
        ui.techTree = pm.ownedTechTree.gameObject;
        button("techTreeButton", menu, gm.enableTechTree);
        button("closeTechTree", treeUI, gm.disableTechTree);

        nodeDisplayManager display = panel("nodeDisplay", treeUI, false).AddComponent<nodeDisplayManager>();
        Transform d = display.transform;
        display.nodeImage = Host.Create("nodeImage", d).AddComponent<Image>();
        display.nodeName = text("nodeName", d);
        display.nodeSimpleDes = text("nodeSimpleDes", d);
        display.nodeFullDes = text("nodeFullDes", d);
        display.nodeBuff = text("nodeBuff", d);
        display.nodeLevel = text("nodeLevel", d);
        display.UpgradeButton = button("upgradeNode", d, display.upgradeSelectedNode);
        // The texts made for the upgrade button and the price indicator are not kept in fields;
        // they exist only as named children of those objects.
        text("UpgradeText", display.UpgradeButton.transform);
        display.priceIndicator = Host.Create("priceIndicator", d);
        text("PriceIcon", display.priceIndicator.transform);
        text("Price", display.priceIndicator.transform);
        display.extraPriceIndicatorHolder = Host.Create("extraPrices", d);

        // The nodes in the order of playerData.techtree: key, the node before it, max level, what
        // a level adds ("%": a percentage, "-%": a percentage taken off, "on": unlocks), and the
        // first level's price in souls.
        List<(string key, string before, int maxLevel, float perLevel, string unit, float souls)> table = new List<(string, string, int, float, string, float)> {
            ("startingCash", null, 5, 2, "", 20),
            ("attackBonus", "startingCash", 5, 1, "", 30),
            ("armorBonus", "startingCash", 5, 1, "", 30),
            ("healthBonus", "startingCash", 5, 10, "", 30),
            ("rangeBonus", "startingCash", 3, 0.5f, "", 50),
            ("attackSpeedBonus", "startingCash", 5, 0.05f, "", 50),
            ("manaBonus", "startingCash", 5, 5, "", 30),
            ("attackMult", "attackBonus", 5, 0.05f, "%", 100),
            ("armorMult", "armorBonus", 5, 0.05f, "%", 100),
            ("healthMult", "healthBonus", 5, 0.05f, "%", 100),
            ("rangeMult", "rangeBonus", 3, 0.05f, "%", 100),
            ("attackSpeedMult", "attackSpeedBonus", 5, 0.05f, "%", 100),
            ("specRows", "startingCash", 2, 1, "", 200),
            ("spoilDropRate", "startingCash", 5, 0.1f, "%", 50),
            ("spoilLevel", "spoilDropRate", 5, 1, "", 100),
            ("upgradeHaste", "startingCash", 5, 0.1f, "%", 50),
            ("readLimit", "spoilLevel", 3, 10000, "", 500),
            ("runeSlots", "unlockRunes", 2, 1, "", 300),
            ("flaskTick", "unlockTimeFlask", 5, 0.1f, "-%", 100),
            ("unlockRunes", "spoilDropRate", 1, 1, "on", 200),
            ("unlockTimeFlask", "startingCash", 1, 1, "on", 100),
            ("unlockShards", "spoilDropRate", 1, 1, "on", 100),
            ("miningAbility", "startingCash", 5, 1, "", 100),
            ("miningEfficiency", "miningAbility", 5, 0.1f, "%", 50),
            ("runeLevel", "unlockRunes", 5, 1, "", 200) };
        // The nineteen kind nodes are appended after the 25 rows above, so they take indexes 25 to
        // 43. Each is named "kind" plus the kind, such as kindMage, needs upgradeHaste, and has 5
        // levels of 10% for 50 souls.
        foreach (string kind in new string[] { "Assassin", "Craftman", "Judger", "Knight", "Mage", "Marksman", "Priest", "Warlock", "Warrior",
            "Beast", "Dark", "Dragon", "Elemental", "Human", "Mech", "Ocean", "Transcendence", "Undead", "Demon" })
        {
            table.Add(("kind" + kind, "upgradeHaste", 5, 0.1f, "%", 50));
        }

        Dictionary<string, abstractNode> nodes = new Dictionary<string, abstractNode>();
        foreach (var t in table)
        {
            GameObject go = Host.Create(t.key, pm.ownedTechTree.transform);
            abstractNode n = go.AddComponent<abstractNode>();
            n.key = t.key;
            n.imageSprite = go.AddComponent<Image>();
            n.imageSprite.sprite = Host.CreateSprite(t.key);
            n.maxLevel = t.maxLevel;
            n.buffPerLevel = t.perLevel;
            // The unit sets three fields. "%" gives a percentage with sign +. "-%" also ends in %,
            // so it is a percentage too, but with sign -, as flaskTick is at 0.1 per level. "on"
            // sets only isBoolean, and "" leaves both flags false with sign +.
            n.isPercentage = t.unit.EndsWith("%");
            n.buffSign = t.unit == "-%" ? "-" : "+";
            n.isBoolean = t.unit == "on";
            n.baseSoulPrice = t.souls;
            n.player = pm;
            n.display = display;
            // A key repeated in the table would replace the earlier node in this dictionary, while
            // both nodes would still go into allNodes.
            nodes[t.key] = n;
            pm.ownedTechTree.allNodes.Add(n);
        }
        // Links are made in a second pass because a row can name a node listed after it. runeSlots
        // needs unlockRunes, which comes two rows later, so linking inside the first loop would
        // throw KeyNotFoundException. A before name missing from the table throws the same way;
        // startingCash is the only row without one.
        foreach (var t in table)
        {
            if (t.before != null)
            {
                nodes[t.key].before.Add(nodes[t.before]);
            }
        }
        // Prices beyond souls: the multipliers in enemy shards, the flask tick in flasks, mining
        // in ore.
        foreach (string stat in new string[] { "attack", "armor", "health", "range", "attackSpeed" })
        {
            // The keys come out as attackMult, armorMult, healthMult, rangeMult and
            // attackSpeedMult, each set to a base of 10 enemy shards.
            nodes[stat + "Mult"].baseEnemyShardPrice = 10;
        }
        nodes["flaskTick"].baseTimeFlaskPrice = 2;
        // miningEfficiency writes index 0 of baseMinesPrice and readLimit writes index 1, so both
        // writes expect the array to exist with at least two slots.
        nodes["miningEfficiency"].baseMinesPrice[0] = 10;
        nodes["readLimit"].baseMinesPrice[1] = 5;

        // The menu shop: two chests, bought with souls or one crystal, that reveal their spoils
        // in one panel, and the card pack.
        Transform shop = panel("shopPanel", null, false).transform;
        ui.shopPanel = shop.gameObject;
        button("shopButton", menu, gm.enableShopPanel);
        button("closeShop", shop, gm.disableShopPanel);
        GameObject items = panel("shopItemPanel", shop, false);
        Host.Create("shopItems", items.transform).AddComponent<itemPanel>().spoilItem = Host.CreatePrefab("spoil").AddComponent<TextMeshProUGUI>();
        // The small chest has spoil level 10, 5 spoils, and costs 500 souls or crystal type 0. The
        // big chest has level 30, 10 spoils, and costs 2000 souls or crystal type 1. Both reveal
        // into the same items panel.
        abstractShopGood small = chest("smallChest", shop, items, 10, 5, 500, 0);
        chest("bigChest", shop, items, 30, 10, 2000, 1);
        // The close button is wired to the small chest only, though the big chest was handed the
        // same panel.
        button("closeShopItems", items.transform, small.closeShopItemPanel);
        cardPackShopGood pack = Host.Create("cardPack", shop).AddComponent<cardPackShopGood>();
        pack.player = pm;
        pack.gamemanager = gm;
        pack.purchaseButton1 = button("cardPackStar", pack.transform, () => pack.onPurchased(0));
        pack.purchaseButtonText1 = text("cardPackPrice", pack.purchaseButton1.transform);
    }

    /// <summary>
    /// A chest with its two purchase buttons (souls, one crystal) and its texts, named after it.
    /// </summary>
    static abstractShopGood chest(string name, Transform shop, GameObject items, int level, int quantity, float souls, int crystal)
    {
        abstractShopGood c = Host.Create(name, shop).AddComponent<abstractShopGood>();
        c.player = pm;
        c.gamemanager = gm;
        c.shopItemPanel = items;
        c.chestSpoilLevel = level;
        c.spoilQuantity = quantity;
        c.soulRequired = souls;
        c.crystalTypeRequired = crystal;
        // Button 1 passes 0 and button 2 passes 1 to onPurchased. The price texts are children of
        // their buttons, and every name starts with the chest's name, such as smallChestSoulPrice.
        c.purchaseButton1 = button(name + "Souls", c.transform, () => c.onPurchased(0));
        c.purchaseButtonText1 = text(name + "SoulPrice", c.purchaseButton1.transform);
        c.purchaseButton2 = button(name + "Crystal", c.transform, () => c.onPurchased(1));
        c.purchaseButtonText2 = text(name + "CrystalPrice", c.purchaseButton2.transform);
        c.spoilLevelText = text(name + "Level", c.transform);
        c.spoilQuantityText = text(name + "Quantity", c.transform);
        return c;
    }
}
