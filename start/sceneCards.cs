using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cards: the hand card and bonus card prefabs and the runic a card plays, the hand with its draw,
/// hand and discard counts, the bonus button and its choice, the card-pack choice and the
/// collection in the menu shop, and the menu's card-mode toggle.
/// </summary>
public static partial class scene
{
    static partial void cards()
    {
        cardPanelManager hand = pm.cardPanel;
        hand.card = pm.card = card<cardManager>("card");
        hand.bonusCard = card<abstractBonusCard>("bonusCard");
        hand.runic = gm.runic.gameObject;
        hand.cardHolder = Host.Create("hand", hand.transform);
        hand.theAtlas = atlas;
        hand.player = pm;
        ui.drawCountText = text("drawCount", hand.transform);
        ui.handCountText = text("handCount", hand.transform);
        ui.discardCountText = text("discardCount", hand.transform);

        Transform battle = ui.battleUI.transform;
        ui.bonusButton = button("bonusButton", battle, () => ui.bonusPanel.SetActive(!ui.bonusPanel.activeSelf));
        ui.bonusButtonText = text("bonusButtonText", ui.bonusButton.transform);
        ui.bonusButton.gameObject.SetActive(false);
        ui.bonusPanel = panel("bonusPanel", battle, false);
        ui.bonusCards = cardRow("bonusCards", ui.bonusPanel.transform);

        // The card-pack choice opens over the menu shop; the collection sits in the shop.
        ui.cardPackPanel = panel("cardPackPanel", null, false);
        ui.cardPackTitle = text("cardPackTitle", ui.cardPackPanel.transform);
        ui.cardPackCards = cardRow("cardPackCards", ui.cardPackPanel.transform);
        button("closeCardPacks", ui.cardPackPanel.transform, () => ui.toggleCardPackSelect(false));
        GameObject collection = panel("cardCollection", ui.shopPanel.transform, false);
        cardQueryManager query = ui.cardCollection = collection.AddComponent<cardQueryManager>();
        query.player = pm;
        query.content = Host.Create("content", collection.transform);
        query.content.AddComponent<RectTransform>();
        query.ownedText = text("ownedTitle", query.content.transform);
        query.owned = cardRow("ownedCards", query.content.transform);
        query.unownedText = text("unownedTitle", query.content.transform);
        query.unowned = cardRow("unownedCards", query.content.transform);
        button("cardCollectionButton", ui.shopPanel.transform, () => { collection.SetActive(!collection.activeSelf); query.initCardQuery(); });

        Toggle cardMode = toggle("cardModeToggle", ui.menuUI.transform);
        cardMode.onValueChanged.AddListener(on => ui.toggleCardMode(cardMode));
    }

    /// <summary>
    /// A card prefab: its frame, name, cost, description and picture.
    /// </summary>
    static GameObject card<T>(string name) where T : cardManager
    {
        GameObject go = Host.CreatePrefab(name);
        go.AddComponent<Image>();
        T c = go.AddComponent<T>();
        c.cardName = text("cardName", go.transform);
        c.costText = text("cardCost", go.transform);
        c.descriptionText = text("cardDescription", go.transform);
        c.cardImage = Host.Create("cardImage", go.transform).AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// A row of bonus cards built from the hand's prefabs.
    /// </summary>
    static cardPanelManager cardRow(string name, Transform parent)
    {
        GameObject go = Host.Create(name, parent);
        go.AddComponent<RectTransform>();
        cardPanelManager c = go.AddComponent<cardPanelManager>();
        c.cardHolder = go;
        c.card = pm.cardPanel.card;
        c.bonusCard = pm.cardPanel.bonusCard;
        c.theAtlas = atlas;
        c.player = pm;
        return c;
    }
}
