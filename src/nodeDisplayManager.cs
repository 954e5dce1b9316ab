/*
 * Fills a detail panel for a chosen node: name, descriptions, level, buff value, image, and one
 * price row per currency the next level costs. Each call first destroys the extra price rows from
 * the previous call, then sets selectedNode so the upgrade button acts on the node shown. Prices
 * show white or red depending on whether the player can afford them. The upgrade label reads
 * UPGRADE, LOCKED or MAX. upgradeSelectedNode forwards to the node's upgrade.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class nodeDisplayManager : displayManager
{
    public Image nodeImage;
    public TextMeshProUGUI nodeName;
    public TextMeshProUGUI nodeSimpleDes;
    public TextMeshProUGUI nodeFullDes;
    public TextMeshProUGUI nodeBuff;
    public TextMeshProUGUI nodeLevel;
    public Button UpgradeButton;
    public abstractNode selectedNode;
    public GameObject priceIndicator;
    public GameObject extraPriceIndicatorHolder;
    public List<GameObject> extraPriceIndicators;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void updateDisplay(abstractNode n){
        // Extra rows are clones of priceIndicator tracked in this list; clearing them stops rows
        // piling up across selections.
        foreach(GameObject i in extraPriceIndicators){
            Destroy(i.gameObject);
        }
        extraPriceIndicators.Clear();
        selectedNode = n;
        nodeName.text = n.nodeName;
        nodeSimpleDes.text = n.simple_des;
        nodeFullDes.text = n.full_des;
        // For example, level 2 of 5 shows "L 2 / 5".
        nodeLevel.text = "L " + n.level.ToString() + " / " + n.maxLevel.ToString();
        // Boolean nodes show a red cross when buffAmount is 0 and a green check otherwise. Other
        // nodes show the signed amount, or nothing when buffAmount is -1.
        if (n.isBoolean){
            if (n.buffAmount == 0){
                nodeBuff.text = "<sprite=\"cross\" index=0 color=\"#FF0000\">";
            }else if (n.buffAmount != 0){
                nodeBuff.text = "<sprite=\"check\" index=0 color=\"#00FF31\">";
            }
        }else if (n.buffAmount != -1){
            nodeBuff.text = n.buffSign + utils.floatToStr(n.buffAmount, true, false, true); ;
            // Percentage buffs are scaled by 100 before formatting, so 0.15 is formatted as 15 and
            // then "%" is appended.
            if (n.isPercentage){
                nodeBuff.text = n.buffSign + utils.floatToStr(n.buffAmount*100, true, true, true);
                nodeBuff.text += "%";
            }else{
                nodeBuff.text = n.buffSign + utils.floatToStr(n.buffAmount, true, false, true); ;
            }
        }else{
            nodeBuff.text = "";
        }
        nodeImage.sprite = n.imageSprite.sprite;
        // Whether the button is enabled comes from the node itself, separately from the label set
        // below.
        UpgradeButton.interactable = n.canBeUpgraded();
        // Prices are shown only while the node can still level up; at max level the base indicator
        // is hidden.
        if (n.level < n.maxLevel){
            priceIndicator.SetActive(true);
            priceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"soul\" index=0>";
            priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.soulPrice, true, true, true);
            if (n.playerCanAffordSoul()){
                priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
            }else{
                priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
            }
            // instantiate mine
            for (int i =0; i < n.minesPrice.Length; i++){
                if (n.minesPrice[i] != 0){
                    // Cloning priceIndicator copies its children, so the same PriceIcon and Price
                    // children can be found on the clone.
                    GameObject anotherPriceIndicator = Instantiate(priceIndicator, extraPriceIndicatorHolder.transform);
                    anotherPriceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"mine"+ (i+1).ToString() + "\" index=0 color=\"" + runic.qualityColorStrings[i] + "\">";
                    anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.minesPrice[i], true, true, true);
                    extraPriceIndicators.Add(anotherPriceIndicator);

                    if (n.playerCanAffordMine(i)){
                        anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                    }else{
                        anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                    }
                }
            }
            // instantiate timeFlask
            if (n.timeFlaskPrice != 0){
                GameObject anotherPriceIndicator = Instantiate(priceIndicator, extraPriceIndicatorHolder.transform);
                anotherPriceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"timeFlask\" index=0>";
                anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.timeFlaskPrice, true, true, true);
                extraPriceIndicators.Add(anotherPriceIndicator);

                if (n.playerCanAffordFlask()){
                    anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                }else{
                    anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                }
            }
            // instantiate enemyShard
            if (n.enemyShardPrice != 0){
                GameObject anotherPriceIndicator = Instantiate(priceIndicator, extraPriceIndicatorHolder.transform);
                anotherPriceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"enemyShards\" index=0>";
                anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.enemyShardPrice, true, true, true);
                extraPriceIndicators.Add(anotherPriceIndicator);

                if (n.playerCanAffordShard()){
                    anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                }else{
                    anotherPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                }
            }
            // The label reflects whether the node is unlocked, not whether the player can afford
            // it.
            if(n.unlocked()){
                UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = "UPGRADE";
            }else{
                UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = "LOCKED";
            }
        }else{
            priceIndicator.SetActive(false);
            UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = "MAX";
        }
    }
    public void upgradeSelectedNode(){
        // Guards against a click before any node has been displayed.
        if (selectedNode == null){
            Debug.Log("Error: why selected node is null?");
            return;
        }
        selectedNode.upgrade();
    }
}
