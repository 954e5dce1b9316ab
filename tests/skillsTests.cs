using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class skillsTests
{
    static waveManager waves => scene.gm.GetComponent<waveManager>();

    /// <summary>
    /// A battle after the tutorial, with room on the board for many runics and a front that holds.
    /// </summary>
    static void battle()
    {
        play.start(tutorialDone: true);
        Host.Seed(1);
        play.type("click startBattle");
        scene.pm.basePopulation = 20;
        scene.gm.theRedLine.setDefence(1e6f);
    }

    static string f(float v) => v.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// The runic with the ID, got onto the bench and dragged to the board tile.
    /// </summary>
    static runic place(string id, int column, int row)
    {
        scene.pm.acquireRunic(id);
        runic r = (runic)scene.pm.ownedRunics[scene.pm.ownedRunics.Count - 1];
        play.type("wait 0.1");
        Vector3 p = r.transform.position;
        play.type("drag " + f(p.x) + " " + f(p.y) + " " + f(-15.75f + 3.5f * column) + " " + f(-7 + 3.5f * row));
        return r;
    }

    /// <summary>
    /// A scripted wave of the kinds (Goblin 0, Runner 1, Slime 2, Brute 3...) on the rows; a boss
    /// wave brings a boss on row 2.
    /// </summary>
    static void wave(int[] kinds, int[] rows, int level = 1, bool boss = false)
    {
        waves.waveStart(new waveSpecifier(5, level, kinds, new int[kinds.Length], rows, boss));
        play.type("wait 0.02");
    }

    static Enemy enemy(int i) => (Enemy)scene.gm.enemiesList[i];

    static power held(creature c, string id) => c.findPowerByStr(id);

    static T make<T>(int stacks, runic source = null) where T : power
    {
        T p = ScriptableObject.CreateInstance<T>();
        p.stacks = stacks;
        p.source = source;
        return p;
    }

    /// <summary>
    /// A long stun keeps a runic from attacking by itself, so only its skill acts.
    /// </summary>
    static void hold(creature c) => c.applyPower(make<stun>(1000));

    /// <summary>
    /// The runic on the last column's middle tile, held, and a strong Brute (level 21, 240 health,
    /// armor 2) standing at the front in its row.
    /// </summary>
    static runic solo(string id)
    {
        battle();
        runic r = place(id, 4, 2);
        hold(r);
        wave(new[] { 3 }, new[] { 2 }, 21);
        play.type("wait 9");
        return r;
    }

    static int count(string screen, string part) => (screen.Length - screen.Replace(part, "").Length) / part.Length;

    [Fact]
    public void aRunicOnATileGainsExperienceAtItsNodesRateAndItsSkillRisesPastEachStep()
    {
        // playerData.techtree 15 is upgradeHaste (Veterans), 30 kindMarksman.
        play.start(tutorialDone: true, save: d => { d.techtree[15] = 5; d.techtree[30] = 5; });
        play.type("click startBattle");
        scene.gm.theRedLine.setDefence(1e6f);
        runic vanguard = (runic)scene.pm.ownedRunics[1];
        runic hunter = place("Hunter", 0, 0);
        play.type("rclick -15.75 -7");
        hunter.xp = 0;
        play.type("wait 1");
        Assert.Equal(1.5f * 1.5f, hunter.xp, 3);
        Assert.Equal(0, vanguard.xp);

        hunter.xp = hunter.xpStep - 1;
        Assert.Contains("+ runicSkill: Rapid Shot: Fires a swift arrow for 400/<color=#ff0000>500</color>/600/700%", play.type("wait 1"));
        scene.pm.acquireRunic("Hunter");
        play.type("wait 0.1");
        runic merged = (runic)scene.pm.ownedRunics.ToArray().Single(o => ((runic)o).runicID == "Hunter");
        Assert.Equal(2, merged.star);
        Assert.Equal(3, merged.inherentSkill.level);
    }

    [Fact]
    public void aRunicWhoseManaFillsCastsItsSkillWithTheNumbersOfItsLevel()
    {
        battle();
        runic vanguard = place("Vanguard", 4, 2);
        wave(new[] { 3 }, new[] { 2 }, 21);
        Enemy brute = enemy(0);
        string cast = "";
        float before = 0, after = 0;
        for (int i = 0; i < 1250 && !cast.Contains("powers/stun"); i++)
        {
            before = brute.currentHealth;
            cast = play.type("wait 0.02");
            after = brute.currentHealth;
        }
        // Eight attacks of 10 mana fill 80; the ninth is Smash: 4 x attack and 3 Stun, which
        // falls a stack a second (maybe in the frame it landed).
        Assert.Contains("+ power(Clone) [image powers/stun colour #FF0000]", cast);
        Assert.InRange(held(brute, "stun").stacks, 2, 3);
        Assert.Equal(Enemy.afterArmor(4 * vanguard.attack, brute.armor), before - after, 3);
        Assert.Equal(runic.manaPerAttack, vanguard.mana);

        // At two stars the skill is at level 2: 5 x attack and 4 Stun.
        runic other = solo("Vanguard");
        other.star = 2;
        other.resetStarsByStar();
        float health = enemy(0).currentHealth;
        other.inherentSkill.activate();
        play.type("wait 0.2");
        Assert.Equal(Enemy.afterArmor(5 * other.attack, enemy(0).armor), health - enemy(0).currentHealth, 3);
        Assert.InRange(held(enemy(0), "stun").stacks, 3, 4);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void passiveSkillsGiveStatsTileBonusesEffectsEachSecondAndMining()
    {
        battle();
        // Blessing: each second every runic heals 2 plus 1% of the caller's health.
        runic caller = place("TidalCaller", 0, 0);
        runic vanguard = place("Vanguard", 1, 0);
        vanguard.loseHealth(50);
        float hurt = vanguard.currentHealth;
        play.type("wait 1");
        Assert.Equal(hurt + 2 + 0.01f * caller.health, vanguard.currentHealth, 3);

        // Deft: +6 attack and +0.3 attack speed; Wind Rider: +30% range and +20% attack speed
        // within two tiles.
        runic crescent = place("Crescent", 2, 4);
        Assert.Equal(crescent.runicdata.baseAttack + 6, crescent.attack, 3);
        Assert.Equal(crescent.runicdata.baseAttackSpeed + 0.3f, crescent.attackSpeed, 3);
        runic hunter = place("Hunter", 3, 2);
        place("GriffinRider", 4, 3);
        Assert.Equal(4 * 1.3f, hunter.range, 3);
        Assert.Equal(1.2f, hunter.attackSpeed, 3);

        // Masterwork mines its tile at the end of a wave: power 100 gives 10 ore.
        scene.gm.mapGrids[4][0].mineType = 0;
        runic engineer = place("Engineer", 0, 4);
        float ore = scene.pm.mines[0];
        wave(new[] { 0 }, new[] { 1 });
        enemy(0).takeDamage(1e6f, null);
        string end = play.type("wait 0.5");
        Assert.Equal(ore + 10, scene.pm.mines[0]);
        Assert.Contains("+ animatedText(Clone): +10<sprite=\"mine1\"", end);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void skillsPutBuffsOnRunicsAndDebuffsOnEnemiesThatActTickDownAndShow()
    {
        battle();
        runic vanguard = place("Vanguard", 4, 2);
        runic wolf = place("WolfAlpha", 3, 2);
        hold(wolf);
        wave(new[] { 3 }, new[] { 2 }, 21);
        play.type("wait 9");
        Enemy brute = enemy(0);

        // Howl: 3 Focus on each runic around; they deal 25% more, shown on their bars.
        string howled = "";
        wolf.inherentSkill.activate();
        howled = play.type("wait 0.02");
        Assert.Contains("+ power(Clone) [image powers/focus colour #00FF00]", howled);
        Assert.Equal(12.5f, vanguard.calculateDamageDealt(10), 3);
        int focus = held(vanguard, "focus").stacks;
        play.type("wait 1");
        Assert.Equal(focus - 1, held(vanguard, "focus").stacks);
        play.type("wait 3");
        Assert.Null(held(vanguard, "focus"));
        Assert.Equal(vanguard.powers.Count, vanguard.healthBar.allPowerIndicateImages.Count);

        // Smash: Stun stops the Brute's attacks on the front until it runs out.
        vanguard.mana = vanguard.maxMana;
        for (int i = 0; i < 100 && held(brute, "stun") == null; i++)
        {
            play.type("wait 0.02");
        }
        float defence = scene.gm.theRedLine.defence;
        play.type("wait 1.5");
        Assert.Equal(defence, scene.gm.theRedLine.defence);
        play.type("wait 3");
        Assert.Null(held(brute, "stun"));
        Assert.True(scene.gm.theRedLine.defence < defence);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void summonedSkeletonsFightTheEnemiesAndGoWhenKilledOrWhenTheBattleEnds()
    {
        battle();
        runic necromancer = place("Necromancer", 4, 2);
        wave(new[] { 3, 3 }, new[] { 2, 3 }, 21);
        play.type("wait 3");
        necromancer.mana = necromancer.maxMana;
        string raised = "";
        for (int i = 0; i < 100 && !raised.Contains("otherImages/Skeleton"); i++)
        {
            raised = play.type("wait 0.02");
        }
        // One skeleton, and one more for 10% health while above half: its attack and health.
        Assert.Equal(2, count(raised, "+ image otherImages/Skeleton at ("));
        Assert.Equal(2, scene.gm.puppetsList.Count);
        puppet skeleton = (puppet)scene.gm.puppetsList[0];
        Assert.Equal(necromancer.attack, skeleton.attack);
        Assert.Equal(necromancer.health, skeleton.health);
        Assert.Equal(0.9f * necromancer.health, necromancer.currentHealth, 3);
        Assert.Same(necromancer, skeleton.Owner);

        // With the necromancer down, the skeletons walk to the Brutes and strike them.
        necromancer.loseHealth(1e6f);
        Enemy first = enemy(0), second = enemy(1);
        float health = first.currentHealth + second.currentHealth;
        play.type("wait 4");
        Assert.True(first.currentHealth + second.currentHealth < health);

        skeleton.loseHealth(1e6f);
        Assert.Contains("- image otherImages/Skeleton", play.type("wait 0.1"));
        Assert.Single(scene.gm.puppetsList);
        play.type("key escape");
        play.type("click backToMenuButton");
        Assert.Empty(scene.gm.puppetsList);
        Assert.DoesNotContain("otherImages/Skeleton", play.type("screen"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void everyRunicCastsItsSkillInABattleWhenItsManaIsFull()
    {
        battle();
        List<runicData> all = new List<runicData>(scene.atlas.library);
        Assert.Equal(50, all.Count);
        foreach (runicData d in all)
        {
            battle();
            runic r = place(d.runicID, 4, 2);
            wave(new[] { 3, 3 }, new[] { 2, 1 }, 21);
            enemy(0).applyPower(make<eternity>(100));
            enemy(1).applyPower(make<eternity>(100));
            play.type("wait 9");
            r.mana = r.maxMana;
            play.type("wait 2");
            Assert.True(r.maxMana < 0 || r.mana < r.maxMana, d.runicID);
            Assert.True(Host.Errors.Count == 0, d.runicID + ": " + string.Join("; ", Host.Errors));
        }
    }

    [Fact]
    public void strikeFanMultiHitPercentageAndSelfBuffSkillsCastTheirNumbers()
    {
        // Bite: attack x 1 and Bleed of 10% of attack (at least 1).
        runic serpant = solo("Serpant");
        Enemy brute = enemy(0);
        float health = brute.currentHealth;
        serpant.inherentSkill.activate();
        play.type("wait 0.1");
        Assert.Equal(Enemy.afterArmor(serpant.attack, brute.armor), health - brute.currentHealth, 3);
        Assert.Equal(1, held(brute, "Bleed").stacks);

        // Bone Shot: a fan of 9 shots with no target; Claw: 3 strikes at attack x 3.
        runic archer = solo("Skeleton Archer");
        Assert.Equal(9, count(play.type("screen") + DoActivate(archer), "+ image targetlessBullet at ("));
        runic ghoul = solo("Ghoul");
        health = enemy(0).currentHealth;
        ghoul.inherentSkill.activate();
        play.type("wait 0.1");
        Assert.Equal(3 * Enemy.afterArmor(3 * ghoul.attack, enemy(0).armor), health - enemy(0).currentHealth, 2);

        // Quietus: a quarter of the enemy's health, whatever its armor.
        runic doom = solo("DoomBringer");
        health = enemy(0).currentHealth;
        doom.inherentSkill.activate();
        play.type("wait 0.1");
        Assert.Equal(health - 0.25f * enemy(0).health, enemy(0).currentHealth, 2);

        // Astral Body and Eternal give their owner Absorb 3 and Eternity 8.
        runic monk = place("AstralMonk", 0, 0);
        runic eternal = place("EternalMonk", 0, 1);
        monk.inherentSkill.activate();
        eternal.inherentSkill.activate();
        Assert.Equal(3, held(monk, "absorb").stacks);
        Assert.Equal(8, held(eternal, "eternity").stacks);
        Assert.Empty(Host.Errors);
    }

    static string DoActivate(runic r)
    {
        r.inherentSkill.activate();
        return play.type("wait 0.02");
    }

    [Fact]
    public void areaSkillsHitAllAroundAndBuffSkillsReachTheRunicsAround()
    {
        // Sealed Sun: 5 s of Enchant (one a attack's mana), then an area of attack x 2 x (1 +
        // Enchant / 10) around it.
        runic sun = solo("SunSovereign");
        wave(new[] { 0 }, new[] { 3 }, 21);
        play.type("wait 9");
        Enemy brute = enemy(0), goblin = enemy(1);
        float health = brute.currentHealth, other = goblin.currentHealth;
        sun.inherentSkill.activate();
        sun.regenMana(20);
        play.type("wait 4.7");
        Assert.Equal(2, held(sun, "Enchant").stacks);
        play.type("wait 0.3");
        Assert.Null(held(sun, "Enchant"));
        Assert.Equal(Enemy.afterArmor(2 * sun.attack * 1.2f, brute.armor), health - brute.currentHealth, 2);
        Assert.True(goblin.currentHealth < other);

        // Heaven: Regen and Armor of attack x 1 on each runic in the 3x3 around it (itself too),
        // each with a random extra buff copied from the atlas; none two tiles away.
        battle();
        runic dragon = place("LightDragon", 2, 2);
        runic near = place("Hunter", 3, 3);
        runic far = place("Vanguard", 4, 2);
        dragon.inherentSkill.activate();
        foreach (runic r in new[] { dragon, near })
        {
            int regen = held(r, "regen").stacks, armor = held(r, "armor").stacks;
            Assert.True(regen >= (int)dragon.attack && armor >= (int)dragon.attack);
            Assert.True(r.powers.Count >= 3 || regen + armor > 2 * (int)dragon.attack);
        }
        Assert.Empty(far.powers);
        Assert.All(runicsAtlas.positivePowers, p => Assert.Null(p.source));

        // Magic Halo: Armor and Thorns of 30% attack around; World Favour: every positive power
        // within two tiles.
        runic halo = place("HaloKnight", 0, 0);
        halo.inherentSkill.activate();
        Assert.Equal((int)(0.3f * halo.attack), held(halo, "thorns").stacks);
        runic warden = place("WorldWarden", 1, 4);
        warden.inherentSkill.activate();
        foreach (power p in runicsAtlas.positivePowers)
        {
            Assert.NotNull(held(near, p.id));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void skillsReactToEnemiesComingInAndToTakedowns()
    {
        battle();
        runic slayer = place("KingSlayer", 0, 0);
        runic webber = place("Web Builder", 0, 1);
        runic archer = place("VoidArcher", 0, 3);
        runic rage = place("Ragefire Elemental", 0, 4);
        wave(new int[0], new int[0], 61, true);
        Enemy boss = enemy(0);
        play.type("wait 2");
        // King's Bane strikes a boss as it comes for 30 x attack; Ender Shot fires every debuff at
        // it; Rage Fire burns it; Web Building's slow web (Stun, Vulnerable and Weak 3) lands later.
        Assert.True(boss.health - boss.currentHealth >= Enemy.afterArmor(30 * slayer.attack, boss.armor));
        foreach (string id in new[] { "Bleed", "blinded", "enslave", "freeze", "overcast", "poison", "frostbite", "Burn" })
        {
            Assert.True(held(boss, id) != null, id);
        }
        play.type("wait 4");
        foreach (string id in new[] { "stun", "vulnerable", "weak" })
        {
            Assert.True(held(boss, id) != null, id);
        }

        // Light Chisel mines its tile each time it takes an enemy down.
        scene.gm.mapGrids[2][2].mineType = 1;
        runic chisel = place("Gemcutter", 2, 2);
        float ore = scene.pm.mines[1];
        wave(new[] { 0 }, new[] { 2 });
        enemy(1).takeDamage(1e6f, chisel);
        Assert.Equal(ore + 5, scene.pm.mines[1]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void passiveSkillsChangeStatsDamageTakenManaVitalityAndWhoBlocks()
    {
        battle();
        // Awaken: +50% attack; each hit taken gives 5 Focus. Shell: below half health a hit is
        // halved.
        runic berserker = place("Berserker", 1, 1);
        Assert.Equal(1.5f * berserker.runicdata.baseAttack, berserker.attack, 3);
        runic guard = place("UnderGuard", 1, 3);
        wave(new[] { 0 }, new[] { 0 });
        berserker.loseHealth(10, enemy(0));
        Assert.Equal(5, held(berserker, "focus").stacks);
        Assert.True(berserker.inherentSkill.getAvalibility());
        guard.loseHealth(guard.currentHealth * 0.6f);
        float health = guard.currentHealth;
        guard.loseHealth(20, enemy(0));
        Assert.Equal(health - 10, guard.currentHealth, 3);

        // Elemental Convergence gives every runic 0.5 mana a second, 1 above the second vitality
        // threshold; The Mist slows the fading of element vitality (10% a second) by 10%.
        runic hunter = place("Hunter", 0, 2);
        place("ElementalArtisan", 0, 0);
        place("MistElemental", 0, 4);
        scene.pm.setElementVitality(100);
        float mana = hunter.mana;
        play.type("wait 1");
        Assert.Equal(mana + 1, hunter.mana, 3);
        Assert.Equal(100 * (1 - 0.1f * 0.9f), scene.pm.elementVitality, 2);
        Assert.Equal(scene.pm.elementVitality, hunter.getSkillBoost());

        // Flying Watchtower: its runic is Intangible and enemies pass it by.
        runic drone = place("ScoutDrone", 4, 4);
        Assert.NotNull(held(drone, "intangible"));
        wave(new[] { 3 }, new[] { 4 }, 41);
        Enemy brute = enemy(enemyCount() - 1);
        brute.transform.position = new Vector3(1, 7, -0.3f);
        scene.gm.theRedLine.setDefence(0);
        play.type("wait 2");
        Assert.Equal(drone.health, drone.currentHealth);
        Assert.True(brute.transform.position.x < drone.transform.position.x - 1);
        Assert.Empty(Host.Errors);
    }

    static int enemyCount() => scene.gm.enemiesList.Count;

    [Fact]
    public void shotsCritKnockBackExplodeBounceHealOrbitAndGrowAsTheirModifiersSay()
    {
        runic hunter = solo("Hunter");
        Enemy brute = enemy(0);
        wave(new[] { 0, 0 }, new[] { 1, 3 }, 21);
        play.type("wait 9");
        // A crit floor above 100% always crits; a strong knock-back pushes even a boss.
        attackmodifier m = hunter.getAttackModifier();
        Assert.Equal(150, m.specialAttackFactor[0]);
        m.specialAttackGrantee[0] = 300;
        m.specialAttackGrantee[5] = 10;
        float health = brute.currentHealth, x = brute.transform.position.x;
        hunter.attackAction(10, m, brute.gameObject, false, true, false, new bulletEffect(Color.white, 10, null, bulletMoveType.instantArrive));
        play.type("wait 0.02");
        Assert.Equal(Enemy.afterArmor(30, brute.armor), health - brute.currentHealth, 3);
        Assert.InRange(brute.transform.position.x, x + 3.2f, x + 3.5f);

        // An explosion (slot 4) hits the enemies around the one hit; a chain (slot 2) jumps on.
        m = hunter.getAttackModifier();
        m.specialAttackGrantee[4] = 2;
        float[] before = { enemy(1).currentHealth, enemy(2).currentHealth };
        hunter.attackAction(10, m, brute.gameObject, false, true, false);
        play.type("wait 1");
        Assert.True(enemy(1).currentHealth < before[0] && enemy(2).currentHealth < before[1]);
        m = hunter.getAttackModifier();
        m.specialAttackGrantee[2] = 2;
        before = new[] { brute.currentHealth, enemy(1).currentHealth + enemy(2).currentHealth };
        hunter.attackAction(10, m, brute.gameObject, false, true, false);
        play.type("wait 2");
        // brute, the nearer goblin, the brute again
        Assert.Equal(2 * Enemy.afterArmor(10, brute.armor), before[0] - brute.currentHealth, 3);
        Assert.Equal(10, before[1] - enemy(1).currentHealth - enemy(2).currentHealth, 3);

        // Befall's slot 3: an attack brings down extra strikes from above.
        m = hunter.getAttackModifier();
        m.specialAttackGrantee[3] = 2;
        Assert.Equal(3, count(DoAttack(hunter, m), "+ image bullet at ("));

        // Grace sends a heal shot to the most hurt runic: its damage in health and as Regen.
        runic acolyte = place("Acolyte", 0, 2);
        hold(acolyte);
        hunter.loseHealth(40);
        health = hunter.currentHealth;
        acolyte.inherentSkill.activate();
        play.type("wait 2.5");
        Assert.True(hunter.currentHealth >= health + 2 * acolyte.attack);
        Assert.NotNull(held(hunter, "regen"));
        // With an explosion slot, a heal shot leaves a healing area that heals those around too.
        runic next = place("Vanguard", 0, 1);
        acolyte.loseHealth(30);
        next.loseHealth(20);
        health = next.currentHealth;
        m = acolyte.getAttackModifier();
        m.specialAttackGrantee[4] = 2;
        acolyte.attackAction(10, m, null, true, false, true);
        play.type("wait 1");
        Assert.True(next.currentHealth >= health + 10);

        // Fire Possession's shots circle it; Sun Chasing's grow with the distance flown.
        runic fiend = place("FlameFiend", 3, 0);
        Assert.Same(fiend.gameObject, fiend.getAttackModifier().rotateFrom);
        Assert.Equal(5, place("Sunlit", 3, 4).getAttackModifier().dpm, 3);
        Assert.Empty(Host.Errors);
    }

    static string DoAttack(runic r, attackmodifier m)
    {
        r.attackAction(1, m, enemy(0).gameObject, true, true, false);
        return play.type("wait 0.02");
    }

    [Fact]
    public void damageAndHealingPowersTickAndFallAndMarksLast()
    {
        runic hunter = solo("Hunter");
        Enemy brute = enemy(0);
        // Burn: its stacks in health each second, then halved; the kill is its source's.
        brute.applyPower(make<burn>(40, hunter));
        float health = brute.currentHealth;
        play.type("wait 1");
        Assert.Equal(health - 40, brute.currentHealth, 3);
        Assert.Equal(20, held(brute, "Burn").stacks);
        // Regen heals its stacks and halves; Enchant and marks stay until their skill takes them.
        hunter.loseHealth(50);
        health = hunter.currentHealth;
        hunter.applyPower(make<regen>(12));
        hunter.applyPower(make<crystalMark>(2));
        play.type("wait 1");
        Assert.Equal(health + 12, hunter.currentHealth, 3);
        Assert.Equal(6, held(hunter, "regen").stacks);
        play.type("wait 5");
        Assert.Null(held(hunter, "regen"));
        Assert.Equal(2, held(hunter, "crystalMark").stacks);
        Assert.Contains("power(Clone) [image powers/crystalMark colour #00FF00]", play.type("screen"));

        // The same power again adds its stacks; a held power is a copy of the one applied.
        power shared = make<weak>(3);
        brute.applyPower(shared);
        shared.stacks = 100;
        brute.applyPower(make<weak>(2));
        Assert.Equal(5, held(brute, "weak").stacks);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void powersChangeDamageDealtAndTakenPaceAndWhatElseLands()
    {
        runic hunter = solo("Hunter");
        Enemy brute = enemy(0);
        // Dealt: Weak 75%, Focus 125%, Destruction Eye +10% a stack, Enslave nothing.
        Assert.Equal(7.5f, dealtWith(brute, make<weak>(3)), 3);
        Assert.Equal(12.5f, dealtWith(brute, make<focus>(3)), 3);
        Assert.Equal(15, dealtWith(brute, make<destructionEye>(5)), 3);
        Assert.Equal(0, dealtWith(brute, make<enslave>(3)), 3);
        // Taken: Vulnerable 150%, Overcast +1% a stack, Armor as armor, Absorb a whole hit for a
        // stack, Eternity keeps 1 health; Thorns hurts the attacker.
        Assert.Equal(15, takenWith(hunter, make<vulnerable>(3), brute), 3);
        Assert.Equal(12, takenWith(hunter, make<overcast>(20), brute), 3);
        Assert.Equal(5, takenWith(hunter, make<armor>(10), brute), 3);
        Assert.Equal(0, takenWith(hunter, make<absorb>(1), brute), 3);
        Assert.Null(held(hunter, "absorb"));
        hunter.applyPower(make<eternity>(3));
        hunter.loseHealth(1e6f, brute);
        Assert.Equal(1, hunter.currentHealth);
        hunter.removePowerByStr("eternity");
        float health = brute.currentHealth;
        hunter.applyPower(make<thorns>(7));
        hunter.loseHealth(0, brute);
        Assert.Equal(health - 7, brute.currentHealth, 3);

        // Freeze halves the pace, Stun stops it; Blind Immune keeps Blinded off.
        Assert.Equal(0, hunter.pace());
        brute.applyPower(make<freeze>(5));
        Assert.Equal(0.5f, brute.pace());
        hunter.applyPower(make<blindImmune>(5));
        hunter.applyPower(make<blinded>(5));
        Assert.Null(held(hunter, "blinded"));

        // Mirrors: Regen/Poison, Armor/Vulnerable, Focus/Weak, Blind Immune/Blinded; none for the
        // others. Default stacks: half the attack for amounts, 3 for seconds.
        Assert.IsType<poison>(make<regen>(4).mirror());
        Assert.IsType<vulnerable>(make<armor>(4).mirror());
        Assert.IsType<weak>(make<focus>(4).mirror());
        Assert.IsType<blinded>(make<blindImmune>(4).mirror());
        Assert.Equal(4, make<focus>(4).mirror().stacks);
        Assert.Null(make<thorns>(4).mirror());
        Assert.Equal(10, make<burn>(1).defaultStacks(20));
        Assert.Equal(3, make<stun>(1).defaultStacks(20));
        Assert.Empty(Host.Errors);
    }

    static float dealtWith(creature c, power p)
    {
        c.applyPower(p);
        float dealt = c.calculateDamageDealt(10);
        c.removePowerByStr(p.id);
        return dealt;
    }

    static float takenWith(creature c, power p, creature attacker)
    {
        c.applyPower(p);
        float health = c.currentHealth;
        c.loseHealth(10, attacker);
        c.removePowerByStr(p.id);
        float taken = health - c.currentHealth;
        c.heal(taken);
        return taken;
    }
}
