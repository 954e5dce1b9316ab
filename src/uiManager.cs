using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Everything the player sees outside the board: the menu, the battle panels and their switches,
/// the resource texts and the tutorial narrative. It sits on the "gameManager" object beside
/// gameManager and waveManager; gameManager and playerManager report every change here.
/// </summary>
public class uiManager : MonoBehaviour
{
    // Battle side panels and their switches
    public Toggle kindSwitch;
    public Toggle abilitySwitch;
    public Toggle bpSwitch;
    public Toggle wsSwitch;
    public bool bpActivated = false;
    public bool IGWSActivated = false;
    public GameObject enemyInfoPanel;
    public runic selectedRunic;
    public GameObject kindsPanel;
    public TextMeshProUGUI kindLine;
    public displayManager runicDisplay;

    // Battle texts
    public GameObject battleUI;
    public TextMeshProUGUI cashText;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI populationText;
    public TextMeshProUGUI refreshPriceText;
    public Image fHoldBar;

    // Menu screens
    public GameObject techTreeUI;
    /// <summary>
    /// The player's tree under techTreeUI; hidden once the save is loaded, shown with the screen.
    /// </summary>
    public GameObject techTree;
    public GameObject shopPanel;
    public GameObject runeUI;
    public itemPanel ownedRunesDisplayPanel;

    // Menu texts
    public GameObject menuUI;
    public TextMeshProUGUI soulText;
    public TextMeshProUGUI[] minesTexts;
    public TextMeshProUGUI runeEnergyText;
    public TextMeshProUGUI timeFlaskText;
    public TextMeshProUGUI enemyShardsText;
    public TextMeshProUGUI starText;
    public TextMeshProUGUI difficultyText;
    public GameObject callButton;

    // ---------
    // game flow
    // ---------

    public void onGameStart(playerManager player)
    {
        // The menu's screens close with it.
        menuUI.SetActive(false);
        disableTechTree();
        disableShopPanel();
        disableRunePage();
        battleUI.SetActive(true);
        updateCashInfo(player.cash);
        updateRefreshPriceInfo(player);
    }

    // The end panel: its title, the score and wave reached, the spoils left to reveal
    public GameObject endPanel;
    public TextMeshProUGUI endTitleText;
    public TextMeshProUGUI endScoreText;
    public TextMeshProUGUI endWaveText;
    public TextMeshProUGUI endSpoilsText;

    /// <summary>
    /// endType 2 is the end the player chose through the call (gameManager.reactCall). The battle
    /// UI gives way to the end panel with the final score and the wave reached.
    /// </summary>
    public void onGameEnd(playerManager player, int endType)
    {
        battleUI.SetActive(false);
        closeAllRightPanels();
        activateCall(false);
        endPanel.SetActive(true);
        endTitleText.text = runicsAtlas.UITextAtlas[26];
        endScoreText.text = runicsAtlas.UITextAtlas[13] + " " + utils.floatToStr(player.score, true, true);
        endWaveText.text = runicsAtlas.UITextAtlas[3] + " " + waveManager.waveNumber;
        updateSpoilsInfo(player);
    }

    public void backToMenu(playerManager player)
    {
        endPanel.SetActive(false);
        menuUI.SetActive(true);
        updateAllInfo(player);
    }

    public void onMenuDifficultyModified(int difficulty)
    {
        difficultyText.text = runicsAtlas.UITextAtlas[1] + " " + difficulty;
    }

    public TextMeshProUGUI speedText;

    /// <summary>
    /// speed is gameManager.gameSpeed: 0 when paused, else the multiplier 1 to 3.
    /// </summary>
    public void updateGameSpeedDisplay(int speed)
    {
        speedText.text = speed == 0 ? runicsAtlas.UITextAtlas[25] : runicsAtlas.UITextAtlas[40] + " " + speed + "x";
    }

    /// <summary>
    /// Shows or hides the call that lets the player end the game with doubled rewards.
    /// </summary>
    public void activateCall(bool active)
    {
        callButton.SetActive(active);
    }

    public void onPlayerReinitialized(playerManager player)
    {
        updateAllInfo(player);
    }

    // ---------
    // menu screens
    // ---------

