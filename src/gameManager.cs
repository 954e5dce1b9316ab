/*
 * Runs one game session from the menu into battle and back. Start finds the atlas, camera, wave
 * manager, UI and player components and starts a coroutine that ticks every second. onGameStart
 * builds the map, spec, shop and special grids through gridmeshcreate and sets inBattle; onGameEnd
 * destroys those grids, enemies, puppets and owned runics, then lists and rolls end-of-battle
 * spoils. Update turns mouse releases and single-key shortcuts into UI, shop, XP and crafting
 * actions, and the pause overloads push gameSpeed into Time.timeScale. Tutorial progress comes
 * from comparing playermanager.tutorialState with fixed numbers offset by statusPrefix, which
 * trigger narrative steps, preset shop contents and scripted waves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExcelDataReader;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System.Linq;


public class gameManager : MonoBehaviour
{
    /// <summary>
    /// Cycled 1, 2, 3 by shiftGameSpeedMult and used as the time scale whenever the game is
    /// unpaused.
    /// </summary>
    public int gameSpeedMult = 1;
    /// <summary>
    /// 0 while paused, otherwise equal to gameSpeedMult; the pause overloads copy it into
    /// Time.timeScale.
    /// </summary>
    public int gameSpeed;

    

    public gridMeshCreate gridmeshcreate;

    private waveManager wavemanager;
    private uiManager ui;

    public GameObject implicitPlayer;
    public playerManager playermanager;
    public inGameWorkShop ingameworkshop;
    public battleFront theRedLine;
    public bool isForceDragging = false;
    /// <summary>
    /// Untyped list whose items are cast to Enemy wherever it is walked; onGameEnd destroys every
    /// entry and replaces the list with a new empty one.
    /// </summary>
    public ArrayList enemiesList = new ArrayList();
    public ArrayList puppetsList = new ArrayList();
    /// <summary>
    /// Rows of friendly grids that createFriendly builds from basicMap at the start of each battle.
    /// </summary>
    public List<List<baseGrid>> mapGrids = new List<List<baseGrid>>();
    public List<baseGrid> friendlyGrids = new List<baseGrid>();
    /// <summary>
    /// Two-dimensional, so foreach in onGameEnd visits every cell regardless of row.
    /// </summary>
    public baseGrid[,] specGrids;
    /// <summary>
    /// onGameStart casts entries 3 to 5 to craftingGrid and entry 6 to resultingGrid, so
    /// createSpecial must return at least seven grids in that order.
    /// </summary>
    public List<baseGrid> specialGrids = new List<baseGrid>();
    /// <summary>
    /// Enumerated flat for a full refresh, but specified shop contents are written to cells [i,0]
    /// only.
    /// </summary>
    public baseGrid[,] shopGrids;
    public resultingGrid resultingGrids;

    public craftingGrid[] craftingGrids = new craftingGrid[3];

    // Battle
    public GameObject inBattleMenu;
    public GameObject popUpMenu;

    /// <summary>
    /// Static so other code can reach the camera without a reference to this manager; set once in
    /// Start.
    /// </summary>
    public static Camera gameCamera;

    public runicsAtlas theAtlas;

    /// <summary>
    /// Total hold time in seconds before holding F starts buying XP every frame.
    /// </summary>
    private float longPressSecs = 2;
    /// <summary>
    /// Counts down in unscaled time while F is held and is reset to longPressSecs when F is
    /// released.
    /// </summary>
    private float longPressSecsLeft = 2;


    /// <summary>
    /// Template runic: gridCraft overwrites its runicID and inShopOrLibrary before cloning it, so
    /// these fields keep the values of the last craft.
    /// </summary>
    public runic runic;
    public bool isDraggingObject = false;

    public itemPanel endGameSpoilsIndicator;

    /// <summary>
    /// Incremented by secondsCount and reset to 0 both in Start and in onGameStart.
    /// </summary>
    public int gameStartSeconds;

    /// <summary>
    /// Cleared at the start of each uncover run and filled lazily by the first getRandomSpoil call,
    /// so the filter is applied once per run.
    /// </summary>
    public List<spoilData> spoilsPool;




    /// <summary>
    /// Static battle flag; it gates the per-second runic, enemy and puppet ticks and most keyboard
    /// shortcuts.
    /// </summary>
    public static bool inBattle = false;
    
    public static bool isCardMode = false;

    

    /// <summary>
    /// Offset added to every tutorial state number compared in this class.
    /// </summary>
    public static int statusPrefix = 0;

    /// <summary>
    /// ui and playermanager must be assigned before updateAllInfo and setDifficulty run, because
    /// setDifficulty reports the new value through ui.
    /// </summary>
    private void Start()
    {
        
        gameStartSeconds = 0;
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        
        gameCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        gameSpeed = 0;
        wavemanager = this.gameObject.GetComponent<waveManager>();
        ui = this.gameObject.GetComponent<uiManager>();
        playermanager = implicitPlayer.gameObject.GetComponent<playerManager>();

        ui.updateAllInfo(playermanager);

        // Runs for the lifetime of this object, both in menus and in battle.
        StartCoroutine(secondsCount());
        inBattleMenu.SetActive(false);
        
        setDifficulty(1);

        ui.activateCall(false);

    }

    /// <summary>
    /// Increments the counter before waiting, so it rises as soon as the coroutine starts.
    /// WaitForSeconds uses scaled time, so the ticks stop while Time.timeScale is 0. The player's
    /// endOfSecond runs every tick, even outside battle.
    /// </summary>
    public IEnumerator secondsCount(){

        while(true){
            gameStartSeconds += 1;
            yield return new WaitForSeconds(1.0f);

            // update enemies within second effects
            if(inBattle){
                // Order per tick: owned runics first, then enemies, then puppets.
                foreach(runic x in implicitPlayer.GetComponent<playerManager>().ownedRunics){
                    x.endOfSecond();
                }
                foreach(Enemy x in enemiesList){
                    x.endOfSecond();
                }
                foreach(puppet x in puppetsList){
                    x.endOfSecond();
                }
            }

            // update player second effects
            playermanager.endOfSecond();
            
        }

    }
    // Update is called once per frame
    void Update()
    {
        // A left-button release that is not over a UI element and not part of a drag clears
        // selections: in battle it closes the right panels and switches, otherwise it unselects
        // tech-tree nodes or placed runes, depending on which screen is open.
        if(Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject() && !isDraggingObject){
            if(inBattle){
                ui.closeAllRightPanels();
                if(ui.selectedRunic != null){
                    ui.selectedRunic.unselect();
                }
                ui.kindSwitch.isOn = false;
                ui.abilitySwitch.isOn = false;
                ui.bpActivated = false;
                ui.IGWSActivated = false;
                ui.bpSwitch.isOn = false;
                ui.wsSwitch.isOn = false;
                ui.enemyInfoPanel.SetActive(false);
            }else if(ui.techTreeUI.activeSelf){
                foreach(abstractNode n in playermanager.ownedTechTree.allNodes){
                    n.unselect();
                }
            }else if(ui.runeUI.activeSelf){
                foreach(runeSlot x in playermanager.ownedRunePage.allRuneSlots){
                    if(x.placedRune != null){
                        x.placedRune.unselect();
                    }
                }
            }
        }
        // Shortcuts use GetKeyUp, so each one fires once when the key is released.
        if(Input.GetKeyUp("w") && inBattle){
            ui.inGameWSActivate();
        }
        if(Input.GetKeyUp("k") && inBattle){
            ui.kindSwitch.isOn = !ui.kindSwitch.isOn;
        }
        if(Input.GetKeyUp("a") && inBattle){
            ui.abilitySwitch.isOn = !ui.abilitySwitch.isOn;
        }
        if(Input.GetKeyUp("b") && inBattle){
            ui.backpackActivate();
        }
        
        // Outside the tutorial D is a paid shop refresh; during the tutorial it only acts at
        // states 19, 31 and 58 plus statusPrefix, where it advances the narrative and fills the
        // shop with a fixed list.
        if(Input.GetKeyUp("d") && inBattle){
            if(!playermanager.doneTutorial){
                if(playermanager.tutorialState == 19+statusPrefix){
                    playermanager.narrativeStep();
                    // Six fixed entries picked by tier row and index from the atlas, with tier 0
                    // index 6 filling the last four slots.
                    List<runicData> list = new List<runicData>(){theAtlas.runicLibraryByTier[0][1],theAtlas.runicLibraryByTier[0][0],
                    theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6]};

                    // isFree is false, so the shop is only refilled if
                    // playermanager.canRefreshShop returns true.
                    refreshShop(false,list);
                }
                if(playermanager.tutorialState == 31+statusPrefix){
                    playermanager.narrativeStep();
                    List<runicData> list = new List<runicData>(){theAtlas.runicLibraryByTier[1][2],theAtlas.runicLibraryByTier[1][0],
                    theAtlas.runicLibraryByTier[1][1],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6]};
                    refreshShop(false,list);
                }
                if(playermanager.tutorialState == 58+statusPrefix){
                    playermanager.narrativeStep();
                    List<runicData> list = new List<runicData>(){theAtlas.runicLibraryByTier[0][3],theAtlas.runicLibraryByTier[0][7],
                    theAtlas.runicLibraryByTier[1][1],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6]};
                    refreshShop(false,list);
                }
            }else{
                refreshShop(false);
            }
        }
        // Releasing F buys 4 XP and resets both the hold countdown and its on-screen progress to
        // zero.
        if(Input.GetKeyUp("f") && inBattle){
            playermanager.buyXP(4.0f);
            longPressSecsLeft = longPressSecs;
            ui.onFLongHold(0,longPressSecs);
        }
        if(Input.GetKeyUp("c") && inBattle){
            gridCraft();
        }
        if(Input.GetKeyUp("i") && inBattle){
            ui.enemyPanelActivate();
        }
        if(Input.GetKeyUp("q") && inBattle){
            ui.runicPanelActivate();
        }
        // The timer uses unscaled time, so holding works while paused. Progress is shown after 0.4
        // s. Once the countdown drops below 0 (after 2 s), every frame buys XP equal to the hold
        // time so far, for example 2.1 at 2.1 s held.
        if(Input.GetKey("f") && inBattle){
            longPressSecsLeft -= Time.unscaledDeltaTime;
            if(longPressSecs - longPressSecsLeft > 0.4f){
                ui.onFLongHold(longPressSecs - longPressSecsLeft,longPressSecs);
            }
            if(longPressSecsLeft < 0){
                playermanager.buyXP(longPressSecs - longPressSecsLeft);
            }
        }
        // Escape opens or closes the pausing battle menu in battle, and the popup menu everywhere
        // else.
        if(Input.GetKeyUp(KeyCode.Escape)){
            if(inBattle){
                battleMenuToggle();
            }else{
                popupMenuToggle();
            }
        }
    }


 
    /// <summary>
    /// Pause follows the menu's visibility, so closing the menu resumes play at gameSpeedMult.
    /// </summary>
    public void battleMenuToggle(){
        inBattleMenu.SetActive(!inBattleMenu.activeSelf);
        pause(inBattleMenu.activeSelf);
    }
    

    public void popupMenuToggle(){
        popUpMenu.SetActive(!popUpMenu.activeSelf);
    }

    public void onEnemySpawn(Enemy e){
        foreach(runic x in playermanager.ownedRunics){
            x.onEnemySpawn(e);
        }
    }

    /// <summary>
    /// A free refresh skips the canRefreshShop check. Without a list every slot refreshes itself;
    /// with one, slot i receives specify[i], surplus entries are ignored and slots beyond the list
    /// are left as they are.
    /// </summary>
    public void refreshShop(bool isFree = true, List<runicData> specify = null){
        
        if(!isFree && !playermanager.canRefreshShop()){
            return;
        }
        if(specify == null){
            foreach(shopGrid s in shopGrids){
                s.refreshSlot();
            }
        }else{
            for(int i = 0; i < Mathf.Min(shopGrids.Length, specify.Count); i++){
                ((shopGrid)shopGrids[i,0]).refreshSlot(specify[i]);
            }
        }
    }

    public void endOfTurn(){
        playermanager.endOfTurn();
    }

    public void startOfTurn(){
        playermanager.startOfTurn();
    }

    /// <summary>
    /// A wave start only begins a player turn.
    /// </summary>
    public void startOfWave(){
        startOfTurn();
    }

    /// <summary>
    /// Order: each runic's endOfWave, the player's endOfWave, a tutorial narrative step, and
    /// finally endOfTurn.
    /// </summary>
    public void endOfWave(){
        foreach(runic x in playermanager.ownedRunics){
			x.endOfWave();
		}

        // player wave
		playermanager.endOfWave();

        // These are the same states at which tutorialStateUpdate starts scripted waves, so
        // finishing one of those waves advances the narrative.
        if(playermanager.tutorialState == 9+statusPrefix || playermanager.tutorialState == 28+statusPrefix || playermanager.tutorialState == 35+statusPrefix || playermanager.tutorialState == 64+statusPrefix || playermanager.tutorialState == 69+statusPrefix){
            if(!playermanager.doneTutorial){
                playermanager.narrativeStep();
            }
        }
        endOfTurn();
    }

    /// <summary>
    /// fromWave defaults to -1, and -1 % 50 is -1 in C#, so neither call toggle fires. A boss at
    /// wave 50 or 100 turns the call on and one at wave 60 or 110 turns it off. Bosses at waves 20,
    /// 50 and 100 award stars 1, 2 and 3 for the current difficulty.
    /// </summary>
    public void onTakeDown(bool isBoss = false, int fromWave = -1){
        playermanager.onTakeDown(isBoss);
        if(isBoss && fromWave % 50 == 0){
            ui.activateCall(true);
        }
        if(isBoss && fromWave % 50 == 10){
            ui.activateCall(false);
        }

        if(isBoss && fromWave == 20){
            playermanager.getStar(difficulty,1);
        }
        if(isBoss && fromWave == 50){
            playermanager.getStar(difficulty,2);
        }
        if(isBoss && fromWave == 100){
            playermanager.getStar(difficulty,3);
        }
    }

    /// <summary>
    /// Ends the game with endType 2, which doubles score and spoil count and credits the collected
    /// resources a second time.
    /// </summary>
    public void reactCall(){

        onGameEnd(2);
    }
    /// <summary>
    /// Cycles the multiplier 1 → 2 → 3 → 1, drops it back to 1 if the game is paused, and always
    /// unpauses.
    /// </summary>
    public void shiftGameSpeedMult(){

        if(gameSpeedMult >= 3 || gameSpeed == 0){
            gameSpeedMult= 1;
        }else{
            gameSpeedMult++;
        }
        pause(false);
    }

    /// <summary>
    /// The grids must be created before the casts below read specialGrids.
    /// </summary>
    public void onGameStart(){

        gameStartSeconds = 0;
        gameSpeed = 1;
        gameSpeedMult = 1;

        //Based on player unlocked grids
        mapGrids = gridmeshcreate.createFriendly(basicMap);
        friendlyGrids = gridmeshcreate.friendlyMapGrids;
        specGrids = gridmeshcreate.createSpec(playermanager.numOfSpecRows);
        

        shopGrids = gridmeshcreate.createShop();
        specialGrids = gridmeshcreate.createSpecial();

        for(int i = 0; i < 3; i++){
            craftingGrids[i] = (craftingGrid)specialGrids[3 + i];
        }
        resultingGrids = (resultingGrid)specialGrids[6];
        // The second argument is false only for a player without a finished tutorial on difficulty
        // 0.
        wavemanager.gameStart(difficulty,playermanager.doneTutorial || difficulty != 0);
        

        playermanager.onGameStart();
        ui.onGameStart(playermanager);

        // A finished tutorial or any difficulty above 0 gets a normal free refresh; the tutorial
        // game on difficulty 0 gets a fixed starting list through a paid refresh.
        if(playermanager.doneTutorial || difficulty != 0){
            refreshShop();
            
        }else if(!playermanager.doneTutorial && difficulty == 0){
            List<runicData> list = new List<runicData>(){theAtlas.runicLibraryByTier[0][0],theAtlas.runicLibraryByTier[0][4],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6],theAtlas.runicLibraryByTier[0][6]};
            refreshShop(false,list);
        }

        // inBattle is set only after setup finishes, and pause(false) restarts time at multiplier
        // 1.
        inBattle = true;
        isForceDragging = false;
        inBattleMenu.SetActive(false);
        pause(false);

        gameCamera.gameObject.GetComponent<cameraManager>().resetPosition();

        
    }

    /// <summary>
    /// An unfinished tutorial is put back to state 2 before anything else. endType 2 doubles score
    /// and numSpoils before they are counted below.
    /// </summary>
    public void onGameEnd(int endType = 0){
        if(!playermanager.doneTutorial){
            playermanager.setTutorialState(2);
        }


        // reset everything on the battle front
        
        if(endType == 2){
            playermanager.score *= 2;
            playermanager.numSpoils *= 2;
        }

        // Unpausing keeps Time.timeScale above 0, which the WaitForSeconds calls in uncover need
        // in order to advance.
        pause(false);
        foreach(List<baseGrid> x in mapGrids){
            foreach(baseGrid y in x){
                Destroy(y.gameObject);
            }
        }

          foreach(baseGrid y in specGrids){
            Destroy(y.gameObject);
        }

        foreach(baseGrid x in specialGrids){
            // Only special grids also destroy the object placed on them; shop grids destroy their
            // slot item below.
            if(x.placedObject != null) Destroy(x.placedObject.gameObject);
            Destroy(x.gameObject);
        }

        foreach(shopGrid x in shopGrids){
            if(x.inSlotItem != null){
                Destroy(x.inSlotItem.gameObject);
            }
            Destroy(x.gameObject);
        }

        foreach(Enemy x in enemiesList){
            Destroy(x.gameObject);
        }
        enemiesList = new ArrayList();

        foreach(puppet x in puppetsList){
            Destroy(x.gameObject);
        }
        puppetsList = new ArrayList();

        // Destroy takes effect at the end of the frame, so ui.onGameEnd still receives the old
        // ownedRunics list before it is replaced.
        foreach(runic x in playermanager.ownedRunics){
            Destroy(x.gameObject);
        }

        ui.onGameEnd(playermanager,endType);
        playermanager.ownedRunics = new ArrayList();
        wavemanager.gameEnd();


        // The summary lists souls, each nonzero mine tier 1 to 5 mapped by name to spoilKind mine1
        // to mine5 with that tier's quality colour, and shards if any were collected.
        endGameSpoilsIndicator.removeAllItems();
        endGameSpoilsIndicator.getItem(new spoilData(spoilKind.soul,playermanager.soulsAquired,Color.white));
        for(int i = 0; i < 5; i++){
            if(playermanager.minesAquired[i] != 0){
                endGameSpoilsIndicator.getItem(new spoilData((spoilKind) Enum.Parse(typeof(spoilKind), "mine" + (i+1)),playermanager.minesAquired[i],runic.qualityColors[i]));
            }
        }
        if(playermanager.shardsAquired > 0){
            endGameSpoilsIndicator.getItem(new spoilData(spoilKind.enemyShard,playermanager.shardsAquired,Color.white));
        }
        
        
        // Reward


        if(endType == 2){
            // For endType 2 the same totals are added to the panel again and also credited through
            // receiveSpoilContent.
            spoilData spoilTypeTemp = new spoilData(spoilKind.soul,playermanager.soulsAquired,Color.white);
            endGameSpoilsIndicator.getItem(spoilTypeTemp);
            playermanager.receiveSpoilContent(spoilTypeTemp);
            for(int i = 0; i < 5; i++){
                if(playermanager.minesAquired[i] != 0){
                    spoilData spoilType = new spoilData((spoilKind) Enum.Parse(typeof(spoilKind), "mine" + (i+1)),playermanager.minesAquired[i],runic.qualityColors[i]);
                    endGameSpoilsIndicator.getItem(spoilType);
                    playermanager.receiveSpoilContent(spoilType);
                }
            }
            if(playermanager.shardsAquired > 0){
                spoilData spoilType = new spoilData(spoilKind.enemyShard,playermanager.shardsAquired,Color.white);
                endGameSpoilsIndicator.getItem(spoilType);
                playermanager.receiveSpoilContent(spoilType);
            }
        }

        // endgame rune guaranteed
        if(playermanager.score >= 1000 && playermanager.unlockedRunes){
            getSpoil(endGameSpoilsIndicator,new runeData(playermanager.score),true);
        }


        // uncover runs over later frames, while playermanager.onGameEnd and clearing inBattle
        // happen right away.
        StartCoroutine(uncover(endGameSpoilsIndicator, -1, true, null, null, true));
        
        playermanager.onGameEnd();
        inBattle = false;

    }


    public void quitGame(){
        Application.Quit();
    }


    /// <summary>
    /// Draws one spoil per remaining numSpoils. The gap starts at 0.3 s and shrinks by 0.01 s per
    /// draw, so the first waits 0.3 s and the second 0.29 s. Player data is saved once, after the
    /// count reaches 0.
    /// </summary>
    public IEnumerator uncover(itemPanel ip, int specifyLevel = -1, bool canGiveSoul = true, TextMeshProUGUI counter = null, Button continueButton = null, bool canVariate = false){
        spoilsPool = null;
        float waitTime = 0.3f;
        while(playermanager.numSpoils > 0){
            yield return new WaitForSeconds(waitTime);

            playermanager.numSpoils -= 1;
            waitTime -= 0.01f;
            getRandomSpoil(ip, specifyLevel, canGiveSoul,canVariate);


            ui.keepUpdateSpoils(playermanager, counter, continueButton);
            
        }
        playermanager.savePlayerData(false);
    }

    /// <summary>
    /// Picks uniformly from the cached pool, so the pool must not be empty. A negative spoilLevel
    /// is replaced by the difficulty-based level.
    /// </summary>
    public void getRandomSpoil(itemPanel ip, int spoilLevel = -1, bool canGiveSoul = true,bool canVariate = false){
        if(spoilsPool == null){
            spoilsPool = getPossibleSpoils(runicsAtlas.allSpoilsPool,canGiveSoul);
        }
        int index = UnityEngine.Random.Range(0,spoilsPool.Count);
        
        spoilData sd = spoilsPool[index];
        if(spoilLevel < 0){
            spoilLevel = calcSpoilByDifficulty();
        }
        
        // Only the mine kinds can vary. The chance is 10 + spoilLevel/10 percent with integer
        // division, so level 25 gives 12%.
        if(canVariate && (sd.spoilKind >= spoilKind.mine1 && sd.spoilKind <= spoilKind.mine5) && UnityEngine.Random.Range(0,100) < 10 + spoilLevel/10 ){
            sd = sd.variation();
        }
        // The level is set on the chosen entry, or on its variation if one was made, before
        // byDefaultQuantity and getSpoil run.
        sd.spoilLevel = spoilLevel;


        sd.byDefaultQuantity();

        getSpoil(ip,sd);
    }

    

    // Called when we want to get a list of kinds of spoils
    public List<spoilData> getPossibleSpoils(List<spoilData> allSpoilsPool,bool canGiveSoul = true){
        List<spoilData> possibleSpoils = new List<spoilData>();
        foreach(spoilData x in runicsAtlas.allSpoilsPool){
            if(x.isInPool(playermanager,canGiveSoul)){
                possibleSpoils.Add(x);
            }
        }
        return possibleSpoils;
    }

    // gets a actual spoil 
    public void getSpoil(itemPanel ip, spoilData toAcquire,bool playerReceive = true){
        if(playerReceive){
            playermanager.receiveSpoilContent(toAcquire); 
        }
        ip.getItem(toAcquire);
    }

    public void getSpoil(itemPanel ip, runeData toAcquire,bool playerReceive = true){
        if(playerReceive){
            playermanager.receiveRune(toAcquire); 
        }
        ip.getItem(toAcquire,false,false);
    }


    /// <summary>
    /// Adds 5 levels per difficulty step above 1 and never goes below 0. For example, spoilLevel 3
    /// gives 0 at difficulty 0 (3 - 5 floored) and 13 at difficulty 3.
    /// </summary>
    public int calcSpoilByDifficulty(){
        return Mathf.Max(playermanager.spoilLevel + 5 * (difficulty - 1), 0 );
    }

    public void backToMenu(){
        ui.backToMenu(playermanager);
    }

    /// <summary>
    /// Toggle form. autoSyncTransforms is on while paused, and gameSpeed, an int, becomes the time
    /// scale directly.
    /// </summary>
    public void pause(){
        if(gameSpeed != 0){
            Physics.autoSyncTransforms = true;
            gameSpeed = 0;
            
        }else{
            Physics.autoSyncTransforms = false;
            gameSpeed = gameSpeedMult;
        }
        Time.timeScale = gameSpeed;

        ui.updateGameSpeedDisplay(gameSpeed);
    }


    /// <summary>
    /// Explicit form used by menus and game start and end; unpausing always restores gameSpeedMult.
    /// </summary>
    public void pause(bool toPause){
        if(toPause){
            Physics.autoSyncTransforms = true;
            gameSpeed = 0;
            
        }else{
            Physics.autoSyncTransforms = false;
            gameSpeed = gameSpeedMult;
        }
        Time.timeScale = gameSpeed;
        ui.updateGameSpeedDisplay(gameSpeed);
    }

    public void giveCash(float amount){
        playermanager.getCash(amount);
    }

    public void giveSoul(float amount){
        playermanager.getSoul(amount,true);
    }


    public List<Enemy> getRandomEnemies(int count){
        List<Enemy> selectedEnemies = new List<Enemy>();

        return selectedEnemies;
    }

    // Weighted N Reservoir
    // enemies.Count = N
    // numbers = n
    // range subsets to prelimit the enemies in range
    public List<Enemy> pickRandomEnemies(int numbers, Vector3 originalRunicPos, float range, Enemy exclusion, bool canBeBoss = true){
        List<Enemy> possibles = new List<Enemy>();
        if(exclusion != null || range < 999){
            for(int i = 0; i < enemiesList.Count; i++){
                Enemy e = (Enemy) enemiesList[i];
                if(canBeBoss || !e.isBoss){
                    if(utils.distanceFrom(e.transform.position,originalRunicPos) < range && !e.Equals(exclusion)){
                        possibles.Add(e);
                    }
                }
            }
        }else{
            for(int i = 0; i < enemiesList.Count; i++){
                Enemy e = (Enemy) enemiesList[i];
                if(canBeBoss || !e.isBoss){
                    possibles.Add(e);
                }
            }
        }
        

        
        // If there are no more candidates than requested, all of them are returned in list order.
        if(possibles.Count <= numbers){
            // no randomness required return all of them
            return possibles;
        }
        // Sequential sampling: each candidate is taken with probability (picks still needed) /
        // (candidates left). To pick 2 of 5, the first has 2/5; if taken, the next has 1/4,
        // otherwise 2/4. The ratio reaches 1 when the two counts are equal and 0 once enough are
        // picked.
        List<Enemy> toRet = new List<Enemy>();
        int n = numbers;
        int N = possibles.Count;
        foreach(Enemy x in possibles){
            float ratio = ((float) n)/(float) N;
            if(UnityEngine.Random.Range(0f,1f) < ratio){
                toRet.Add(x);
                n -= 1;
                N -= 1;
            }else{
                N -= 1;
            }
        }
        return toRet;
    }

    /// <summary>
    /// Static wrappers that let code without a component instance use MonoBehaviour.print and
    /// Object.Instantiate.
    /// </summary>
    public static void authorizePrint(string s){
        print(s);
    }

    public static GameObject authorizeInstantiate(GameObject go, Vector3 position, Quaternion q, Transform parent){
        return Instantiate(go,position,q,parent);
    }


    // ---------
    // buttons --
    // ---------

    public void enableTechTree(){
        ui.enableTechTree();
    }

    public void disableTechTree(){
        ui.disableTechTree();
    }

    public void enableShopPanel(){

        ui.enableShopPanel();
    }

    public void disableShopPanel(){

        ui.disableShopPanel();
    }
     /// <summary>
     /// Every owned rune's level is recalculated each time the page opens. Equipped runes are
     /// refreshed only on the first opening, guarded by hasRunePageInitialized, and the page buff
     /// is updated after the UI is shown.
     /// </summary>
     public void enableRunePage(){
        foreach(runeData x in playermanager.ownedRunes){
            x.calcLevel();
        }
        
        if(!hasRunePageInitialized){
            playermanager.updateEquippedRunes();
            hasRunePageInitialized = true;
        }

        

        ui.enableRunePage(playermanager);
        playermanager.ownedRunePage.updateBuff();
    }

    public void disableRunePage(){
        ui.disableRunePage();
    }

    public bool hasRunePageInitialized = false;


    /// <summary>
    /// The player's multiplier times the difficulty factor; for example, a non-cash reward at
    /// difficulty 3 is tripled.
    /// </summary>
    public float getRewardMultiplier(float ret, bool isCash = false){
        return playermanager.getRewardMultiplier(ret,isCash) * calcRewardByDifficulty( isCash);
    }

    /// <summary>
    /// Cash is unaffected. Other rewards get 0.5 at difficulty 0 and are multiplied by the
    /// difficulty from 1 to 5.
    /// </summary>
    public float calcRewardByDifficulty(bool isCash = false){
        float mult = 1;
        if(!isCash){
            if(difficulty == 0){
                mult *= 0.5f;
            }else{
                mult *= difficulty;
            }
        }
        return mult;
    }

    /// <summary>
    /// Needs canCraft. Objects on the three crafting grids are collected in grid order, and their
    /// count chooses the recipe kind: one runic becomes equipment, two make a random runic and
    /// three must match an unlocked recipe. The two- and three-item cases also require an empty
    /// result grid.
    /// </summary>
    public void gridCraft(){

        if(!playermanager.canCraft()){
            return;
        }

        List<placeableObject> validated = new List<placeableObject>();
        foreach(craftingGrid x in craftingGrids){
            if(x.placedObject != null){
                validated.Add(x.placedObject);
            }
        }

        if(validated.Count == 1){
            // convert to equipment
            if(validated[0] is runic){
                if(!playermanager.doneTutorial && playermanager.tutorialState == 54+statusPrefix){
                    playermanager.narrativeStep();
                }
                ((runic)validated[0]).sacrificeToEquipment(resultingGrids.transform.position);
                playermanager.craftDone();
            }

        }else if(validated.Count == 2 && resultingGrids.placedObject == null){
            // combine two randomly
            // base on base tier

            if(validated[0] is runic && validated[1] is runic){

                // Random.Range with ints excludes its upper bound, so ingredient tiers 1 and 3
                // give selectedTier 2, 3 or 4, and the library row selectedTier-1, that is 1, 2 or
                // 3.
                int selectedTier = (1 + UnityEngine.Random.Range(Mathf.Min(validated[0].tier,validated[1].tier),Mathf.Max(validated[0].tier,validated[1].tier) + 1));
                int libLength = theAtlas.runicLibraryByTier[selectedTier-1].Count;
                int targetIndex = UnityEngine.Random.Range(0,libLength);
                runicData selectedItem = theAtlas.runicLibraryByTier[selectedTier-1][targetIndex];

                

                // The template is changed and then cloned at this object's x and y at depth -0.2,
                // placed on the result grid, and given 0.8 of each ingredient's XP.
                this.runic.runicID = selectedItem.runicID;
                this.runic.inShopOrLibrary = true;
                GameObject go  = Instantiate(this.runic.gameObject, new Vector3(transform.position.x,transform.position.y,-0.2f), Quaternion.identity).gameObject;

                resultingGrids.acceptObject(go.GetComponent<placeableObject>());
                go.GetComponent<runic>().absorbXP((runic)validated[0],0.8f,true);

                go.GetComponent<runic>().absorbXP((runic)validated[1],0.8f,true);
                playermanager.craftDone();
            }

        }else if(validated.Count == 3 && resultingGrids.placedObject == null){
            // Match three combos

            if(validated[0] is runic && validated[1] is runic && validated[2] is runic){
                
                // The IDs are sorted so grid order does not matter; recipes are compared entry by
                // entry, so each stored recipe must be in sorted order.
                List<string> ingredientIDs = new List<string>();
                ingredientIDs.Add(((runic)validated[0]).runicID);
                ingredientIDs.Add(((runic)validated[1]).runicID);
                ingredientIDs.Add(((runic)validated[2]).runicID);
                ingredientIDs.Sort();


                bool valid = false;
                int index = 0;
                for(; index < runicsAtlas.recipes.Count; index++){
                    // Only recipes whose index is in unlockedTier6 are tested, and a match breaks
                    // out with index still pointing at it.
                    if(playermanager.unlockedTier6.Contains(index)){
                        List<string> tempCombo = runicsAtlas.recipes[index];
                        
                        valid = true;
                    
                        for(int i = 0; i < tempCombo.Count; i++){
                            if(tempCombo[i] != ingredientIDs[i]){
                                valid = false;
                            }
                        }
                        print(valid);
                        if(valid){
                            break;
                        }

                    }
                }
                

                if(valid){

                    // Recipe i produces entry i of library row 5.
                    runicData selectedItem = theAtlas.runicLibraryByTier[5][index];

                    this.runic.runicID = selectedItem.runicID;
                    this.runic.inShopOrLibrary = true;
                    GameObject go  = Instantiate(this.runic.gameObject, new Vector3(transform.position.x,transform.position.y,-0.2f), Quaternion.identity).gameObject;

                    resultingGrids.acceptObject(go.GetComponent<placeableObject>());
                    go.GetComponent<runic>().absorbXP((runic) validated[0],0.8f,true);
                    go.GetComponent<runic>().absorbXP((runic) validated[1],0.8f,true);
                    go.GetComponent<runic>().absorbXP((runic) validated[2],0.8f,true);
                playermanager.craftDone();

                }
            }
        }
    }

    

    /// <summary>
    /// Kept between 0 and 5 by setDifficulty. Difficulty 0 enables the tutorial path and halves
    /// non-cash rewards.
    /// </summary>
    public int difficulty = 1;

    public void shiftDifficulty(int amount){
        setDifficulty(difficulty + amount);
    }

    /// <summary>
    /// Clamps the value, so shifting by -3 from 2 gives 0 and shifting by +2 from 4 gives 5, and
    /// then reports it to the menu UI.
    /// </summary>
    public void setDifficulty(int amount){
        difficulty = amount;
        if(difficulty < 0){
            difficulty = 0;
        }

        if(difficulty > 5){
            difficulty = 5;
        }
        ui.onMenuDifficultyModified(difficulty);
    }

    // transfer player gain spoil instance
    public void gainSpoil(int amount){
        playermanager.gainSpoil(amount);
    }

    /// <summary>
    /// spoilsDropRate is a percentage; a rate of 25 returns true about one time in four.
    /// </summary>
    public bool decideIfHasSpoil(){
        float toCompare = UnityEngine.Random.Range(0.0f,100.0f);
        if(playermanager.spoilsDropRate > toCompare){
            return true;
        }
        return false;
    }


    public List<Bonus> avaliableBonuses = new List<Bonus>();

    
    
    /// <summary>
    /// Draws three bonuses only when the list is empty, so repeated calls keep the same offer until
    /// resetBonus clears it.
    /// </summary>
    public void initializeBonus(){
        if(avaliableBonuses.Count == 0){
            

            foreach(Bonus b in utils.GetRandomElements(theAtlas.bonusPool,3)){
                avaliableBonuses.Add(b);
            }
        }
    }

    public void resetBonus(){
        avaliableBonuses = new List<Bonus>();
    }

    public List<CardPackbonus> cardPackBonuses = new List<CardPackbonus>();
    /// <summary>
    /// Excludes packs whose pool index the player already holds in cardsBonuses.
    /// </summary>
    public List<CardPackbonus> getAvaliableCardPack(){
        List<CardPackbonus> toRet = new List<CardPackbonus>();
        for(int i = 0; i < theAtlas.cardPackBonusPool.Count; i++){
            if(!playermanager.cardsBonuses.Contains(i)){
                toRet.Add(theAtlas.cardPackBonusPool[i]);
            }
        }
        return toRet;
    }
    /// <summary>
    /// Like initializeBonus, the three offers persist until resetCardPackBonus.
    /// </summary>
    public void initializeCardPackBonus(){
        if(cardPackBonuses.Count == 0){
            foreach(CardPackbonus b in utils.GetRandomElements(getAvaliableCardPack(),3)){
                cardPackBonuses.Add(b);
            }
        }
    }

    public void resetCardPackBonus(){
        cardPackBonuses = new List<CardPackbonus>();
    }

    /// <summary>
    /// A 5 by 10 layout passed to createFriendly; each row starts with five 1 entries followed by
    /// five 0 entries.
    /// </summary>
    public static int[,] basicMap = new int[,]{{1,1,1,1,1,0,0,0,0,0},
                                               {1,1,1,1,1,0,0,0,0,0},
                                               {1,1,1,1,1,0,0,0,0,0},
                                               {1,1,1,1,1,0,0,0,0,0},
                                               {1,1,1,1,1,0,0,0,0,0}};
    
    

    /// <summary>
    /// Scripted tutorial waves start at states 9, 28 and 35; states 64 and 69 call waveStart with
    /// null. In each specifier the three arrays have equal lengths (9, 10 and 10 entries).
    /// </summary>
    public void tutorialStateUpdate(int state){
        if(state == 9+statusPrefix && !playermanager.doneTutorial){
            wavemanager.waveStart(new waveSpecifier(5,20,
                new int[]{0,0,0,0,2,2,2,2,2},
                new int[]{1,5,10,15,20,25,30,35,40},
                new int[]{2,3,1,4,0,2,3,1,4},
                false));
        }
        if(state == 28+statusPrefix && !playermanager.doneTutorial){
            wavemanager.waveStart(new waveSpecifier(5,20,
                new int[]{2,2,2,2,2,2,0,0,1,1},
                new int[]{1,2,3,4,10,11,12,13,30,40},
                new int[]{1,3,0,4,1,3,0,4,2,2},
                false));
        }

        if(state == 35+statusPrefix && !playermanager.doneTutorial){
            wavemanager.waveStart(new waveSpecifier(5,20,
                new int[]{2,2,2,2,0,0,0,0,4,4},
                new int[]{1,2,3,4,10,11,12,13,30,40},
                new int[]{1,3,0,4,1,3,0,4,2,2},
                false));
        }

        if(state == 64+statusPrefix && !playermanager.doneTutorial){
            wavemanager.waveStart(null);
        }
        if(state == 69+statusPrefix && !playermanager.doneTutorial){
            wavemanager.waveStart(null);
        }
    }
}
