/*
 * Builds the game's lookup tables in Awake. It first loads the localized description Hashtables
 * from textCNS.json, the class and race kind instances, the UI strings and the fixed recipes. It
 * then reads level rows from levels.xlsx and unit definitions from runics.xlsx, storing units in
 * an ID atlas, a flat library, six tier lists and static per-kind lists. Finally it derives
 * equipment entries from the equipment text keys and fills the power and bonus pools. Start then
 * adds the spoil kinds. Many tables are static, so other code reads them without holding this
 * component, and every load method appends to what is already there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.Linq;

using System;

/// <summary>
/// One row of levels.xlsx: xpToNext comes from column 1, and columns 2 to 6 become the five chance
/// entries. Column 0 is not read.
/// </summary>
public class levelData{
    public float[] chance;
    public float xpToNext;
    public levelData(float[] chance, float xpToNext){
        this.chance = chance;
        this.xpToNext = xpToNext;
    }
}

public class runicsAtlas : MonoBehaviour
{

    /// <summary>
    /// Maps runicID to its runicData; filled only from runics.xlsx in Awake.
    /// </summary>
    public Hashtable atlas = new Hashtable();

    public Hashtable runicTextAtlas = new Hashtable();

    public Hashtable nodeTextAtlas = new Hashtable();

    public Hashtable kindsTextAtlas = new Hashtable();

    public Hashtable equipmentsTextAtlas = new Hashtable();

    public List<equipmentData> allEquipmentsLibrary = new List<equipmentData>();

    public static Hashtable enemyTextAtlas = new Hashtable();

    public static Hashtable skillsTextAtlas = new Hashtable();

    public static Hashtable spoilsTextAtlas = new Hashtable();

    public static Hashtable runeEntriesTextAtlas = new Hashtable();

    public static Hashtable cardsTextAtlas = new Hashtable();

    public List<string> stringDict = new List<string>();

    public List<runicData> library = new List<runicData>();

    /// <summary>
    /// Six lists, so tier 1 goes in list 0 and tier 6 in list 5.
    /// </summary>
    public List<List<runicData>> runicLibraryByTier = new List<List<runicData>>();

    public static List<spoilData> allSpoilsPool = new List<spoilData>();

    [SerializeField]
    public List<levelData> allLevelDatas = new List<levelData>();

    public static Hashtable abilityTextAtlas = new Hashtable();

    /// <summary>
    /// Maps each class or race name to every unit having it, sorted by runicData.CompareTo.
    /// </summary>
    public static Hashtable runicLibraryByKind = new Hashtable();

    public static List<power> positivePowers = new List<power>();

    public static List<power> negativePowers = new List<power>();

    public Hashtable kindsAtlas = new Hashtable();

    public static List<List<string>> recipes = new List<List<string>>();

    public List<Bonus> bonusPool = new List<Bonus>();

    public List<CardPackbonus> cardPackBonusPool = new List<CardPackbonus>();

    public List<abstractBonusCard> bonusCardPool = new List<abstractBonusCard>();

    [SerializeField]
    public abstractKind k;



    void Awake(){
        
        // The six tier lists must exist before the parsing loop indexes them by tier.
        for(int t = 0; t < 6; t++){
            runicLibraryByTier.Add(new List<runicData>());
        }
        // The text tables must load first, because the equipment loop below reads
        // equipmentsTextAtlas.
        loadGameText();

        loadKindsAtlas();
        loadUIText();
        loadRecipes();
        List<List<string>> xmlData = utils.loadData("runics.xlsx");
        initializeLevelData(utils.loadData("levels.xlsx"));
        string runicID = "";
        List<string> races = new List<string>();
        List<string> classes = new List<string>();
        string skillName = "";
        for(int i = 0; i < xmlData.Count; i++){
            // A block starts at a row whose column 0 is "RunicID". Column 1 holds the ID and
            // column 3 the tier. From column 4 on, the cells "Class", "Race" or "Skill" are each
            // followed by their value in the next cell, so such a label must never be the row's
            // last cell.
            if(xmlData[i].Count > 1 && xmlData[i][0] == "RunicID"){
                
                int tier = int.Parse(xmlData[i][3]);
                runicID = xmlData[i][1];

                for(int j = 4; j < xmlData[i].Count; j++){
                    if(xmlData[i][j] == "Class"){
                        classes.Add(xmlData[i][j + 1]);
                    }
                    if(xmlData[i][j] == "Race"){
                        races.Add(xmlData[i][j + 1]);
                    }
                    if(xmlData[i][j] == "Skill"){
                        skillName = xmlData[i][j + 1];
                    }
                }
                // The stats row lies two rows below the header. After this jump, the loop's own
                // increment moves past the stats row.
                i += 2;
                // The array has one slot more than the row. A six-cell row such as
                // 10,2,50,1,0.8,100 becomes [10,2,50,1,0.8,100,tier]. A longer row has its seventh
                // value replaced by the tier, and a row of five cells or fewer throws on the tier
                // write.
                float[] statInfo = new float[xmlData[i].Count + 1];
                for(int j = 0; j < xmlData[i].Count; j++){
                    statInfo[j] = float.Parse(xmlData[i][j]);
                }
                statInfo[6] = tier;
                stringDict.Add(runicID);
                runicData newRunic = ScriptableObject.CreateInstance<runicData>();

                newRunic.setRunicByInfo(runicID, statInfo, classes.ToArray(), races.ToArray(), skillName);
                // Hashtable.Add throws on a repeated runicID, which stops the rest of Awake.
                atlas.Add(runicID, newRunic);

                library.Add(newRunic);
                //将符文按品质加入品质图鉴
                runicLibraryByTier[newRunic.tier - 1].Add(newRunic);

                // Re-sorting after each insert keeps every per-kind list ordered by tier, then ID.
                foreach(string s in classes){
                    if(!runicLibraryByKind.ContainsKey(s)){
                        runicLibraryByKind.Add(s, new List<runicData>());
                    }
                    
                    ((List<runicData>) runicLibraryByKind[s]).Add(newRunic);
                    ((List<runicData>) runicLibraryByKind[s]).Sort();
                }
                foreach(string ss in races){
                    if(!runicLibraryByKind.ContainsKey(ss)){
                        runicLibraryByKind.Add(ss, new List<runicData>());
                    }
                    
                    ((List<runicData>) runicLibraryByKind[ss]).Add(newRunic);
                    ((List<runicData>) runicLibraryByKind[ss]).Sort();
                }
                // Fresh lists are needed because the unit keeps the arrays made by ToArray, and
                // the next block must not inherit these kinds or this skill.
                races = new List<string>();
                classes = new List<string>();
                skillName = "";
                
            }
        }
        // The keys come from loadGameText, which stored each record under its own key, so key and
        // d.key are equal. Hashtable enumeration order is unspecified, so the order of
        // allEquipmentsLibrary is not fixed.
        foreach(string key in equipmentsTextAtlas.Keys){
            print(key);
            description d = (description) equipmentsTextAtlas[key];
            allEquipmentsLibrary.Add(new equipmentData(key, d.key, false, 1, -1));
        }
        
        loadPowerPool();
        loadBonusPool();
    }

    void Start()
    {
        // The pool ends with nine entries in this order: soul, runeEnergy, mine1 to mine5,
        // enemyShard, timeFlask.
        allSpoilsPool.Add(new spoilData(spoilKind.soul, 0, Color.white));
        allSpoilsPool.Add(new spoilData(spoilKind.runeEnergy, 0, Color.white));

        for(int i = 0; i < 5; i++){
            // Enum.Parse needs spoilKind members named mine1 to mine5. For example, i = 0 gives
            // mine1 tinted with runic.qualityColors[0].
            allSpoilsPool.Add(new spoilData((spoilKind) System.Enum.Parse(typeof(spoilKind), "mine" + (i + 1).ToString()), 0, runic.qualityColors[i]));
        }

        allSpoilsPool.Add(new spoilData(spoilKind.enemyShard, 0, Color.white));
        allSpoilsPool.Add(new spoilData(spoilKind.timeFlask, 0, Color.white));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Appends six positive and eleven negative power instances to static lists, so each call adds
    /// another full set.
    /// </summary>
    public void loadPowerPool(){
        
        positivePowers.Add(ScriptableObject.CreateInstance<absorb>());
        positivePowers.Add(ScriptableObject.CreateInstance<regen>());
        positivePowers.Add(ScriptableObject.CreateInstance<eternity>());
        positivePowers.Add(ScriptableObject.CreateInstance<focus>());
        positivePowers.Add(ScriptableObject.CreateInstance<armor>());
        positivePowers.Add(ScriptableObject.CreateInstance<thorns>());

        negativePowers.Add(ScriptableObject.CreateInstance<Bleed>());
        negativePowers.Add(ScriptableObject.CreateInstance<blinded>());
        negativePowers.Add(ScriptableObject.CreateInstance<burn>());
        negativePowers.Add(ScriptableObject.CreateInstance<enslave>());
        negativePowers.Add(ScriptableObject.CreateInstance<freeze>());
        negativePowers.Add(ScriptableObject.CreateInstance<overcast>());
        negativePowers.Add(ScriptableObject.CreateInstance<poison>());
        negativePowers.Add(ScriptableObject.CreateInstance<stun>());
        negativePowers.Add(ScriptableObject.CreateInstance<vulnerable>());
        negativePowers.Add(ScriptableObject.CreateInstance<weak>());
        negativePowers.Add(ScriptableObject.CreateInstance<frostbite>());
    }

    /// <summary>
    /// A row's position in allLevelDatas matches its position in the sheet. Every row needs numeric
    /// cells from column 1 to column 6, or float.Parse throws.
    /// </summary>
    public void initializeLevelData(List<List<string>> rows){
        for(int i = 0; i < rows.Count; i++){
            float xpToNext = float.Parse(rows[i][1]);
            float[] chance = new float[5];
            for(int j = 2; j < 7; j++){
                chance[j - 2] = float.Parse(rows[i][j]);
            }
            allLevelDatas.Add(new levelData(chance, xpToNext));
        }
    }

    /// <summary>
    /// Logs and returns null for an unknown ID, so callers must check the result.
    /// </summary>
    public runicData getRunicDataByID(string runicID){
        if(atlas.ContainsKey(runicID)){
            return (runicData) atlas[runicID];
        }
        Debug.Log("error: can't fing runic ID: " + runicID);
        return null;
    }
    /// <summary>
    /// Both static arrays are filled from the same UItextCNS.json content.
    /// </summary>
    public void loadUIText(){
        string json = utils.ReadJsonData("UItextCNS.json");
        UITextAtlas = JsonUtility.FromJson<uiStrings>(json).uiString;
        narrativeTextAtlas = JsonUtility.FromJson<uiStrings>(json).narrativeString;
    }
    /// <summary>
    /// Hashtable.Add throws if a key repeats within one category, which stops the remaining loads
    /// in Awake.
    /// </summary>
    public void loadGameText(){
        textSet texts = JsonUtility.FromJson<textSet>(utils.ReadJsonData("textCNS.json"));
        foreach(description d in texts.runic_descriptions){
            runicTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.skills_descriptions){
            skillsTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.node_descriptions){
            nodeTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.kinds_descriptions){
            kindsTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.ability_descriptions){
            abilityTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.equipment_descriptions){
            equipmentsTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.enemy_descriptions){
            enemyTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.item_descriptions){
            spoilsTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.rune_entries_descriptions){
            runeEntriesTextAtlas.Add(d.key, d);
        }
        foreach(description d in texts.cards_descriptions){
            cardsTextAtlas.Add(d.key, d);
        }
    }

    /// <summary>
    /// Registers nineteen kind instances. Class and race names in runics.xlsx must match these keys
    /// exactly, because runicsInfo looks kinds up by name.
    /// </summary>
    public void loadKindsAtlas(){

        kindsAtlas.Add("Assassin", ScriptableObject.CreateInstance<Assassin>());
        kindsAtlas.Add("Craftman", ScriptableObject.CreateInstance<Craftman>());
        kindsAtlas.Add("Judger", ScriptableObject.CreateInstance<Judger>());
        kindsAtlas.Add("Knight", ScriptableObject.CreateInstance<Knight>());
        kindsAtlas.Add("Mage", ScriptableObject.CreateInstance<Mage>());
        kindsAtlas.Add("Marksman", ScriptableObject.CreateInstance<Marksman>());
        kindsAtlas.Add("Priest", ScriptableObject.CreateInstance<Priest>());
        kindsAtlas.Add("Warlock", ScriptableObject.CreateInstance<Warlock>());
        kindsAtlas.Add("Warrior", ScriptableObject.CreateInstance<Warrior>());
        kindsAtlas.Add("Beast", ScriptableObject.CreateInstance<Beast>());
        kindsAtlas.Add("Dark", ScriptableObject.CreateInstance<Dark>());
        kindsAtlas.Add("Dragon", ScriptableObject.CreateInstance<Dragon>());
        kindsAtlas.Add("Elemental", ScriptableObject.CreateInstance<Elemental>());
        kindsAtlas.Add("Human", ScriptableObject.CreateInstance<Human>());
        kindsAtlas.Add("Mech", ScriptableObject.CreateInstance<Mech>());
        kindsAtlas.Add("Ocean", ScriptableObject.CreateInstance<Ocean>());
        kindsAtlas.Add("Transcendence", ScriptableObject.CreateInstance<Transcendence>());
        kindsAtlas.Add("Undead", ScriptableObject.CreateInstance<Undead>());
        kindsAtlas.Add("Demon", ScriptableObject.CreateInstance<Demon>());
    }

    public static string[] UITextAtlas;
    public static string[] narrativeTextAtlas;

    /// <summary>
    /// Returns the shared static list itself, so changes to it alter the table; an unknown kind
    /// returns null.
    /// </summary>
    public static List<runicData> getAllRunicsOfAKind(string kind){
        return ((List<runicData>)runicLibraryByKind[kind]);
    }

    /// <summary>
    /// Each Bonus carries an action run against a playerManager, which uses the bonus's xAmount.
    /// </summary>
    public void loadBonusPool(){
        bonusPool.Add(new Bonus("craftingHammer", (playerManager p, Bonus b) => {p.gainCraftingAvaliable((int)(b.xAmount));}, 3));
        bonusPool.Add(new Bonus("plunder", (playerManager p, Bonus b) => {p.getRandomEquipmentInBP((int)(b.xAmount));}, 2));
        //每波gold增幅
        bonusPool.Add(new Bonus("greed", (playerManager p, Bonus b) => {p.getCash((int)(b.xAmount)*waveManager.waveNumber);}, 2));

        bonusPool.Add(new Bonus("rainforcement", (playerManager p, Bonus b) => {p.acquireRandomRunic((int)(b.xAmount));}, 3));

        //规定类型的卡包
        cardPackBonusPool.Add(new CardPackbonus("IceForbidden", (Bonus b) => {return 0;}, "", -1, 0));
        // The last argument runs from 0 to 11 through this list and matches each entry's index in
        // cardPackBonusPool.
        cardPackBonusPool.Add(new CardPackbonus("FireForbidden", (Bonus b) => {return 1;}, "", -1, 1));
        cardPackBonusPool.Add(new CardPackbonus("WindForbidden", (Bonus b) => {return 2;}, "", -1, 2));
        cardPackBonusPool.Add(new CardPackbonus("SunForbidden", (Bonus b) => {return 3;}, "", -1, 3));
        cardPackBonusPool.Add(new CardPackbonus("WorldForbidden", (Bonus b) => {return 4;}, "", -1, 4));
        cardPackBonusPool.Add(new CardPackbonus("DoomForbidden", (Bonus b) => {return 5;}, "", -1, 5));
        //随机类型的卡包
        cardPackBonusPool.Add(new CardPackbonus("goldenBoardUnbound", null, "Golden Board", 0, 6));
        cardPackBonusPool.Add(new CardPackbonus("goldenFingerUnbound", null, "Golden Finger", 0, 7));
        cardPackBonusPool.Add(new CardPackbonus("spacialCurseUnbound", null, "Spacial Curse", 0, 8));
        cardPackBonusPool.Add(new CardPackbonus("battleFrontUnbound", null, "Battle Front", 0, 9));
        cardPackBonusPool.Add(new CardPackbonus("tidalCallUnbound", null, "Tidal Call", 0, 10));
        cardPackBonusPool.Add(new CardPackbonus("flashOrbUnbound", null, "Flashing Orb", 0, 11));
    }
    /// <summary>
    /// Six recipes of three unit IDs each. Every list is sorted in place, so its stored order
    /// follows the string sort, not the written order. The list is static and grows on each call.
    /// </summary>
    public void loadRecipes(){
        recipes.Add(new List<string>(new string[]{"FrostElemental", "Skeleton Archer", "Crescent"}));
        recipes.Add(new List<string>(new string[]{"SkyDragon", "Ragefire Elemental", "UnderGuard"}));
        recipes.Add(new List<string>(new string[]{"ElementalArtisan", "TheWizard", "MistElemental"}));
        recipes.Add(new List<string>(new string[]{"GlaringElemental", "Sunlit", "LaserWalker"}));
        recipes.Add(new List<string>(new string[]{"WolfAlpha", "GriffinRider", "LightDragon"}));
        recipes.Add(new List<string>(new string[]{"Hunter", "KingSlayer", "Web Builder"}));
        
        foreach(List<string> l in recipes){
            l.Sort();
        }
    }
}
