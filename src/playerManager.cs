/*
 * Holds the player's saved resources and per-run state, and turns them into combat numbers. Start
 * begins a short-delayed load of playerData.json; after it, reInitializePlayer recomputes the
 * values derived from the tech tree and rune page, and savePlayerData runs the same recompute
 * before writing. During a run, onGameStart resets cash, score, XP, population and card piles.
 * kindsList, rebuilt by updateKindsList from the runics on friendly grids, feeds the calc*Bonus
 * and calc*Mult stat methods and decides which abilities are active. endOfSecond, startOfTurn and
 * endOfTurn are the timed hooks for cooldowns, the out-of-battle time flask and card draw or
 * discard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using ExcelDataReader;
using System.IO;
using System;
using UnityEngine.UI;

public class playerManager : MonoBehaviour
{
    public float soul;
    /// <summary>
    /// Per-run currency, overwritten from the tech-tree starting-cash calculation at game start and
    /// game end, so this initializer only matters before the first run.
    /// </summary>
    public float cash=20;
    private float startingCash=20;
    /// <summary>
    /// One slot per mine type; getMines accepts type indices 0 to 4, and purchase, canAfford and
    /// canAffordMine index against this array's length.
    /// </summary>
    public float[] mines = new float[5];
    
    /// <summary>
    /// Static, so it is shared by every instance; it is overwritten both by loadPlyaerData and by a
    /// non-in-game reInitializePlayer.
    /// </summary>
    public static int miningAbility= 0;

    public GameObject gamemanager;
    public inGameWorkShop ingameworkshop;
    private uiManager ui;
    public gameManager gm;
    public runic[] startRunics;
    public float wsBonusAttack;
    public float wsBonusAttackSpeed;
    public bool starupAcquired = false;
    public runicsAtlas theAtlas;
    public KnapsackPanel knapsackpanel;
    public runicsAtlas atlas;

    public techtreeManager ownedTechTree;
    public runePage ownedRunePage;

    /// <summary>
    /// Untyped list whose elements are cast to runic when enumerated; findEquivalents removes
    /// entries from it while merging.
    /// </summary>
    public ArrayList ownedRunics = new ArrayList();
    public ArrayList onStageRunics = new ArrayList();

    /// <summary>
    /// Stat arrays here are indexed the same way as the calc methods use them: 0 attack, 1 armor, 2
    /// health, 3 range, 4 attack speed, 5 mana.
    /// </summary>
    float[] baseBonusStatsFromTechtree = new float[6];
    /// <summary>
    /// Base multipliers start at 1 so an untouched tech tree leaves stats unchanged; onGameStart
    /// passes clones of these bases to the tech tree.
    /// </summary>
    float[] baseStatsMultFromTechtree = new float[] { 1, 1, 1, 1, 1, 1 };
    private float[] bonusStatsFromTechtree = new float[6];
    private float[] statsMultFromTechtree = new float[] { 1, 1, 1, 1, 1, 1 };

    /// <summary>
    /// globalStatsFromKind is rebuilt from a clone of this base array in calculateGlobalEffect, so
    /// the base is never accumulated into.
    /// </summary>
    public float[] baseGlobalStatsFromKind = new float[6];
    public float[] globalStatsFromKind = new float[6];

    /// <summary>
    /// Keyed by kindID, each value an abstractKind copy that counts distinct runic IDs on friendly
    /// grids; rebuilt from scratch in updateKindsList.
    /// </summary>
    public Hashtable kindsList = new Hashtable();
    public float overHealMax = 1f;


    public float score;
    public float gameStartTime = 0;
    public float totalDamage;
    public static float maxDPS;

    public List<abstractAbility> ownedAbilities;
    public List<string> potentialAbilities;
    public float elementVitality;


    /// <summary>
    /// Upper cap on a single spend in the canAfford* checks; recalculated from baseReadAbility by
    /// the tech tree in reInitializePlayer.
    /// </summary>
    public float readLimit = 10000;
    public float baseReadAbility = 10000;


    //xp and level
    public int playerLevel = 1;
    public float xpUntilUpgrade = 12;
    public float playerXP;
    public int currentPopulation;
    public int basePopulation = 3;
    /// <summary>
    /// Percent weights per tier for random runic draws, replaced from the level data on each
    /// setLevel.
    /// </summary>
    public float[] drawChance = new float[] { 100, 0, 0, 0, 0 };
    public GameObject playerXPBar;
    public int numSpoils;
    public int refreshCost = 1;

    public float soulsAquired = 0f;
    public float shardsAquired = 0f;
    public float[] minesAquired = new float[5];
    public float miningEfficiency = 1f;

    public float baseSpoilsDropRate = 10f;
    public float spoilsDropRate = 10;
    public int spoilLevel = 1;
    public float runicUpgradeHaste = 1f;

    //rune
    public bool unlockedRunes = false;
    public bool unlockedShards = false;
    public GameObject rune;
    public List<runeData> ownedRunes = new List<runeData>();
    public float runeEnergy = 0;
    public static int runeLevelBase = 10;
    public int numOfSpecRows = 1;

    //timeFlask
    public float timeFlask = 0f;
    public float enemyShards = 0;
    public int extraSlotsUnlocked = 0;
    /// <summary>
    /// -1 until the first out-of-battle second with the flask unlocked; after that it holds the
    /// Unix-seconds point from which whole flask ticks are counted.
    /// </summary>
    public long timeFlaskCollectedTime = -1;
    public long currTime = -1;
    public bool unlockedTimeFlask = false;
    /// <summary>
    /// Seconds per time flask unit; the tech tree can alter it through calcTickspeed in
    /// reInitializePlayer.
    /// </summary>
    public float timeFlaskTicks = 60*20;
    public float baseTimeFlaskTicks = 60 * 20;

    /// <summary>
    /// Both arrays are indexed by gm.difficulty; maxWaves keeps the best wave reached and stars the
    /// best star index recorded by getStar.
    /// </summary>
    public int[] maxWaves = new int[6];
    public int[] stars = new int[6];

    public int[] crystals = new int[5]; 

    public cardPanelManager cardPanel;
    public GameObject card;

    public cardgroup masterDeck = new cardgroup();
    public cardgroup drawPile = new cardgroup();
    public cardgroup hand = new cardgroup();
    public group<cardManager> handCardEntities = new group<cardManager>();
    public cardgroup discardpile = new cardgroup();

    public int craftingAvaliable = 10;

    public bool doneTutorial;
    public int tutorialState;

    public Toggle tutorialToggle;

    /// <summary>
    /// Sorted list of unlocked card-pack bonus indices; each entry consumes one star in
    /// getCurrentStars and is checked for tier-six and ability-level effects in reInitializePlayer.
    /// </summary>
    public int[] cardsBonuses = new int[0];
    public List<int> unlockedTier6 = new List<int>();
    public int bonusAvaliable;

    /// <summary>
    /// Extra ability levels keyed by ability ID, added to the level carried by the kind's
    /// AbilityBonusData in refreshOwnedAbilities.
    /// </summary>
    Dictionary<string, int> abilityLevelBuff = new Dictionary<string, int>();

    // Start is called before the first frame update
    void Start()
    {
        // A saved tutorial state of 999 or more counts as finished; setTutorialState stores 1000
        // once the tutorial ends.
        doneTutorial = (PlayerPrefs.GetInt("tutorialState", 0) >= 999);


        playerLevel = 1;
        playerXP = 0;
        xpUntilUpgrade = 12;
        atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        ui = gamemanager.GetComponent<uiManager>();
        gm = gamemanager.GetComponent<gameManager>();
        // The saved data is applied by a coroutine after a short wait, so the rest of this Start
        // method still runs against the pre-load field values.
        StartCoroutine(loadPlayerDataAfterDelay(0.01f));
        
        gameStartTime = 0;
        // Ability instances are created once here; later runs only reset or deactivate them, so
        // calling this again would add duplicates to ownedAbilities.
        addAllPotentialAbilities();

        playerXPBar.SetActive(false);
        setCurrentPopulation(0);

        soulsAquired = 0f;
        shardsAquired = 0f;
        minesAquired = new float[5];

        // Runs before the delayed load finishes; when the tutorial is done, state 1000 makes
        // setTutorialState mark it complete and clear the narrative.
        if (!doneTutorial)
        {
            setTutorialState(0);
        }
        else
        {
            setTutorialState(1000);
        }
    }

    /// <summary>
    /// Applies saved data in a fixed order: load fields, recompute derived values, equip saved
    /// runes once, then pick difficulty 0 for the tutorial or 1 otherwise.
    /// </summary>
    IEnumerator loadPlayerDataAfterDelay(float time)
    {
        yield return new WaitForSeconds(time);


        loadPlyaerData();
        ownedTechTree.gameObject.SetActive(false);
        // Must follow the load so tech-tree-derived values such as extraSlotsUnlocked are ready
        // before updateEquippedRunes sizes the rune slots.
        reInitializePlayer(false);
        // gm.hasRunePageInitialized is shared with onGameStart, so saved runes are placed on the
        // rune page only once, whichever path gets there first.
        if (!gm.hasRunePageInitialized)
        {
            gm.hasRunePageInitialized = true;
            updateEquippedRunes();
        }

        if (!doneTutorial)
        {
            gm.setDifficulty(0);
        }
        else
        {
            gm.setDifficulty(1);

        }

        ui.updateAllInfo(this);
        ui.updateStarTotalDisplay(this, true);
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds a fresh eight-card starting deck, four copies each of the first two library runics,
    /// and discards every hand card object.
    /// </summary>
    public void resetCardGroups()
    {
        discardpile = new cardgroup();
        hand = new cardgroup();
        // Hand card GameObjects are destroyed before the group is replaced; replacing the group
        // alone would leave them in the scene.
        foreach (cardManager handCard in handCardEntities.GetAll())
        {
            Destroy(handCard.gameObject);
        }
        handCardEntities = new group<cardManager>();
        masterDeck = new cardgroup();
        for (int i = 0; i < 4; i++)
        {
            masterDeck.Add(new runicCarddata(theAtlas.library[0], 1, 4));
            masterDeck.Add(new runicCarddata(theAtlas.library[1], 1, 4));
        }
        // The draw pile is a deep copy, so drawing and discarding never change masterDeck.
        drawPile = utils.DeepCopy(masterDeck);
        

    }

    /// <summary>
    /// Counts kinds only for runics on friendly grids, with spec-grid runics left out. A kind's
    /// count rises once per distinct runicID: two copies of one runic on the board give a count of
    /// 1, while two different runics of that kind give 2. Both class and race kinds go into the
    /// same table.
    /// </summary>
    public void updateKindsList()
    {
        kindsList = new Hashtable();
        foreach (baseGrid grid in gm.friendlyGrids)
        {
            if (grid.placedObject != null)
            {
                runic r = grid.placedObject.GetComponent<runic>();
                if (r != null)
                {

                    foreach (abstractKind kind in r.getRunicClass())
                    {
                        string kindID = kind.kindID;
                        if (kindsList.ContainsKey(kindID))
                        {
                            abstractKind existingKind = (abstractKind)kindsList[kindID];
                            if (!existingKind.uniqueRunicIDs.Contains(r.runicID))
                            {
                                existingKind.incrementCount();
                                existingKind.uniqueRunicIDs.Add(r.runicID);
                            }
                        }
                        else
                        {
                            // The prototype kind from the runic is copied before it is counted, so
                            // the runic's own kind objects are never changed.
                            abstractKind newKind = kind.makecopy();
                            newKind.uniqueRunicIDs = new HashSet<string>();
                            newKind.incrementCount();
                            newKind.uniqueRunicIDs.Add(r.runicID);
                            kindsList[kindID] = newKind;
                        }
                    }
                    foreach (abstractKind kind in r.getRunicRace())
                    {
                        string kindID = kind.kindID;
                        if (kindsList.ContainsKey(kindID))
                        {
                            abstractKind existingKind = (abstractKind)kindsList[kindID];
                            if (!existingKind.uniqueRunicIDs.Contains(r.runicID))
                            {
                                existingKind.incrementCount();
                                existingKind.uniqueRunicIDs.Add(r.runicID);
                            }
                        }
                        else
                        {
                            abstractKind newKind = kind.makecopy();
                            newKind.uniqueRunicIDs = new HashSet<string>();
                            newKind.incrementCount();
                            newKind.uniqueRunicIDs.Add(r.runicID);
                            kindsList[kindID] = newKind;
                        }
                    }
                }
            }
        }
        // After counting, each kind computes its level, and any kind with ability data contributes
        // it keyed by abilityKey.
        List<abstractKind> newList = new List<abstractKind>();
        Hashtable newHashTable = new Hashtable();
        foreach (string kindType in kindsList.Keys)
        {
            abstractKind currentKind = (abstractKind)kindsList[kindType];
            currentKind.calculateKindLevel();
            newList.Add(currentKind);
            AbilityBonusData correspondingAbility = currentKind.getCorrespondingAbilityData();
            if (correspondingAbility != null)
            {
                // Hashtable.Add throws if two kinds report the same abilityKey;
                // refreshOwnedAbilities later looks these keys up by ability.abilityID, so the two
                // must match.
                newHashTable.Add(correspondingAbility.abilityKey, correspondingAbility);
            }
        }
        
        ui.updateKindsDisplayer(newList);
        // calculateGlobalEffect reads the levels just computed above, so it has to run after the
        // loop.
        calculateGlobalEffect();
        refreshOwnedAbilities(newHashTable);
    }
    /// <summary>
    /// Folds every kind in kindsList over two running values: the overheal cap, which starts at 1,
    /// and the six global stat bonuses, which start from a fresh clone of baseGlobalStatsFromKind.
    /// Cloning means repeated calls do not stack bonuses on top of each other.
    /// </summary>
    public void calculateGlobalEffect()
    {
        float newOverHeal = 1f;
        List<AbilityBonusData> newListof = new List<AbilityBonusData>();
        globalStatsFromKind = (float[])baseGlobalStatsFromKind.Clone();
        foreach (string kindType in kindsList.Keys)
        {
            abstractKind currentKind = (abstractKind)kindsList[kindType];
            newOverHeal = currentKind.calculateOverhealAmount(newOverHeal);

            if (currentKind.getCorrespondingAbilityData() != null)
            {
                newListof.Add(currentKind.getCorrespondingAbilityData());
            }

            globalStatsFromKind = currentKind.calcGlobalStatsBonus(globalStatsFromKind);
        }
        overHealMax = newOverHeal;
    }



    /// <summary>
    /// Wave rewards use rune-page buff entries 13 and 14 as the base values that gm scales; saving
    /// with inGame true refreshes only the rune-page buffs before writing.
    /// </summary>
    public void endOfWave()
    {
        getCash(gm.getRewardMultiplier(ownedRunePage.allRuneBuff.buffs[13], true));
        getSoul(gm.getRewardMultiplier(ownedRunePage.allRuneBuff.buffs[14], true));

        savePlayerData(true);
    }

    public void endOfTurn()
    {
        if (gameManager.inBattle && gameManager.isCardMode)
        {
            disCardHand();
        }
    }
    /// <summary>
    /// Card mode gives five cards and 12 cash at the start of each turn; outside battle or card
    /// mode nothing happens.
    /// </summary>
    public void startOfTurn()
    {
        if (gameManager.inBattle && gameManager.isCardMode)
        {
            drawCard(5);
            getCash(12);
        }
    }

    /// <summary>
    /// In battle, this advances cooldowns and kinds by one second. Out of battle, it turns real
    /// elapsed time into time flask units.
    /// </summary>
    public void endOfSecond()
    {
        if (gameManager.inBattle)
        {
            maxDPS = calculateMDPS();
            ui.updateMDPSInfo(maxDPS);

            foreach (abstractAbility ability in ownedAbilities)
            {
                // Passive abilities and abilities at skill level 0 do not tick cooldowns.
                if (ability.casttype!= abstractAbility.CAST_TYPES.PASSIVE && ability.skillLevel > 0)
                {
                    ability.doCoolDown(1);
                }
            }

            foreach (abstractKind kind in kindsList.Values)
            {
                kind.endOfSecond();
            }

        }
        else
        {
            if (unlockedTimeFlask)
            {
                // Current time in whole Unix seconds, so flask progress keeps counting while the
                // game is closed.
                TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1);
                currTime = Convert.ToInt64(t.TotalSeconds);
                if (timeFlaskCollectedTime <= 0)
                {
                    timeFlaskCollectedTime = currTime;
                    savePlayerData();
                }
                else
                {
                    // Only whole ticks are paid. With 1200 seconds per tick and 3000 seconds
                    // elapsed, ticks is 2, the collected time advances 2400 seconds, and the
                    // remaining 600 seconds carry into the next check.
                    int ticks = (int)((currTime - timeFlaskCollectedTime) / timeFlaskTicks);
                    if (ticks != 0)
                    {
                        getTimeFlask(ticks);
                        timeFlaskCollectedTime += (long)(ticks * timeFlaskTicks);
                        savePlayerData();
                    }
                    
                }


            }
            ui.updateTimeFlaskInfo(this);
        }
    }

    /// <summary>
    /// Adds to one mine type and, in battle, scores amount × (type+1) × wave, which addScore then
    /// multiplies by difficulty. For 3 units of type 2 in wave 5 at difficulty 2, that is 3×3×5 =
    /// 45, doubled to 90. Amounts of zero or less are ignored, and indices outside 0–4 are logged
    /// and rejected.
    /// </summary>
    public void getMines(int type, float amount, bool inBattle=true)
    {
        if(type<0 || type>4)
        {
            Debug.Log("Invalid mine type");
            return;
        }
        if (amount > 0)
        {
            mines[type] += amount;
            ui.updateMinesInfo(mines);

            if(inBattle)
            {
                addScore(amount*(type+1)*waveManager.waveNumber);
                minesAquired[type] += amount;
            }
        }
    }
    public void getCash(float amount)
    {
        cash += amount;
        ui.updateCashInfo(cash);
    }

    public void setCash(float amount)
    {
        cash = amount;
        ui.updateCashInfo(cash);
    }

    /// <summary>
    /// inBattle false is used for spoils, so those souls are not counted in the run's soulsAquired
    /// total.
    /// </summary>
    public void getSoul(float amount, bool inBattle=true)
    {
        soul += amount;
        if (inBattle) 
        {
            soulsAquired += amount;
        }

        ui.updateSoulInfo(soul);
    }

    /// <summary>
    /// No bounds check here, unlike useCrystal and canAffordCrystal; type must be a valid index of
    /// crystals.
    /// </summary>
    public void getCrystal(int amount, int type)
    {
        crystals[type] += amount;
    }

    /// <summary>
    /// -1 is treated as an unavailable price and always refused; otherwise soul is spent only when
    /// the full amount is held.
    /// </summary>
    public bool useSoul(float amount)
    {
        if (amount == -1)
        {
            return false;
        }
        if (soul >= amount)
        { 
            soul -= amount; 
            ui.updateSoulInfo(soul);
            return true;
        }
        return false;
    }

    public bool useCrystal(int amount, int type)
    {
        if (type >= crystals.Length || type < 0)
        {
            return false;
        }
        if (crystals[type] >= amount)
        {
            crystals[type] -= amount;
            return true;
        }
        return false;
    }

    public void getRuneEnergy(float amount)
    {
        setRuneEnergy(amount+ runeEnergy);
    }
    public void setRuneEnergy(float amount)
    {
        this.runeEnergy = amount;
        ui.updateRuneEnergyInfo(runeEnergy);
    }

    public void getTimeFlask(float amount)
    {
        setTimeFlask(amount + timeFlask);
    }
    public void setTimeFlask(float amount)
    {
        timeFlask = amount;
        ui.updateTimeFlaskInfo(timeFlask);
    }

    public void getEnemyShards(float amount, bool inBattle = true)
    {
        setEnemyShards(amount + enemyShards);
        if(inBattle)
        {
            shardsAquired += amount;
        }
    }
    public void setEnemyShards(float amount)
    {
        enemyShards = amount;
        ui.updateEnemyFragmentInfo(enemyShards);
    }

    public void loseRune(runeData rd)
    {
        ownedRunes.Remove(rd);
        reInitializePlayer(false);
        savePlayerData(false);
    }
    /// <summary>
    /// Each resource is checked and deducted in turn: soul first, then each mine, then time flask,
    /// then shards. A false return can therefore come after earlier resources have already been
    /// taken. Unlike canAfford, these checks do not apply readLimit.
    /// </summary>
    public bool purchase(float soul, float[] mines, float timeFlask=0, float enemyShard=0)
    {
        if (soul > this.soul)
        {
            return false;
        }
        this.soul -= soul;
        ui.updateSoulInfo(this.soul);

        for (int i = 0; i < this.mines.Length; i++)
        {
            if (mines[i] > this.mines[i])
            {
                ui.updateMinesInfo(this.mines);
                return false;
            }
            this.mines[i] -= mines[i];
        }
        ui.updateMinesInfo(this.mines);

        if(timeFlask > this.timeFlask)
        {
            return false;
        }
        getTimeFlask(-1 * timeFlask);

        if (enemyShard > enemyShards)
        {
            return false;
        }
        getEnemyShards(-1*enemyShard, false);
        return true;
    }

    /// <summary>
    /// Read-only counterpart of purchase that also applies readLimit. A soul cost equal to
    /// readLimit is refused, while a mine cost equal to it passes, because of the &lt; versus &lt;=
    /// comparisons. Time flask and shard costs are checked only when positive.
    /// </summary>
    public bool canAfford(float soul, float[] mines, float timeFlask = 0, float enemyShard = 0)
    {
        if (soul > this.soul || readLimit <= soul)
        {

            return false;
        }
        for (int i = 0; i < this.mines.Length; i++)
        {
            if (mines[i] > this.mines[i] || readLimit < mines[i])
            {

                return false;
            }
        }

        if (timeFlask > 0 && !canAffordTimeFlask(timeFlask))
        {
            return false;
        }
        if (enemyShard > 0 && !canAffordEnemyShard(enemyShard))
        {
            return false;
        }

        return true;
    }
    public bool canAffordSoul(float soul)
    {
        if (soul > this.soul || readLimit <= soul)
        {

            return false;
        }
        return true;
    }
    public bool canAffordCrystal(int amount, int type)
    {
        if(type >= crystals.Length || type < 0)
        {
            return false;
        }
        if (amount > crystals[type])
        {
            return false;
        }
        return true;
    }

    public bool canAffordRuneEnergy(float energy)
    {
        if (energy > runeEnergy || readLimit <= energy)
        {

            return false;
        }
        return true;
    }

    public bool canAffordTimeFlask(float flask)
    {
        if (flask > timeFlask || readLimit <= flask)
        {
            return false;
        }
        return true;
    }

    public bool canAffordEnemyShard(float shard)
    {
        if (shard > enemyShards || readLimit <= shard)
        {
            return false;
        }
        return true;

    }
    public bool canAffordMine(float mines, int mineType)
    {
        if(mineType >= this.mines.Length || mineType < 0)
        {
            return false;
        }

        if (mines > this.mines[mineType] || readLimit <= mines)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// -1 marks an unavailable price and is refused; cash is taken only when the whole amount is
    /// available.
    /// </summary>
    public bool useCash(float amount)
    {
        if(amount == -1)
        {
            return false;
        }
        if (cash >= amount)
        {
            cash -= amount;
            ui.updateCashInfo(cash);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool canUseCash(float amount)
    {
        if (amount == -1)
        {
            return false;
        }
        if (cash >= amount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public float calculateStartingCash(float basestartingCash)
    {
        return ownedTechTree.calculateStartingCash(basestartingCash);
    }
    /// <summary>
    /// Computes the tech-tree starting cash and also applies it with setCash, so calling it resets
    /// the player's current cash.
    /// </summary>
    public float calculateStartingCash()
    {
        float newValue = calculateStartingCash(startingCash);
        setCash(newValue);
        return newValue;
    }

    /// <summary>
    /// Resets all per-run state in order. It sets up cards and tutorial first, then cash and
    /// tech-tree stats, gives the two starting runics and resets score, XP and population. Last it
    /// recomputes derived values and resets each ability.
    /// </summary>
    public void onGameStart()
    {
        setBonusAvaliable(0);
        setCraftingAvaliable(3);
        if (gameManager.isCardMode)
        {
            resetCardGroups();
            drawCard(4);
        }
        if (!doneTutorial)
        {
            // A run started with the tutorial unfinished only continues the tutorial at difficulty
            // 0; any other difficulty marks it done for this session, while PlayerPrefs stays
            // unchanged.
            if(gm.difficulty==0)
            {
                setTutorialState(3);
            }
            else
            {
                doneTutorial = true;
            }
        }
        else
        {
            doneTutorial = true;
        }
        cardPanel.gameObject.SetActive(gameManager.isCardMode);
        ingameworkshop.onGameStart();
        setScore(0);
        setCash(calculateStartingCash(startingCash));
        // Clones are passed so the tech tree can work on the arrays without changing the baseline
        // arrays used in later runs.
        bonusStatsFromTechtree = ownedTechTree.calcBonusStats((float[])baseBonusStatsFromTechtree.Clone());
        statsMultFromTechtree = ownedTechTree.calcStatsMult((float[])baseStatsMultFromTechtree.Clone());
        acquireStartingRunics();
        gameStartTime = Time.time;
        setTotalDamage(0);
        maxDPS = 0;
        knapsackpanel.removeAllItems();

        playerXPBar.SetActive(true);
        setLevel(1);
        setXP(0);

        ui.updataPlayerXPandLevel(this);
        ui.updateStarTotalDisplay(this, false);
        setCurrentPopulation(0);
        setRefreshCost(1);
        setSpoil(0);



        soulsAquired = 0f;
        shardsAquired = 0f;
        minesAquired = new float[5];

        reInitializePlayer(false);

        if (!gm.hasRunePageInitialized)
        {
            print("t2");
            updateEquippedRunes();
            gm.hasRunePageInitialized = true;
        }

        foreach (abstractAbility ability in ownedAbilities)
        {
            ability.reset();
        }


        ui.updateCraftAvaliable(this);
    }
    public void receiveRune(runeData rd)
    {
        ownedRunes.Add(rd);
    }
    /// <summary>
    /// Records the best wave for the current difficulty before saving, then drops every ability to
    /// level 0 and re-reads tutorial completion from PlayerPrefs.
    /// </summary>
    public void onGameEnd()
    {
        setCash( calculateStartingCash(startingCash));
        setScore(0);
        setTotalDamage(0);
        playerXPBar.SetActive(false);

        maxDPS = 0;
        soulsAquired = 0f;
        shardsAquired = 0f;
        minesAquired = new float[5];
        maxWaves[gm.difficulty] = Mathf.Max(maxWaves[gm.difficulty], waveManager.waveNumber);
        savePlayerData();
        foreach (abstractAbility ability in ownedAbilities)
        {
            ability.skillLevel = 0;
            ability.onDisactivate();
        }
        doneTutorial = (PlayerPrefs.GetInt("tutorialState", 0) >= 999);
        ui.updateStarTotalDisplay(this, true);
    }


    //const shortcut for the first accessable runic
    public void acquireStartingRunics()
    {
        startRunics[0].runicID = "Hunter";
        startRunics[0].inShopOrLibrary = false;
        runic newRunic = Instantiate(startRunics[0], new Vector3(-25, 5, -.2f), Quaternion.identity);
        newRunic.transform.localScale = new Vector3(3.2f, 3.2f, .1f);

        acceptByProperGrid(newRunic);
        ownedRunics.Add(newRunic);


        startRunics[0].runicID = "Vanguard";
        startRunics[0].inShopOrLibrary = false;
        newRunic = Instantiate(startRunics[0], new Vector3(-25, 5, -.2f), Quaternion.identity);
        newRunic.transform.localScale = new Vector3(3.2f, 3.2f, .1f);

        acceptByProperGrid(newRunic);
        ownedRunics.Add(newRunic);
    }
    /// <summary>
    /// Star-1 runics score nothing; others score (tier+star)^star × wave before the difficulty
    /// factor. Tier 2, star 2, wave 4 gives 4² × 4 = 64.
    /// </summary>
    public bool acquireRunic(runic r)
    {
        if (!checkCanAcquire())
        {
            return false;
        }
        r.inShopOrLibrary = false;
        if (r.star != 1)
        {
            addScore(Mathf.Pow(r.tier + r.star, r.star) * waveManager.waveNumber);
        }
        ownedRunics.Add(r);
        return true;
    }
    /// <summary>
    /// Clones the template with the requested ID. If checkCanAcquire refuses it, the clone is
    /// placed on special grid 0 and the call still returns true, without adding it to ownedRunics.
    /// Otherwise any merges done during that check leave starupAcquired set, and the star is then
    /// rebuilt as 2 plus one for each further successful merge.
    /// </summary>
    public bool acquireRunic(string runicID)
    {
        startRunics[0].runicID = runicID;
        startRunics[0].inShopOrLibrary = false;
        runic newRunic = Instantiate(startRunics[0], new Vector3(-25, 5, -.2f), Quaternion.identity);
        newRunic.transform.localScale = new Vector3(3.2f, 3.2f, .1f);

        if (!checkCanAcquire(newRunic))
        {
            gm.specialGrids[0].acceptObject(newRunic);
            return true;
        }
        ownedRunics.Add(newRunic);

        if (starupAcquired)
        {
            int star = 2;
            while (findEquivalents(newRunic))
            {
                
                star += 1;
            }
            newRunic.star = star;
            starupAcquired = false;
        }

        acceptByProperGrid(newRunic);

        return true;
    }
    /// <summary>
    /// Picks a tier from drawChance using a 0–99 roll, then a uniform runic within that tier; tier
    /// is used 1-based against runicLibraryByTier.
    /// </summary>
    public void acquireRandomRunic(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            int tier = utils.decideTier(UnityEngine.Random.Range(0, 100), drawChance);
            if(tier>5)
            {
                Debug.LogError("error: has tier > 5");
                return;
            }
            int count = theAtlas.runicLibraryByTier[tier - 1].Count;
            int index = UnityEngine.Random.Range(0, count);
            runicData rd = theAtlas.runicLibraryByTier[tier - 1][index];
            acquireRunic(rd.runicID);
        }
    }

    /// <summary>
    /// Checking for a pair has a side effect: when two owned star-1 copies of the ID exist, they
    /// are removed from their grids and destroyed here. Acquisition is refused only when no such
    /// pair exists and ownedRunics already fills every spec and friendly grid.
    /// </summary>
    public bool checkCanAcquire(string runicID)
    {
        if (!findEquivalents(runicID, 1) && ownedRunics.Count >= gm.specGrids.Length + gm.friendlyGrids.Count)
        {
            return false;
        }
        return true;

    }
    /// <summary>
    /// The short-circuit order matters: findEquivalents runs first and may already merge copies
    /// into r. Only when no merge happened are the capacity and population checks used.
    /// </summary>
    public bool checkCanAcquire(runic r)
    {
        if (!findEquivalents(r) && !checkCanAcquire())
        {
            return false;
        }
        r.resetStarsByStar();
        return true;

    }
    /// <summary>
    /// Capacity is all spec-grid cells (Length counts every cell of the 2D array) plus friendly
    /// grids. Below that, a free population slot or an empty spec cell is still required.
    /// </summary>
    public bool checkCanAcquire()
    {
        if (ownedRunics.Count >= gm.specGrids.Length + gm.friendlyGrids.Count)
        {
            return false;
        }
        return hasSparePopulation() || hasSpareSpec();

    }

    public bool hasSpareSpec()
    {
        baseGrid[,] specGrids = gm.specGrids;
        // GetUpperBound returns the last valid index, which is why both loops use <=.
        int rows = specGrids.GetUpperBound(0);
        int columns = specGrids.GetUpperBound(1);
        for (int i = specGrids.GetLowerBound(0); i <= rows; ++i)
        {
            for (int j = specGrids.GetLowerBound(1); j <= columns; ++j)
            {
                if (specGrids[i, j].placedObject == null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Fills spec grids first, scanning row by row, then friendly grids in list order; returns
    /// false and leaves r unplaced when every grid is occupied.
    /// </summary>
    public bool acceptByProperGrid(runic r)
    {
        for (int i = 0; i < gm.specGrids.GetLength(0); i++)
        {
            for (int j = 0; j < gm.specGrids.GetLength(1); j++)
            {
                if (gm.specGrids[i, j].placedObject == null)
                {
                    gm.specGrids[i, j].acceptObject(r);
                    return true;
                }
            }
        }
        foreach (baseGrid grid in gm.friendlyGrids)
        {
            if (grid.GetComponent<baseGrid>().placedObject == null)
            {
                grid.GetComponent<baseGrid>().acceptObject(r);
                return true;
            }
        }
        return false;
    }

    public void updateRunicStats()
    {
        foreach (runic r in ownedRunics)
        {
            r.resetBaseStats();
        }
    }

    /// <summary>
    /// Kind effects are applied in the order of the kinds argument, and the rune-page bonus is
    /// added only to element 0. Writing to chance[0] can change the caller's array.
    /// </summary>
    public float[] calcSpecialAttackChance(float[] chance, string[] kinds)
    {
        foreach (string kind in kinds)
        {
            if (kindsList.ContainsKey(kind))
            {
                chance = ((abstractKind)kindsList[kind]).calcSpecialAttackChance(chance);
            }
        }
        chance[0] += ownedRunePage.allRuneBuff.buffs[2];
        return chance;
    }
    public float[] calcSpecialAttackFactor(float[] factor, string[] kinds)
    {
        foreach (string kind in kinds)
        {
            if (kindsList.ContainsKey(kind))
            {
                factor = ((abstractKind)kindsList[kind]).calcSpecialAttackFactor(factor);
            }
        }
        factor[0] += ownedRunePage.allRuneBuff.buffs[3];
        return factor;
    }
    /// <summary>
    /// Flat bonuses add up: base + tech tree + global kind bonus + each listed kind's bonus. Kinds
    /// missing from kindsList add 0.
    /// </summary>
    public float calcAttackBonus(float attack, string[] kinds)
    {
        float newAttack = attack + bonusStatsFromTechtree[0] + globalStatsFromKind[0];

        foreach (string kind in kinds)
        {
            newAttack += getStatsBonusFromKind(kind, 0);
        }
        return newAttack;
    }
    /// <summary>
    /// Multipliers multiply: tech tree × each kind × workshop upgrade × (1 + rune buff/100). With
    /// 1.1, 1.2, 1 and a 10% buff, 1 becomes 1.1 × 1.2 × 1 × 1.1 = 1.452. Missing kinds contribute
    /// 1.
    /// </summary>
    public float calcAttackMult(float mult, string[] kinds)
    {
        float newMult = mult * statsMultFromTechtree[0];
        foreach (string kind in kinds)
        {
            newMult *= getStatsMultFromKind(kind, 0);
        }
        newMult *= ingameworkshop.getUpgradedAttack();
        newMult *= 1 + (ownedRunePage.allRuneBuff.buffs[0] / 100f);
        return newMult;
    }
    public float calcArmorBonus(float armor, string[] kinds)
    {
        float newArmor = armor + bonusStatsFromTechtree[1] + globalStatsFromKind[1];
        foreach (string kind in kinds)
        {
            newArmor += getStatsBonusFromKind(kind, 1);
        }
        return newArmor;
    }
    public float calcArmorMult(float mult, string[] kinds)
    {
        float newMult = mult * statsMultFromTechtree[1];
        foreach (string kind in kinds)
        {
            newMult *= getStatsMultFromKind(kind, 1);
        }
        newMult *= ingameworkshop.getUpgradedArmor();
        newMult *= 1 + (ownedRunePage.allRuneBuff.buffs[7] / 100f);
        return newMult;
    }
    public float calcHealthBonus(float health, string[] kinds)
    {
        float newHP = health + bonusStatsFromTechtree[2] + globalStatsFromKind[2];
        foreach (string kind in kinds)
        {
            newHP += getStatsBonusFromKind(kind, 2);
        }
        return newHP;
    }
    public float calcHealthMult(float mult, string[] kinds)
    {
        float newMult = mult * statsMultFromTechtree[2];
        foreach (string kind in kinds)
        {
            newMult *= getStatsMultFromKind(kind, 2);
        }
        newMult *= ingameworkshop.getUpgradedHealth();
        newMult *= 1 + (ownedRunePage.allRuneBuff.buffs[6] / 100f);
        return newMult;
    }
    public float calcRangeBonus(float range, string[] kinds)
    {

        float newRange = range + bonusStatsFromTechtree[3] + globalStatsFromKind[3];
        foreach (string kind in kinds)
        {
            newRange += getStatsBonusFromKind(kind, 3);
        }
        return newRange;
    }
    /// <summary>
    /// Unlike the attack, armor, health and attack-speed multipliers, range has no workshop upgrade
    /// factor.
    /// </summary>
    public float calcRangeMult(float mult, string[] kinds)
    {
        float newMult = mult * statsMultFromTechtree[3];
        foreach (string kind in kinds)
        {
            newMult *= getStatsMultFromKind(kind, 3);
        }
        newMult *= 1 + (ownedRunePage.allRuneBuff.buffs[4] / 100f);
        return newMult;
    }
    public float calcAttackSpeedBonus(float attackSpeed, string[] kinds)
    {

        float newAttackSpeed = attackSpeed + bonusStatsFromTechtree[4] + globalStatsFromKind[4];
        foreach (string kind in kinds)
        {
            newAttackSpeed += getStatsBonusFromKind(kind, 4);
        }
        return newAttackSpeed;
    }
    public float calcAttackSpeedMult(float mult, string[] kinds)
    {
        float newMult = mult * statsMultFromTechtree[4];
        foreach (string kind in kinds)
        {
            newMult *= getStatsMultFromKind(kind, 4);
        }
        newMult *= ingameworkshop.getUpgradedAttackSpeed();
        newMult *= 1 + (ownedRunePage.allRuneBuff.buffs[1] / 100f);
        return newMult;
    }
    /// <summary>
    /// Mana has a flat bonus only; there is no matching multiplier method.
    /// </summary>
    public float calcManaBonus(float mana, string[] kinds)
    {
        float newMana = mana + bonusStatsFromTechtree[5] + globalStatsFromKind[5];
        foreach (string kind in kinds)
        {
            newMana += getStatsBonusFromKind(kind, 5);
        }
        return newMana;
    }


    /// <summary>
    /// Merges r with owned runics it is equivalent to, stepping r's star up by one per merge and
    /// recursing until nothing more matches. If r can merge with a single copy, it absorbs the
    /// first match's XP. Otherwise it needs two matches, both of which are removed from ownedRunics
    /// after their XP is absorbed. Each merge returns at once, so the foreach never advances after
    /// the list has been changed.
    /// </summary>
    public bool findEquivalents(runic r)
    {
        // Reset on every call, including recursive ones, so after a chain of merges the flag
        // reflects only the last call.
        starupAcquired = false;
        runic first = null;
        foreach (runic current in ownedRunics)
        {
            if (current.isEquivalent(r))
            {
                if (first == null)
                {
                    first = current;
                    if (r.canMergeBy2())
                    {
                        r.absorbXP(first);
                        starupAcquired = true;
                        r.star += 1;
                        while (findEquivalents(r))
                        {

                        };
                        return true;
                    }

                }
                else
                {
                    ownedRunics.Remove(first);
                    r.absorbXP(first);
                    ownedRunics.Remove(current);
                    r.absorbXP(current);
                    starupAcquired = true;
                    r.star += 1;
                    while (findEquivalents(r))
                    {

                    };
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Finds two owned copies at the given star. It removes them from ownedRunics and their grids,
    /// destroys their objects, sets starupAcquired and returns true. With fewer than two copies
    /// nothing changes.
    /// </summary>
    public bool findEquivalents(string runicID, int star)
    {
        runic first = null;
        foreach (runic current in ownedRunics)
        {
            if (current.isEquivalent(runicID, star))
            {
                if (first == null)
                {
                    first = current;
                }
                else
                {
                    ownedRunics.Remove(first);
                    first.placedgrid.loseObject(first);
                    Destroy(first.gameObject);
                    ownedRunics.Remove(current);
                    current.placedgrid.loseObject(current);
                    Destroy(current.gameObject);
                    starupAcquired = true;
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Only a higher star index for the difficulty replaces the stored one and updates the UI; the
    /// data is saved either way.
    /// </summary>
    public void getStar(int difficulty, int index)
    {
        if (stars[difficulty] < index)
        {
            ui.updateStars(stars[difficulty], index);
            stars[difficulty] = index;
            ui.updateStarTotalDisplay(this, false);
        }
        savePlayerData();
    }
    /// <summary>
    /// Overwrites saved fields directly from the parsed JSON. A null stars or cardBonuses leaves
    /// the current values in place, and the tech tree is restored from its integer array.
    /// </summary>
    public void loadPlyaerData()
    {
        playerData data = JsonUtility.FromJson<playerData>(utils.ReadJsonData("playerData.json"));
        mines = data.mines;
        soul = data.souls;
        miningAbility = data.miningAbility;
        ownedRunes = data.ownedRunes;
        runeEnergy = data.runeEnergy;
        timeFlask = data.timeFlask;
        enemyShards = data.enemyShards;
        timeFlaskCollectedTime = data.lastTimeFlaskCollection;
        crystals = data.crystals;
        maxWaves = data.maxWaves;
        if(data.stars!=null)
        {
            stars = data.stars;
        }
        if(data.cardBonuses!=null)
        {
            cardsBonuses = data.cardBonuses;
        }
        ownedTechTree.setByIntArr(data.techtree);
    }

    /// <summary>
    /// reInitializePlayer runs first, so derived values match current state before saving. The JSON
    /// then overwrites playerData.json in the streaming assets folder.
    /// </summary>
    public void savePlayerData(bool inGame = false)
    {
        reInitializePlayer(inGame);
        string json = JsonUtility.ToJson(new playerData
        {
            souls = soul,
            mines = mines,
            techtree = ownedTechTree.toIntArr(),
            miningAbility = miningAbility,
            ownedRunes = ownedRunes,
            runeEnergy = runeEnergy,
            timeFlask = timeFlask,
            enemyShards = enemyShards,
            lastTimeFlaskCollection = timeFlaskCollectedTime,
            maxWaves = maxWaves,
            crystals = crystals,
            stars = stars,
            cardBonuses = cardsBonuses
        });

        using (StreamWriter writer = new StreamWriter(Application.streamingAssetsPath + "/playerData.json"))
        {
            writer.WriteLine(json);
            writer.Close();
            writer.Dispose();
        }
    }

    /// <summary>
    /// With inGame false, every tech-tree derived value and card-bonus effect is recomputed. With
    /// inGame true, only the rune-page buffs and the UI are refreshed.
    /// </summary>
    public void reInitializePlayer(bool inGame=false)
    {



        if (!inGame)
        {

            runeLevelBase = ownedTechTree.calcRuneLevelBase(10);
            
            numOfSpecRows = 1 + ownedTechTree.getNumOfSpecRowsBonus();
            spoilsDropRate = ownedTechTree.calcSpoilDropRate(baseSpoilsDropRate);
            spoilLevel = ownedTechTree.calcSpoilLevel(1);
            runicUpgradeHaste = ownedTechTree.calcRunicUpgradeHaste(1f);
            readLimit = ownedTechTree.calcReadAbility(baseReadAbility);
            extraSlotsUnlocked = ownedTechTree.getExtraSlots();
            timeFlaskTicks = ownedTechTree.calcTickspeed(baseTimeFlaskTicks);
            unlockedTier6.Clear();
            // Each unlocked card bonus index selects an entry in atlas.cardPackBonusPool. Entries
            // with a tier-six unlock are listed, and type-0 ability buffs set that ability's extra
            // level to 1.
            foreach(int i in cardsBonuses)
            {
                if(atlas.cardPackBonusPool[i].getUnlockedTierSix()!=-1)
                {
                    unlockedTier6.Add(i);
                }

                if(atlas.cardPackBonusPool[i].getBuffedAbility()!="" && atlas.cardPackBonusPool[i].getAbilityBuffType()==0)
                {
                    abilityLevelBuff[atlas.cardPackBonusPool[i].getBuffedAbility()] = 1;
                    
                }
                
            }
        }
        ownedRunePage.updateBuff();
        if (!inGame)
        {
            unlockedRunes = ownedTechTree.runeUnlocked();
            unlockedTimeFlask = ownedTechTree.timeFlaskUnlocked();
            unlockedShards = ownedTechTree.shardsUnlocked();

            miningAbility = ownedTechTree.getPlayerMiningAbility();

            // Reads rune buffs, so it has to come after ownedRunePage.updateBuff above.
            miningEfficiency = (1 + ownedRunePage.allRuneBuff.buffs[16] / 100f) * ownedTechTree.getPlayerMiningEfficiency();

        }




        ui.onPlayerReinitialized(this);
    }
    public int getMiningAbility()
    {
        return miningAbility;
    }

    public string ReadData()
    {
        string jsonData;
        using (StreamReader r = File.OpenText(Application.streamingAssetsPath + "/playerData.json"))
        {
            jsonData = r.ReadToEnd();
            r.Close();
        }
        return jsonData;
    }



    /// <summary>
    /// A boss kill scores 10 × wave, makes the next shop refresh free and grants one bonus pick. A
    /// normal kill scores 1 × wave, gives 1 XP and, once shards are unlocked, one enemy shard.
    /// </summary>
    public void onTakeDown(bool isBoss=false)
    {
        if (isBoss)
        {
            addScore(10 * waveManager.waveNumber);
            setRefreshCost(0);
            setBonusAvaliable(bonusAvaliable+1);
        }
        else 
        {
            addScore(1 * waveManager.waveNumber);
            addXP(1);
            if (unlockedShards)
            {getEnemyShards(1);}
        }
    }
    public void getRandomRunicInBP()
    {
        int count = theAtlas.library.Count;
        int index = UnityEngine.Random.Range(0, count);
        runicData rd = theAtlas.library[index];
        knapsackpanel.getItem(rd);
    }
    public void getRandomEquipmentInBP(int repeat = 1)
    {
        int count = theAtlas.allEquipmentsLibrary.Count;
        for (int i = 0; i < repeat; i++)
        {
            int index = UnityEngine.Random.Range(0, count);
            knapsackpanel.getItem(theAtlas.allEquipmentsLibrary[index]);
        }
    }
    /// <summary>
    /// Every score gain is scaled by gm.difficulty, so difficulty 0 adds nothing to the score.
    /// </summary>
    public void addScore(float score)
    {
        setScore(this.score + score * gm.difficulty);
    }

    public void setScore(float score)
    {
        this.score = score;
        ui.updateScoreInfo(this.score);
    }
    public int getCountLevel(string kindID)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).kindLevel;
        }
        return 0;
    }
    public float getStatsBonusFromKind(string kindID, int statIndex)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).getStatsBonus(statIndex);
        }
        return 0;
    }
    public float getStatsMultFromKind(string kindID, int statIndex)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).getStatsMult(statIndex);
        }
        return 1;
    }
    /// <summary>
    /// Returns 1 plus the related node's amount, or 1 when the kind is absent or has no related
    /// node, so missing kinds leave XP unchanged.
    /// </summary>
    public float getXPMultFromKind(string kindID)
    {
        if (kindsList.ContainsKey(kindID) && ((abstractKind)kindsList[kindID]).relatedKindNode != null)
        {
            return ((abstractKind)kindsList[kindID]).relatedKindNode.getAAmount() + 1;
        }
        return 1;
    }


    public float getHasteBonus(string[] kinds)
    {
        float newHaste = 0f;
        foreach (string kind in kinds)
        {
            newHaste += getHasteFromKind(kind);
        }
        return newHaste;
    }
    public float getHasteFromKind(string kindID)
    {
        if (kindsList.ContainsKey(kindID))
        {
            return ((abstractKind)kindsList[kindID]).getHaste();
        }
        return 0;
    }

    public void OnDamageDealt(float amount)
    {
        setTotalDamage(totalDamage + amount);
    }
    public void setTotalDamage(float amount)
    {
        totalDamage = amount;
    }
    /// <summary>
    /// Keeps a running maximum of average damage per second since the run started, so the reported
    /// value never drops during a run.
    /// </summary>
    public float calculateMDPS()
    {
        return Mathf.Max(maxDPS, totalDamage / (Time.time - gameStartTime));
    }





    public void setElementVitality(float amount)
    {
        elementVitality = amount;

    }
    public void incrementElementVitality(float amount)
    {
        setElementVitality(elementVitality + amount);
    }
    /// <summary>
    /// Starts from a 0.9 multiplier and passes it through each owned runic's inherent skill and its
    /// first equipped item's applied skill, in ownedRunics order.
    /// </summary>
    public float calculateElementVitalityDecayAmount()
    {
        float multiplier = 0.9f;
        foreach (runic r in ownedRunics)
        {
            if (r.inherentSkill != null)
            {
                multiplier = r.inherentSkill.calculateElementVitalityDecayAmount(multiplier);
            }
            if (r.equipped1 != null && r.equipped1.appliedSkill != null)
            {
                multiplier = r.equipped1.appliedSkill.calculateElementVitalityDecayAmount(multiplier);
            }
        }
        return multiplier;
    }

    public void addAllPotentialAbilities()
    {
        ownedAbilities.Add(ScriptableObject.CreateInstance<tidalCall>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<battleFrontAbility>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<goldenFinger>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<flashingOrbAbility>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<goldenBoard>());
        ownedAbilities.Add(ScriptableObject.CreateInstance<SpacialCurse>());

    }
    /// <summary>
    /// Activates each ability whose ID appears in the table, adding any card-bonus level from
    /// abilityLevelBuff to the kind-supplied level, and deactivates the rest at level 0. Adding to
    /// tempData.abilityLevel changes the object held in the kind's data, not a copy made here.
    /// </summary>
    public void refreshOwnedAbilities(Hashtable ht)
    {
        foreach (abstractAbility ability in ownedAbilities)
        {
            if (ht.ContainsKey(ability.abilityID))
            {
                AbilityBonusData tempData = (AbilityBonusData)ht[ability.abilityID];
                
                if (abilityLevelBuff.ContainsKey(ability.abilityID))
                {
                    tempData.abilityLevel += abilityLevelBuff[ability.abilityID];
                }
                
                ability.setAbilityData(tempData);
                ability.onGainedAbility();
            }
            else
            {
                ability.skillLevel = 0;
                ability.onDisactivate();
            }
        }
        ui.updateAbilityDisplayer(ownedAbilities);
    }

    /// <summary>
    /// Only active abilities (level above 0) transform the value. Then rune buff 11 scales cash and
    /// buff 12 scales other rewards, as a percentage.
    /// </summary>
    public float getRewardMultiplier(float ret, bool isCash=false)
    {
        foreach (abstractAbility ability in ownedAbilities)
        {
            if (ability.skillLevel > 0)
            {
                ret = ability.getRewardMultiplier(ret);
            }
        }
        if (isCash)
        {
            ret *= 1 + (ownedRunePage.allRuneBuff.buffs[11] / 100f);
        }
        else
        {
            ret *= 1 + (ownedRunePage.allRuneBuff.buffs[12] / 100f);
        }
        return ret;
    }

    /// <summary>
    /// XP is scaled by rune buff 15 as a percent, then by each listed kind's multiplier. For
    /// example, 10 XP with a 20% buff and one kind at 1.5 gives 10 × 1.2 × 1.5 = 18.
    /// </summary>
    public float calcRunicXPGained(float xp, string[] kinds)
    {
        xp *= 1 + (ownedRunePage.allRuneBuff.buffs[15] / 100f);
        foreach (string kind in kinds)
        {
            xp *= getXPMultFromKind(kind);
        }
        return xp;
    }



    /// <summary>
    /// During the tutorial, buying is allowed only at two states: step 22 (plus the prefix), which
    /// also advances the narrative, and step 29 (plus the prefix). Every other tutorial state
    /// returns without spending. Otherwise cash and XP are exchanged one for one.
    /// </summary>
    public void buyXP(float amount = 4)
    {
        if(!doneTutorial)
        {
            if(tutorialState==22+gameManager.statusPrefix)
            {
                narrativeStep();
            }
            else if (tutorialState != 29 + gameManager.statusPrefix)
            {
                return;
            }
        }
        if (useCash(amount))
        {
            addXP(amount);
        }
    }
    public void addXP(float amount)
    {
        setXP(playerXP + amount);
    }
    /// <summary>
    /// Spills XP over several levels. At 12 XP per level, going from 10 to 15 XP raises the level
    /// once and leaves 3 XP, with the next threshold taken from the new level's data. Leveling
    /// stops once playerLevel is above 15.
    /// </summary>
    public void setXP(float amount)
    {
        playerXP = amount;
        while (playerXP >= xpUntilUpgrade && playerLevel <= 15)
        {
            playerXP -= xpUntilUpgrade;
            upgradePlayer();
        }
        ui.updataPlayerXPandLevel(this);
    }

    public void upgradePlayer()
    {

        setLevel(playerLevel + 1);
    }

    /// <summary>
    /// Level is 1-based against allLevelDatas, so every reachable level needs an entry there.
    /// Reaching level 3 at tutorial step 29 advances the narrative.
    /// </summary>
    public void setLevel(int level)
    {
        playerLevel = level;
        drawChance = atlas.allLevelDatas[level - 1].chance;
        xpUntilUpgrade = atlas.allLevelDatas[level - 1].xpToNext;
        ui.updataPlayerXPandLevel(this);
        ui.updatePopulationInfo(this);

        if(level==3 && tutorialState==29+gameManager.statusPrefix && !doneTutorial)
        {
            narrativeStep();
        }
    }
    /// <summary>
    /// Population cap rises with level: base 3 at level 1 gives 4.
    /// </summary>
    public int getMaxPopulation()
    {
        return basePopulation + playerLevel;
    }
    public void shiftCurrentPopulation(int amount)
    {
        setCurrentPopulation(currentPopulation + amount);
    }
    public void setCurrentPopulation(int amount)
    {
        currentPopulation = amount;
        ui.updatePopulationInfo(this);
    }
    public bool hasSparePopulation()
    {
        return currentPopulation < getMaxPopulation();
    }
    public void shiftRefreshCost(int amount)
    {
        setRefreshCost(amount + refreshCost);
    }
    public void setRefreshCost(int amount)
    {
        refreshCost = amount;
        ui.updateRefreshPriceInfo(this);
    }

    /// <summary>
    /// Charges the current refresh cost and then raises it by one, so refreshes cost 1, 2, 3 and so
    /// on, until a boss kill resets it to 0.
    /// </summary>
    public bool canRefreshShop()
    {
        if (useCash(refreshCost))
        {
            shiftRefreshCost(1);
            return true;
        }
        else
        {
            ui.flickerPriceText();
            return false;
        }
    }
    public void gainSpoil(int amount)
    {
        setSpoil(numSpoils + amount);
    }
    public void setSpoil(int amount)
    {
        numSpoils = amount;
        ui.updateSpoilsInfo(this);
    }
    /// <summary>
    /// Depends on spoilKind ordering. Soul is tested first. Every kind up to oil is a mine, whose
    /// index is the enum value minus one. The crystal range maps from baCrystal upward. A crystal
    /// spoil always gives one crystal whatever its quantity.
    /// </summary>
    public void receiveSpoilContent(spoilData spoil)
    {
        //soul  mines  runeEnergy enemyShard    timeFlask
        if(spoil.spoilKind==spoilKind.soul)
        {
            getSoul(spoil.quantity, false);
        }
        else if (spoil.spoilKind <= spoilKind.oil)
        {
            getMines((int)spoil.spoilKind - 1, spoil.quantity, false);
        }
        else if (spoil.spoilKind == spoilKind.runeEnergy)
        {
            getRuneEnergy(spoil.quantity);
        }
        else if (spoil.spoilKind == spoilKind.enemyShard)
        {
            getEnemyShards(spoil.quantity);
        }
        else if (spoil.spoilKind == spoilKind.timeFlask)
        {
            getTimeFlask(spoil.quantity);
        }
        else if (spoil.spoilKind >= spoilKind.baCrystal && spoil.spoilKind <= spoilKind.gsCrystal)
        {
            getCrystal(1, spoil.spoilKind - spoilKind.baCrystal);
        }
    }




    /// <summary>
    /// Rune buff 8 is a percent reduction capped at 80: a buff of 50 halves damage, while 95 is
    /// treated as 80 and leaves 20%.
    /// </summary>
    public float calculateDamageRunicsTaken(float damage)
    {
        return damage * (1f - (Mathf.Min(ownedRunePage.allRuneBuff.buffs[8], 80f) / 100));
    }
    /// <summary>
    /// equipped holds a 1-based slot number, with 0 meaning unequipped. Runes pointing past the 3 +
    /// extraSlotsUnlocked unlocked slots are unequipped; the rest are instantiated and placed in
    /// their slot.
    /// </summary>
    public void updateEquippedRunes()
    {

        ownedRunePage.resetUnlockedSlots(3 + extraSlotsUnlocked);


        for (int i = 0; i < ownedRunes.Count; i++)
        {
            if(ownedRunes[i].equipped > 0)
            {
                if (ownedRunes[i].equipped > 3 + extraSlotsUnlocked)
                {
                    ownedRunes[i].equipped = 0;
                }
                else
                {
                    rune = ui.ownedRunesDisplayPanel.getItem(ownedRunes[i], true, true);
                    GameObject newRune = Instantiate(rune);
                newRune.GetComponent<rune>().runedata = ownedRunes[i];
                    ownedRunePage.allRuneSlots[ownedRunes[i].equipped - 1].acceptRune(newRune.GetComponent<rune>());
                }

            }
        }

    }


    /// <summary>
    /// When the draw pile is empty, the shuffled discard pile becomes the new draw pile. If both
    /// are empty, that draw is skipped, so fewer cards than requested may arrive.
    /// </summary>
    public void drawCard(int amount = 1)
    {
        for (int i = 0; i < amount; i++)
        {
            if (drawPile.Count <= 0)
            {
                discardpile.Shuffle();
                drawPile = utils.DeepCopy(discardpile);
                discardpile = new cardgroup();
            }
            if (drawPile.Count > 0)
            {
                carddata card = drawPile.selectRandom(true);
                GameObject newCardPlayerEntity = cardPanel.generateCard(card, 2f);
                hand.Add(card);
                handCardEntities.Add(newCardPlayerEntity.GetComponent<cardManager>());
            }
        }
        onCardGroupsUpdated();
    }

    /// <summary>
    /// Copies the hand first because disCard removes from handCardEntities, which the loop would
    /// otherwise be enumerating.
    /// </summary>
    public void disCardHand()
    {
        List<cardManager> disCardable = new List<cardManager>();
        foreach (cardManager handCard in handCardEntities.GetAll())
        {
            disCardable.Add(handCard);
        }
        foreach(cardManager handCard in disCardable)
        {
            disCard(false, handCard);
        }
    }

    /// <summary>
    /// The card data returns to the discard pile only if the card is still in the hand group; the
    /// card object is destroyed in every case.
    /// </summary>
    public void disCard(bool manual, cardManager card)
    {
        if (handCardEntities.GetAll().Contains(card)) discardpile.Add(card.carddata);

        hand.Remove(card.carddata);
        handCardEntities.Remove(card);

        Destroy(card.gameObject);
        onCardGroupsUpdated();




    }

    public void onUseCard(cardManager card)
    {
        disCard(false, card);
    }
    public void onCardGroupsUpdated()
    {
        ui.updateCardGroupsCounts(this);
    }

    public void gainCraftingAvaliable(int crafting)
    {
        setCraftingAvaliable(craftingAvaliable + crafting);
    }

    /// <summary>
    /// Negative values are clamped to 0, so craftDone at zero leaves the count at 0.
    /// </summary>
    public void setCraftingAvaliable(int crafting)
    {
        if (crafting < 0)
        {
            crafting = 0;
        }
        craftingAvaliable = crafting;
        ui.updateCraftAvaliable(this);

    }

    public void setBonusAvaliable(int amount)
    {
        bonusAvaliable = amount;
        ui.onBonusAvaliableModified(this);
    }

    public bool canCraft()
    {
        if (craftingAvaliable <= 0)
        {
            ui.flickerCraftText(this);
        }
        return craftingAvaliable > 0;
    }

    public void craftDone()
    {
        gainCraftingAvaliable(-1);
    }

    public void narrativeStep()
    {
        setTutorialState(tutorialState + 1);
    }

    public void onPickBonus()
    {
        setBonusAvaliable(bonusAvaliable - 1);
        gm.resetBonus();
        ui.onPickedBonus(this);
    }

    /// <summary>
    /// Any state past the last narrative text, or any call after the tutorial is done, forces state
    /// 1000, saves it to PlayerPrefs and clears the narrative. States in the listed set show their
    /// text with time -1 and toClick false instead of 1 and true. After that, gm and ui receive the
    /// new state.
    /// </summary>
    public void setTutorialState(int state)
    {
        tutorialState = state;
        

        if (tutorialState>=runicsAtlas.narrativeTextAtlas.Length || doneTutorial)
        {
            doneTutorial = true;
            tutorialState = 1000;
            PlayerPrefs.SetInt("tutorialState" , 1000);
            ui.setNarrative("", 0f, true);
            if (tutorialToggle.isOn)
            {
                tutorialToggle.isOn = false;
            }
            return;
        }
        float time = 1f;
        bool toClick = true;
        int[] pauseState = { 8, 9, 10, 15, 16, 17, 19, 20, 22, 25, 28, 29, 31, 32, 33, 35, 37, 38, 41, 46, 48, 54, 58, 60, 62, 64, 69};
        foreach (int p in pauseState)
        {
            if(p==state)
            {
                toClick = false;
                time = -1f;
            }
        }
        ui.setNarrative(runicsAtlas.narrativeTextAtlas[state], time, toClick);

        gm.tutorialStateUpdate(tutorialState);
        ui.tutorialStateUpdate(tutorialState);
    }

    /// <summary>
    /// Turning the toggle on clears doneTutorial before calling setTutorialState(0), because a
    /// finished tutorial would otherwise be forced straight back to 1000.
    /// </summary>
    public void toggleTutorialActivation(Toggle toggle)
    {
        if(toggle.isOn)
        {
            doneTutorial = false;
            setTutorialState(0);
            PlayerPrefs.SetInt("tutorialState", 0);
            ui.setNarrative("", 0f, true);
        }
        else
        {
            doneTutorial = true;
            setTutorialState(1000);
            PlayerPrefs.SetInt("tutorialState", 1000);
        }
    }
    public int getTotalStars()
    {
        int total = 0;
        foreach(int i in stars)
        {
            total += i;
        }
        return total;
    }

    /// <summary>
    /// Stars are spent one per unlocked card bonus, so available stars are the total across
    /// difficulties minus cardsBonuses.Length.
    /// </summary>
    public int getCurrentStars()
    {
        return getTotalStars() - cardsBonuses.Length;
    }

    /// <summary>
    /// Refuses a card kind that is already unlocked. Otherwise it appends and sorts the list, uses
    /// up one bonus pick through onPickBonus and saves.
    /// </summary>
    public void unlockBonusCard(int cardkind)
    {
        
        foreach (int i in cardsBonuses)
        {
            if (i == cardkind)
            {
                Debug.LogError("Error: repeated card kind is trying to be unlocked.");
                return;
            }
        }
        Array.Resize(ref cardsBonuses, cardsBonuses.Length + 1);
        cardsBonuses[cardsBonuses.Length - 1] = cardkind;
        Array.Sort(cardsBonuses);
        ui.updateStarTotalDisplay(this, true);
        ui.onPickedCardPack(this);
        ui.toggleCardPackSelect(false);
        onPickBonus();
        savePlayerData();
        return;
    }
    /// <summary>
    /// Only opens the card pack selection; quantity is not read.
    /// </summary>
    public void purchaseBonusCard(int quantity=1)
    {
        ui.toggleCardPackSelect(true);
    }


}
