/*
 * Tests bonus cards from bosses, card packs bought with stars, and card mode, where a hand is
 * dealt from a deck each wave. Each test starts with play.start, drives the interface with
 * play.type commands, checks screen lines together with the state of scene.pm and scene.gm, and
 * ends by requiring that Host logged no errors. count tallies screen lines with a given start, and
 * runicAt returns the runic component of whatever is picked at a board point.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class cardsTests
{
    static int count(string prefix)
    {
        return commands.screen().FindAll(l => l.StartsWith(prefix)).Count;
    }

    static runic runicAt(float x, float y)
    {
        return Host.Pick(x, y).GetComponent<runic>();
    }

    [Fact]
    public void aBossGivesAPickOfThreeBonusCardsAndClickingOneAppliesIt()
    {
        play.start(tutorialDone: true);
        play.type("click startBattle");
        waveManager.waveNumber = 10;
        // Two onTakeDown calls at wave 10 make two bonus picks available, as the (2) on the button
        // shows.
        scene.gm.onTakeDown(true, 10);
        scene.gm.onTakeDown(true, 10);
        string shown = play.type("wait 0.1");
        Assert.Contains("+ bonusButton [button]", shown);
        Assert.Contains("+ bonusButtonText: Pick a bonus (2)", shown);

        // Clicking the button offers three bonuses, each listed under its card name from
        // cardsTextAtlas.
        string offered = play.type("click bonusButton");
        Assert.Equal(3, scene.gm.avaliableBonuses.Count);
        foreach (Bonus b in scene.gm.avaliableBonuses)
        {
            Assert.Contains("+ cardName: " + ((description)runicsAtlas.cardsTextAtlas[b.id]).name, offered);
        }
        // Of the four bonuses three are offered: greed or the crafting hammer is among them.
        if (scene.gm.avaliableBonuses.Exists(b => b.id == "greed"))
        {
            // greed adds $20 to the starting 20; the hammer raises the crafts available to 6.
            Assert.Contains("+ cashText: $ 40", play.type("click greed"));
        }
        else
        {
            play.type("click craftingHammer");
            Assert.Equal(6, scene.pm.craftingAvaliable);
        }
        // One pick is spent, the offered cards close and one pick remains.
        Assert.Equal(1, scene.pm.bonusAvaliable);
        Assert.Equal("bonusButtonText: Pick a bonus (1)", play.shown("bonusButtonText"));
        Assert.Null(play.shown("cardName"));

        // The next pick offers three again; reinforcement brings runics to the bench.
        play.type("click bonusButton");
        Assert.Equal(3, count("cardName: "));
        int runics = scene.pm.ownedRunics.Count;
        // Reinforcement is chosen when offered, otherwise the first offered bonus; spending the
        // last pick hides the bonus button.
        string id = scene.gm.avaliableBonuses.Exists(b => b.id == "rainforcement") ? "rainforcement" : scene.gm.avaliableBonuses[0].id;
        Assert.Contains("- bonusButton [button]", play.type("click " + id));
        if (id == "rainforcement")
        {
            Assert.True(scene.pm.ownedRunics.Count > runics);
        }
        Assert.Equal(0, scene.pm.bonusAvaliable);
        Assert.Empty(scene.gm.avaliableBonuses);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void aStarBuysACardPackOfThreeNotOwnedAndThePackUnlocksItsEffect()
    {
        // One star in the save, enough to buy one pack.
        play.start(tutorialDone: true, save: d => d.stars = new[] { 0, 1, 0, 0, 0, 0 });
        play.type("click shopButton");
        Assert.Equal("cardPackStar [button]", play.shown("cardPackStar"));
        play.type("click cardCollectionButton");
        // Twelve cards start unowned in the collection.
        Assert.Equal(12, scene.ui.cardCollection.unowned.GetComponentsInChildren<abstractBonusCard>().Length);

        string offered = play.type("click cardPackStar");
        Assert.Contains("+ cardPackTitle: Pick a card pack", offered);
        Assert.Equal(3, scene.gm.cardPackBonuses.Count);
        CardPackbonus pack = scene.gm.cardPackBonuses[1];
        string picked = play.type("click " + pack.id);
        // Picking spends the star, greys the pack button, records the pack's card number in
        // cardsBonuses and moves one card from unowned to owned.
        Assert.Contains("+ starText: <sprite=\"star\" index=0>0/1", picked);
        Assert.Contains("+ cardPackStar [button greyed]", picked);
        Assert.Null(play.shown("cardPackTitle"));
        Assert.Equal(new[] { pack.cardNumber }, scene.pm.cardsBonuses);
        abstractBonusCard owned = scene.ui.cardCollection.owned.GetComponentInChildren<abstractBonusCard>();
        Assert.Equal(pack, owned.bonus);
        Assert.Equal(11, scene.ui.cardCollection.unowned.GetComponentsInChildren<abstractBonusCard>().Length);
        // The pick is written to playerData.json in streaming assets, and reading that file back
        // gives the same cardBonuses.
        string save = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "playerData.json"));
        Assert.Equal(new[] { pack.cardNumber }, JsonUtility.FromJson<playerData>(save).cardBonuses);

        // A forbidden pack unlocks its tier-6 recipe; an unbound one raises its ability a level.
        if (pack.cardNumber < 6)
        {
            Assert.Contains(pack.cardNumber, scene.pm.unlockedTier6);
        }
        else
        {
            // Refreshing owned abilities with a level-1 entry for the buffed ability yields level
            // 2, the pack adding one.
            AbilityBonusData data = new AbilityBonusData { abilityKey = pack.buffedAbility, abilityLevel = 1 };
            scene.pm.refreshOwnedAbilities(new Hashtable { { pack.buffedAbility, data } });
            Assert.Equal(2, scene.pm.ownedAbilities.Find(a => a.abilityID == pack.buffedAbility).skillLevel);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void cardModeDealsAHandEachWaveCardsPlayTheirRunicForTheirCostAndTheHandIsDiscarded()
    {
        play.start(tutorialDone: true);
        // Card mode must be on before the battle starts; the start deals 4 of the 8-card master
        // deck and leaves 4 to draw.
        Assert.Contains("+ cardModeToggle [toggle on]", play.type("click cardModeToggle"));
        string start = play.type("click startBattle");
        Assert.Contains("+ drawCount: 4", start);
        Assert.Contains("+ handCount: 4", start);
        Assert.Contains("+ discardCount: 0", start);
        Assert.Equal(4, count("cardName: "));
        Assert.Equal(8, scene.pm.masterDeck.Count);

        // Dropping the first card on a board tile plays its runic as a 1-star for $4 and moves the
        // card to the discard pile.
        play.type("uidrag card(Clone) -15.75 0");
        Assert.Equal("cashText: $ 16", play.shown("cashText"));
        Assert.Equal("handCount: 3", play.shown("handCount"));
        Assert.Equal("discardCount: 1", play.shown("discardCount"));
        runic played = runicAt(-15.75f, 0);
        Assert.Equal(scene.pm.discardpile.GetAll()[0].id, played.runicID);
        Assert.Equal(1, played.star);
        Assert.True(scene.pm.ownedRunics.Contains(played));

        // Short of cash the card stays; with the cash it plays.
        scene.pm.setCash(3);
        // With $3 the card is refused and stays in the hand.
        play.type("uidrag card(Clone) -12.25 0");
        Assert.Null(runicAt(-12.25f, 0));
        Assert.Equal("handCount: 3", play.shown("handCount"));
        scene.pm.setCash(20);
        // The card is picked by its runic's display name, so the played runic can be checked
        // against its ID.
        string chosen = scene.pm.hand.GetAll()[0].id;
        play.type("uidrag " + ((description)scene.atlas.runicTextAtlas[chosen]).name + " -12.25 0");
        Assert.Equal(chosen, runicAt(-12.25f, 0).runicID);
        Assert.True(scene.pm.ownedRunics.Contains(runicAt(-12.25f, 0)));
        Assert.Equal("cashText: $ 16", play.shown("cashText"));

        // Dropped back on the hand, the card is not played.
        play.type("uidrag card(Clone) hand");
        // The hand stays at 2, its size after the second card was played, and cash stays 16.
        Assert.Null(runicAt(-8.75f, 0));
        Assert.Equal("handCount: 2", play.shown("handCount"));
        Assert.Equal("cashText: $ 16", play.shown("cashText"));

        // The wave start raises cash from 16 to 28, the hand to 7 and leaves 1 card to draw.
        string wave = play.type("wait 5");
        Assert.Contains("+ cashText: $ 28", wave);
        Assert.Contains("+ handCount: 7", wave);
        Assert.Contains("+ drawCount: 1", wave);
        // Ten rounds of killing every enemy and waiting 0.4 seconds end the wave, after which all
        // 7 cards in hand are discarded.
        for (int i = 0; i < 10; i++)
        {
            foreach (Enemy e in scene.gm.enemiesList.ToArray())
            {
                e.takeDamage(1e6f, null);
            }
            play.type("wait 0.4");
        }
        Assert.Equal("handCount: 0", play.shown("handCount"));
        Assert.Equal("discardCount: 7", play.shown("discardCount"));
        Assert.Equal(0, count("cardName: "));
        Assert.Empty(Host.Errors);
    }
}