    public void enableTechTree()
    {
        techTreeUI.SetActive(true);
        techTree.SetActive(true);
    }

    public void disableTechTree()
    {
        techTreeUI.SetActive(false);
    }

    public void enableShopPanel()
    {
        shopPanel.SetActive(true);
    }

    public void disableShopPanel()
    {
        shopPanel.SetActive(false);
    }

    /// <summary>
    /// The selected rune's panel on the rune page.
    /// </summary>
    public runeDisplayManager runeDisplay;

    /// <summary>
    /// Shows the rune page as it stands: the slots the tech tree opens, no rune selected, and the
    /// owned runes not equipped. Runes call it again whenever the page changes.
    /// </summary>
    public void enableRunePage(playerManager player)
    {
        runeUI.SetActive(true);
        player.ownedRunePage.resetUnlockedSlots(3 + player.extraSlotsUnlocked);
        foreach (runeSlot s in player.ownedRunePage.allRuneSlots)
        {
            if (s.placedRune != null)
            {
                s.placedRune.selected = false;
            }
        }
        runeDisplay.loseSelected();
        runeDisplay.gameObject.SetActive(false);
        ownedRunesDisplayPanel.removeAllItems();
        foreach (runeData r in player.ownedRunes)
        {
            if (r.equipped == 0)
            {
                ownedRunesDisplayPanel.getItem(r, true, false);
            }
        }
    }

    public void disableRunePage()
    {
        runeUI.SetActive(false);
    }

    /// <summary>
    /// The stars of the difficulty played, out of the three its boss waves 20, 50 and 100 give.
    /// </summary>
    public TextMeshProUGUI starsText;

    public void updateStars(int oldStars, int newStars)
    {
        starsText.text = runicsAtlas.UITextAtlas[35] + " " + newStars + "/3";
    }

    /// <summary>
    /// inMenu is true when the total is shown on the menu rather than in battle.
    /// </summary>
    public void updateStarTotalDisplay(playerManager player, bool inMenu)
    {
        starText.text = "<sprite=\"star\" index=0>" + player.getCurrentStars() + "/" + player.getTotalStars();
    }

    // The choice of three card packs bought with a star, and the collection of packs
    public GameObject cardPackPanel;
    public TextMeshProUGUI cardPackTitle;
    public cardPanelManager cardPackCards;
    public cardQueryManager cardCollection;

    /// <summary>
    /// Opens the choice of three packs not yet owned (gameManager.initializeCardPackBonus), the
    /// same three until one is picked; clicking one unlocks it (CardPackbonus.onSelected).
    /// </summary>
    public void toggleCardPackSelect(bool active)
    {
        cardPackPanel.SetActive(active);
        cardPackCards.clearCards();
        if (active)
        {
            cardPackTitle.text = runicsAtlas.UITextAtlas[44];
            gameManager gm = GetComponent<gameManager>();
            gm.initializeCardPackBonus();
            foreach (CardPackbonus b in gm.cardPackBonuses)
            {
                cardPackCards.generateCard(b).name = b.id;
            }
        }
    }

    /// <summary>
    /// The next purchase offers three new packs; the collection shows the one just owned.
    /// </summary>
    public void onPickedCardPack(playerManager player)
    {
        GetComponent<gameManager>().resetCardPackBonus();
        cardCollection.initCardQuery(true);
    }

    /// <summary>
    /// The menu's card-mode toggle: battles started while it is on are played with cards.
    /// </summary>
    public void toggleCardMode(Toggle toggle)
    {
        gameManager.isCardMode = toggle.isOn;
    }

    // ---------
    // battle panels
    // ---------

    public void closeAllRightPanels()
    {
        runicDisplay.gameObject.SetActive(false);
        enemyInfoPanel.SetActive(false);
        runicAtlasPanel.SetActive(false);
    }

    /// <summary>
    /// B opens or closes the backpack, W the workshop: each flips its switch, which shows its panel
    /// and sets bpActivated or IGWSActivated.
    /// </summary>
    public void backpackActivate()
    {
        bpSwitch.isOn = !bpSwitch.isOn;
    }

