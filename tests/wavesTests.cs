/*
 * Drives a scripted game session through the play helper to check wave behaviour end to end:
 * arrival and advance of waves, enemies walking left, defence and runics taking hits, kill and
 * boss rewards, end-of-wave effects, the end panel, armor and stat scaling, boss rotation with
 * stars and the call, and the tutorial's held waves. Each test starts with battle(), then waits
 * for natural waves or injects one with wave() or waveAfter(), both acting on the waveManager
 * found on scene.gm. The enemy, last and boss helpers read scene.gm.enemiesList, so they see only
 * enemies spawned in frames already run, which is why each injection ends with a short wait. Most
 * checks read the change text that play.type returns and end with Host.Errors empty.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class wavesTests
{
    /// <summary>
    /// Evaluated on each use rather than cached, so after a second play.start in the same test it
    /// reaches the new scene's manager.
    /// </summary>
    static waveManager waves => scene.gm.GetComponent<waveManager>();

    /// <summary>
    /// A battle at difficulty 2 after the tutorial; the first wave comes 5 s after the start.
    /// </summary>
    static void battle()
    {
        play.start(tutorialDone: true);
        play.type("click difficultyUp");
        play.type("click startBattle");
    }

    /// <summary>
    /// A scripted wave of the kinds (Goblin 0, Runner 1...) coming in at the times on the rows,
    /// and a frame for those at time 0 to come.
    /// </summary>
    static void wave(int[] kinds, int[] times, int[] rows, int level = 1)
    {
        // The three arrays are parallel, entry i giving one enemy's kind, time and row, so they
        // must have equal lengths.
        waves.waveStart(new waveSpecifier(5, level, kinds, times, rows, false));
        play.type("wait 0.02");
    }

    /// <summary>
    /// The next ordinary wave after wave n, with a frame for its boss to come.
    /// </summary>
    static void waveAfter(int n)
    {
        // Setting the static counter to n makes waveStart(null) build wave n + 1; for example n =
        // 19 gives wave 20, a boss wave.
        waveManager.waveNumber = n;
        waves.waveStart(null);
        play.type("wait 0.02");
    }

    static Enemy enemy(int i)
    {
        // An index past the end throws, for example when no frame has run since a wave was
        // started.
        return (Enemy)scene.gm.enemiesList[i];
    }

    static Enemy last()
    {
        // On an empty list this asks for index -1 and throws.
        return enemy(scene.gm.enemiesList.Count - 1);
    }

    static Enemy boss()
    {
        // Returns the first boss in list order, or null when none is present; callers dereference
        // the result at once, so a boss must already have spawned.
        foreach (Enemy e in scene.gm.enemiesList)
        {
            if (e.isBoss) return e;
        }
        return null;
    }

    static void killAll()
    {
        // Iterates over a copy because each lethal hit can take the enemy out of enemiesList while
        // the loop runs.
        foreach (Enemy e in scene.gm.enemiesList.ToArray())
        {
            e.takeDamage(1e6f, null);
        }
    }

    static runic runicAt(float x, float y)
    {
        // GetComponent yields null when the picked object carries no runic.
        return Host.Pick(x, y).GetComponent<runic>();
    }

    [Fact]
    public void wavesComeOneAfterAnotherAndEnemiesWalkLeftWithHealthBars()
    {
        battle();
        Assert.Equal("waveText: Wave 0", play.shown("waveText"));
        string changed = play.type("wait 5");
        Assert.Contains("+ waveText: Wave 1", changed);
        Assert.Contains("+ image enemyResources/", changed);
        Assert.Contains("+ bar [image bar colour #00FF00]", changed);
        Enemy first = enemy(0);
        float x = first.transform.position.x;
        // The five allowed heights are the rows an enemy may spawn on, 3.5 apart.
        Assert.Contains(first.transform.position.y, new[] { -7f, -3.5f, 0, 3.5f, 7 });
        play.type("wait 1");
        Assert.True(first.transform.position.x < x);
        // Kills repeat over 4 s in all to catch enemies that spawn later in the wave; the text
        // still reads Wave 1 afterwards and Wave 2 comes within the next 5 s.
        for (int i = 0; i < 10; i++)
        {
            killAll();
            play.type("wait 0.4");
        }
        Assert.Equal("waveText: Wave 1", play.shown("waveText"));
        Assert.Contains("+ waveText: Wave 2", play.type("wait 5"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void theFrontTakesTheHitsThenRunicsInTheRowAndAnEnemyThroughEndsTheBattle()
    {
        battle();
        play.type("drag -12.25 -16 -1.75 0");
        runic vanguard = runicAt(-1.75f, 0);
        // With defence 6 the first enemy's hits bring the text to 3 by 7.5 s and the line is gone
        // a second later; only then does the runic behind it lose health.
        scene.gm.theRedLine.setDefence(6);
        wave(new[] { 4, 0 }, new[] { 0, 6 }, new[] { 2, 0 });
        Assert.Contains("+ defenceText: 3", play.type("wait 7.5"));
        Assert.Contains("- theRedLine redLine at (0, 0)", play.type("wait 1"));
        play.type("wait 2");
        Assert.True(vanguard.currentHealth < vanguard.health);
        // The enemy stays between 1.5 and 1.8 in x while it fights the runic, then passes it and
        // ends the battle within 8 s.
        Assert.InRange(enemy(0).transform.position.x, 1.5f, 1.8f);
        string end = play.type("wait 8");
        Assert.Contains("+ endTitle: Game over", end);
        Assert.Contains("- waveText: Wave 1", end);
        Assert.False(gameManager.inBattle);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void runicsShootEnemiesInRangeAndKillsPayBossesMoreAndTheCallEnds()
    {
        battle();
        play.type("drag -15.75 -16 -12.25 0");
        wave(new[] { 0 }, new[] { 0 }, new[] { 2 });
        Enemy goblin = enemy(0);
        Assert.Equal(30, goblin.health);
        // At 3 s the goblin is untouched, and a bullet appears in the next 1.5 s.
        play.type("wait 3");
        Assert.Equal(goblin.health, goblin.currentHealth);
        Assert.Contains("+ image bullet", play.type("wait 1.5"));
        string killed = play.type("wait 5");
        Assert.Empty(scene.gm.enemiesList);
        // One goblin kill gives $22, score 2, 2 souls and 1 of 12 XP at level 1.
        Assert.Contains("+ cashText: $ 22", killed);
        Assert.Contains("+ scoreText: Score 2", killed);
        Assert.Contains("+ levelText: Level 1  XP 1/12", killed);
        Assert.Equal(2, scene.pm.soulsAquired);
        Assert.True(scene.pm.totalDamage >= 30);

        // A boss's kill gives a bonus pick, a free refresh and, at wave 20, a star.
        play.type("key d");
        waveAfter(19);
        boss().takeDamage(1e6f, null);
        // Refresh cost and bonus change at once on the kill, while the star text needs a 0.1 s
        // frame to show.
        Assert.Equal(0, scene.pm.refreshCost);
        Assert.Equal(1, scene.pm.bonusAvaliable);
        Assert.Contains("+ starsText: Stars 1/3", play.type("wait 0.1"));

        // At boss wave 50 the call appears; it ends the battle with the score doubled.
        waveAfter(49);
        boss().takeDamage(1e6f, null);
        // The score is read before the call, so twice this value, formatted by utils.floatToStr,
        // is the expected end score.
        float score = scene.pm.score;
        Assert.Contains("+ callButton [button]", play.type("wait 0.1"));
        Assert.Contains("+ endScore: Score " + utils.floatToStr(2 * score, true, true), play.type("click callButton"));
        // Index 2 is difficulty 2 from battle(); the two stars came from waves 20 and 50.
        Assert.Equal(2, scene.pm.stars[2]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void theWavesEndRunsEndOfWaveEffectsPaysRuneIncomeSavesAndTheNextComes()
    {
        battle();
        play.type("drag -12.25 -16 -1.75 0");
        runic vanguard = runicAt(-1.75f, 0);
        scene.pm.ownedRunePage.allRuneBuff.buffs[13] = 5;
        wave(new[] { 0 }, new[] { 0 }, new[] { 1 });
        play.type("wait 1");
        // The runic loses 50 health, which the end of the wave must restore in full.
        vanguard.loseHealth(50);
        killAll();
        Assert.Contains("+ cashText: $ 27", play.type("wait 0.1"));
        Assert.Equal(vanguard.health, vanguard.currentHealth);
        // The end of the wave writes playerData.json in StreamingAssets, read back here to compare
        // souls.
        string save = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "playerData.json"));
        Assert.Equal(scene.pm.soul, JsonUtility.FromJson<playerData>(save).souls);
        Assert.Contains("+ waveText: Wave 2", play.type("wait 5"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void theEndPanelRevealsAndCreditsTheSpoilsKeepsTheBestWaveAndGoesBack()
    {
        battle();
        play.type("wait 5");
        scene.pm.gainSpoil(3);
        Assert.Equal("spoilsText: Spoils 3", play.shown("spoilsText"));
        float soul = scene.pm.soul;
        play.type("key escape");
        string end = play.type("click backToMenuButton");
        Assert.Contains("+ endWave: Wave 1", end);
        Assert.Contains("+ endScore: Score 0", end);
        Assert.Contains("+ endSpoils: Spoils 3", end);
        // The panel first shows all 3 spoils, then counts them down to 0 within a second while
        // adding one indicator child per spoil beside the one already there.
        Assert.Contains("+ endSpoils: Spoils 0", play.type("wait 1"));
        Assert.Equal(1 + 3, scene.gm.endGameSpoilsIndicator.transform.childCount);
        // Each revealed spoil shown as "soul: Soul 60" adds 60 souls, so the expected total counts
        // those lines on screen.
        Assert.Equal(soul + 60 * commands.screen().FindAll(l => l == "soul: Soul 60").Count, scene.pm.soul);
        Assert.Equal(1, scene.pm.maxWaves[2]);
        Assert.Contains("+ startBattle [button]", play.type("click backToMenu"));
        Assert.Null(play.shown("endTitle"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void armorReducesDamagePercentagesIgnoreItAndStatsFollowLevelAndDifficulty()
    {
        battle();
        wave(new[] { 4, 0 }, new[] { 0, 0 }, new[] { 0, 1 });
        Enemy shield = enemy(0);
        Assert.Equal(45, shield.health);
        shield.takeDamage(10, null);
        Assert.Equal(40, shield.currentHealth);
        shield.takeDamage(10, null, true);
        // The first 10 damage took 5 after armor; the flagged hit took 10% of the 45 maximum, 4.5,
        // so total damage is 9.5 and the bar fill 35.5 / 45 rounds to 0.79.
        Assert.Equal(35.5f, shield.currentHealth, 3);
        Assert.Equal(9.5f, scene.pm.totalDamage, 3);
        Assert.Equal("bar [image bar colour #00FF00 fill 0.79]", play.shown("bar"));
        Assert.Equal(2.5f, Enemy.afterArmor(10, 30));

        wave(new[] { 0 }, new[] { 0 }, new[] { 0 }, 21);
        // A level 21 goblin has 120 health and 12 attack, against 20 * 3.85 * 0.5 = 38.5 health
        // for the tutorial's goblin in the last test.
        Assert.Equal(20 * 6, last().health, 3);
        Assert.Equal(2 * 6, last().attack, 3);
    }

    [Fact]
    public void bossesLeadEveryTenthWaveInTurnStarsComeAtTwentyFiftyAndAHundredTheCallAtFifty()
    {
        battle();
        string[] bosses = new string[3];
        for (int i = 0; i < 3; i++)
        {
            // Numbers 9, 19 and 29 lead to boss waves 10, 20 and 30, whose bosses differ in turn;
            // only wave 20 adds a star so far.
            waveAfter(9 + 10 * i);
            bosses[i] = boss().name;
            killAll();
        }
        Assert.Equal(new[] { "OgreKing(Clone)", "BoneColossus(Clone)", "Warlord(Clone)" }, bosses);
        Assert.Equal(1, scene.pm.stars[2]);
        int[] stars = new int[5];
        bool[] call = new bool[5];
        int[] waveTaken = { 40, 50, 60, 100, 100 };
        for (int i = 0; i < 5; i++)
        {
            // Waves 40 to 100 give stars 1, 2, 2, 2, 3 and the call only at 50 and the last 100;
            // with a false first argument wave 100 gives neither.
            scene.gm.onTakeDown(i != 3, waveTaken[i]);
            stars[i] = scene.pm.stars[2];
            call[i] = scene.ui.callButton.activeSelf;
        }
        Assert.Equal(new[] { 1, 2, 2, 2, 3 }, stars);
        Assert.Equal(new[] { false, true, false, false, true }, call);
    }

    [Fact]
    public void aWaveEndsOnlyWhenAllItsEnemiesCameAndFellAndTheTutorialsWavesWaitForTheTutorial()
    {
        battle();
        wave(new[] { 0, 0 }, new[] { 0, 2 }, new[] { 0, 4 });
        // The second goblin is due at 2 s, so killing the first empties the list while the wave
        // still waits on it.
        killAll();
        play.type("wait 1");
        Assert.Empty(scene.gm.enemiesList);
        Assert.Contains("+ image enemyResources/Goblin at (", play.type("wait 1.5"));
        killAll();
        play.type("wait 3.5");
        Assert.Equal("waveText: Wave 1", play.shown("waveText"));
        Assert.Contains("+ waveText: Wave 2", play.type("wait 2"));

        // Without tutorialDone waves are held: none comes in 8 s until tutorial state 9, after
        // which a goblin spawns within 1.5 s at y 0.
        play.start();
        play.type("click startBattle");
        Assert.False(waves.autoWaves);
        play.type("wait 8");
        Assert.Equal("waveText: Wave 0", play.shown("waveText"));
        scene.pm.setTutorialState(9);
        play.type("wait 1.5");
        Assert.Equal("Goblin(Clone)", enemy(0).name);
        Assert.Equal(0, enemy(0).transform.position.y);
        Assert.Equal(20 * 3.85f * 0.5f, enemy(0).health, 3);
        Assert.Empty(Host.Errors);
    }
}
