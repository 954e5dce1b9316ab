/*
 * Drives the game through play.type commands to check the ability panel. Each test calls battle,
 * which starts a post-tutorial battle one difficulty step up, buys the named runics from a freshly
 * stocked shop onto row 0 and opens the panel. goblinsOn starts a wave on chosen rows at once, and
 * ability<T> and button read the resulting ability state and its screen line. The assertions
 * compare shown text, cooldowns, reward multipliers, runic stats and enemy powers before and after
 * clicks and waits.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class abilitiesTests
{
    /// <summary>
    /// A battle at difficulty 2 after the tutorial (save edits the save first); the shop's runics
    /// are bought onto the first tiles of row 0, and the ability panel is opened.
    /// </summary>
    static void battle(System.Action<playerData> save, params string[] onBoard)
    {
        play.start(tutorialDone: true, save: save);
        play.type("click difficultyUp");
        play.type("click startBattle");
        List<runicData> list = new List<runicData>();
        foreach (string id in onBoard)
        {
            list.Add(scene.atlas.getRunicDataByID(id));
        }
        // Restocks the shop with exactly these runics, so shop slot i holds onBoard[i]; the high
        // cash set next keeps the purchases from being refused for price.
        scene.gm.refreshShop(true, list);
        scene.pm.setCash(200);
        // The short wait lets the restocked shop appear before anything is dragged from it.
        play.type("wait 0.1");
        for (int i = 0; i < onBoard.Length; i++)
        {
            // Slot i sits at x = -8.75 + 3.5i on the shop row y = 13, and its target is x = -15.75
            // + 3.5i on row y = -7; for i = 1 that is a drag from (-5.25, 13) to (-12.25, -7).
            // InvariantCulture keeps the decimal point a dot in the command.
            play.type(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} 13 {1} -7", -8.75f + 3.5f * i, -15.75f + 3.5f * i));
        }
        play.type("key a");
    }

    static void battle(params string[] onBoard)
    {
        battle(null, onBoard);
    }

    /// <summary>
    /// The screen line of the named button.
    /// </summary>
    static string button(string name)
    {
        // Returns null when no screen line starts with the name followed by " [button", so a
        // missing button fails the equality asserts instead of throwing.
        return commands.screen().Find(line => line.StartsWith(name + " [button"));
    }

    /// <summary>
    /// Evaluated on every access, so it always follows the current scene.gm.
    /// </summary>
    static waveManager waves => scene.gm.GetComponent<waveManager>();

    /// <summary>
    /// Goblins coming in now on the rows, and a frame for them to come.
    /// </summary>
    static Enemy[] goblinsOn(params int[] rows)
    {
        // One zero per requested row, passed twice to waveSpecifier together with the rows
        // themselves.
        int[] now = new int[rows.Length];
        waves.waveStart(new waveSpecifier(5, 1, now, now, rows, false));
        play.type("wait 0.02");
        // ToArray(typeof(Enemy)) copies the list into a typed array, so enemies dying or spawning
        // later do not change the returned snapshot.
        return (Enemy[])scene.gm.enemiesList.ToArray(typeof(Enemy));
    }

    static T ability<T>() where T : abstractAbility
    {
        // Returns the first owned ability of type T, or null when none is owned.
        return (T)scene.pm.ownedAbilities.Find(a => a is T);
    }

    [Fact]
    public void placingAKindUnlocksItsAbilityAndRemovingTheRunicTakesItAway()
    {
        // Starts with an empty board, so there is no Tidal Call entry until a TidalCaller is
        // placed.
        battle();
        Assert.Null(play.shown("Tidal Call"));
        scene.gm.refreshShop(true, new List<runicData> { scene.atlas.getRunicDataByID("TidalCaller"), scene.atlas.getRunicDataByID("Serpant") });
        play.type("wait 0.1");
        play.type("drag -8.75 13 -15.75 -7");
        Assert.Equal("Tidal Call: Tidal Call  Level 1  0s", play.shown("Tidal Call"));
        Assert.Equal("Tidal Call [button]", button("Tidal Call"));
        play.type("drag -5.25 13 -12.25 -7");
        Assert.Equal("Tidal Call: Tidal Call  Level 1  0s", play.shown("Tidal Call"));
        // (15.75, 13) is the sell spot: selling the Serpant keeps the ability, while the following
        // sale of the TidalCaller removes the entry and drops skillLevel back to 0.
        play.type("drag -15.75 -7 15.75 13");
        Assert.Equal("Tidal Call: Tidal Call  Level 1  0s", play.shown("Tidal Call"));
        play.type("drag -12.25 -7 15.75 13");
        Assert.Null(play.shown("Tidal Call"));
        Assert.Equal(0, ability<tidalCall>().skillLevel);
    }

    [Fact]
    public void clickingAReadyAbilityCastsItAndItsCooldownCountsDown()
    {
        battle("Serpant", "TidalCaller");
        play.type("click Tidal Call");
        float left = ability<tidalCall>().coolDownLeft;
        // Casting sets a cooldown just under 30 seconds, the range allowing for time spent during
        // the click.
        Assert.InRange(left, 29, 30);
        Assert.Equal("Tidal Call [button greyed]", button("Tidal Call"));
        play.type("wait 5");
        // Exact equality relies on the wait advancing the cooldown by exactly 5 seconds.
        Assert.Equal(left - 5, ability<tidalCall>().coolDownLeft);
        Assert.Equal("Tidal Call: Tidal Call  Level 1  " + (left - 5) + "s", play.shown("Tidal Call"));
        // A click during the cooldown must neither recast nor reset it.
        play.type("click Tidal Call");
        Assert.Equal(left - 5, ability<tidalCall>().coolDownLeft);

        scene.pm.acquireRunic("TheWizard");
        play.type("wait 0.1");
        runic wizard = (runic)scene.pm.ownedRunics[scene.pm.ownedRunics.Count - 1];
        // The Wizard's inherent skill, fired directly, takes one more second off Tidal Call's
        // cooldown.
        wizard.inherentSkill.activate();
        Assert.Equal(left - 6, ability<tidalCall>().coolDownLeft);
        // Running doCoolDown for the remaining seconds brings the cooldown to 0, so the entry
        // reads 0s and the button is no longer greyed.
        ability<tidalCall>().doCoolDown(left - 6);
        play.type("wait 0.02");
        Assert.Equal("Tidal Call: Tidal Call  Level 1  0s", play.shown("Tidal Call"));
        Assert.Equal("Tidal Call [button]", button("Tidal Call"));
    }

    [Fact]
    public void goldenFingerIsPassiveAndRaisesRewards()
    {
        battle("Engineer", "Gemcutter", "Clockmaker", "SpiritSmith");
        Assert.Equal("Golden Finger: Golden Finger  Level 1", play.shown("Golden Finger"));
        Assert.Equal("Golden Finger [button greyed]", button("Golden Finger"));
        // Golden Finger turns a base of 10 into 12, a 20% raise; it still holds after 3 seconds
        // because the passive has no duration.
        Assert.Equal(12f, scene.gm.getRewardMultiplier(10, true), 3);
        play.type("wait 3");
        Assert.Equal(12f, scene.gm.getRewardMultiplier(10, true), 3);
        // Moving the first runic down to the bench at y = -16 takes it off the board, and the
        // multiplier falls back to 10.
        play.type("drag -15.75 -7 -8.75 -16");
        Assert.Equal(10f, scene.gm.getRewardMultiplier(10, true), 3);
    }

    [Fact]
    public void aCardPackRaisesTheLevelOfItsAbility()
    {
        // Card pack 7 is goldenFingerUnbound.
        battle(d => d.cardBonuses = new[] { 7 }, "Engineer", "Gemcutter", "Clockmaker", "SpiritSmith");
        Assert.Equal("Golden Finger: Golden Finger  Level 2", play.shown("Golden Finger"));
        // At level 2 the same base of 10 becomes 14, a 40% raise.
        Assert.Equal(14f, scene.gm.getRewardMultiplier(10, true), 3);
    }

    [Fact]
    public void goldenBoardShinesAndStrengthensTheTilesForItsSeconds()
    {
        battle("AstralMonk", "Sunlit", "HaloKnight", "EternalMonk");
        Assert.Equal("Golden Board: Golden Board  Level 1  0s", play.shown("Golden Board"));
        // The runic on the first board tile, read before the click so its attack can be compared.
        runic monk = Host.Pick(-15.75f, -7).GetComponent<runic>();
        float attack = monk.attack;
        Renderer background = GameObject.Find("boardBackground").GetComponent<Renderer>();
        play.type("click Golden Board");
        // While active the board background turns yellow and attack is multiplied by 1.2; after 8
        // seconds both are back to black and the original attack.
        Assert.Equal(Color.yellow, background.material.color);
        Assert.True(ability<goldenBoard>().activated);
        Assert.Equal(attack * 1.2f, monk.attack, 3);
        play.type("wait 8");
        Assert.Equal(Color.black, background.material.color);
        Assert.False(ability<goldenBoard>().activated);
        Assert.Equal(attack, monk.attack, 3);
    }

    [Fact]
    public void goldenFingerRaisesTheCashOfAKill()
    {
        battle("Engineer", "Gemcutter", "Clockmaker", "SpiritSmith");
        Enemy goblin = goblinsOn(2)[0];
        float cash = scene.pm.cash;
        // Damage of 1e6 kills the goblin outright; its kill reward of 2 arrives multiplied by 1.2.
        goblin.takeDamage(1e6f, null);
        Assert.Equal(cash + 2 * 1.2f, scene.pm.cash, 3);
    }

    [Fact]
    public void tidalCallPushesEveryEnemyBackAndFreezesIt()
    {
        battle("Serpant", "TidalCaller");
        goblinsOn(0, 2, 4);
        // The 2-second wait lets the goblins walk in, so a push back can be measured.
        play.type("wait 2");
        Enemy[] enemies = (Enemy[])scene.gm.enemiesList.ToArray(typeof(Enemy));
        float[] before = System.Array.ConvertAll(enemies, e => e.transform.position.x);
        play.type("click Tidal Call");
        // For an enemy of speed 1 the allowed shift is 3.3 to 3.5.
        for (int i = 0; i < enemies.Length; i++)
        {
            // A tile back, less the way walked during the click.
            Assert.InRange(enemies[i].transform.position.x - before[i], 3.5f - 0.2f * enemies[i].speed, 3.5f);
            Assert.True(enemies[i].hasPower("freeze"));
        }
    }

    [Fact]
    public void battleFrontRechargesTheFrontLine()
    {
        battle("Vanguard", "UnderGuard", "GriffinRider", "HaloKnight");
        Assert.Equal("Battle Front: Battle Front  Level 1  0s", play.shown("Battle Front"));
        // Computed before the click from a starting defence of 100 plus the recharge for 30; the
        // shown 115 means that recharge is 15 here.
        float expected = 100 + scene.gm.theRedLine.calculateRechargeAmount(30);
        play.type("click Battle Front");
        Assert.Equal(expected, scene.gm.theRedLine.defence, 3);
        Assert.Equal("defenceText: 115", play.shown("defenceText"));
    }

    [Fact]
    public void flashingOrbStrikesTheEnemiesAroundOneForAPartOfTheirHealth()
    {
        battle("FrostElemental", "Lightning Elemental", "MistElemental", "TheWizard");
        Enemy[] goblins = goblinsOn(0, 1);
        play.type("click Flashing Orb");
        // The orb object appears on screen at the click and is gone after one second.
        Assert.Contains("flashingOrb(Clone) flashingOrb at (", play.type("screen"));
        foreach (Enemy e in goblins)
        {
            // Each goblin loses a tenth of its maximum health, keeping 0.9 of health.
            Assert.Equal(e.health * 0.9f, e.currentHealth, 3);
        }
        play.type("wait 1");
        Assert.DoesNotContain("flashingOrb(Clone)", play.type("screen"));
    }

    [Fact]
    public void spacialCurseMakesTheEnemiesAroundOneVulnerable()
    {
        battle("ShadowElemental", "Cultist", "Ragefire Elemental", "Necromancer");
        Enemy[] goblins = goblinsOn(0, 1);
        play.type("click Spacial Curse");
        foreach (Enemy e in goblins)
        {
            // Both goblins, on adjacent rows 0 and 1, must carry the vulnerable power after one
            // cast.
            Assert.True(e.hasPower("vulnerable"));
        }
    }
}