    public void inGameWSActivate()
    {
        wsSwitch.isOn = !wsSwitch.isOn;
    }

    public TextMeshProUGUI enemyLine;

    /// <summary>
    /// Opens (or closes) the list of the kinds of enemy now in the battle, each with its
    /// description; an enemy is the copy of the prefab named after its kind.
    /// </summary>
    public void enemyPanelActivate()
    {
        bool open = !enemyInfoPanel.activeSelf;
        closeAllRightPanels();
        enemyInfoPanel.SetActive(open);
        if (!open)
        {
            return;
        }
        utils.destroyChildren(enemyInfoPanel.transform);
        TextMeshProUGUI title = Instantiate(enemyLine, enemyInfoPanel.transform);
        title.gameObject.name = "enemiesTitle";
        title.text = runicsAtlas.UITextAtlas[34];
        HashSet<string> listed = new HashSet<string>();
        foreach (Enemy e in GetComponent<gameManager>().enemiesList)
        {
            string kind = e.name.Replace("(Clone)", "");
            if (listed.Add(kind) && runicsAtlas.enemyTextAtlas.ContainsKey(kind))
            {
                description d = (description)runicsAtlas.enemyTextAtlas[kind];
                TextMeshProUGUI line = Instantiate(enemyLine, enemyInfoPanel.transform);
                line.gameObject.name = kind;
                line.text = d.name + ": " + d.simple_description;
            }
        }
    }

    public GameObject runicAtlasPanel;
    public runicsInfo runicEntry;

    /// <summary>
    /// Opens (or closes) the atlas: every runic with its image, name, description, kinds and skill.
    /// </summary>
    public void runicPanelActivate()
    {
        bool open = !runicAtlasPanel.activeSelf;
        closeAllRightPanels();
        runicAtlasPanel.SetActive(open);
        if (open && runicAtlasPanel.transform.childCount == 0)
        {
            foreach (runicData r in GameObject.Find("atlasManager").GetComponent<runicsAtlas>().library)
            {
                runicsInfo entry = Instantiate(runicEntry, runicAtlasPanel.transform);
                entry.gameObject.name = r.runicID;
                entry.initializeByRunicData(r);
            }
        }
    }

    public void updateKindsDisplayer(List<abstractKind> kinds)
    {
        // One line per kind on the board: its name, how many different runics count, its level.
        utils.destroyChildren(kindsPanel.transform);
        runicsAtlas atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        foreach (abstractKind k in kinds)
        {
            TextMeshProUGUI line = Instantiate(kindLine, kindsPanel.transform);
            line.gameObject.name = k.kindID;
            line.text = ((description)atlas.kindsTextAtlas[k.kindID]).name + " " + k.count + "  " + runicsAtlas.UITextAtlas[6] + " " + k.kindLevel;
        }
    }

    public GameObject abilitiesPanel;
    public Button abilityEntry;

    public void updateAbilityDisplayer(List<abstractAbility> abilities)
    {
        // One entry per owned ability: its name, level and, for an active one, the seconds left
        // before it can be cast; clicking the entry casts it.
        utils.destroyChildren(abilitiesPanel.transform);
        foreach (abstractAbility a in abilities)
        {
            if (a.skillLevel <= 0)
            {
                continue;
            }
            Button entry = Instantiate(abilityEntry, abilitiesPanel.transform);
            entry.gameObject.name = a.abilityID;
            entry.interactable = a.canCast();
            entry.onClick.AddListener(a.cast);
            string cooldown = a.casttype == abstractAbility.CAST_TYPES.PASSIVE ? "" : "  " + utils.floatToStr(a.coolDownLeft, false, true, true) + "s";
            entry.GetComponent<TextMeshProUGUI>().text = ((description)runicsAtlas.abilityTextAtlas[a.abilityID]).name + "  " + runicsAtlas.UITextAtlas[6] + " " + a.skillLevel + cooldown;
        }
    }

    // The bonus picks a boss gives: the button, and the panel it opens with the three offered
    public Button bonusButton;
    public TextMeshProUGUI bonusButtonText;
    public GameObject bonusPanel;
    public cardPanelManager bonusCards;

