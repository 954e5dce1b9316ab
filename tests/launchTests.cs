/*
 * These tests load a save through play.start, whose callback edits the player data first. They
 * read the menu's labels with play.shown and press keys and buttons with play.type. They check
 * that saved resources are shown, that difficulty stays between 0 and 5, and that the menu screens
 * close when a battle starts.
 */
using Xunit;

public class launchTests
{
    [Fact]
    public void launchShowsTheSavedResources()
    {
        // mines is read from index zero, so mine5Text shows mines[4], which is 5. Nothing sets the
        // difficulty, so it shows 0.
        play.start(save: d => { d.souls = 120; d.mines = new float[] { 1, 2, 3, 4, 5 }; d.runeEnergy = 7; d.timeFlask = 2; d.enemyShards = 9; d.stars[1] = 2; });
        Assert.Equal("soulText: <sprite=\"soul\" index=0>120", play.shown("soulText"));
        Assert.Equal("mine5Text: <sprite=\"mine5\" index=0>5", play.shown("mine5Text"));
        Assert.Equal("runeEnergyText: <sprite=\"runeEnergy\" index=0>7", play.shown("runeEnergyText"));
        Assert.Equal("timeFlaskText: <sprite=\"timeFlask\" index=0>2", play.shown("timeFlaskText"));
        Assert.Equal("enemyShardsText: <sprite=\"enemyShards\" index=0>9", play.shown("enemyShardsText"));
        Assert.Equal("starText: <sprite=\"star\" index=0>2/2", play.shown("starText"));
        Assert.Equal("difficultyText: Difficulty 0", play.shown("difficultyText"));
    }

    [Fact]
    public void difficultyFollowsTheButtonsWithinZeroToFive()
    {
        play.start();
        // Seven clicks from 0 would reach 7 with no limit, so the label stopping at 5 proves the
        // upper bound.
        for (int i = 0; i < 7; i++)
        {
            play.type("click difficultyUp");
        }
        Assert.Equal("difficultyText: Difficulty 5", play.shown("difficultyText"));
        Assert.Contains("+ difficultyText: Difficulty 4", play.type("click difficultyDown"));
        // The single click above left it at 4, and five more would reach -1, so a label of 0
        // proves the lower bound.
        for (int i = 0; i < 5; i++)
        {
            play.type("click difficultyDown");
        }
        Assert.Equal("difficultyText: Difficulty 0", play.shown("difficultyText"));
    }

    [Fact]
    public void theMenusScreensCloseWhenABattleStarts()
    {
        play.start(tutorialDone: true);
        play.type("click techTreeButton");
        play.type("click shopButton");
        play.type("click runePageButton");
        play.type("click startBattle");
        Assert.False(scene.ui.techTreeUI.activeSelf);
        Assert.False(scene.ui.shopPanel.activeSelf);
        Assert.False(scene.ui.runeUI.activeSelf);
    }
}
