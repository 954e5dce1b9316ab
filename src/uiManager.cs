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

    // Menu screens
    public GameObject techTreeUI;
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

    }

    /// <summary>
    /// endType 2 is the end the player chose through the call (gameManager.reactCall).
    /// </summary>
    public void onGameEnd(playerManager player, int endType)
    {

    }

    public void backToMenu(playerManager player)
    {

    }

    public void onMenuDifficultyModified(int difficulty)
    {
        difficultyText.text = runicsAtlas.UITextAtlas[1] + " " + difficulty;
    }

    /// <summary>
    /// speed is gameManager.gameSpeed: 0 when paused, else the multiplier 1 to 3.
    /// </summary>
    public void updateGameSpeedDisplay(int speed)
    {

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

    }

    public void disableTechTree()
    {

    }

    public void enableShopPanel()
    {

    }

    public void disableShopPanel()
    {

    }

    public void enableRunePage(playerManager player)
    {

    }

    public void disableRunePage()
    {

    }

    public void updateStars(int oldStars, int newStars)
    {

    }

    /// <summary>
    /// inMenu is true when the total is shown on the menu rather than in battle.
    /// </summary>
    public void updateStarTotalDisplay(playerManager player, bool inMenu)
    {
        starText.text = "<sprite=\"star\" index=0>" + player.getCurrentStars() + "/" + player.getTotalStars();
    }

    public void toggleCardPackSelect(bool active)
    {

    }

    public void onPickedCardPack(playerManager player)
    {

    }

    // ---------
    // battle panels
    // ---------

    public void closeAllRightPanels()
    {

    }

    public void backpackActivate()
    {

    }

    public void inGameWSActivate()
    {

    }

    public void enemyPanelActivate()
    {

    }

    public void runicPanelActivate()
    {

    }

    public void updateKindsDisplayer(List<abstractKind> kinds)
    {

    }

    public void updateAbilityDisplayer(List<abstractAbility> abilities)
    {

    }

    public void onBonusAvaliableModified(playerManager player)
    {

    }

    public void onPickedBonus(playerManager player)
    {

    }

    public void updateCardGroupsCounts(playerManager player)
    {

    }

    /// <summary>
    /// held is how long F has been held, out of total; 0 clears the display.
    /// </summary>
    public void onFLongHold(float held, float total)
    {

    }

    public void flickerPriceText()
    {

    }

    public void flickerCraftText(playerManager player)
    {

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

    }

    public void updateMDPSInfo(float maxDPS)
    {

    }

    public void updataPlayerXPandLevel(playerManager player)
    {

    }

    public void updatePopulationInfo(playerManager player)
    {

    }

    public void updateRefreshPriceInfo(playerManager player)
    {

    }

    public void updateCraftAvaliable(playerManager player)
    {

    }

    public void updateSpoilsInfo(playerManager player)
    {

    }

    /// <summary>
    /// Called after each spoil revealed by gameManager.uncover; counter and continueButton may be
    /// null.
    /// </summary>
    public void keepUpdateSpoils(playerManager player, TextMeshProUGUI counter, Button continueButton)
    {

    }

    // ---------
    // tutorial
    // ---------

    /// <summary>
    /// time -1 keeps the text until the tutorial moves on; toClick lets a click move it on.
    /// </summary>
    public void setNarrative(string text, float time, bool toClick)
    {

    }

    public void tutorialStateUpdate(int state)
    {

    }
}
