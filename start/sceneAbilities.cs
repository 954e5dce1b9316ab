using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The abilities: the panel the ability switch (key a) opens with its entry prefab, the board's
/// background that Golden Board turns gold and the handler running its timer, and the Flashing
/// Orb.
/// </summary>
public static partial class scene
{
    static partial void abilities()
    {
        ui.abilitiesPanel = panel("abilitiesPanel", ui.battleUI.transform, false);
        ui.abilitySwitch.onValueChanged.AddListener(on => ui.abilitiesPanel.SetActive(on));
        GameObject entry = Host.CreatePrefab("abilityEntry");
        entry.AddComponent<TextMeshProUGUI>();
        ui.abilityEntry = entry.AddComponent<Button>();

        Host.Create("boardBackground").AddComponent<MeshRenderer>().material.color = Color.black;
        Host.Create("coroutineHandler").AddComponent<coroutineHandler>();

        GameObject orb = Host.CreatePrefab("flashingOrb");
        orb.AddComponent<SpriteRenderer>().sprite = Host.CreateSprite("flashingOrb");
        Host.RegisterResource("abilityPrefabs/flashingOrb", orb);
    }
}
