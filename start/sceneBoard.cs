/*
 * Builds the battle board once at setup and stores what it makes into ui, gm and pm: a
 * start-battle button on the menu, one runic prefab, a grid builder holding tile prefabs, and the
 * battle panel with its texts, switches and info panels. The crafting method reads ui.battleUI,
 * gm.runic, pm.knapsackpanel and the bp and ws switches, and only board sets them, so board has to
 * run before crafting. The piece and tile helpers return a new prefab on every call, so an object
 * made here is shared only when it is passed on explicitly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle's board: the tile prefabs the grid builder lays out, the runic prefab, and the battle
/// UI with its switches and panels.
/// </summary>
public static partial class scene
{
    static partial void board()
    {
        Transform menu = ui.menuUI.transform;
        button("startBattle", menu, gm.onGameStart);

        GameObject runicPrefab = piece("runic");
        runicPrefab.tag = "FriendlyCreature";
        runic r = runicPrefab.AddComponent<runic>();
        // This is the image child that piece adds, and the icon and the object image both point at
        // it; if piece named that child differently, Find would return null here.
        r.iconImage = r.objectImage = runicPrefab.transform.Find("image").gameObject;
        gm.runic = r;
        // The one prefab r goes to gm.runic, to this start list and, below, to the shop tile, so a
        // change to it shows up in all three.
        pm.startRunics = new runic[] { r };

        gridMeshCreate grids = Host.Create("grids").AddComponent<gridMeshCreate>();
        gm.gridmeshcreate = grids;
        grids.parentTran = grids.transform;
        grids.gridPre = tile<baseGrid>("grid");
        GameObject shop = tile<shopGrid>("shopGrid");
        shop.GetComponent<shopGrid>().runic = r;
        shop.GetComponent<shopGrid>().priceText = text("price", shop.transform);
        grids.shopGrid = shop;
        // Six special tiles come in a fixed order: sell, plain, plain, crafting, resulting, plain.
        // The three plain entries come from separate tile calls, so they are distinct prefabs,
        // each with its own mine marker.
        grids.specialGrids = new GameObject[] {
            tile<sellGrid>("sellGrid"), tile<baseGrid>("plainGrid"), tile<baseGrid>("plainGrid"),
            tile<craftingGrid>("craftingGrid"), tile<resultingGrid>("resultingGrid"), tile<baseGrid>("plainGrid") };

        Transform battle = panel("battleUI", null, false).transform;
        ui.battleUI = battle.gameObject;
        ui.cashText = text("cashText", battle);
        ui.scoreText = text("scoreText", battle);
        ui.levelText = text("levelText", battle);
        ui.populationText = text("populationText", battle);
        ui.refreshPriceText = text("refreshPriceText", battle);
        ui.fHoldBar = Host.Create("fHoldBar", battle).AddComponent<Image>();
        ui.fHoldBar.sprite = Host.CreateSprite("bar");
        // The hold bar starts hidden.
        ui.fHoldBar.gameObject.SetActive(false);
        ui.kindSwitch = toggle("kindSwitch", battle);
        ui.kindsPanel = panel("kindsPanel", battle, false);
        ui.kindLine = Host.CreatePrefab("kindLine").AddComponent<TextMeshProUGUI>();
        // Only the kind switch is wired here. The bp and ws switches get their listeners in
        // crafting, and the ability switch gets none from either method.
        ui.kindSwitch.onValueChanged.AddListener(on => ui.kindsPanel.SetActive(on));
        ui.abilitySwitch = toggle("abilitySwitch", battle);
        ui.bpSwitch = toggle("bpSwitch", battle);
        ui.wsSwitch = toggle("wsSwitch", battle);
        ui.enemyInfoPanel = panel("enemyInfoPanel", battle, false);

        Transform info = panel("runicInfoPanel", battle, false).transform;
        // The display manager and the runicsInfo it keeps in display.info both sit on the
        // runicInfoPanel object, and the info parts below are created as children of that panel.
        runicDisplayManager display = info.gameObject.AddComponent<runicDisplayManager>();
        ui.runicDisplay = display;
        display.info = info.gameObject.AddComponent<runicsInfo>();
        display.info.runicImage = Host.Create("runicImage", info).AddComponent<Image>();
        display.info.bgImage = Host.Create("runicFrame", info).AddComponent<Image>();
        display.info.runicName = text("runicName", info);
        display.info.simpleDescription = text("runicDescription", info);
        display.info.skillIconHolder = Host.Create("skillIcon", info).AddComponent<iconHolder>();
        display.info.kindsIconHolder = new iconHolder[] {
            Host.Create("kindIcon1", info).AddComponent<iconHolder>(), Host.Create("kindIcon2", info).AddComponent<iconHolder>(),
            Host.Create("kindIcon3", info).AddComponent<iconHolder>() };
        display.stats = text("runicStats", info);
        display.skillText = text("runicSkill", info);

        // Both panels are children of the battle panel; crafting fills in the backpack and hides
        // it.
        pm.knapsackpanel = Host.Create("backpackPanel", battle).AddComponent<KnapsackPanel>();
        pm.cardPanel = Host.Create("cardPanel", battle).AddComponent<cardPanelManager>();
    }

    /// <summary>
    /// A world object with a sprite child named "image" and a collider one unit wide (runics are
    /// scaled up where they are made).
    /// </summary>
    static GameObject piece(string name)
    {
        GameObject go = Host.CreatePrefab(name);
        go.AddComponent<Collider>();
        Host.Create("image", go.transform).AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// A 3.5-wide board tile prefab of the given grid kind, with the mine marker it shows on a mine
    /// tile.
    /// </summary>
    static GameObject tile<T>(string name) where T : baseGrid
    {
        GameObject go = Host.CreatePrefab(name);
        go.AddComponent<MeshRenderer>();
        // The 3.5 collider size matches the grid width and height set just below, so changing one
        // means changing both.
        go.AddComponent<Collider>().size = new Vector3(3.5f, 3.5f, 1);
        T grid = go.AddComponent<T>();
        grid.gridWidght = grid.girdHeight = 3.5f;
        // Each tile call builds its own mine prefab through piece, so the eight tile calls in
        // board make eight mine prefabs.
        grid.mineOnGrid = piece("mine");
        return go;
    }
}
