using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One node of the tech tree, bought with souls and other resources and upgraded level by level;
/// a click selects it and nodeDisplayManager shows the selected one.
/// </summary>
public class abstractNode : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Key into runicsAtlas.nodeTextAtlas (textCNS.json node_descriptions).
    /// </summary>
    public string key = "";
    public string nodeName = "";
    public string simple_des = "";
    public string full_des = "";
    public Image imageSprite;

    public int level = 0;
    public int maxLevel = 1;

    /// <summary>
    /// What each level adds. A percentage is kept as a fraction (0.25 is 25%), and a boolean node
    /// is on when its amount is not 0.
    /// </summary>
    public float buffPerLevel = 0;
    public string buffSign = "+";
    public bool isPercentage = false;
    public bool isBoolean = false;

    /// <summary>
    /// The nodes before this one: each needs a level before this one can be upgraded.
    /// </summary>
    public List<abstractNode> before = new List<abstractNode>();

    // Price of the first level; the next level costs its number times it (level 3 costs 3 times).
    // 0 means that resource is not needed.
    public float baseSoulPrice = 0;
    public float[] baseMinesPrice = new float[5];
    public float baseTimeFlaskPrice = 0;
    public float baseEnemyShardPrice = 0;

    public playerManager player;
    public nodeDisplayManager display;

    /// <summary>
    /// The node's effect at its level.
    /// </summary>
    public float buffAmount { get { return getAAmount(); } }

    // Price of the next level.
    public float soulPrice { get { return baseSoulPrice * (level + 1); } }
    public float timeFlaskPrice { get { return baseTimeFlaskPrice * (level + 1); } }
    public float enemyShardPrice { get { return baseEnemyShardPrice * (level + 1); } }
    public float[] minesPrice
    {
        get
        {
            float[] price = new float[baseMinesPrice.Length];
            for (int i = 0; i < price.Length; i++)
            {
                price[i] = baseMinesPrice[i] * (level + 1);
            }
            return price;
        }
    }

    void Start()
    {
        description d = (description)GameObject.Find("atlasManager").GetComponent<runicsAtlas>().nodeTextAtlas[key];
        nodeName = d.name;
        simple_des = d.simple_description;
        full_des = d.full_description;
    }

    /// <summary>
    /// The amount the node adds at its level (a kind node's XP bonus is 1 + this).
    /// </summary>
    public float getAAmount()
    {
        return level * buffPerLevel;
    }

    public bool unlocked()
    {
        foreach (abstractNode n in before)
        {
            if (n.level == 0)
            {
                return false;
            }
        }
        return true;
    }

    public bool canBeUpgraded()
    {
        return level < maxLevel && unlocked() && player.canAfford(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice);
    }

    public bool playerCanAffordSoul()
    {
        return player.canAffordSoul(soulPrice);
    }

    public bool playerCanAffordMine(int mineType)
    {
        return player.canAffordMine(minesPrice[mineType], mineType);
    }

    public bool playerCanAffordFlask()
    {
        return player.canAffordTimeFlask(timeFlaskPrice);
    }

    public bool playerCanAffordShard()
    {
        return player.canAffordEnemyShard(enemyShardPrice);
    }

    /// <summary>
    /// Pays the next level's price, raises the level, saves (which applies the tree to the
    /// player) and shows the node again.
    /// </summary>
    public void upgrade()
    {
        if (!canBeUpgraded() || !player.purchase(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice))
        {
            return;
        }
        level++;
        player.savePlayerData();
        display.updateDisplay(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        display.gameObject.SetActive(true);
        display.updateDisplay(this);
    }

    public void unselect()
    {
        if (display.selectedNode == this)
        {
            display.gameObject.SetActive(false);
        }
    }
}
