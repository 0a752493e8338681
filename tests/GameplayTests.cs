/*
 * Drives the game's levels frame by frame through helpers inherited from Play. Each test starts
 * with Level, which hands back the Game_Controller. It then sends string commands to Do, such as
 * "click Game_Controller Call_LockAgain" or "hit Player Jaw", and lets game time pass with Wait or
 * Until. Finally it reads the outcome back through Text, Shown, Get and PlayerPrefs. PlayerPrefs
 * values set before Level shape the run, and assertions after a Wait check what a delay is
 * expected to change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    /// <summary>
    /// Game-over text expected when the countdown runs out; the keypad's third failure and the lock
    /// pick's timeout are expected to give this same text.
    /// </summary>
    const string TimeUp = "YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.";
    /// <summary>
    /// Game-over text expected after a camera detection, whether from Level_GameOver CAM or from
    /// entering Move after the cruisers were alerted.
    /// </summary>
    const string CamSeen = "THEIR SECURITY CAMERAS DETECTED YOU!,YOU CAN'T HIDE NOW.";

    /// <summary>
    /// One Btn_Press click per character, so "12345" is five separate clicks with the arguments 1
    /// to 5.
    /// </summary>
    static void Type(string keys)
    {
        foreach (char key in keys)
            Do("click CodePanel Btn_Press " + key);
    }

    /// <summary>
    /// Types the keys, presses Enter and lets 0.5 s pass so the keypad's answer is on screen; with
    /// "" it only presses Enter and waits.
    /// </summary>
    static void EnterCode(string keys)
    {
        Type(keys);
        Do("click CodePanel Enter_Pressed");
        Wait(0.5f);
    }

    [Fact]
    public void LevelStartsWithPlayerGuardsLockTimerAndTexts()
    {
        // Level 1 is expected as LevelNo 0: levels are counted from zero and the LevelNo text adds
        // one.
        Game_Controller gc = Level(1);
        Assert.Equal(0, gc.LevelNo);
        Assert.Equal(Any("Start1").transform.position, gc.Player.transform.position);
        Enemy_Behaviour[] guards = Guards();
        // Guards come back in scene order: guard 0 punches and walks between Move1_1 and Move1_2,
        // and only it is the first enemy; guard 1 swings a bat and idles at Guard1_2.
        Assert.Equal(new[] { "Punch", "BatAttack" }, guards.Select(g => g.Enemy_Attack));
        Assert.Equal(Any("Guard1_2").transform.position, guards[1].transform.position);
        Assert.Equal(Enemy_Behaviour.Enemy_StartState.Walk2D, guards[0].StartState);
        Assert.Equal(new[] { Any("Move1_1"), Any("Move1_2") }, guards[0].Enemy_Destinations);
        Assert.Equal(Enemy_Behaviour.Enemy_StartState.Idle, guards[1].StartState);
        Assert.Equal(new[] { true, false }, guards.Select(g => g.First_Enemy));
        Assert.All(guards, g => Assert.True(g.Enemy_E.activeInHierarchy));
        Assert.Equal(2, Get<Indicator>("Indicator").Enemies.Count);
        Assert.True(Shown("Passcode"));
        Assert.Equal(new Vector3(5f, -3.5f, -5f), Any("Passcode").transform.position);
        Assert.Equal("2", Text("GuardCount"));
        Assert.Equal("1", Text("LevelNo"));
        Assert.Equal("179 Secs", Text("Timer"));
        // Gadget, stealth and WC buttons stay hidden in mission one; the next test expects them in
        // mission two.
        Assert.False(Shown("Gadget"));
        Assert.False(Shown("Stealth_Btn"));
        Assert.False(Shown("WC_Btn"));
        Assert.False(Shown("Mission_Des"));
        // The mission description is expected only after a half-second delay, not on the first
        // frame.
        Wait(0.5f);
        Assert.True(Shown("Mission_Des"));
    }

    [Fact]
    public void MissionTwoLevelsComeAfterMissionOnesWithLaterButtons()
    {
        // Set before the level loads, since the buttons checked below are expected with a picked
        // weapon.
        PlayerPrefs.SetInt("WeaponPicked", 1);
        // Mission 2 level 1 is expected at LevelNo 15, shown as 16, right after mission one's
        // fifteen levels 0 to 14.
        Game_Controller gc = Level(1, 2);
        Assert.Equal(15, gc.LevelNo);
        Assert.Equal("16", Text("LevelNo"));
        Assert.Equal(Any("Start16").transform.position, gc.Player.transform.position);
        Assert.True(Shown("Gadget"));
        Assert.True(Shown("Stealth_Btn"));
        Assert.True(Shown("WC_Btn"));
    }

    [Fact]
    public void TimerAlarmsUnderTwentySecondsAndEndsTheGameAtZero()
    {
        Game_Controller gc = Level(1);
        Enemy_Behaviour[] guards = Guards();
        // From 179 Secs, reaching 19 Secs takes 160 s of game time, and 165 s leaves room. Below
        // 20 s the alarm sound and timer animation come on, and the idle guard runs while the
        // patrolling one does not.
        Until(() => Text("Timer") == "19 Secs", 165f);
        Assert.True(gc.GetComponent<AudioSource>().enabled);
        Assert.True(Get<Animator>("Timer").enabled);
        Assert.Equal("run", guards[1].GetComponent<Animator>().state);
        Assert.NotEqual("run", guards[0].GetComponent<Animator>().state);
        // 0 Secs comes 19 s later, and the game over is expected within about a second after it;
        // the failed panel follows 2 s on.
        Until(() => Text("Timer") == "0 Secs", 20f);
        Until(() => gc.GO_Chk, 1.05f);
        Assert.Equal(TimeUp, Text("GO_Msg"));
        Wait(2f);
        Assert.True(Shown("Lvl_Failed"));
    }

    [Fact]
    public void KeypadTakesFourKeysAndOpensOnTheRightCode()
    {
        Game_Controller gc = Level(1);
        // Get_Codes is expected to set the pass code, read back here as the digits to type.
        Do("click Game_Controller Get_Codes");
        string code = gc.PassCode.ToString();
        Do("open CodePanel");
        // Only four digits fit, so the fifth key is dropped. Enter's text turns green at four
        // digits and back to red at three after Back.
        Type("12345");
        Assert.Equal("1234", Text("Screen"));
        Assert.Equal(new Color(0f, 1f, 0f), Get<Text>("Enter").color);
        Do("click CodePanel Back_Pressed");
        Assert.Equal("123", Text("Screen"));
        Assert.Equal(new Color(1f, 0f, 0f), Get<Text>("Enter").color);
        // Completes 123 with a fourth digit that cannot match: 1, or 2 when the code itself is
        // 1231.
        Type(code == "1231" ? "2" : "1");
        // Enter is pressed twice in a row here, yet only one try is expected to be spent, so TRY :
        // 2 follows.
        Do("click CodePanel Enter_Pressed");
        EnterCode("");
        Assert.Equal("Access Denied", Text("Screen"));
        Assert.Equal("TRY : 2", Text("Chance"));
        // The denial is expected to clear from the screen within a second.
        Wait(1f);
        Assert.Equal("", Text("Screen"));
        // The right code opens PassDoor1 within 0.2 s, shows the laptop and continue panel, and
        // closes the keypad.
        EnterCode(code);
        Assert.Equal("Access Granted", Text("Screen"));
        Wait(0.2f);
        Assert.True(Get<Animator>("PassDoor1").enabled);
        Assert.True(Shown("Laptop"));
        Assert.True(Shown("Continue_Panel"));
        Assert.False(Shown("CodePanel"));
    }

    [Fact]
    public void ThirdWrongCodeEndsTheGameAndReopeningGivesThreeTries()
    {
        Game_Controller gc = Level(1);
        // A fixed code makes 1111 a certain miss.
        gc.PassCode = 1234;
        Do("open CodePanel");
        EnterCode("1111");
        // Closing and reopening the keypad is expected to restore all three tries.
        Do("close CodePanel");
        Do("open CodePanel");
        Assert.Equal("TRY : 3", Text("Chance"));
        EnterCode("1111");
        // Each one-second wait lets the previous denial clear before the next try.
        Wait(1f);
        EnterCode("1111");
        Wait(1f);
        // The third miss shows INTRUDER ALERT at once; the game over comes one second later with
        // the time-up text.
        EnterCode("1111");
        Assert.Equal("INTRUDER ALERT", Text("Screen"));
        Assert.False(gc.GO_Chk);
        Wait(1f);
        Assert.True(gc.GO_Chk);
        Assert.False(Shown("CodePanel"));
        Assert.Equal(TimeUp, Text("GO_Msg"));
    }

    [Fact]
    public void CoinsSkipEitherPuzzleOnlyWithFiveHundred()
    {
        Game_Controller gc = Level(1);
        // 499 is one coin short of the 500 a skip costs, so the skip is refused and nothing is
        // charged.
        PlayerPrefs.SetInt("Cash", 499);
        Do("open CodePanel");
        Do("click CodePanel EnoughCash");
        Assert.Equal("NOT ENOUGH COINS!", Text("CodeMsg"));
        Assert.Equal(499, PlayerPrefs.GetInt("Cash"));
        // 1000 coins pay for two skips of 500. The keypad skip shows the laptop, the hack skip
        // completes level 1, and 0 coins are left.
        PlayerPrefs.SetInt("Cash", 1000);
        Do("click CodePanel EnoughCash");
        Wait(0.2f);
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.True(Shown("Laptop"));
        Do("open ComputerHack");
        Do("click ComputerHack EnoughCash");
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.False(Shown("ComputerHack"));
        Assert.True(Shown("Laptop_Msg"));
        Assert.True(gc.Levels[0].GameComplete_Chk);
    }

    [Fact]
    public void ThreeCodesShowOneOfThemThePassCode()
    {
        Game_Controller gc = Level(1);
        Do("click Game_Controller Get_Codes");
        // All three codes show on screen and in the notes in the same order, and one of them is
        // the pass code; the PC message is gone within 3 s.
        string[] codes = Enumerable.Range(1, 3).Select(i => Text("CodeText" + i)).ToArray();
        Assert.All(Enumerable.Range(1, 3), i => Assert.True(Shown("Code" + i)));
        Assert.Contains(gc.PassCode.ToString(), codes);
        Assert.Equal(codes, Enumerable.Range(1, 3).Select(i => Text("CodeNote" + i)));
        Wait(3f);
        Assert.False(Shown("PC_Msg"));
    }

    [Fact]
    public void LaptopIsHackedByFiveStopsOnTheMiddleSlot()
    {
        Game_Controller gc = Level(2);
        Do("open ComputerHack");
        // Opening the hack the first time shows its tip and stores FirstTime_Hack as 1.
        Assert.True(Shown("HackTip"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime_Hack"));
        // Waits until reel 1's middle slot does not show its target, so the first stop is a miss.
        Until(() => Text("Reel1_2") != Text("Target1"), 1f);
        // A stop on the wrong symbol leaves the reel stopped with START on its button; the second
        // click sets it running again.
        Do("click ComputerHack Btn1_Click");
        Assert.Equal("START", Text("ReelBtnText1"));
        Do("click ComputerHack Btn1_Click");
        Assert.Equal("STOP", Text("ReelBtnText1"));
        // The reel moves on by two slots: the symbol that was in slot 0 is expected in the middle
        // slot 2 after 1.75 s.
        string[] reel = Enumerable.Range(0, 5).Select(i => Text("Reel1_" + i)).ToArray();
        Wait(1.75f);
        Assert.Equal(reel[0], Text("Reel1_2"));
        // Each reel is stopped once its middle slot matches its target. After all five, every
        // button reads HACKED and is locked, and level 2 is complete.
        for (int r = 1; r <= 5; r++)
        {
            Until(() => Text("Reel" + r + "_2") == Text("Target" + r), 3f);
            Program.Command("click ComputerHack Btn" + r + "_Click");
        }
        Assert.All(Enumerable.Range(1, 5), r => Assert.Equal("HACKED", Text("ReelBtnText" + r)));
        Assert.All(Enumerable.Range(1, 5), r => Assert.False(Get<Button>("ReelBtn" + r).interactable));
        Assert.False(Shown("ComputerHack"));
        Assert.True(Shown("Laptop_Msg"));
        Assert.True(gc.Levels[1].GameComplete_Chk);
        // With the hack done, entering Move is expected not to end the game.
        Do("enter Move Player");
        Assert.False(gc.GO_Chk);
    }

    [Fact]
    public void SolvedLockPlacesTheNextAndFreezesGuardsWhileAtALock()
    {
        Game_Controller gc = Level(1);
        // At a lock the player takes the lock's rotation, and the patrolling guard is expected to
        // stand still for a full second.
        Do("click Game_Controller Player_Lock_Rot P");
        Assert.Equal(Any("PasscodeLock1").transform.rotation, gc.Player.transform.rotation);
        Enemy_Behaviour walker = Guards()[0];
        Vector3 at = walker.transform.position;
        Wait(1f);
        Assert.Equal(at, walker.transform.position);
        // Solving the first lock places the laptop at (-5, -3.5, -5), across from the passcode's x
        // of 5. The level completes only on the second call.
        Do("click Game_Controller Call_LockAgain");
        Assert.True(Shown("Laptop"));
        Assert.Equal(new Vector3(-5f, -3.5f, -5f), Any("Laptop").transform.position);
        Assert.True(Shown("Locator"));
        Assert.True(Shown("Continue_Panel"));
        Assert.False(gc.Levels[0].GameComplete_Chk);
        // Closing the continue panel is expected to set the guards moving again.
        Do("click Game_Controller Close_ContinuePanel");
        Assert.False(Shown("Continue_Panel"));
        Wait(1f);
        Assert.NotEqual(at, walker.transform.position);
        Do("click Game_Controller Call_LockAgain");
        Assert.True(gc.Levels[0].GameComplete_Chk);
    }

    [Fact]
    public void ThirdLockAndUpperLevelsKeepTheLockHeight()
    {
        // On level 13 the locks keep height 1.5: the pick-up at (360, 1.5, -8), then the passcode
        // at (365, 1.5, -5), then the laptop. The third solve completes Levels[12], as the index
        // is the level minus one.
        Game_Controller gc = Level(13);
        Assert.Equal(new Vector3(360f, 1.5f, -8f), Any("LockPickUp").transform.position);
        Do("click Game_Controller Call_LockAgain");
        Assert.Equal(new Vector3(365f, 1.5f, -5f), Any("Passcode").transform.position);
        Do("click Game_Controller Call_LockAgain");
        Assert.True(Shown("Laptop"));
        Assert.False(gc.Levels[12].GameComplete_Chk);
        Do("click Game_Controller Call_LockAgain");
        Assert.True(gc.Levels[12].GameComplete_Chk);
    }

    [Fact]
    public void NoNextLockCompletesAtOnceWhenTheGuardsAreDown()
    {
        Game_Controller gc = Level(5);
        // With the guards marked as killed, level 5 completes on its single lock and plays
        // GC_Anim; the completed panel follows a second later.
        gc.Enemies_Killed = true;
        Do("click Game_Controller Call_LockAgain");
        Assert.True(gc.Levels[4].GameComplete_Chk);
        Assert.True(Shown("GC_Anim"));
        Wait(1f);
        Assert.True(Shown("Lvl_Completed"));
    }

    [Fact]
    public void KillingTheLastGuardCompletesTheLevelAndOpensTheNext()
    {
        Level(4);
        Enemy_Behaviour rifleman = Guards()[0];
        // Four right-hand hits kill the rifleman, and his rifle is expected one unit above where
        // he stood.
        for (int i = 0; i < 4; i++)
            Do("hit Enemy(Clone) mixamorig:RightHand");
        Assert.Equal("1", Text("Kills"));
        Assert.Equal(rifleman.transform.position + new Vector3(0f, 1f, 0f), GameObject.Find("Rifle(Clone)").transform.position);
        // After 1.6 s the dead guard is gone from both the guard list and the indicator.
        Wait(1.6f);
        Assert.Single(Guards());
        Assert.Single(Get<Indicator>("Indicator").Enemies);
        KillFirstGuard();
        Assert.Equal("2", Text("Kills"));
        // The completed panel waits 2.5 s after the last kill. Finishing mission one's level 4
        // stores 1_5 and sets timeScale to 0.
        Assert.False(Shown("Lvl_Completed"));
        Wait(2.5f);
        Assert.True(Shown("Lvl_Completed"));
        Assert.Matches(@"^\d+ Secs$", Text("Time"));
        Assert.Equal("1_5", PlayerPrefs.GetString("unlockedMissions"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void OwnedWeaponDropsCashAndReplayUnlocksNothing()
    {
        // With weapon 1 owned, the guard is expected to drop cash rather than a bat.
        PlayerPrefs.SetInt("Weapon", 1);
        Level(2, 1, "1_3");
        KillFirstGuard();
        Assert.NotNull(GameObject.Find("Cash(Clone)"));
        Assert.Null(GameObject.Find("Bat(Clone)"));
        Do("click Game_Controller Call_LockAgain");
        KillFirstGuard();
        // Replaying level 2 with the progress "1_3" passed to Level is expected to leave it
        // unchanged.
        Wait(4f);
        Assert.True(Shown("Lvl_Completed"));
        Assert.Equal("1_3", PlayerPrefs.GetString("unlockedMissions"));
    }

    [Fact]
    public void MissionOnesLastLevelOpensMissionTwoOnce()
    {
        Level(15);
        // The first completion of level 15 opens mission two at 2_1. On the replay, with 2_4
        // stored, the progress must stay 2_4 and not fall back to 2_1.
        for (int replay = 0; replay < 2; replay++)
        {
            Do("click Game_Controller Call_LockAgain");
            Do("click Game_Controller Level_Complete");
            Wait(1f);
            Assert.Equal(replay == 0 ? "2_1" : "2_4", PlayerPrefs.GetString("unlockedMissions"));
            PlayerPrefs.SetString("unlockedMissions", "2_4");
            Do("click Game_Controller RestartBtn");
        }
    }

    [Fact]
    public void CompleteTimeCountsTheSecondsContinueAdded()
    {
        Level(4);
        // The game over comes at about 170 s, then a continue and both kills. The reported time is
        // expected between 170 and 200 s, so the seconds before the game over still count.
        Wait(170f);
        Do("click Game_Controller Level_GameOver ENEMY");
        Do("click Game_Controller Continue");
        KillFirstGuard();
        KillFirstGuard();
        Wait(2.5f);
        Assert.InRange(int.Parse(Text("Time").Split(' ')[0]), 170, 200);
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        Game_Controller gc = Level(1);
        // While paused the timer text stays the same over 5 s; Resume brings timeScale back to 1.
        Do("click Game_Controller Level_Paused");
        Assert.True(Shown("Lvl_Paused"));
        Assert.False(Shown("Gameplay_Panel"));
        string timer = Text("Timer");
        Wait(5f);
        Assert.Equal(timer, Text("Timer"));
        Do("click Game_Controller ResumeBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("Gameplay_Panel"));
        // Restart reloads Gameplay with a new controller and a full 179 s. Menu loads Menu, and
        // one GameController object is expected across these loads.
        Do("click Game_Controller RestartBtn");
        Assert.Equal("Gameplay", Scene);
        Assert.NotSame(gc, Game_Controller.Instance);
        Assert.Equal("179 Secs", Text("Timer"));
        Do("click Game_Controller MenuBtn");
        Assert.Equal("Menu", Scene);
        Assert.True(Shown("MainMenu"));
        Assert.Single(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name == "GameController");
    }

    [Fact]
    public void ContinueRevivesAndALaterFailureOrTimeOutEndsTheGameAgain()
    {
        Game_Controller gc = Level(1);
        // One jaw activation followed by one bite takes 10% health.
        Do("click Dog Active_Jaw");
        Do("hit Player Jaw");
        Assert.Equal("90%", Text("Health"));
        // After 165 s a guard game over. 100 coins are too few to continue; with 600, the continue
        // costs 500 and leaves 100.
        Wait(165f);
        PlayerPrefs.SetInt("Cash", 100);
        Do("click Game_Controller Level_GameOver ENEMY");
        Wait(2f);
        Assert.True(Shown("Lvl_Failed"));
        Assert.Equal("BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.", Text("GO_Msg"));
        Assert.Equal("100", Text("Cash_Txt"));
        Do("click Game_Controller Cash_Continue_Btn");
        Assert.Equal("SORRY,NOT ENOUGH CASH!", Text("Msg_Txt"));
        Assert.False(Shown("Continue"));
        PlayerPrefs.SetInt("Cash", 600);
        Do("click Game_Controller Cash_Continue_Btn");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        // Continue restores full health and sets the timer to 99 s. It reaches 19 s within 81 s
        // and sounds the alarm, and time runs out again 20 s later.
        Do("click Game_Controller Continue");
        Assert.False(Shown("Lvl_Failed"));
        Assert.Equal("100%", Text("Health"));
        Assert.Equal("99 Secs", Text("Timer"));
        Until(() => Text("Timer") == "19 Secs", 81f);
        Assert.True(gc.GetComponent<AudioSource>().enabled);
        Wait(20f);
        Assert.Equal(TimeUp, Text("GO_Msg"));
        Wait(2f);
        Assert.True(Shown("Lvl_Failed"));
    }

    [Fact]
    public void VideoContinueOnlyWithAShownVideo()
    {
        Level(1);
        // A video continue needs a rewarded video ready; without one the Continue panel stays
        // shut.
        Do("click Game_Controller Level_GameOver CAM");
        Wait(2f);
        Do("click Game_Controller Vid_Continue_Btn");
        Assert.False(Shown("Continue"));
        AdsManager.Instance.RewardedVideoReady = true;
        Do("click Game_Controller Vid_Continue_Btn");
        Assert.True(Shown("Continue"));
    }

    [Fact]
    public void LockPickTimeRunsOutOnceAndDoorsOpen()
    {
        Game_Controller gc = Level(3);
        // The lock pick allows 59 s. Once that runs out, the pin is marked false and the time-up
        // game over follows within 60 s.
        Assert.Equal("Remaining Time : 59", Text("LockTime"));
        Do("click Game_Controller Open_PickUPDoor");
        Do("click Game_Controller Open_PassDoor");
        Assert.True(Get<Animator>("PickUpDoor3").enabled);
        Assert.True(Get<Animator>("PassDoor3").enabled);
        Until(() => gc.GO_Chk, 60f);
        Assert.True(Get<Moving_Pin>("Pin").False_Lock);
        Assert.Equal(TimeUp, Text("GO_Msg"));
        Wait(2f);
        Assert.False(Shown("Lock"));
        Assert.True(Shown("Lvl_Failed"));
        // Continuing for 500 coins keeps the failed panel away for 2.5 s; a later camera game over
        // must log no exception.
        PlayerPrefs.SetInt("Cash", 500);
        Do("click Game_Controller Cash_Continue_Btn");
        Do("click Game_Controller Continue");
        Wait(2.5f);
        Assert.False(Shown("Lvl_Failed"));
        Do("click Game_Controller Level_GameOver CAM");
        Assert.DoesNotContain("Exception", Log(() => Wait(2f)));
        Assert.True(Shown("Lvl_Failed"));
        Assert.Equal(CamSeen, Text("GO_Msg"));
    }

    [Fact]
    public void GuardDogPatrolsChasesBitesAndDiesOfFourHits()
    {
        Game_Controller gc = Level(1);
        GameObject dog = Any("Dog");
        // After 2 s the dog stands at its first patrol point, then chases until its jaw collider
        // turns on 1.2 to 1.4 units from the player.
        Wait(2f);
        Assert.Equal(Any("DogPoint1").transform.position, dog.transform.position);
        Until(() => Get<BoxCollider>("Jaw").enabled, 10f);
        Assert.InRange(Vector3.Distance(dog.transform.position, gc.Player.transform.position), 1.2f, 1.4f);
        // Two hits during one jaw opening cost only 10%.
        Do("hit Player Jaw");
        Do("hit Player Jaw");
        Assert.Equal("90%", Text("Health"));
        // One hit each from both hands, the bar and a bullet kills the dog: its collider turns off
        // and it is gone within 2.5 s.
        foreach (string from in new[] { "mixamorig:RightHand", "mixamorig:LeftHand", "Bar", "Bullet(Clone)" })
            Do("hit Dog " + from);
        Assert.False(dog.GetComponent<BoxCollider>().enabled);
        Wait(2.5f);
        Assert.Null(GameObject.Find("Dog"));
    }

    [Fact]
    public void BitesDownToZeroEndTheGame()
    {
        Game_Controller gc = Level(1);
        // Ten bites of 10% each bring health to 0% and end the game with the guards' message.
        for (int bite = 0; bite < 10; bite++)
        {
            Do("click Dog Active_Jaw");
            Do("hit Player Jaw");
        }
        Assert.Equal("0%", Text("Health"));
        Assert.Equal("BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.", Text("GO_Msg"));
    }

    [Fact]
    public void NamedDoorsOpenOnTheirLevels()
    {
        // On mission 3 level 2, doors 1 and 2 open within 1.6 s and door 3 stays shut;
        // Door_NavMeshObstacle turns on carving for door 1's obstacle.
        Level(3, 2);
        Wait(1.6f);
        Assert.True(Get<Animator>("Door (1)").enabled);
        Assert.True(Get<Animator>("Door (2)").enabled);
        Assert.False(Get<Animator>("Door (3)").enabled);
        Get<DoorController>("Door (1)").Door_NavMeshObstacle();
        Assert.True(Get<NavMeshObstacle>("Door (1) Obstacle").carving);
    }

    [Fact]
    public void TipsMessagesCruisersAndCameras()
    {
        Game_Controller gc = Level(1);
        // Each call is made once. The cash message hides after 1.5 s, Gameplay shows until 2 s,
        // TipText is gone by 7.5 s and StealthTip1 by 8 s; the cruisers' colliders are off at
        // once.
        foreach (string call in new[] { "Show_Tip", "StealthTip", "Cash_Picked", "Call_Animation", "Alert_AllCrusiers" })
            Do("click Game_Controller " + call);
        Assert.True(Shown("TipText"));
        Assert.True(Shown("StealthTip1"));
        Assert.True(Shown("Cash_Msg"));
        Assert.False(Get<BoxCollider>("Cruiser").enabled);
        Assert.False(Get<BoxCollider>("CruiserView").enabled);
        Wait(1.5f);
        Assert.False(Shown("Cash_Msg"));
        Assert.True(Shown("Gameplay"));
        Wait(0.5f);
        Assert.False(Shown("Gameplay"));
        Wait(5.5f);
        Assert.False(Shown("TipText"));
        Assert.True(Shown("StealthTip1"));
        Wait(0.5f);
        Assert.False(Shown("StealthTip1"));
        // A second Show_Tip does not bring the tip back; entering Move after the cruiser alert
        // gives the camera game over.
        Do("click Game_Controller Show_Tip");
        Assert.False(Shown("TipText"));
        Do("enter Move Player");
        Assert.Equal(CamSeen, Text("GO_Msg"));
    }

    [Fact]
    public void SoundAndMusicPlayByDefaultAndNotWhenOff()
    {
        // Runs twice from a fresh start. With setSound and setMusic given 0, the music loops and
        // opening the keypad plus one key gives two Click sounds on the controller and one on the
        // keypad; with 1 all is silent.
        for (int off = 0; off < 2; off++)
        {
            Fresh();
            Constants.setSound(off);
            Constants.setMusic(off);
            Level(1);
            AudioSource kept = Get<AudioSource>("GameController");
            Do("open CodePanel");
            Type("1");
            Assert.Equal(off == 0, kept.isPlaying && kept.loop && kept.clip.name == "InGameMusic");
            Assert.Equal(off == 0 ? 2 : 0, kept.played.Count(c => c.name == "Click"));
            Assert.Equal(off == 0 ? 1 : 0, Get<AudioSource>("CodePanel").played.Count);
        }
    }
}
