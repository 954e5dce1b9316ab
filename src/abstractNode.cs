using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One node of the tech tree, bought with souls and other resources and upgraded level by level;
/// nodeDisplayManager shows the selected one.
/// </summary>
public class abstractNode : MonoBehaviour
{
    public string nodeName = "";
    public string simple_des = "";
    public string full_des = "";
    public Image imageSprite;

    public int level = 0;
    public int maxLevel = 1;

    /// <summary>
    /// The node's effect at its level; -1 shows no effect. A percentage is kept as a fraction
    /// (0.25 is 25%), and a boolean node is on when it is not 0.
    /// </summary>
    public float buffAmount = 0;
    public string buffSign = "+";
    public bool isPercentage = false;
    public bool isBoolean = false;

    // Price of the next level; 0 means that resource is not needed.
    public float soulPrice = 0;
    public float[] minesPrice = new float[5];
    public float timeFlaskPrice = 0;
    public float enemyShardPrice = 0;

    /// <summary>
    /// The amount the node adds at its level (a kind node's XP bonus is 1 + this).
    /// </summary>
    public float getAAmount()
    {
        return 0;
    }

    public bool unlocked()
    {
        return false;
    }

    public bool canBeUpgraded()
    {
        return false;
    }

    public bool playerCanAffordSoul()
    {
        return false;
    }

    public bool playerCanAffordMine(int mineType)
    {
        return false;
    }

    public bool playerCanAffordFlask()
    {
        return false;
    }

    public bool playerCanAffordShard()
    {
        return false;
    }

    public void upgrade()
    {

    }

    public void unselect()
    {

    }
}
