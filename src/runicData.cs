/*
 * A ScriptableObject describing one unit type: base stats, tier, class and race kind names, skill
 * name, portrait sprite and icon prefab. setRunicByInfo fills it from a stat array in a fixed
 * order: attack, armor, health, range, attack speed, max mana, tier. getRunicStatsInfo returns the
 * stats in that same order. CompareTo orders units by tier, then by ID.
 */
using UnityEngine;

public class runicData : ScriptableObject, visible, System.IComparable<runicData>
{
    
    public string runicID;


    public float baseAttack = 1;
    public float baseHealth = 10;
    public float baseAttackSpeed = 0.5f;
    public float maxMana = -1;
    public float range = 1;
    public int tier = 1;

    public string[] runicRace = {};
    public string[] runicClass = {};

    public float baseArmor;
    public Sprite image;
    public string skillName;

    public GameObject Icon;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setRunicByInfo(string runicID, float[] runicStats, string[] classes, string[] races, string skillName){
        Icon = Resources.Load("UIResources/icon") as GameObject;
        this.runicID = runicID;
        // Indices 0 to 6 are read, so at least seven entries are required. With six or fewer, it
        // logs and returns after setting only Icon and runicID, and the stats keep their defaults.
        if(runicStats.Length <= 6){
            Debug.Log("error: stats length not enough.");
            return;
        }
        baseAttack = runicStats[0];
        baseArmor = runicStats[1];
        baseHealth = runicStats[2];
        // Range is truncated to a whole number even though the field is a float, for example 2.7
        // becomes 2.
        range = (int) runicStats[3];
        baseAttackSpeed = runicStats[4];
        maxMana = runicStats[5];
        tier = (int) runicStats[6];
        image = Resources.Load("runicResources/" + runicID, typeof(Sprite)) as Sprite;
        runicClass = classes;
        runicRace = races;
        this.skillName = skillName;
    }
    public float[] getRunicStatsInfo(){
        return new float[]{baseAttack, baseArmor, baseHealth, range, baseAttackSpeed, maxMana, tier};
    }

    /// <summary>
    /// Returns null when the icon prefab is not loaded, for example when setRunicByInfo never ran.
    /// </summary>
    public GameObject getIcon(Vector3 targetPosition, Transform parent){
        if(Icon == null){
            return null;
        }
        GameObject created = Instantiate(Icon, targetPosition, Quaternion.identity, parent);
        created.GetComponent<iconManager>().setIconInfo(this);
        return created;
    }

    /// <summary>
    /// Example: a tier 1 unit sorts before any tier 2 unit whatever their IDs; within the same
    /// tier, the runicID strings decide.
    /// </summary>
    public int CompareTo(runicData other)
    {
        if (tier != other.tier)
            return tier.CompareTo(other.tier);
        else
            return runicID.CompareTo(other.runicID);
    }
}
