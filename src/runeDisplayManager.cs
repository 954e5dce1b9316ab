/*
 * Shows a rune's sprite, colour, name, stats, upgrade cost and shatter gain, either for a placed
 * rune object or for bare rune data. Whichever updateDisplay ran sets its selected field, and the
 * put-back, shatter and upgrade actions act on those fields. Put back is enabled only for a placed
 * rune.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class runeDisplayManager : displayManager
{
    public rune selectedRune;
    public runeData selectedRuneData;
    public Image runeSprite;
    public TextMeshProUGUI title;
    public TextMeshProUGUI statsDisplay;
    public Button putbackButton;
    public TextMeshProUGUI shatterGainDisplay;
    public Button upgradeButton;
    public TextMeshProUGUI upgradeCostDisplay;
    public itemPanel runeDisplayPanel;
    public uiManager uimanager;
    public playerManager player;
    

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void updateDisplay(rune r){
        selectedRune = r;
        
        runeSprite.sprite = r.runedata.getRuneSprite();
        runeSprite.color = r.runedata.getRuneColor();
        title.text = ((description)runicsAtlas.spoilsTextAtlas[r.runedata.runeSpoilID]).name;
        statsDisplay.text = r.runedata.parseRuneDescription();
        
        putbackButton.interactable = true;

        // Upgrade is enabled only when the player can afford calcUpgradeCost; if not, the cost
        // text and its sprite tag turn red.
        bool canaffordUpgrade = player.canAffordRuneEnergy(r.calcUpgradeCost());
        upgradeButton.interactable = canaffordUpgrade;
        if (canaffordUpgrade){
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.white;
        }else{
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.red;
        }
        // Shatter gain is formatted with the last floatToStr flag false, unlike the upgrade cost.
        shatterGainDisplay.text = "<sprite=\"runeEnergy\" index=0> + " + utils.floatToStr(r.calcShatterGain(), true, true, false);
    }
    /// <summary>
    /// This does not clear selectedRune, so a placed rune shown earlier stays selected alongside
    /// this data.
    /// </summary>
    public void updateDisplay(runeData r){
        selectedRuneData = r;
        
        runeSprite.sprite = r.getRuneSprite();
        runeSprite.color = r.getRuneColor();
        title.text = ((description)runicsAtlas.spoilsTextAtlas[r.runeSpoilID]).name;
        
        statsDisplay.text = r.parseRuneDescription();
        
        putbackButton.interactable = false;

        bool canaffordUpgrade = player.canAffordRuneEnergy(r.calcUpgradeCost());
        upgradeButton.interactable = canaffordUpgrade;
        if (canaffordUpgrade){
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.white;
        }else{
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.red;
        }
        shatterGainDisplay.text = "<sprite=\"runeEnergy\" index=0> + " + utils.floatToStr(r.calcShatterGain(), true, true, false);
    }
    /// <summary>
    /// Clears both selections, so later button presses do nothing.
    /// </summary>
    public void loseSelected(){
        selectedRune = null;
        selectedRuneData = null;
    }
    public void putBack(){
        if (selectedRune != null){
            selectedRune.putBack();
        }
        
    }
    public void shatterSelectedRune(){
        // A placed rune takes priority; the data is shattered only when no rune object is
        // selected.
        if (selectedRune != null){
            selectedRune.shatter();
        }else if (selectedRuneData != null){
            selectedRuneData.shatter();
        }
    }
    /// <summary>
    /// If both selections are set, both are upgraded and each triggers a refresh. The data refresh
    /// runs last, so it decides what is shown.
    /// </summary>
    public void upgradeSelectedRune(){
        if (selectedRune != null){
            selectedRune.upgrade();
            updateDisplay(selectedRune);
        }  
        if (selectedRuneData != null){
            selectedRuneData.upgrade();
            updateDisplay(selectedRuneData);
        }  
    }
}
