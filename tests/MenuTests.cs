/*
 * Drives the main menu script through its button methods. It checks which panels are active, which
 * PlayerPrefs keys are written and which scene ends up active. Each test starts in the Menu scene
 * with cleared PlayerPrefs, so the first Menu() call sees a first start. Menu() steps one frame so
 * the script's start-up has run before anything is asserted. Loaded() steps one frame so that any
 * requested scene load has taken effect before the active scene's name is read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Passes "Menu" so the base constructor resets to the Menu scene instead of the default
    /// Level01.
    /// </summary>
    public MenuTests() : base("Menu")
    {
    }

    private static MenuScript Menu()
    {
        MenuScript menu = Scenes.Menu();
        Host.Frame();
        return menu;
    }

    private static string Loaded()
    {
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Answers the quiz by reflection: the letter at index i picks the method
    /// Question0{i+1}{letter}. So "AABBA" calls Question01A, Question02A, Question03B, Question04B
    /// and Question05A in that order.
    /// </summary>
    private static void Answer(MenuScript menu, string answers)
    {
        for (int i = 0; i < answers.Length; i++)
        {
            typeof(MenuScript).GetMethod("Question0" + (i + 1) + answers[i]).Invoke(menu, null);
        }
    }

    [Fact]
    public void FirstStartSetsTheDefaultsAndShowsTheQuiz()
    {
        MenuScript menu = Menu();
        // On a first start the defaults are level 1, 100 XP to the next level and one unlocked
        // level. The first quiz question shows in place of the start menu.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevelPlayer"));
        Assert.Equal(100, PlayerPrefs.GetInt("NextLevelXpPlayer"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockNumber"));
        Assert.True(menu.houseSortingTab.activeSelf && menu.houseQuestion01.activeSelf);
        Assert.False(menu.startMenuObject.activeSelf || menu.houseQuestion02.activeSelf);
        // Once the player is marked sorted, reopening the menu shows the start menu.
        // NextLevelXpPlayer keeps its saved 400, while UnlockModeSelected is reset to 0.
        PlayerPrefs.SetInt("IsSorted", 1);
        PlayerPrefs.SetInt("CurrentXpPlayer", 50);
        PlayerPrefs.SetInt("NextLevelXpPlayer", 400);
        PlayerPrefs.SetInt("UnlockModeSelected", 1);
        menu = Menu();
        Assert.True(menu.startMenuObject.activeSelf);
        Assert.False(menu.houseSortingTab.activeSelf || menu.houseQuestion01.activeSelf);
        Assert.Equal(400, PlayerPrefs.GetInt("NextLevelXpPlayer"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockModeSelected"));
    }

    [Fact]
    public void QuizStepsThroughFiveQuestionsAndSortsIntoAHouse()
    {
        MenuScript menu = Menu();
        // Each answer hides its own question and shows the next, and the fifth shows the results.
        menu.Question01A();
        Assert.False(menu.houseQuestion01.activeSelf);
        Assert.True(menu.houseQuestion02.activeSelf);
        menu.Question02A();
        menu.Question03A();
        menu.Question04A();
        Assert.True(menu.houseQuestion05.activeSelf);
        menu.Question05A();
        Assert.True(menu.houseResults.activeSelf);
        // All-A answers give house 1, whose result panel is houseDragon. IsSorted is stored, and
        // the first test shows that this skips the quiz on the next start.
        Assert.Equal(1, PlayerPrefs.GetInt("IsInHouse"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsSorted"));
        Assert.True(menu.houseDragon.activeSelf);
        menu.CloseHouseSortingToMenu();
        Assert.False(menu.houseSortingTab.activeSelf);
        Assert.True(menu.startMenuObject.activeSelf);
    }

    [Theory]
    [InlineData("AABBA", 1)]
    [InlineData("AABBB", 2)]
    [InlineData("BBBCC", 3)]
    public void QuizPointBandsPickTheHouse(string answers, int house)
    {
        Answer(Menu(), answers);
        Assert.Equal(house, PlayerPrefs.GetInt("IsInHouse"));
    }

    [Fact]
    public void UnlockModeOpensTheLevelsUpToUnlockNumber()
    {
        // With UnlockNumber 3, unlockLevel03Object is hidden and unlockLevel04Object is shown.
        PlayerPrefs.SetInt("UnlockNumber", 3);
        MenuScript menu = Menu();
        menu.SelectModeButton();
        Assert.Equal("Level 1", menu.selectModeCurrentPlayerLevel.text);
        menu.UnlockModeButton();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockModeSelected"));
        Assert.False(menu.unlockLevel03Object.activeSelf);
        Assert.True(menu.unlockLevel04Object.activeSelf);
        // Selecting level 4 while it is not unlocked loads nothing, so the active scene stays
        // Menu.
        menu.SelectLevel04();
        Assert.Equal("Menu", Loaded());
        // Leaving unlock mode sets UnlockModeSelected back to 0.
        menu.ReturnUnLockToSelectMode();
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockModeSelected"));
        Assert.True(menu.selectModeObject.activeSelf);
        menu.ReturnSelectModeToMenu();
        Assert.True(menu.startMenuObject.activeSelf);
        // Level 3 is within UnlockNumber and loads Level03, even when selected from the start
        // menu.
        menu.SelectLevel03();
        Assert.Equal("Level03", Loaded());
    }

    [Theory]
    [InlineData(4, "Wave01", "Fall01")]
    [InlineData(5, "Wave02", "Fall02")]
    [InlineData(7, "Wave02", "Fall03")]
    public void WaveAndFallLevelsOpenWithThePlayerLevel(int level, string wave, string fall)
    {
        PlayerPrefs.SetInt("CurrentLevelPlayer", level);
        MenuScript menu = Menu();
        menu.SelectWaveMode();
        Assert.Equal(level >= 5, menu.wave02Unlocked.activeSelf);
        Assert.Equal(level < 5, menu.wave02Lock.activeSelf);
        // Every button in the mode is pressed in turn, and the expected active scene is the
        // highest level open at that player level.
        menu.WaveLevel01();
        menu.WaveLevel02();
        Assert.Equal(wave, Loaded());
        menu = Menu();
        menu.SelectFallMode();
        Assert.Equal(level < 5, menu.fall02Lock.activeSelf);
        Assert.Equal(level < 7, menu.fall03Lock.activeSelf && !menu.fall03Unlocked.activeSelf);
        menu.FallLevel01();
        menu.FallLevel02();
        menu.FallLevel03();
        Assert.Equal(fall, Loaded());
        menu = Menu();
        menu.SelectWaveMode();
        // The return buttons hide each level tab and bring back the mode selection.
        menu.WaveReturnToSelect();
        Assert.False(menu.selectWaveLevelTab.activeSelf);
        menu.SelectFallMode();
        menu.FallReturnToSelect();
        Assert.False(menu.selectFallLevelTab.activeSelf);
        Assert.True(menu.selectModeObject.activeSelf);
    }

    [Fact]
    public void EndlessAndStandModesStartFromTheirCheckpoints()
    {
        // Checkpoint index i maps to the suffix checkpoints[i], so index 2 loads Level10 in
        // endless mode and Stand10 in stand mode.
        string[] checkpoints = { "01", "05", "10", "15", "20", "25" };
        for (int i = 0; i < checkpoints.Length; i++)
        {
            PlayerPrefs.SetInt("CheckpointLevel", i);
            PlayerPrefs.SetInt("CheckpointStand", i);
            Menu().Level01Select();
            Assert.Equal("Level" + checkpoints[i], Loaded());
            Menu().StandModeSelect();
            Assert.Equal("Stand" + checkpoints[i], Loaded());
        }
        // Level02Select loads Level02 even though CheckpointLevel is still 5 from the loop.
        Menu().Level02Select();
        Assert.Equal("Level02", Loaded());
    }

    [Fact]
    public void HowToPlayShowsTheUpgradedPageOnceAnUpgradeIsBought()
    {
        MenuScript menu = Menu();
        // Without the SwipeUpIceballNumber upgrade the plain page shows; once it is set, the next
        // press shows the upgraded page.
        menu.HowToPlayGameButton();
        Assert.True(menu.howToPlayNoUpgradeObject.activeSelf && !menu.howToPlayUpgradeObject.activeSelf);
        menu.GoBackToStartMenuButton();
        Assert.False(menu.howToPlayMenuObject.activeSelf);
        PlayerPrefs.SetInt("SwipeUpIceballNumber", 1);
        menu.HowToPlayGameButton();
        Assert.True(menu.howToPlayUpgradeObject.activeSelf && !menu.howToPlayNoUpgradeObject.activeSelf);

        // HowToCheck shows the upgraded page as well. The hint stays up for timeCount of 1 s, so
        // it is visible at 0.9 s and hidden at 1.1 s.
        HowToCheck check = Scenes.Wire(new GameObject("HowTo").AddComponent<HowToCheck>());
        StartLevelHowToPlay hint = Scenes.Wire(new GameObject("Hint").AddComponent<StartLevelHowToPlay>());
        hint.timeCount = 1f;
        Host.Run(0.9f);
        Assert.True(check.howToUpgradedObject.activeSelf && !check.howToNotUpgradedObject.activeSelf);
        Assert.True(hint.howToPlayObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(hint.howToPlayObject.activeSelf);
    }

    [Fact]
    public void HighscoresShowEachModesBest()
    {
        // Key i is stored as i + 3, so endless is 3, Wave01 is 4, Wave02 is 5 and Fall03 is 8.
        string[] keys = { "highscoreNextMode", "Wave01", "Wave02", "Fall01", "Fall02", "Fall03" };
        for (int i = 0; i < keys.Length; i++)
        {
            PlayerPrefs.SetInt(keys[i], i + 3);
        }
        MenuScript menu = Menu();
        menu.SelectHighscoreButton();
        Assert.Equal("3", menu.highscoreEndlessText.text);
        Assert.Equal("4", menu.highscoreWaveText01.text);
        Assert.Equal("5", menu.highscoreWaveText02.text);
        Assert.Equal("8", menu.highscoreFallText03.text);
        Assert.True(menu.highscoreObject.activeSelf);
        menu.ReturnHighscoreToSelectHighscore();
        Assert.True(menu.selectHighscoreObject.activeSelf && !menu.highscoreObject.activeSelf);
        menu.SelectHighscoreButton();
        menu.ReturnHighscoreToMenu();
        Assert.True(menu.startMenuObject.activeSelf && !menu.highscoreObject.activeSelf);
    }

    [Fact]
    public void UpgradesAreBoughtFor500WhenTheMoneyIsThere()
    {
        // With 600 money, one 500 purchase leaves 100, which is too little for another.
        PlayerPrefs.SetInt("CurrentMoneyPlayer", 600);
        PlayerPrefs.SetInt("SwipeUpPosionballNumber", 1);
        MenuScript menu = Menu();
        menu.SelectUpgradeButton();
        Assert.Equal("600", menu.currentMoneyAmountText.text);
        // Poison is already owned, so its button object is hidden from the start; the fireball's
        // button hides once it is bought.
        Assert.False(menu.posionBallObject.activeSelf);
        menu.UpgradeButtonFireballClick();
        Assert.Equal(1, PlayerPrefs.GetInt("SwipeUpFireballNumber"));
        Assert.Equal("100", menu.currentMoneyAmountText.text);
        Assert.False(menu.fireBallObject.activeSelf);
        // With 100 left, the ice click stores nothing and money stays at 100. The ice button stays
        // visible.
        menu.UpgradeButtonIceballClick();
        menu.UpgradeButtonPosionballClick();
        Assert.Equal(0, PlayerPrefs.GetInt("SwipeUpIceballNumber"));
        Assert.Equal(100, PlayerPrefs.GetInt("CurrentMoneyPlayer"));
        Assert.True(menu.iceBallObject.activeSelf);
        menu.ReturnUpgradeModeToMenu();
        Assert.True(menu.startMenuObject.activeSelf && !menu.upgradeObject.activeSelf);
    }

    [Fact]
    public void XpPageShowsTheHouseLevelAndXp()
    {
        PlayerPrefs.SetInt("IsInHouse", 2);
        MenuScript menu = Menu();
        // Level and XP are set after the menu opens, yet XpButton shows the new values, so they
        // are read when the button is pressed.
        PlayerPrefs.SetInt("CurrentLevelPlayer", 3);
        PlayerPrefs.SetInt("CurrentXpPlayer", 420);
        PlayerPrefs.SetInt("NextLevelXpPlayer", 900);
        menu.XpButton();
        // House 2 shows only the vampire panel.
        Assert.True(menu.xpHouseVampire.activeSelf);
        Assert.False(menu.xpHouseDragon.activeSelf || menu.xpHouseWerewolf.activeSelf);
        Assert.Equal("3", menu.currentLevelText.text);
        Assert.Equal("420", menu.currentPlayerXpText.text);
        Assert.Equal("900", menu.nextLevelPlayerText.text);
        menu.ReturnXpToMenu();
        Assert.True(menu.startMenuObject.activeSelf && !menu.xpMenuObject.activeSelf);
    }
}
