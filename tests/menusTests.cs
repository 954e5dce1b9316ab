/*
 * These tests drive the battle and menu controls through play.type and read its returned text,
 * where a line starting "+" marks something that appeared and "-" something that went. The battle
 * helper starts a save with the tutorial done and enters a battle. The tutorial helper starts a
 * fresh save's battle and jumps to a chosen state with scene.pm.setTutorialState. Together they
 * cover speed and pause, the escape pop-up, camera limits, info panels, quitting, and the
 * tutorial's gating and completion. One long test plays the whole tutorial from a fixed random
 * seed.
 */
using UnityEngine;
using Xunit;

public class menusTests
{
    static void battle()
    {
        play.start(tutorialDone: true);
        play.type("click startBattle");
    }

    [Fact]
    public void speedCyclesAndEscapePausesAndResumesAtThatSpeed()
    {
        battle();
        Assert.Equal("speedText: Speed 1x", play.shown("speedText"));
        // The button cycles 1x, 2x, 3x and then back to 1x.
        Assert.Contains("+ speedText: Speed 2x", play.type("click speedButton"));
        Assert.Contains("+ speedText: Speed 3x", play.type("click speedButton"));
        Assert.Contains("+ speedText: Speed 1x", play.type("click speedButton"));
        // This fourth click leaves the speed at 2x, so resuming must bring back 2x rather than 1x.
        play.type("click speedButton");
        string paused = play.type("key escape");
        Assert.Contains("+ speedText: Paused", paused);
        Assert.Contains("+ resumeButton [button]", paused);
        // Time.time must stay the same across two seconds of waiting, which proves the game is
        // really paused and not only labelled as paused.
        float t = Time.time;
        play.type("wait 2");
        Assert.Equal(t, Time.time);
        Assert.Contains("+ speedText: Speed 2x", play.type("click resumeButton"));
        Assert.Equal(2, Time.timeScale);
        Assert.Null(play.shown("resumeButton"));
    }

    [Fact]
    public void escapeOutsideBattleOpensThePopUp()
    {
        play.start(tutorialDone: true);
        Assert.Contains("+ quitGameButton [button]", play.type("key escape"));
        // Outside a battle the pop-up opens but time keeps running: timeScale stays at 1.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("- quitGameButton [button]", play.type("click closeButton"));
    }

    [Fact]
    public void cameraPansAndZoomsWithinBounds()
    {
        battle();
        Transform cam = GameObject.Find("Main Camera").transform;
        Camera c = cam.GetComponent<Camera>();
        Assert.Equal(90, c.fieldOfView);
        play.type("hold up 1");
        // Holding up for one second moves the camera above y = 2.
        Assert.True(cam.position.y > 2);
        play.type("hold left 20");
        // Twenty seconds of holding left would carry the camera far past -30, so an exact -30
        // shows the left bound.
        Assert.Equal(-30, cam.position.x);
        play.type("scroll 1");
        // Each scroll step toward the view narrows the field of view by 2, from 90 to 88.
        Assert.Equal(88, c.fieldOfView);
        for (int i = 0; i < 40; i++)
        {
            play.type("scroll 1");
        }
        // Forty more steps would go below 30 with no limit, so 30 is the narrowest view. The
        // opposite scroll below then widens it by 2, to 32.
        Assert.Equal(30, c.fieldOfView);
        play.type("scroll -1");
        Assert.Equal(32, c.fieldOfView);
    }

    [Fact]
    public void infoPanelsOpenByKeyAndCloseOnEmptyGround()
    {
        battle();
        // The six-second wait lets enemies appear, so the enemies panel has entries to list.
        // Either of the two kinds may come first, hence the regex.
        play.type("wait 6");
        string enemies = play.type("key i");
        Assert.Contains("+ enemiesTitle: Enemies", enemies);
        Assert.Matches(@"\+ (Goblin: Goblin: A plain foot soldier\.|Runner: Runner: Fast but fragile\.)", enemies);
        string atlas = play.type("key q");
        Assert.Contains("- enemiesTitle: Enemies", atlas);
        Assert.Contains("+ runicName: Frost Elemental", atlas);
        Assert.Contains("+ runicDescription: An elemental of ice whose shots freeze enemies.", atlas);
        Assert.Contains("+ title: Frost Shot", atlas);
        Assert.Contains("+ icon(Clone) [image kindsImages/Elemental]", atlas);
        // The atlas panel has one child for each entry in the atlas library.
        Assert.Equal(scene.atlas.library.Count, scene.ui.runicAtlasPanel.transform.childCount);
        Assert.Contains("+ kindSwitch [toggle on]", play.type("key k"));
        Assert.Contains("+ abilitySwitch [toggle on]", play.type("key a"));
        // Dragging on empty ground far from the panels closes the atlas and turns both switches
        // off.
        string closed = play.type("drag 20 0 20 0");
        Assert.Contains("- runicName: Frost Elemental", closed);
        Assert.Contains("+ kindSwitch [toggle off]", closed);
        Assert.Contains("+ abilitySwitch [toggle off]", closed);
    }

