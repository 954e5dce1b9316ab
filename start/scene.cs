using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the Unity scene and its prefabs held, built in code: the named objects the scripts find,
/// the UI they hold, and the prefabs and resources they load. The start and the tests build it
/// the same way.
/// </summary>
public static partial class scene
{
    public static gameManager gm;
    public static uiManager ui;
    public static playerManager pm;
    public static runicsAtlas atlas;

    static Dictionary<FieldInfo, object> staticValues;

    /// <summary>
    /// A fresh world reading its data (and writing its save) in streamingAssets.
    /// </summary>
    public static void build(string streamingAssets)
    {
        Host.Reset();
        resetStatics();
        Host.StreamingAssetsPath = streamingAssets;
        Host.SceneLoading = true;

        Host.Create("EventSystem").AddComponent<EventSystem>();
        GameObject cam = Host.Create("Main Camera");
        cam.transform.position = new Vector3(0, 0, -22);
        cam.AddComponent<Camera>();
        cam.AddComponent<cameraManager>();
        atlas = Host.Create("atlasManager").AddComponent<runicsAtlas>();
        GameObject manager = Host.Create("gameManager");
        GameObject player = Host.Create("implicitPlayer");
        gm = manager.AddComponent<gameManager>();
        ui = manager.AddComponent<uiManager>();
        manager.AddComponent<waveManager>();
        pm = player.AddComponent<playerManager>();
        Host.Create("IEnumeratorManager").AddComponent<IEnumeratorManager>();
        gm.ingameworkshop = pm.ingameworkshop = Host.Create("inGameWorkShop").AddComponent<inGameWorkShop>();
        gm.implicitPlayer = player;
        pm.gamemanager = manager;
        pm.theAtlas = atlas;

        resources();
        menu();
        board();
        waves();
        techTree();
        runes();
        cards();
        abilities();
        menus();
        crafting();

        Host.SceneLoading = false;
    }

    /// <summary>
    /// The menu: resources, difficulty, and the screens reached from it.
    /// </summary>
    static void menu()
    {
        Transform menu = panel("menuUI", null).transform;
        ui.menuUI = menu.gameObject;
        ui.soulText = text("soulText", menu);
        ui.minesTexts = new TextMeshProUGUI[5];
        for (int i = 0; i < 5; i++)
        {
            ui.minesTexts[i] = text("mine" + (i + 1) + "Text", menu);
        }
        ui.runeEnergyText = text("runeEnergyText", menu);
        ui.timeFlaskText = text("timeFlaskText", menu);
        ui.enemyShardsText = text("enemyShardsText", menu);
        ui.starText = text("starText", menu);
        ui.difficultyText = text("difficultyText", menu);
        button("difficultyUp", menu, () => gm.shiftDifficulty(1));
        button("difficultyDown", menu, () => gm.shiftDifficulty(-1));
        pm.tutorialToggle = toggle("tutorialToggle", menu);
        ui.callButton = button("callButton", null, gm.reactCall).gameObject;

        gm.inBattleMenu = panel("inBattleMenu", null);
        gm.popUpMenu = panel("popUpMenu", null, false);
        pm.playerXPBar = panel("playerXPBar", null, false);

        ui.techTreeUI = panel("techTreeUI", null, false);
        pm.ownedTechTree = Host.Create("techTree", ui.techTreeUI.transform).AddComponent<techtreeManager>();
        ui.runeUI = panel("runeUI", null, false);
        pm.ownedRunePage = Host.Create("runePage", ui.runeUI.transform).AddComponent<runePage>();
    }

    // Each part of the game adds its objects in its own file.
    static partial void board();
    static partial void waves();
    static partial void techTree();
    static partial void runes();
    static partial void cards();
    static partial void abilities();
    static partial void menus();
    static partial void crafting();

    /// <summary>
    /// Resources.Load paths: the icon prefab and one prefab per skill class under its class name.
    /// </summary>
    static void resources()
    {
        GameObject icon = Host.CreatePrefab("icon");
        iconManager im = icon.AddComponent<iconManager>();
        im.icon = icon.AddComponent<Image>();
        im.title = text("title", icon.transform);
        im.title.gameObject.SetActive(false);
        Host.RegisterResource("UIResources/icon", icon);
        foreach (Type t in typeof(skill).Assembly.GetTypes())
        {
            if (t.IsSubclassOf(typeof(skill)))
            {
                Host.RegisterResource("skillsPrefab/" + t.Name, Host.CreatePrefab(t.Name).AddComponent(t));
            }
        }
    }

    public static GameObject panel(string name, Transform parent, bool active = true)
    {
        GameObject go = Host.Create(name, parent);
        go.SetActive(active);
        return go;
    }

    public static TextMeshProUGUI text(string name, Transform parent)
    {
        return Host.Create(name, parent).AddComponent<TextMeshProUGUI>();
    }

    public static Button button(string name, Transform parent, UnityAction onClick)
    {
        Button b = Host.Create(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    public static Toggle toggle(string name, Transform parent)
    {
        return Host.Create(name, parent).AddComponent<Toggle>();
    }

    /// <summary>
    /// The game keeps its tables in static fields (the atlas, the wave number...). A second scene
    /// in the same process starts from the values the first one found, with its lists emptied.
    /// </summary>
    static void resetStatics()
    {
        bool first = staticValues == null;
        if (first)
        {
            staticValues = new Dictionary<FieldInfo, object>();
        }
        foreach (Type t in typeof(gameManager).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition)
            {
                continue;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral || f.IsInitOnly)
                {
                    continue;
                }
                if (first)
                {
                    staticValues[f] = f.GetValue(null);
                    continue;
                }
                object value = staticValues[f];
                f.SetValue(null, value);
                if (value is IList list && !(value is Array))
                {
                    list.Clear();
                }
                else if (value is IDictionary table)
                {
                    table.Clear();
                }
            }
        }
    }
}
