using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runes: the rune page's five slots, the rune prefab placed on them, the owned runes panel and
/// the selected rune's panel, and the menu buttons that open and close the page.
/// </summary>
public static partial class scene
{
    static partial void runes()
    {
        Transform page = ui.runeUI.transform;
        button("runePageButton", ui.menuUI.transform, gm.enableRunePage);
        button("closeRunePage", page, gm.disableRunePage);

        // The slots stand in a row in the world, 3.5 apart from x = -7; three are open until the
        // tech tree opens more (two at most).
        for (int i = 0; i < 5; i++)
        {
            GameObject go = Host.Create("runeSlot" + (i + 1), pm.ownedRunePage.transform);
            go.transform.position = new Vector3(-7 + 3.5f * i, 0, 0);
            go.AddComponent<SpriteRenderer>().sprite = Host.CreateSprite("runeSlot");
            runeSlot slot = go.AddComponent<runeSlot>();
            slot.number = i + 1;
            pm.ownedRunePage.allRuneSlots.Add(slot);
        }
        GameObject runePrefab = piece("rune");
        runePrefab.GetComponent<Collider>().size = new Vector3(3, 3, 1);
        runePrefab.AddComponent<rune>().iconImage = runePrefab.transform.Find("image").gameObject;
        pm.rune = runePrefab;

        runeDisplayManager display = panel("runeDisplay", page, false).AddComponent<runeDisplayManager>();
        ui.runeDisplay = display;
        Transform d = display.transform;
        display.runeSprite = Host.Create("runeSprite", d).AddComponent<Image>();
        display.title = text("runeTitle", d);
        display.statsDisplay = text("runeStats", d);
        display.putbackButton = button("putBackRune", d, display.putBack);
        display.upgradeButton = button("upgradeRune", d, display.upgradeSelectedRune);
        display.upgradeCostDisplay = text("upgradeCost", display.upgradeButton.transform);
        display.shatterGainDisplay = text("shatterGain", button("shatterRune", d, display.shatterSelectedRune).transform);
        button("closeRuneDisplay", d, display.loseSelected).onClick.AddListener(() => display.gameObject.SetActive(false));
        display.uimanager = ui;
        display.player = pm;

        // A rune in a list: its image and name on one object. The end panel lists a won rune the
        // same way.
        GameObject itemPrefab = Host.CreatePrefab("runeItem");
        runeItem item = itemPrefab.AddComponent<runeItem>();
        item.image = itemPrefab.AddComponent<Image>();
        item.nameText = itemPrefab.AddComponent<TextMeshProUGUI>();
        item.player = pm;
        item.display = display;
        ui.ownedRunesDisplayPanel = display.runeDisplayPanel = Host.Create("ownedRunes", page).AddComponent<itemPanel>();
        foreach (itemPanel p in new itemPanel[] { ui.ownedRunesDisplayPanel, gm.endGameSpoilsIndicator })
        {
            p.runeItem = item;
            p.rune = runePrefab;
        }
    }
}
