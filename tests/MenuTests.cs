/*
 * These tests drive the menu scene through the helpers in Play. Each test stores cash, purchase
 * flags or "mission_level" progress under unlockedMissions before Menu() loads the scene, so the
 * menu reads those values on load. Clicks go straight to MainMenuUIController or through typed
 * commands. The tests then check the one active Canvas screen, label text, lock covers, stored
 * prefs and the active scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    static MainMenuUIController MainMenu { get { return Get<MainMenuUIController>("MainMenu"); } }

    /// <summary>
    /// Compares against a one-element array, so this fails when no screen is active, when more than
    /// one is, or when the active screen has another name.
    /// </summary>
    static void OnlyScreen(string name)
    {
        Assert.Equal(new[] { name }, Get<UIScreensHandler>("Canvas").Screens.Where(s => s.activeSelf).Select(s => s.name));
    }

    [Fact]
    public void MenuShowsCashTurnsOffBoughtButtonsAndStoresFirstProgress()
    {
        // Cash and both purchase flags are stored before the load, so the menu must show 250 and
        // disable every button in Btns.
        PlayerPrefs.SetInt("Cash", 250);
        PlayerPrefs.SetString("All_Levels", "Open");
        PlayerPrefs.SetString("RemoveAds", "true");
        Menu();
        OnlyScreen("MainMenu");
        Assert.Equal("250", Text("Coins"));
        Assert.All(MainMenu.Btns, b => Assert.False(b.interactable));
        // No progress key was set, so the menu writes "1_1" as the starting progress.
        Assert.Equal("1_1", PlayerPrefs.GetString("unlockedMissions"));
    }

    [Fact]
    public void LaterRunKeepsProgressAndUnboughtButtons()
    {
        // Existing progress must survive the load, and with no purchase flags every button stays
        // interactable.
        PlayerPrefs.SetString("unlockedMissions", "1_4");
        Menu();
        Assert.Equal("1_4", PlayerPrefs.GetString("unlockedMissions"));
        Assert.All(MainMenu.Btns, b => Assert.True(b.interactable));
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensWithAClick()
    {
        Menu();
        // Each pair is an action and the only screen expected afterwards; "WatchVideoOk" returns
        // to MainMenu.
        foreach (var (act, screen) in new[] { ("Play", "MissionSelection"), ("StoreInApp", "Store"), ("Settings", "Settings"), ("WatchVideoOk", "MainMenu"), ("Exit", "Exit") })
        {
            MainMenu.ButtonClick(act);
            OnlyScreen(screen);
        }
        // Five actions ran in the loop, so exactly five Click sounds are expected.
        Assert.Equal(5, Get<AudioSource>("GameController").played.Count(c => c.name == "Click"));
        Assert.False(Shown("Objs_toShow"));
        MainMenu.ButtonClick("FreeCash");
        Assert.True(Any("FreeCash").activeSelf);
        // The frame runs inside the capture, so messages from the scene loads land in the log.
        string log = Log(() =>
        {
            MainMenu.ButtonClick("Store");
            MainMenu.ButtonClick("weaponStore");
            Engine.Frame();
        });
        Assert.Contains("Scene 'Store' couldn't be loaded", log);
        Assert.Contains("Scene 'WeaponsUpgrade' couldn't be loaded", log);
        // Both scene loads fail, so the active scene stays Menu.
        Assert.Equal("Menu", Scene);
        MainMenu.ButtonClick("remove_ads");
        // Clicking remove_ads alone does not store the flag; only a successful purchase callback
        // does.
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
    }

    [Fact]
    public void RewardedVideoAddsCoinsOnlyWhenReadyAndOnlyWhileTheMenuIsUp()
    {
        PlayerPrefs.SetInt("Cash", 50);
        Menu();
        // The video is not ready, so the unavailable notice shows and cash stays 50.
        Do("click MainMenu ButtonClick WatchVideo");
        Assert.True(Shown("VideoUnAvailable"));
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        AdsManager.Instance.RewardedVideoReady = true;
        Do("click MainMenu ButtonClick WatchVideo");
        // Once the video is ready, one watch adds 100: 50 + 100 = 150, and the Coins label
        // follows.
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("150", Text("Coins"));
        OnlyScreen("Reward");
        AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.addCoins, 100);
        // A direct rewarded-video call while the Reward screen is up must not pay again, so cash
        // stays 150.
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void RateMoreGamesBonusAndRemoveAdsPurchase()
    {
        Menu();
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, Log(() => Do("click MainMenu ratePressed")));
        Do("click MainMenu moreGamesPressed");
        Do("click MainMenu DailyBonusPress");
        // Purchase callback 4 must leave the RemoveAds panel hidden.
        Do("click MainMenu PurchasedCB 4");
        Assert.True(Shown("MoreGames"));
        Assert.True(Shown("DailySpin"));
        Assert.False(Shown("RemoveAds"));
        // A failed purchase, or a success with a different SKU, leaves the flag unset.
        MainMenu.Purchaseremove_ads(false, Constants.SKU_RemoveAdd);
        MainMenu.Purchaseremove_ads(true, Constants.SKU_UL);
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
        MainMenu.Purchaseremove_ads(true, Constants.SKU_RemoveAdd);
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
    }

    [Fact]
    public void MissionTwoIsRefusedUntilUnlocked()
    {
        Menu();
        // Under the default "1_1" progress, mission 2 is locked and the click leaves MainMenu up.
        Do("click GameController MissionClicked 2");
        OnlyScreen("MainMenu");
        Do("click GameController MissionClicked 1");
        OnlyScreen("LevelSelection");
        PlayerPrefs.SetString("unlockedMissions", "2_1");
        // Progress is raised and the Canvas is switched back by screen index before the next
        // mission click.
        Get<UIScreensHandler>("Canvas").setScreen(1);
        Do("click GameController MissionClicked 2");
        OnlyScreen("LevelSelection");
        Assert.Equal(2, MissionSelectionUI.instance.Mission_No);
        Assert.Equal(2, GameController.Instance.SelectedMission);
        Assert.False(Shown("LockCover1"));
        Assert.True(Shown("LockCover2"));
    }

    [Fact]
    public void LockCoversHideForOpenLevelsAndAllForAnEarlierMission()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_3");
        Menu();
        Do("click GameController MissionClicked 1");
        // Under "1_3", levels 1 to 3 are open, so only covers 4 and 5 show.
        Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(i => Shown("LockCover" + i)));
        PlayerPrefs.SetString("unlockedMissions", "2_1");
        Get<UIScreensHandler>("Canvas").setScreen(1);
        Do("click GameController MissionClicked 1");
        // Progress is in a later mission, so all fifteen covers of mission 1 are hidden.
        Assert.All(Enumerable.Range(1, 15), i => Assert.False(Shown("LockCover" + i)));
    }

    [Fact]
    public void OpenLevelIsPickedAndALockedOneLeavesThePickAlone()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_3");
        Menu();
        Do("click GameController MissionClicked 1");
        Do("click LevelSelection LevelClicked 2");
        Assert.True(Shown("Highlight2"));
        Assert.True(Shown("RewardPanel"));
        // Open level 2 shows its highlight, a 200 reward and 5 guards, and is stored as Level.
        Assert.Equal("200", Text("RewardText"));
        Assert.Equal("GUARDS TO KILL : 5", Text("GuardsToKill"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // Level 5 is locked under "1_3", so the stored level, the selection and the highlight stay
        // on 2.
        Do("click LevelSelection LevelClicked 5");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, GameController.Instance.SelectedLevel);
        Assert.True(Shown("Highlight2"));
    }

    [Fact]
    public void MissionTwoAsksElevenKillsAndHasTenLevels()
    {
        PlayerPrefs.SetString("unlockedMissions", "2_3");
        Menu();
        Do("click GameController MissionClicked 2");
        Do("click LevelSelection LevelClicked 3");
        // The expected label has two spaces before the count.
        Assert.Equal("GUARDS TO KILL :  11", Text("GuardsToKill"));
        // Level 11 is past mission two's ten levels, so ComingSoon shows, the reward panel hides
        // and Level stays 3.
        Do("click LevelSelection LevelClicked 11");
        Assert.True(Shown("ComingSoon"));
        Assert.False(Shown("RewardPanel"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void BackStoreAndStartTheLevel()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_3");
        Menu();
        Do("click GameController MissionClicked 1");
        Do("click LevelSelection LevelClicked 3");
        // Going back must clear the level highlight and return to mission selection.
        Do("click LevelSelection BackClicked");
        OnlyScreen("MissionSelection");
        Assert.False(Any("Highlight3").activeSelf);
        Do("click GameController MissionClicked 1");
        Do("click LevelSelection OpenStore");
        OnlyScreen("Store");
        Assert.True(Shown("CashPanel"));
        Get<UIScreensHandler>("Canvas").setScreen(2);
        Do("click LevelSelection LevelClicked 3");
        // The command runs without a frame, so the Loading screen and the hidden panels are
        // checked before the scene changes on the next frame.
        Program.Command("click LevelSelection startClicked");
        OnlyScreen("Loading");
        Assert.False(Any("CashPanel").activeSelf);
        Assert.False(Shown("Objs_toShow"));
        Engine.Frame();
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(2, Game_Controller.Instance.LevelNo);
    }
}