    [Fact]
    public void theQuitButtonsEndTheProgram()
    {
        play.start(tutorialDone: true);
        play.type("key escape");
        play.type("click quitGameButton");
        Assert.True(Host.QuitRequested);
        // The flag is checked once after the menu pop-up's quit button and again after the
        // in-battle pause menu's quit button.
        battle();
        play.type("key escape");
        play.type("click quitButton");
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// A fresh save's tutorial battle, at the given state.
    /// </summary>
    static void tutorial(int state)
    {
        play.start();
        play.type("click startBattle");
        scene.pm.setTutorialState(state);
        // The short wait lets the game react to the new state before the test acts.
        play.type("wait 0.1");
    }

    [Fact]
    public void aFreshSaveShowsTheTutorialAndItsBattleStartsAtState3()
    {
        play.start();
        Assert.Equal("difficultyText: Difficulty 0", play.shown("difficultyText"));
        Assert.Equal("tutorialToggle [toggle on]", play.shown("tutorialToggle"));
        Assert.StartsWith("narrativeText: Welcome, commander.", play.shown("narrativeText"));
        play.type("click narrative");
        // The second click greys the narrative button. The third returns an empty diff, because a
        // greyed button changes nothing.
        Assert.Contains("+ narrative [button greyed]", play.type("click narrative"));
        Assert.Equal("", play.type("click narrative"));
        string battle = play.type("click startBattle");
        Assert.Contains("+ narrativeText: This is the battlefield.", battle);
        // The tutorial battle opens with these three shop entries at fixed positions. Later drags
        // and right-clicks use the same coordinates.
        Assert.Contains("+ image runicResources/Vanguard at (-8.75, 13)", battle);
        Assert.Contains("+ image runicResources/FrostElemental at (-5.25, 13)", battle);
        Assert.Contains("+ image runicResources/ScoutDrone at (8.75, 13)", battle);
    }

    [Fact]
    public void theTutorialRefusesWhatItDidNotAskFor()
    {
        tutorial(15);
        Assert.Equal("narrative [button greyed]", play.shown("narrative"));
        string cash = play.shown("cashText");
        // At state 15 the tutorial wants the Vanguard, so a drag of the Frost Elemental is refused
        // and its shop image stays where it was.
        play.type("drag -5.25 13 -15.75 -16");
        Assert.Contains("image runicResources/FrostElemental at (-5.25, 13)", play.type("screen"));
        play.type("key d");
        play.type("key f");
        // The d and f keys are also refused at this state: the cash is unchanged and the state
        // stays at 15.
        Assert.Equal(cash, play.shown("cashText"));
        Assert.Equal(15, scene.pm.tutorialState);
        scene.pm.setCash(0);
        // With no cash the Vanguard cannot be bought, so the state does not move on.
        play.type("drag -8.75 13 -15.75 -16");
        Assert.Equal(15, scene.pm.tutorialState);
        scene.pm.setCash(20);
        // With 20 cash the purchase goes through, and the next text asks for the Frost Elemental.
        Assert.Contains("+ narrativeText: Now buy the Frost Elemental.", play.type("drag -8.75 13 -15.75 -16"));
        scene.pm.setTutorialState(48);
        Assert.Contains("+ narrativeText: On the left is the workshop.", play.type("key k"));
        scene.pm.setTutorialState(62);
        Assert.Contains("+ narrativeText: You are ready for a real battle.", play.type("key a"));
    }

    [Fact]
    public void theTutorialStartsItsWavesAndMovesOnAtTheirEnd()
    {
        tutorial(8);
        // At state 8, placing a second unit makes the tutorial start wave 1.
        play.type("drag -12.25 -16 -1.75 0");
        string wave = play.type("drag -15.75 -16 -5.25 0");
        Assert.Contains("+ waveText: Wave 1", wave);
        Assert.Contains("+ narrativeText: Here comes the first wave!", wave);
        play.type("wait 3");
        Assert.Contains("Goblin", play.type("screen"));
        // Two clicks set the speed to 3x, so the 25-second wait covers the whole wave. The state
        // then moves from 8 to 10.
        play.type("click speedButton");
        play.type("click speedButton");
        play.type("wait 25");
        Assert.Equal(10, scene.pm.tutorialState);
        scene.pm.setTutorialState(69);
        Assert.Contains("+ waveText: Wave 2", play.type("wait 0.1"));
        play.type("wait 25");
        Assert.True(scene.pm.doneTutorial);
        // When the tutorial finishes, its PlayerPrefs state is stored as 1000. The fresh-save
        // default of 0 is what the toggle test restores.
        Assert.Equal(1000, PlayerPrefs.GetInt("tutorialState", 0));
        Assert.Null(play.shown("narrativeText"));
    }

    /// <summary>
    /// A new player does what each text asks, from the fresh save: "wave" lets the tutorial's wave
    /// run to its end. Short of cash at any buy or refresh, the tutorial would stop there.
    /// </summary>
    [Fact]
    public void aNewPlayerWhoFollowsTheTextsCanPayForEveryStepAndFinishes()
    {
        play.start();
        // A fixed seed makes the spawns and rolls repeat the same way each run, so this exact list
        // of steps stays valid.
        Host.Seed(1);
        // Each step is separated by "|". "n" clicks the narrative button. "wave" waits one second
        // at a time until the tutorial state changes. Every other step is passed to play.type as
        // it stands.
        string steps = "n|n|click startBattle|n|n|n|n|n|drag -15.75 -16 -15.75 0|drag -12.25 -16 -1.75 0|wave"
            + "|rclick -15.75 0|n|n|n|n|drag -8.75 13 -8.75 -16|drag -5.25 13 -5.25 -16|rclick -5.25 -16|n|key d"
            + "|drag -8.75 13 -12.25 -16|n|key f|n|n|drag -5.25 13 -1.75 -16|rclick -1.75 -16|drag -1.75 -16 -1.75 0"
            + "|drag -5.25 -16 -15.75 3.5|drag -12.25 -16 -15.75 -3.5|n|wave|key f|key f|n|key d"
            + "|drag -5.25 13 -5.25 -16|rclick -5.25 -16|n|drag -5.25 -16 -12.25 0|wave|n|drag -1.75 13 -8.75 0"
            + "|rclick -8.75 0|n|n|rclick -12.25 0|n|n|n|n|drag -8.75 13 -8.75 -16|n"
            + "|drag -8.75 -16 -15.75 -3.5|drag -15.75 -3.5 -5.25 -16|key k|n|n|n|n|n|drag -5.25 -16 -28 4.5|key c"
            + "|n|n|n|key d|n|drag -8.75 13 -8.75 -16|drag -8.75 -16 -15.75 3.5|drag -15.75 3.5 -8.75 -16"
            + "|n|key a|n|wave|n|n|n|n|wave";
        foreach (string step in steps.Split('|'))
        {
            int state = scene.pm.tutorialState;
            if (step == "wave")
            {
                // The wait stops as soon as the state moves on, or after 120 seconds, so a wave
                // that never ends does not hang the test.
                for (int s = 0; s < 120 && scene.pm.tutorialState == state; s++) play.type("wait 1");
            }
            else play.type(step == "n" ? "click narrative" : step);
            // Right after "key a", the Tidal Call ability must show level 1 with no cooldown left.
            if (step == "key a") Assert.Equal("Tidal Call: Tidal Call  Level 1  0s", play.shown("Tidal Call"));
        }
        Assert.True(scene.pm.doneTutorial);
        Assert.Equal(1000, PlayerPrefs.GetInt("tutorialState", 0));
        // The last drags leave a TidalCaller on the tile at (-15.75, 3.5), which proves the
        // tutorial's placements were kept.
        Assert.Equal("TidalCaller", Host.Pick(-15.75f, 3.5f).GetComponent<runic>().runicID);
    }

    [Fact]
    public void theToggleReplaysTheTutorial()
    {
        play.start(tutorialDone: true);
        Assert.Equal("tutorialToggle [toggle off]", play.shown("tutorialToggle"));
        play.type("click tutorialToggle");
        // Turning the toggle on resets the stored tutorial state from 1000 to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("tutorialState", 1000));
        // The difficulty is already 0 and stays there, which is what the tutorial text asks for.
        play.type("click difficultyDown");
        Assert.Contains("+ narrativeText: This is the battlefield.", play.type("click startBattle"));
        play.type("key escape");
        // Leaving the battle early returns to the menu at the tutorial's "Choose difficulty 0"
        // step, with the narrative button greyed.
        Assert.Contains("+ narrativeText: Choose difficulty 0", play.type("click backToMenuButton"));
        Assert.Equal("narrative [button greyed]", play.shown("narrative"));
    }
}