    /// <summary>
    /// The button shows while picks are available; its panel holds the three bonuses offered
    /// (gameManager.initializeBonus), dealt once until one is picked.
    /// </summary>
    public void onBonusAvaliableModified(playerManager player)
    {
        bonusButton.gameObject.SetActive(player.bonusAvaliable > 0);
        bonusButtonText.text = runicsAtlas.UITextAtlas[43] + " (" + player.bonusAvaliable + ")";
        if (player.bonusAvaliable <= 0)
        {
            bonusPanel.SetActive(false);
            bonusCards.clearCards();
        }
        else if (bonusCards.getItemCount() == 0)
        {
            gameManager gm = GetComponent<gameManager>();
            gm.initializeBonus();
            foreach (Bonus b in gm.avaliableBonuses)
            {
                bonusCards.generateCard(b).name = b.id;
            }
        }
    }

    /// <summary>
    /// A pick is used: its panel closes and, if picks are left, the next three are dealt.
    /// </summary>
    public void onPickedBonus(playerManager player)
    {
        bonusPanel.SetActive(false);
        bonusCards.clearCards();
        onBonusAvaliableModified(player);
    }

    // Card mode: how many cards are in the draw pile, the hand and the discard pile
    public TextMeshProUGUI drawCountText;
    public TextMeshProUGUI handCountText;
    public TextMeshProUGUI discardCountText;

    public void updateCardGroupsCounts(playerManager player)
    {
        drawCountText.text = player.drawPile.Count.ToString();
        handCountText.text = player.hand.Count.ToString();
        discardCountText.text = player.discardpile.Count.ToString();
    }

    /// <summary>
    /// held is how long F has been held, out of total; 0 clears the display.
    /// </summary>
    public void onFLongHold(float held, float total)
    {
        fHoldBar.gameObject.SetActive(held > 0);
        fHoldBar.fillAmount = held / total;
    }

    public void flickerPriceText()
    {
        StartCoroutine(flicker(refreshPriceText));
    }

    /// <summary>
    /// A text turns red for a moment, as when a price cannot be paid.
    /// </summary>
    System.Collections.IEnumerator flicker(TextMeshProUGUI text)
    {
        text.color = Color.red;
        yield return new WaitForSeconds(0.5f);
        text.color = Color.white;
    }

    public void flickerCraftText(playerManager player)
    {
        StartCoroutine(flicker(craftText));
    }

    // ---------
    // resource texts
    // ---------

    public void updateAllInfo(playerManager player)
    {
        updateSoulInfo(player.soul);
        updateMinesInfo(player.mines);
        updateRuneEnergyInfo(player.runeEnergy);
        updateTimeFlaskInfo(player);
        updateEnemyFragmentInfo(player.enemyShards);
        updateStarTotalDisplay(player, !gameManager.inBattle);
    }

    public void updateCashInfo(float cash)
    {
        cashText.text = "$ " + utils.floatToStr(cash, true, true);
    }

    public void updateSoulInfo(float soul)
    {
        soulText.text = "<sprite=\"soul\" index=0>" + utils.floatToStr(soul, true, true);
    }

    public void updateMinesInfo(float[] mines)
    {
        for (int i = 0; i < minesTexts.Length; i++)
        {
            minesTexts[i].text = "<sprite=\"mine" + (i + 1) + "\" index=0>" + utils.floatToStr(mines[i], true, true);
        }
    }

    public void updateRuneEnergyInfo(float runeEnergy)
    {
        runeEnergyText.text = "<sprite=\"runeEnergy\" index=0>" + utils.floatToStr(runeEnergy, true, true);
    }

    public void updateTimeFlaskInfo(playerManager player)
    {
        updateTimeFlaskInfo(player.timeFlask);
    }

    public void updateTimeFlaskInfo(float timeFlask)
    {
        timeFlaskText.text = "<sprite=\"timeFlask\" index=0>" + utils.floatToStr(timeFlask, true, true);
    }

    public void updateEnemyFragmentInfo(float enemyShards)
    {
        enemyShardsText.text = "<sprite=\"enemyShards\" index=0>" + utils.floatToStr(enemyShards, true, true);
    }

