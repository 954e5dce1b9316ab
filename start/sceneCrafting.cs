/*
 * Fills in the crafting, backpack and workshop parts of the battle UI from what board left in ui,
 * gm and pm, so it works only after board has run. The backpack and the workshop start hidden, and
 * only their switches show them.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Crafting, the backpack, equipment and the workshop: the crafts-left text, the equipment prefab,
/// the backpack's item prefabs behind the backpack switch, and the workshop's upgrade buttons
/// behind the workshop switch.
/// </summary>
public static partial class scene
{
    static partial void crafting()
    {
        Transform battle = ui.battleUI.transform;
        ui.craftText = text("craftText", battle);

        GameObject equipment = piece("equipment");
        // The 2.5 scale makes the one-unit-wide piece 2.5 units wide.
        equipment.transform.localScale = new Vector3(2.5f, 2.5f, 1);
        abstractEquipment e = equipment.AddComponent<abstractEquipment>();
        e.iconImage = e.objectImage = equipment.transform.Find("image").gameObject;

        KnapsackPanel backpack = pm.knapsackpanel;
        backpack.gameObject.SetActive(false);
        backpack.runicItem = card<cardManager>("runicItem").GetComponent<cardManager>();
        backpack.equipmentItem = card<equipmentItem>("equipmentItem").GetComponent<equipmentItem>();
        backpack.runic = gm.runic.gameObject;
        backpack.equipment = equipment;
        backpack.atlas = atlas;
        backpack.player = pm;
        ui.bpSwitch.onValueChanged.AddListener(on => { ui.bpActivated = on; backpack.gameObject.SetActive(on); });

        GameObject workshop = panel("workshopPanel", battle, false);
        inGameWorkShop shop = gm.ingameworkshop;
        shop.player = pm;
        string[] stats = { "Attack", "Armor", "Health", "AttackSpeed" };
        shop.upgradeTexts = new TextMeshProUGUI[stats.Length];
        for (int i = 0; i < stats.Length; i++)
        {
            // Each pass takes its own copy of i. Without it, every lambda would capture the shared
            // loop variable, and every button would call upgrade(4) once the loop ends. With it,
            // Attack passes 0, Armor 1, Health 2 and AttackSpeed 3.
            int stat = i;
            shop.upgradeTexts[i] = text("upgrade" + stats[i] + "Text", button("upgrade" + stats[i], workshop.transform, () => shop.upgrade(stat)).transform);
        }
        ui.wsSwitch.onValueChanged.AddListener(on => { ui.IGWSActivated = on; workshop.SetActive(on); });
    }
}
