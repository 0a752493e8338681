// The engine's part: the build list of the game's scenes, made in code as the engine would load
// them from its scene files, with the fields the scripts use wired. No art: every object is a
// blank placeholder with the components the scripts ask for.
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Level_Design = Game_Controller.Level_Design;
using Lock = Game_Controller.Level_Design.Lock_Term;

/// <summary>
/// Each builder only creates and wires objects and their components. Engine decides when a
/// registered builder runs.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Menu is added before Gameplay, the order the build list is given in.
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Gameplay", Gameplay);
    }

    /// <summary>
    /// An inactive object hides its whole subtree, so an active child under an inactive parent is
    /// still not active in the hierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static GameObject Point(string name, GameObject parent, float x, float y, float z, float turn = 0f)
    {
        // The position is set after parenting and is in world space. A Point's coordinates are
        // therefore absolute, not offsets from its parent.
        GameObject g = Obj(name, parent);
        g.transform.position = new Vector3(x, y, z);
        // Turn is a yaw about the vertical axis, in degrees.
        g.transform.rotation = Quaternion.Euler(0f, turn, 0f);
        return g;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Each clip only has its name set, and the clips come back in the order given.
    /// </summary>
    static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip { name = n }).ToArray(); }

    static Button Btn(string name, GameObject parent)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Image>();
        return g.AddComponent<Button>();
    }

    static GameObject Door(string name, GameObject parent = null)
    {
        GameObject door = Obj(name, parent);
        // Every door starts with its Animator turned off.
        door.AddComponent<Animator>().enabled = false;
        return door;
    }

    static void Menu()
    {
        // The GameController object carries the kept GameController, sound, mission selection and
        // ads scripts. It also carries the AudioSource that SoundController fetches for both its
        // clips.
        GameObject keeper = Obj("GameController");
        GameController game = keeper.AddComponent<GameController>();
        game.soundController = keeper.AddComponent<SoundController>();
        game.soundController.ButtonClip = Clips("Click")[0];
        game.soundController.InGameMusic = Clips("InGameMusic")[0];
        keeper.AddComponent<MissionSelectionUI>();
        keeper.AddComponent<AdsManager>();
        keeper.AddComponent<AudioSource>();

        GameObject objsToShow = Obj("Objs_toShow");
        GameObject canvas = Obj("Canvas");
        UIScreensHandler screens = canvas.AddComponent<UIScreensHandler>();
        // These indices match UIScreensHandler's screen numbers. Only index 0, the main menu,
        // starts active.
        string[] names = { "MainMenu", "MissionSelection", "LevelSelection", "Settings", "Exit", "Loading", "Store", "Reward" };
        screens.Screens = names.Select((n, i) => Obj(n, canvas, i == 0)).ToArray();
        // CashPanel sits under Store (index 6) and starts hidden.
        screens.CashPanel = Obj("CashPanel", screens.Screens[6], false);

        GameObject main = screens.Screens[0];
        MainMenuUIController menu = main.AddComponent<MainMenuUIController>();
        // Btns[1] is RemoveAds, which is also stored as remove_ads.
        menu.Btns = new[] { Btn("UnlockAllLevels", main), Btn("RemoveAds", main), Btn("NoAdsPack", main) };
        menu.remove_ads = menu.Btns[1].gameObject;
        menu.coinsText = Txt("Coins", main);
        menu.watchVdoBtn = Btn("WatchVideo", main).image;
        menu.Objs_toShow = objsToShow;
        menu.MoreGames_Prefeb = Obj("MoreGames", main, false);
        menu.RateUsPopUp = Obj("RateUs", main, false);
        menu.refDailySpin = Obj("DailySpin", main, false);
        menu.VideoUnAvailable = Obj("VideoUnAvailable", main, false);
        menu.ref_FreeCash = Obj("FreeCash", main, false);
        // The mission buttons have no listeners. A console click reaches MissionClicked on the
        // GameController object instead.
        Btn("Mission1", screens.Screens[1]);
        Btn("Mission2", screens.Screens[1]);

        GameObject levels = screens.Screens[2];
        LevelSelectionUI select = levels.AddComponent<LevelSelectionUI>();
        // Both collections follow the 15 stages by position.
        select.stagesArray = new GameObject[15];
        select.LevelsReward = new List<int>();
        for (int i = 1; i <= 15; i++)
        {
            GameObject stage = Obj("Stage" + i, levels);
            Obj("Highlight" + i, stage, false);
            // Each slot holds a stage's LockCover, not the stage: slot 0 is LockCover1 under
            // Stage1.
            select.stagesArray[i - 1] = Obj("LockCover" + i, stage);
            // The reward grows with the stage number: stage 3 gives 300.
            select.LevelsReward.Add(100 * i);
        }
        select.coins = Txt("LevelCoins", levels);
        select.RewardPanel = Obj("RewardPanel", levels, false);
        // These texts sit under the hidden RewardPanel, so they stay inactive in the hierarchy
        // until it opens.
        select.RewardText = Txt("RewardText", select.RewardPanel);
        select.ShipsText = Txt("GuardsToKill", select.RewardPanel);
        select.HeliText = Txt("Heli", select.RewardPanel);
        select.Objs_toShow = objsToShow;
        select.comingSoon = Obj("ComingSoon", levels, false);
        select.LevelUp = Obj("LevelUp", levels, false);
        select.LevelFail = Obj("LevelFail", levels, false);
    }

    static void Gameplay()
    {
        GameObject controller = Obj("Game_Controller");
        Game_Controller gc = controller.AddComponent<Game_Controller>();
        AudioSource alarm = controller.AddComponent<AudioSource>();
        alarm.clip = Clips("Alarm")[0];
        // The alarm has its clip but stays disabled.
        alarm.enabled = false;

        // Prefabs are active objects under an inactive root: they never run, and copies come out active.
        GameObject prefabs = Obj("Prefabs", null, false);
        // The Enemy template is tagged "Enemy" and gets a hidden Enemy_E child.
        gc.Enemy = Obj("Enemy", prefabs);
        gc.Enemy.tag = "Enemy";
        gc.Enemy.AddComponent<Enemy_Behaviour>().Enemy_E = Obj("Enemy_E", gc.Enemy, false);
        gc.Enemy.AddComponent<Animator>();
        gc.Enemy.AddComponent<NavMeshAgent>();
        gc.Enemy.AddComponent<BoxCollider>();
        // Drop order is Bat, Pistol, Rifle, Ammo, Cash.
        gc.Drop_Objs = new[] { "Bat", "Pistol", "Rifle", "Ammo", "Cash" }.Select(n => Obj(n, prefabs)).ToArray();

        // The Player is a root object tagged "Player". Its limbs are children, so their
        // transform.root carries that tag, which Enemy_Behaviour and CCTV_CAM both check.
        gc.Player = Obj("Player");
        gc.Player.tag = "Player";
        gc.Player.AddComponent<Player_BehaviourController>();
        gc.Player.AddComponent<Animator>();
        gc.Player.AddComponent<BoxCollider>();
        // The limb names match Enemy_Behaviour's hit check: a hand costs a guard 25 health and Bar
        // costs 30.
        foreach (string limb in new[] { "mixamorig:RightHand", "mixamorig:LeftHand", "Bar" })
            Obj(limb, gc.Player).AddComponent<BoxCollider>();
        // A bullet in flight, as the player's gun fires them.
        Obj("Bullet(Clone)").AddComponent<BoxCollider>();

        GameObject ui = Obj("GameCanvas");
        GameObject hud = gc.Gameplay_Panel = Obj("Gameplay_Panel", ui);
        // The order is Kills, LevelNo, Health, Timer. Only Timer, index 3, gets a disabled
        // Animator on the next line.
        gc.GameUI_Texts = new[] { Txt("Kills", hud, "0"), Txt("LevelNo", hud), Txt("Health", hud, "100%"), Txt("Timer", hud) };
        gc.GameUI_Texts[3].gameObject.AddComponent<Animator>().enabled = false;
        gc.T_E = Txt("GuardCount", hud);
        gc.WC_Btn = Obj("WC_Btn", hud, false);
        gc.Stealth_Btn = Obj("Stealth_Btn", hud);
        gc.Gadget = Obj("Gadget", hud);
        gc.JoyPad = Obj("JoyPad", hud);
        gc.Locator = Obj("Locator", hud, false);
        // Both stealth tips start hidden.
        gc.Stealth_TImages = new[] { Obj("StealthTip1", hud, false), Obj("StealthTip2", hud, false) };
        gc.Gameplay = Obj("Gameplay", ui);
        gc.Lvl_Completed = Obj("Lvl_Completed", ui, false);
        gc.T = Txt("Time", gc.Lvl_Completed);
        gc.Acc = Txt("Accuracy", gc.Lvl_Completed);
        gc.Lvl_Failed = Obj("Lvl_Failed", ui, false);
        gc.GO_Msg = Txt("GO_Msg", gc.Lvl_Failed);
        gc.Cash_Txt = Txt("Cash_Txt", gc.Lvl_Failed);
        gc.Msg_Txt = Txt("Msg_Txt", gc.Lvl_Failed);
        gc.Xp_Img = Obj("Xp", gc.Lvl_Failed).AddComponent<Image>();
        // Video and cash continue start visible; plain Continue starts hidden.
        gc.ContinueBtns = new[] { Obj("Vid_Continue", gc.Lvl_Failed), Obj("Cash_Continue", gc.Lvl_Failed), Obj("Continue", gc.Lvl_Failed, false) };
        gc.Lvl_Paused = Obj("Lvl_Paused", ui, false);
        gc.GO_Img = new[] { Obj("GO_Img", ui, false) };
        gc.GC_Anim = Obj("GC_Anim", ui, false);
        gc.GCA_Part = new[] { Obj("GCA_Part1", ui, false), Obj("GCA_Part2", ui, false), Obj("GCA_Part3", ui, false) };
        gc.Fader = Obj("Fader", ui);
        gc.Continue_Panel = Obj("Continue_Panel", ui, false);
        gc.Mission_Des = Obj("Mission_Des", ui, false);
        gc.TipText = Obj("TipText", ui, false);
        gc.Cash_Msg = Obj("Cash_Msg", ui, false);
        gc.PC_Msg = Obj("PC_Msg", ui, false);
        // There are six passcode texts. Slots 0 to 2 sit in the hidden Code images under PC_Msg,
        // and slots 3 to 5 are notes on the HUD. For example, i = 1 fills slot 1 with CodeText2
        // and slot 4 with CodeNote2.
        gc.Passcode_imgs = new GameObject[3];
        gc.Passcode_Texts = new Text[6];
        for (int i = 0; i < 3; i++)
        {
            gc.Passcode_imgs[i] = Obj("Code" + (i + 1), gc.PC_Msg, false);
            gc.Passcode_Texts[i] = Txt("CodeText" + (i + 1), gc.Passcode_imgs[i]);
            gc.Passcode_Texts[i + 3] = Txt("CodeNote" + (i + 1), hud);
        }
        gc.Tutorial_Panel = Obj("Tutorial", ui);
        // All three tutorial panels start hidden. Active_Panel3 shows Panels[2], which is
        // Tutorial3.
        gc.Tutorial_Panel.AddComponent<MainTutorial>().Panels = new[] { Obj("Tutorial1", gc.Tutorial_Panel, false), Obj("Tutorial2", gc.Tutorial_Panel, false), Obj("Tutorial3", gc.Tutorial_Panel, false) };
        gc.Cam = Obj("MainCamera");
        gc.indicat = Obj("Indicator", ui);
        gc.indicat.AddComponent<Indicator>();
        // LockTrigger is a hidden root object.
        gc.Lock_Scene_Changer = Obj("LockTrigger", null, false);
        // Lock and Lk both point to the same object.
        gc.Lock = gc.Lk = Obj("Lock");
        gc.F_Lock = Obj("Pin", gc.Lock);
        gc.F_Lock.AddComponent<Moving_Pin>();
        gc.Lock_Txt = Txt("LockTime", gc.Lock);

        // The Cruiser and its CruiserView child both carry colliders.
        // Enemy_FrontView.Kill_Colliders turns off both, because GetComponentsInChildren includes
        // the object's own.
        GameObject cruiser = Obj("Cruiser");
        cruiser.AddComponent<Enemy_FrontView>();
        cruiser.AddComponent<BoxCollider>();
        Obj("CruiserView", cruiser).AddComponent<BoxCollider>();
        gc.P_Cruiser = new[] { cruiser };
        // The CCTV camera is the object named "Move", tagged "Cam". "enter Move Player" hands it
        // the Player's collider; the Player's root tag is "Player", so the level ends unless
        // Hack_Cam ran first.
        GameObject cam = Obj("Move");
        cam.tag = "Cam";
        cam.AddComponent<CCTV_CAM>();
        cam.AddComponent<BoxCollider>();

        // The code panel starts hidden, so its children are inactive in the hierarchy though
        // active themselves.
        CodePanel code = Obj("CodePanel", ui, false).AddComponent<CodePanel>();
        code.gameObject.AddComponent<AudioSource>();
        code.Screen_Txt = Txt("Screen", code.gameObject);
        code.Chance_Txt = Txt("Chance", code.gameObject);
        code.Enter_Txt = Txt("Enter", code.gameObject, "ENTER");
        code.Msg = Txt("CodeMsg", code.gameObject);
        code.OtherObjs = new[] { Obj("PassGranted", ui, false) };
        code.P_imgs = new[] { Obj("Keypad_Img", code.gameObject) };
        code.ContinueBtns = new[] { Obj("Code_Video", code.gameObject, false), Obj("Code_Cash", code.gameObject, false) };
        // The sound order is Key, Full, Enter, Granted, Denied, Intruder.
        code.Panel_Sounds = Clips("Key", "Full", "Enter", "Granted", "Denied", "Intruder");

        ComputerHack hack = Obj("ComputerHack", ui, false).AddComponent<ComputerHack>();
        hack.gameObject.AddComponent<AudioSource>();
        // Five reels, each with five texts, plus a target text and a STOP button per reel.
        Text[][] reels = new Text[5][];
        Text[] targets = new Text[5], labels = new Text[5];
        hack.Btn = new Button[5];
        for (int r = 0; r < 5; r++)
        {
            // ToArray runs the lambda at once, so every name uses the current r: r = 0 gives
            // Reel1_0 to Reel1_4.
            reels[r] = Enumerable.Range(0, 5).Select(i => Txt("Reel" + (r + 1) + "_" + i, hack.gameObject)).ToArray();
            targets[r] = Txt("Target" + (r + 1), hack.gameObject);
            hack.Btn[r] = Btn("ReelBtn" + (r + 1), hack.gameObject);
            labels[r] = Txt("ReelBtnText" + (r + 1), hack.Btn[r].gameObject, "STOP");
        }
        (hack.T1, hack.T2, hack.T3, hack.T4, hack.T5) = (reels[0], reels[1], reels[2], reels[3], reels[4]);
        (hack.T1_C, hack.T2_C, hack.T3_C, hack.T4_C, hack.T5_C) = (targets[0], targets[1], targets[2], targets[3], targets[4]);
        (hack.Btn1_T, hack.Btn2_T, hack.Btn3_T, hack.Btn4_T, hack.Btn5_T) = (labels[0], labels[1], labels[2], labels[3], labels[4]);
        hack.Msg = Txt("HackMsg", hack.gameObject);
        hack.ContinueBtns = new[] { Obj("Hack_Video", hack.gameObject, false), Obj("Hack_Cash", hack.gameObject, false) };
        hack.G = Obj("Hack_G", ui, false);
        hack.O = Obj("Hack_O", ui, false);
        hack.Tip = Obj("HackTip", hack.gameObject, false);
        hack.Laptop_MSg = Obj("Laptop_Msg", ui, false);
        // The sound order is Click, Wrong, Right.
        hack.Sounds = Clips("Click", "Wrong", "Right");

        // The dog patrols near level 1's start, close enough to notice the player there.
        GameObject dog = Point("Dog", null, 0f, 0f, 10f);
        DogBehaviour d = dog.AddComponent<DogBehaviour>();
        dog.AddComponent<Animation>();
        dog.AddComponent<NavMeshAgent>();
        dog.AddComponent<BoxCollider>();
        dog.AddComponent<AudioSource>();
        // The dog starts in its Walking behaviour.
        d.SB = DogBehaviour.StartBehviour.Walking;
        d.BloodEffect = Obj("Blood", dog);
        d.BloodEffect.AddComponent<ParticleSystem>();
        d.Jaw = Obj("Jaw", dog).AddComponent<BoxCollider>();
        // The jaw collider starts off. A bite counts only once this collider is on, and the
        // player's handler turns it off again after each bite.
        d.Jaw.enabled = false;
        // The first destination is the dog's own spot; the second is 6 units nearer the start.
        d.Des = new[] { Point("DogPoint1", null, 0f, 0f, 10f), Point("DogPoint2", null, 0f, 0f, 4f) };
        d.DogSounds = Clips("Bark", "Bite", "Whine", "Die");

        // Each door gets a disabled Animator, a DoorController and a child named "<name> Obstacle"
        // holding a NavMeshObstacle.
        foreach (string name in new[] { "Door", "Door (1)", "Door (2)", "Door (3)", "Door (4)", "Door (5)", "Door (7)", "Door (8)", "Door (9)", "Door (13)", "Door123" })
        {
            GameObject door = Door(name);
            door.AddComponent<DoorController>();
            Obj(name + " Obstacle", door).AddComponent<NavMeshObstacle>();
        }
        // Builds 25 levels, passing indices 0 to 24 to Level.
        gc.Levels = Enumerable.Range(0, 25).Select(Level).ToArray();
    }

    /// <summary>Levels 0 to 14 are mission 1's, 15 to 24 mission 2's, each in its own area.</summary>
    static Level_Design Level(int index)
    {
        // The level name is 1-based. Each area is shifted 30 units along x: index 2, Level 3, sits
        // at x = 60.
        string n = (index + 1).ToString();
        float x = 30f * index;
        GameObject root = Obj("Level" + n);
        Lock[][] locks =
        {
            new[] { Lock.Passcode, Lock.Laptop, Lock.None },
            new[] { Lock.Laptop, Lock.None, Lock.None },
            new[] { Lock.LockPickUp, Lock.Passcode, Lock.Laptop },
            new[] { Lock.None, Lock.None, Lock.None },
            new[] { Lock.Passcode, Lock.None, Lock.None },
        };
        // The lock pattern repeats every five levels: index 7 gives 7 % 5 = 2, so LockPickUp,
        // Passcode, Laptop.
        Lock[] l = locks[index % 5];
        // The attacks cycle every four levels. Guard 1 uses index % 4 and guard 2 the next one:
        // index 5 gives Knife and Pistol.
        string[] attacks = { "Unarmed", "Knife", "Pistol", "Rifle" };
        return new Level_Design
        {
            Level_name = "Level " + n,
            E_NotAlert = 1,
            Tip = Obj("Tip" + n, root, false),
            PlayerStartPosition = Point("Start" + n, root, x, 0f, 0f),
            Passcode_Door = Point("PasscodeLock" + n, root, x + 5f, 1.5f, -5f, 90f),
            Laptop_Access = Point("LaptopLock" + n, root, x - 5f, 1.5f, -5f, 180f),
            LockPickUp_Door = Point("LockPickUpLock" + n, root, x, 1.5f, -8f, 270f),
            Door_forPickuP = Door("PickUpDoor" + n, root),
            Doorfor_Pass = Door("PassDoor" + n, root),
            First_Lock = l[0],
            Sec_Lock = l[1],
            Third_Lock = l[2],
            GameComplete_Chk = l[0] == Lock.None,
            EnemyPostions = new[] { Point("Guard" + n + "_1", root, x + 10f, 0f, 10f), Point("Guard" + n + "_2", root, x - 10f, 0f, 10f) },
            E_Pos = new[]
            {
                new Game_Controller.Enemy_Move_Points { Walk = true, AttackType = attacks[index % 4], Move_Pos = new[] { Point("Move" + n + "_1", root, x + 10f, 0f, 10f), Point("Move" + n + "_2", root, x + 20f, 0f, 10f) } },
                new Game_Controller.Enemy_Move_Points { AttackType = attacks[(index + 1) % 4] },
            },
            ExtraObjs = new GameObject[0],
            Btns_ToTurnOff = new GameObject[0],
            Timer = 180f,
            Door_LockPick_Time = l.Contains(Lock.LockPickUp) ? 60f : 999f,
        };
    }
}