    public void updateScoreInfo(float score)
    {
        scoreText.text = runicsAtlas.UITextAtlas[13] + " " + utils.floatToStr(score, true, true);
    }

    public TextMeshProUGUI mdpsText;
    public TextMeshProUGUI waveText;

    public void updateMDPSInfo(float maxDPS)
    {
        mdpsText.text = runicsAtlas.UITextAtlas[14] + " " + utils.floatToStr(maxDPS, true, true);
    }

    public void updateWaveInfo(int wave)
    {
        waveText.text = runicsAtlas.UITextAtlas[3] + " " + wave;
    }

    public void updataPlayerXPandLevel(playerManager player)
    {
        levelText.text = runicsAtlas.UITextAtlas[6] + " " + player.playerLevel + "  " + runicsAtlas.UITextAtlas[7] + " " + utils.floatToStr(player.playerXP, true, true) + "/" + utils.floatToStr(player.xpUntilUpgrade, true, true);
    }

    public void updatePopulationInfo(playerManager player)
    {
        populationText.text = runicsAtlas.UITextAtlas[8] + " " + player.currentPopulation + "/" + player.getMaxPopulation();
    }

    public void updateRefreshPriceInfo(playerManager player)
    {
        refreshPriceText.text = runicsAtlas.UITextAtlas[9] + " $ " + player.refreshCost;
    }

    public TextMeshProUGUI craftText;

    public void updateCraftAvaliable(playerManager player)
    {
        craftText.text = runicsAtlas.UITextAtlas[39] + " " + player.craftingAvaliable;
    }

    /// <summary>
    /// The spoils won in battle, and on the end panel those not revealed yet.
    /// </summary>
    public TextMeshProUGUI spoilsText;

    public void updateSpoilsInfo(playerManager player)
    {
        spoilsText.text = endSpoilsText.text = runicsAtlas.UITextAtlas[15] + " " + player.numSpoils;
    }

    /// <summary>
    /// Called after each spoil revealed by gameManager.uncover; counter and continueButton may be
    /// null. The counter shows the spoils left; the button works once none is left.
    /// </summary>
    public void keepUpdateSpoils(playerManager player, TextMeshProUGUI counter, Button continueButton)
    {
        updateSpoilsInfo(player);
        if (counter != null)
        {
            counter.text = spoilsText.text;
        }
        if (continueButton != null)
        {
            continueButton.interactable = player.numSpoils <= 0;
        }
    }

    // ---------
    // tutorial
    // ---------

    /// <summary>
    /// A button: a click on it moves the tutorial on (playerManager.narrativeStep) while it is
    /// interactable.
    /// </summary>
    public Button narrative;
    public TextMeshProUGUI narrativeText;

    /// <summary>
    /// time -1 keeps the text until the tutorial moves on; toClick lets a click move it on. An
    /// empty text hides the narrative.
    /// </summary>
    public void setNarrative(string text, float time, bool toClick)
    {
        narrativeText.text = text;
        narrative.gameObject.SetActive(text != "");
        narrative.interactable = toClick;
    }

    /// <summary>
    /// State 2 asks for the tutorial's battle: it waits for it (tutorialBattleStart), not for a
    /// click.
    /// </summary>
    public void tutorialStateUpdate(int state)
    {
        if (state == 2 + gameManager.statusPrefix)
        {
            narrative.interactable = false;
        }
    }

    /// <summary>
    /// The start button: the tutorial's battle (difficulty 0) begins at state 3, whichever of the
    /// menu's texts (0 to 2) was shown.
    /// </summary>
    public void tutorialBattleStart()
    {
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        if (!player.doneTutorial && gameManager.inBattle && GetComponent<gameManager>().difficulty == 0 && player.tutorialState < 3 + gameManager.statusPrefix)
        {
            player.setTutorialState(3 + gameManager.statusPrefix);
        }
    }

    /// <summary>
    /// The player did what a state asks of the switches: opening the kinds (48) or the abilities
    /// (62) moves the tutorial on at that state.
    /// </summary>
    public void tutorialAction(int state)
    {
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        if (!player.doneTutorial && player.tutorialState == state + gameManager.statusPrefix)
        {
            player.narrativeStep();
        }
    }
}
