using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speed button, the in-battle menu and the menu pop-up, the info panels (enemies, the runic
/// atlas) and the tutorial's narrative and toggle.
/// </summary>
public static partial class scene
{
    static partial void menus()
    {
        Transform battle = ui.battleUI.transform;
        button("speedButton", battle, gm.shiftGameSpeedMult);
        ui.speedText = text("speedText", battle);

        Transform battleMenu = gm.inBattleMenu.transform;
        button("resumeButton", battleMenu, gm.battleMenuToggle);
        // Leaving a battle ends it: the menu closes and the battle's end follows.
        button("backToMenuButton", battleMenu, () => { gm.battleMenuToggle(); gm.onGameEnd(); });
        button("quitButton", battleMenu, gm.quitGame);
        Transform popUp = gm.popUpMenu.transform;
        button("closeButton", popUp, gm.popupMenuToggle);
        button("quitGameButton", popUp, gm.quitGame);

        ui.enemyLine = Host.CreatePrefab("enemyLine").AddComponent<TextMeshProUGUI>();
        ui.runicAtlasPanel = panel("runicAtlasPanel", battle, false);
        GameObject entry = Host.CreatePrefab("runicEntry");
        runicsInfo info = ui.runicEntry = entry.AddComponent<runicsInfo>();
        info.runicImage = Host.Create("runicImage", entry.transform).AddComponent<Image>();
        info.bgImage = Host.Create("runicFrame", entry.transform).AddComponent<Image>();
        info.runicName = text("runicName", entry.transform);
        info.simpleDescription = text("runicDescription", entry.transform);
        info.skillIconHolder = Host.Create("skillIcon", entry.transform).AddComponent<iconHolder>();
        info.kindsIconHolder = new iconHolder[] {
            Host.Create("kindIcon1", entry.transform).AddComponent<iconHolder>(), Host.Create("kindIcon2", entry.transform).AddComponent<iconHolder>(),
            Host.Create("kindIcon3", entry.transform).AddComponent<iconHolder>() };

        ui.narrative = button("narrative", null, pm.narrativeStep);
        ui.narrativeText = text("narrativeText", ui.narrative.transform);
        ui.narrative.gameObject.SetActive(false);
        // On until the tutorial is done (playerManager turns it off then).
        pm.tutorialToggle.isOn = true;
        pm.tutorialToggle.onValueChanged.AddListener(on => pm.toggleTutorialActivation(pm.tutorialToggle));
        Host.Find("startBattle").GetComponent<Button>().onClick.AddListener(ui.tutorialBattleStart);
        ui.kindSwitch.onValueChanged.AddListener(on => { if (on) ui.tutorialAction(48); });
        ui.abilitySwitch.onValueChanged.AddListener(on => { if (on) ui.tutorialAction(62); });
    }
}
