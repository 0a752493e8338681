/*
 * Runs one gameplay level. Start picks a Levels entry from the saved "Level" value (offset by 15
 * for mission 2), places the player, turns per-level objects on or off, spawns and configures a
 * guard at each enemy position, and places the marker for the first lock. Update counts down the
 * level timer and, while Lk exists, a lock-pick timer, raising an alarm under 20 seconds and
 * ending the game at zero. Call_LockPoint and Call_LockAgain step LockCount through up to three
 * locks, and Enemy_Count ends the level after the last guard dies. The win, pause, fail and
 * continue paths switch UI panels, set Time.timeScale and notify AdsManager when it exists.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour
{
    /// <summary>
    /// Set in Start only while it is still null, so a later controller that starts while one is
    /// assigned leaves it unchanged.
    /// </summary>
    public static Game_Controller Instance;
    /// <summary>
    /// Zero-based index into Levels. With mission 2 the saved level is shifted by 15, so a saved
    /// Level of 3 gives index 17 instead of 2.
    /// </summary>
    public int LevelNo;
    public GameObject Player;
    public Level_Design[] Levels;
    public GameObject[] Drop_Objs;
    public GameObject[] P_Cruiser;
    public GameObject[] ContinueBtns;
    public GameObject[] Passcode_imgs;
    public GameObject[] Stealth_TImages;
    /// <summary>
    /// Slots used here: 0 shows the kill count, 1 the level number, 2 health and 3 the timer, whose
    /// Animator is switched on by the alarm.
    /// </summary>
    public Text[] GameUI_Texts;
    /// <summary>
    /// Get_Codes writes each code into slot i and slot i + 3, so this array needs at least three
    /// more entries than Passcode_imgs.
    /// </summary>
    public Text[] Passcode_Texts;
    public Text Acc;
    public Text T;
    public Text GO_Msg;
    public Text T_E;
    public Text Cash_Txt;
    public Text Msg_Txt;
    public Text Lock_Txt;
    /// <summary>
    /// Seconds left on the level clock. It starts at the level's Timer and keeps falling below zero
    /// once time runs out.
    /// </summary>
    private float TotalTime;
    /// <summary>
    /// Seconds left on the lock-pick clock. It starts at Door_LockPick_Time and only counts down in
    /// frames where Lk is set.
    /// </summary>
    private float LockTime;
    /// <summary>
    /// Total seconds that Continue has added to the level clock. The completion panel uses it to
    /// work out the time taken.
    /// </summary>
    private float Added_Time;
    /// <summary>
    /// Set when a clock reaches zero, so Update calls Level_GameOver once and not on every later
    /// frame.
    /// </summary>
    private bool Time_Chk;
    public bool Alarm_Chk;
    public bool Lock_Chk;
    /// <summary>
    /// Guards the one-time part of Level_GameOver. Continue clears it.
    /// </summary>
    public bool GO_Chk;
    public bool FoundCode_Chk;
    /// <summary>
    /// Set by the final kill in Enemy_Count. Call_LockAgain completes the level directly only when
    /// this is already true.
    /// </summary>
    public bool Enemies_Killed;
    public GameObject Enemy;
    public GameObject Lvl_Completed;
    public GameObject Lvl_Failed;
    public GameObject Lvl_Paused;
    public GameObject Gameplay_Panel;
    public GameObject Cam;
    public GameObject Pk_Msg;
    public GameObject Medkit;
    public GameObject indicat;
    public GameObject WC_Btn;
    public GameObject Cash_Msg;
    public GameObject Lock_Scene_Changer;
    public GameObject Tutorial_Panel;
    public GameObject TipText;
    public GameObject Fade_C;
    public GameObject GC_Anim;
    public GameObject Mission_Des;
    public GameObject Cam_HackMsg;
    public GameObject PC_Msg;
    private int EnemyKilled;
    private int Code;
    public GameObject[] All_Enemies;
    public GameObject[] GCA_Part;
    public GameObject[] GO_Img;
    public Image Xp_Img;
    /// <summary>
    /// The one code from Get_Codes that counts as correct. The other codes shown to the player are
    /// decoys.
    /// </summary>
    public int PassCode;
    /// <summary>
    /// Counts calls to Call_LockPoint, including the one in Start. Call_LockAgain reads it to
    /// choose the next lock.
    /// </summary>
    public int LockCount;
    public GameObject Gameplay;
    public GameObject Animations;
    public GameObject F_Lock;
    public GameObject C_Lock;
    public GameObject Fader;
    public GameObject Continue_Panel;
    public GameObject JoyPad;
    public GameObject Locator;
    public GameObject Stealth_Btn;
    public GameObject Gadget;
    public AudioClip GamePlayMusic;
    public AudioClip Alarm;
    public Material[] EnemyFace;
    public Material[] PrisonerFace;
    public GameObject Lock;
    public GameObject Lk;
    public int Menu_Num;
    private int MT;

    private void Start()
    {
        // The banner is hidden when gameplay starts. Every AdsManager call here is skipped when no
        // instance exists.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideBanner();
        }
        if (Instance == null)
        {
            Instance = this;
        }
        // LevelNo must be set before anything below indexes Levels.
        if (MissionSelectionUI.instance && MissionSelectionUI.instance.Mission_No == 2)
        {
            this.LevelNo = PlayerPrefs.GetInt("Level") - 1 + 15;
        }
        else
        {
            this.LevelNo = PlayerPrefs.GetInt("Level") - 1;
        }
        // Shown one-based, so index 0 appears as level 1.
        GameUI_Texts[1].text = (this.LevelNo + 1).ToString();
        if (Levels[this.LevelNo].ExtraObjs.Length != 0)
        {
            for (int i = 0; i <= Levels[this.LevelNo].ExtraObjs.Length - 1; i++)
            {
                Levels[this.LevelNo].ExtraObjs[i].SetActive(true);
            }
        }
        print(Levels[this.LevelNo].Btns_ToTurnOff.Length);
        if (Levels[this.LevelNo].Btns_ToTurnOff.Length != 0)
        {
            for (int i = 0; i <= Levels[this.LevelNo].Btns_ToTurnOff.Length - 1; i++)
            {
                Levels[this.LevelNo].Btns_ToTurnOff[i].SetActive(false);
            }
        }
        Player.transform.position = Levels[this.LevelNo].PlayerStartPosition.transform.position;
        Player.transform.rotation = Levels[this.LevelNo].PlayerStartPosition.transform.rotation;

        // Call_LockPoint also raises LockCount, even when First_Lock is None, so LockCount leaves
        // Start at 1.
        if (Lock_Scene_Changer != null)
        {
            Call_LockPoint(Levels[this.LevelNo].First_Lock);
        }
        TotalTime = Levels[this.LevelNo].Timer;
        LockTime = Levels[this.LevelNo].Door_LockPick_Time;
        // Shows the number of guards in the level.
        T_E.text = Levels[this.LevelNo].EnemyPostions.Length.ToString();
        // Spawns one guard per EnemyPostions entry. E_Pos is read with the same index, so it must
        // be at least as long.
        for (int j = 0; j <= Levels[this.LevelNo].EnemyPostions.Length - 1; j++)
        {
            // The guard is created under the spawn point's parent, given the spawn point's world
            // position and rotation, and then detached, so it keeps that world placement.
            GameObject guard = Instantiate(Enemy, Levels[this.LevelNo].EnemyPostions[j].transform.parent, false);
            guard.transform.position = Levels[this.LevelNo].EnemyPostions[j].transform.position;
            guard.transform.rotation = Levels[this.LevelNo].EnemyPostions[j].transform.rotation;
            guard.transform.parent = null;
            guard.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(true);
            // In level index 2 the first guard keeps Enemy_E switched off.
            if (this.LevelNo == 2 && j == 0)
            {
                guard.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(false);
            }
            // The attack type is matched as a string. "Knife" maps to Knife_Or_Rod, and any other
            // string leaves the prefab's EnemyType unchanged.
            switch (Levels[this.LevelNo].E_Pos[j].AttackType)
            {
                case "Unarmed":
                    guard.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Unarmed;
                    break;
                case "Knife":
                    guard.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
                    break;
                case "Pistol":
                    guard.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Pistol;
                    break;
                case "Rifle":
                    guard.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Rifle;
                    break;
            }
            bool walk = Levels[this.LevelNo].E_Pos[j].Walk;
            // A standing guard starts Idle. A walking guard gets a new array holding each of its
            // Move_Pos points as destinations.
            if (!walk)
            {
                guard.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Idle;
            }
            else
            {
                guard.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Walk2D;
                guard.GetComponent<Enemy_Behaviour>().Enemy_Destinations = new GameObject[Levels[this.LevelNo].E_Pos[j].Move_Pos.Length];
                for (int k = 0; k <= Levels[this.LevelNo].E_Pos[j].Move_Pos.Length - 1; k++)
                {
                    guard.GetComponent<Enemy_Behaviour>().Enemy_Destinations[k] = Levels[this.LevelNo].E_Pos[j].Move_Pos[k];
                }
            }
            // The first E_NotAlert guards are flagged First_Enemy. For example, a value of 2 flags
            // the guards at j = 0 and 1.
            if (j < Levels[this.LevelNo].E_NotAlert)
            {
                guard.GetComponent<Enemy_Behaviour>().First_Enemy = true;
            }
        }
        if (Levels[this.LevelNo].Prisoners != null)
        {
            Levels[this.LevelNo].Prisoners.SetActive(true);
        }
        if (Constants.isMusicOn() && SoundController.instance)
        {
            SoundController.instance.PlayInGameMusic();
        }

        // The weapon-change button appears only once the saved WeaponPicked value is at least 1.
        if (PlayerPrefs.GetInt("WeaponPicked", 0) >= 1)
        {
            WC_Btn.SetActive(true);
        }
        // Each level must assign Tip, because this is called without a null check.
        Levels[this.LevelNo].Tip.SetActive(true);
        if (this.LevelNo == 0)
        {
            Gadget.SetActive(false);
        }
        // The stealth button stays hidden for level indexes 0 to 3.
        if (this.LevelNo < 4)
        {
            Stealth_Btn.SetActive(false);
        }
        // Invoke runs on scaled time, so the mission description appears 0.5 seconds of game time
        // after Start.
        Invoke("Mission_Description", 0.5f);
    }
    public void Mission_Description()
    {
        Mission_Des.SetActive(true);
    }
    /// <summary>
    /// Called after a lock is solved. LockCount 1 moves on to Sec_Lock and 2 to Third_Lock, and 3
    /// or a None lock marks the level finished. Completion then waits for Enemies_Killed, or else
    /// the last kill triggers it later. For example, with Laptop first and Sec_Lock None, solving
    /// the laptop lands in case 1 and finishes the lock chain.
    /// </summary>
    public void Call_LockAgain()
    {
        switch (LockCount)
        {
            case 1:
                if (Levels[this.LevelNo].Sec_Lock != Level_Design.Lock_Term.None)
                {
                    Call_LockPoint(Levels[this.LevelNo].Sec_Lock);
                    Locator.SetActive(true);
                }
                else
                {
                    Levels[this.LevelNo].GameComplete_Chk = true;
                    if (Enemies_Killed)
                    {
                        Level_Complete();
                    }
                }
                break;
            case 2:
                if (Levels[this.LevelNo].Third_Lock != Level_Design.Lock_Term.None)
                {
                    Call_LockPoint(Levels[this.LevelNo].Third_Lock);
                    Locator.SetActive(true);
                }
                else
                {
                    Levels[this.LevelNo].GameComplete_Chk = true;
                    if (Enemies_Killed)
                    {
                        Level_Complete();
                    }
                }

                break;
            case 3:
                Levels[this.LevelNo].GameComplete_Chk = true;
                if (Enemies_Killed)
                {
                    Level_Complete();
                }
                break;
        }
        // Whatever the case, the player is set idle and the continue panel opens.
        Player.GetComponent<Player_BehaviourController>().Player_Idle();
        Open_ContinuePanel();
    }
    /// <summary>
    /// Moves Lock_Scene_Changer to the lock's x and z at a height of -3.5, names it after the lock
    /// kind and shows it. A None lock moves nothing but still counts.
    /// </summary>
    private void Call_LockPoint(Level_Design.Lock_Term LOCK)
    {
        switch (LOCK)
        {
            case Level_Design.Lock_Term.Laptop:
                Lock_Scene_Changer.transform.position = Levels[LevelNo].Laptop_Access.transform.position;
                // This assignment replaces the one on the line above, so only the fixed -3.5
                // height takes effect.
                Lock_Scene_Changer.transform.position = new Vector3(Levels[this.LevelNo].Laptop_Access.transform.position.x, -3.5f, Levels[this.LevelNo].Laptop_Access.transform.position.z);
                Lock_Scene_Changer.name = "Laptop";
                Lock_Scene_Changer.SetActive(true);
                break;
            case Level_Design.Lock_Term.Passcode:
                Lock_Scene_Changer.transform.position = Levels[LevelNo].Passcode_Door.transform.position;
                Lock_Scene_Changer.transform.position = new Vector3(Levels[this.LevelNo].Passcode_Door.transform.position.x, -3.5f, Levels[this.LevelNo].Passcode_Door.transform.position.z);
                Lock_Scene_Changer.name = "Passcode";
                Lock_Scene_Changer.SetActive(true);
                break;
            case Level_Design.Lock_Term.LockPickUp:
                Lock_Scene_Changer.transform.position = Levels[LevelNo].LockPickUp_Door.transform.position;
                Lock_Scene_Changer.transform.position = new Vector3(Levels[this.LevelNo].LockPickUp_Door.transform.position.x, -3.5f, Levels[this.LevelNo].LockPickUp_Door.transform.position.z);
                Lock_Scene_Changer.name = "LockPickUp";
                Lock_Scene_Changer.SetActive(true);
                break;
        }
        // Level indexes 12 and 15 use the lock object's own height instead of -3.5.
        if (this.LevelNo == 12 || this.LevelNo == 15)
        {
            Upper_Level(LOCK);
        }
        LockCount++;
    }
    private void Upper_Level(Level_Design.Lock_Term L)
    {
        switch (L)
        {
            case Level_Design.Lock_Term.Laptop:
                Lock_Scene_Changer.transform.position = new Vector3(Levels[this.LevelNo].Laptop_Access.transform.position.x, Levels[this.LevelNo].Laptop_Access.transform.position.y, Levels[this.LevelNo].Laptop_Access.transform.position.z);
                break;
            case Level_Design.Lock_Term.Passcode:
                Lock_Scene_Changer.transform.position = new Vector3(Levels[this.LevelNo].Passcode_Door.transform.position.x, Levels[this.LevelNo].Passcode_Door.transform.position.y, Levels[this.LevelNo].Passcode_Door.transform.position.z);
                break;
            case Level_Design.Lock_Term.LockPickUp:
                Lock_Scene_Changer.transform.position = new Vector3(Levels[this.LevelNo].LockPickUp_Door.transform.position.x, Levels[this.LevelNo].LockPickUp_Door.transform.position.y, Levels[this.LevelNo].LockPickUp_Door.transform.position.z);
                break;
        }
    }
    /// <summary>
    /// "L", "P" and "LP" turn the player to face the laptop, the passcode door or the pick-up door.
    /// Any other string leaves the rotation as it is, but enemies are still frozen.
    /// </summary>
    public void Player_Lock_Rot(string S)
    {
        switch (S)
        {
            case "L":
                Player.transform.rotation = Levels[this.LevelNo].Laptop_Access.transform.rotation;
                break;
            case "P":
                Player.transform.rotation = Levels[this.LevelNo].Passcode_Door.transform.rotation;
                break;
            case "LP":
                Player.transform.rotation = Levels[this.LevelNo].LockPickUp_Door.transform.rotation;
                break;
        }
        Stop_EnemiesOnLock();
    }
    /// <summary>
    /// Freezes every object tagged Enemy by disabling its Animator. Each such object needs an
    /// Animator. Close_ContinuePanel undoes this through Active_EnemiesOnLock.
    /// </summary>
    public void Stop_EnemiesOnLock()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            enemy.GetComponent<Animator>().enabled = false;
        }
    }
    public void Active_EnemiesOnLock()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            enemy.GetComponent<Animator>().enabled = true;
        }
    }
    public void StealthTip()
    {
        // Shows the stealth tip images and hides them 8 seconds of game time later. Each call
        // starts its own hide timer.
        foreach (GameObject image in Stealth_TImages)
        {
            image.SetActive(true);
        }
        StartCoroutine(Stop_StealthTips());
    }
    private IEnumerator Stop_StealthTips()
    {
        yield return new WaitForSeconds(8f);
        foreach (GameObject image in Stealth_TImages)
        {
            image.SetActive(false);
        }
    }
    public void Show_Tip()
    {
        print("I am GOGO");
        // The tip is shown only once across sessions, because the saved "Tip" flag is set to 1 the
        // first time.
        if (PlayerPrefs.GetInt("Tip", 0) == 0)
        {
            TipText.SetActive(true);
            PlayerPrefs.SetInt("Tip", 1);
            StartCoroutine(Stop_Tip());
        }
    }
    private IEnumerator Stop_Tip()
    {
        yield return new WaitForSeconds(7.5f);
        TipText.SetActive(false);
    }
    public void Alert_AllCrusiers()
    {
        for (int i = 0; i <= P_Cruiser.Length - 1; i++)
        {
            // Calls Kill_Colliders on every cruiser's Enemy_FrontView.
            P_Cruiser[i].GetComponent<Enemy_FrontView>().Kill_Colliders();
        }
    }
    /// <summary>
    /// With N spawn positions, the first N - 1 kills drop an item and the Nth kill ends the level.
    /// For example, with 4 guards, EnemyKilled values 0, 1 and 2 pass 3 &gt; EnemyKilled, and the
    /// fourth call takes the else branch. Each killed guard is removed from the indicator and
    /// destroyed 1.5 seconds later.
    /// </summary>
    public void Enemy_Count(GameObject E)
    {
        var E_B = E.GetComponent<Enemy_Behaviour>();
        if (Levels[this.LevelNo].EnemyPostions.Length - 1 > EnemyKilled)
        {
            EnemyKilled++;
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            StartCoroutine(Destroy_E(E));
            // Drop_Objs[4] drops for punchers, and for armed guards when the saved Weapon tier
            // already reaches that weapon (1 bat, 2 pistol, 3 rifle). Otherwise the weapon prefab
            // at index 0, 1 or 2 drops. Each drop is raised 1 unit, and an unknown attack name
            // drops nothing.
            switch (E_B.Enemy_Attack)
            {
                case "Punch":
                    GameObject drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    drop.transform.position += new Vector3(0f, 1f, 0f);
                    break;
                case "BatAttack":
                    if (PlayerPrefs.GetInt("Weapon", 0) >= 1)
                    {
                        drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        drop = Instantiate(Drop_Objs[0], E.transform.position, Quaternion.identity);
                    }
                    drop.transform.position += new Vector3(0f, 1f, 0f);
                    break;
                case "PistolFire":
                    if (PlayerPrefs.GetInt("Weapon", 0) >= 2)
                    {
                        drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        // The pistol pickup is turned 90 degrees about z.
                        drop = Instantiate(Drop_Objs[1], E.transform.position, Quaternion.Euler(0f, 0f, 90f));
                    }
                    drop.transform.position += new Vector3(0f, 1f, 0f);
                    break;
                case "RifleFire":
                    if (PlayerPrefs.GetInt("Weapon", 0) >= 3)
                    {
                        drop = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        drop = Instantiate(Drop_Objs[2], E.transform.position, Quaternion.identity);
                    }
                    drop.transform.position += new Vector3(0f, 1f, 0f);
                    break;
            }
        }
        else
        {
            EnemyKilled++;
            StartCoroutine(Destroy_E(E));
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            Enemies_Killed = true;
            // Level_Complete runs 3 seconds later and still needs GameComplete_Chk to be true.
            Invoke("Level_Complete", 3f);
        }
        Count_EnemyKilled();
    }
    /// <summary>
    /// Each passcode image gets a random code from 1111 to 9998, because the integer Random.Range
    /// excludes its maximum. A random index from 0 to 2 picks which code becomes PassCode, so with
    /// fewer than three images PassCode may keep its old value. Codes can repeat.
    /// </summary>
    public void Get_Codes()
    {
        PC_Msg.SetActive(true);
        int num = Random.Range(0, 3);
        for (int i = 0; i <= Passcode_imgs.Length - 1; i++)
        {
            Passcode_imgs[i].SetActive(true);
            Code = Random.Range(1111, 9999);
            Passcode_Texts[i].text = Code.ToString();
            Passcode_Texts[i + 3].text = Code.ToString();
            if (num == i)
            {
                PassCode = Code;
            }
        }
        FoundCode_Chk = true;
        StartCoroutine(Close_PCMsg());
    }
    private IEnumerator Close_PCMsg()
    {
        // The found-code message is hidden after 3 seconds of game time.
        yield return new WaitForSeconds(3f);
        PC_Msg.SetActive(false);
        StopCoroutine(Close_PCMsg());
    }
    private IEnumerator Tutorial()
    {
        yield return new WaitForSeconds(3f);
        // Opens the tutorial's third panel after 3 seconds.
        Tutorial_Panel.GetComponent<MainTutorial>().Active_Panel3();
    }
    private IEnumerator Destroy_E(GameObject En)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(En);
    }
    void Update()
    {
        // Uses scaled time, so the clock stops while timeScale is 0 during pause and on the end
        // panels.
        TotalTime -= Time.deltaTime;

        if (TotalTime >= 0)
        {
            GameUI_Texts[3].text = ((int)TotalTime).ToString() + " Secs";
            // The int cast truncates, so 19.9 seconds already counts as under 20. The alarm fires
            // once until Continue clears Alarm_Chk: every Enemy-tagged object gets Alert, the
            // timer text starts its animation and the alarm audio plays if sound is on.
            if ((int)TotalTime < 20 && !Alarm_Chk)
            {
                if (GameObject.FindGameObjectWithTag("Enemy") != null)
                {
                    All_Enemies = GameObject.FindGameObjectsWithTag("Enemy");
                    for (int i = 0; i <= All_Enemies.Length - 1; i++)
                    {
                        All_Enemies[i].SendMessage("Alert");
                    }
                }
                GameUI_Texts[3].GetComponent<Animator>().enabled = true;
                if (Constants.isSoundOn())
                {
                    gameObject.GetComponent<AudioSource>().enabled = true;
                }
                Alarm_Chk = true;
            }
        }
        else if (!Time_Chk)
        {
            // Reached on the first frame the clock drops below zero.
            Level_GameOver("TIME");
            Time_Chk = true;
        }
        // While Lk exists, the lock-pick countdown runs alongside the main timer and uses the same
        // Alarm_Chk and Time_Chk flags. Once either timer has raised its alarm or ended the game,
        // the other does neither. Lock_Chk keeps a run-out lock-pick clock from ending it again.
        if (Lk)
        {
            Debug.Log("Remaining Time" + LockTime);
            LockTime -= Time.deltaTime;
            if (LockTime >= 0)
            {
                Lock_Txt.text = "Remaining Time : " + ((int)LockTime).ToString();
                if ((int)LockTime < 20 && !Alarm_Chk)
                {
                    if (Constants.isSoundOn())
                    {
                        gameObject.GetComponent<AudioSource>().enabled = true;
                    }
                    Alarm_Chk = true;
                }
            }
            else if (!Time_Chk && !Lock_Chk)
            {
                // Lock_Chk makes the failure panel hide Lock when it appears.
                Lock_Chk = true;
                // The pin is marked as a false lock before the failure runs.
                F_Lock.GetComponent<Moving_Pin>().False_Lock = true;
                Level_GameOver("TIME");
                Time_Chk = true;
            }
        }

    }
    public void Level_GameOver_Text(string Msg)
    {
        // Fills in the failure reason for a given code. An unknown code keeps the previous
        // message.
        switch (Msg)
        {
            case "CAM":
                GO_Msg.text = "THEIR SECURITY CAMERAS DETECTED YOU!,YOU CAN'T HIDE NOW.";
                break;
            case "ENEMY":
                GO_Msg.text = "BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.";
                break;
            case "WINDOW":
                GO_Msg.text = "A GUARD SAW YOU FROM WINDOW AND CALLED FOR BACKUP.";
                break;
            case "TIME":
                GO_Msg.text = "YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.";
                break;
            case "LASER":
                GO_Msg.text = "YOU TOUCHED LASERS,USE LASER DETECTION GADGET TO FIND THEM.";
                break;
            case "FAILEDTOHACK":
                GO_Msg.text = "YOU FAILED TO HACK LASERS AND INSTEAD TRIGGERED AN ALARM.";
                break;
        }
    }
    public void Count_EnemyKilled()
    {
        GameUI_Texts[0].text = EnemyKilled.ToString();
    }
    public void Count_Health(float Life)
    {
        // A Life of 75 is shown as "75%".
        GameUI_Texts[2].text = Life.ToString() + "%";
    }
    /// <summary>
    /// Does nothing unless the level's GameComplete_Chk is set. Otherwise it hides the gameplay UI,
    /// plays GC_Anim, releases the player's input and silences the alarm audio. The panel appears
    /// one second later.
    /// </summary>
    public void Level_Complete()
    {
        if (Levels[this.LevelNo].GameComplete_Chk)
        {
            Gameplay_Panel.SetActive(false);
            StartCoroutine(Call_Lvl_Cpanel());
            GC_Anim.SetActive(true);
            Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
            gameObject.GetComponent<AudioSource>().enabled = false;
            // Finishing level index 14 saves unlockedMissions as "2_1" once, and the saved "Once"
            // flag stops this from being written again.
            if (this.LevelNo == 14 && PlayerPrefs.GetInt("Once", 0) == 0)
            {
                PlayerPrefs.SetString("unlockedMissions", "2_1");
                PlayerPrefs.SetInt("Once", 1);
            }
            if (Constants.isSoundOn())
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
            }
        }
    }
    private IEnumerator Game_Complete_Anim()
    {
        // Hides the player after 2 seconds, activates one of the first three GCA_Part entries at
        // random, and opens the completion panel 5 seconds after that.
        yield return new WaitForSeconds(2f);
        Player.SetActive(false);
        int num = Random.Range(0, 3);
        GCA_Part[num].SetActive(true);
        yield return new WaitForSeconds(5f);
        StartCoroutine(Call_Lvl_Cpanel());
    }
    private IEnumerator Call_Lvl_Cpanel()
    {
        // For example, with Timer 300, one Continue that lifted 60 seconds to 100 (Added_Time 40)
        // and 90 seconds left, the panel shows 250 Secs.
        yield return new WaitForSeconds(1f);
        GC_Anim.SetActive(false);
        // Time shown is the level's Timer, plus the seconds Continue added, minus what remains.
        T.text = ((int)(Levels[this.LevelNo].Timer + Added_Time - TotalTime)).ToString() + " Secs";
        // The accuracy shown is a random whole number from 70 to 89, not a measured value.
        Acc.text = Random.Range(70, 90).ToString() + "%";
        Lvl_Completed.SetActive(true);
        print("level completed");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameComplete();
        }
        // GameController is a different type from this Game_Controller, and it unlocks the next
        // stage.
        GameController.Instance.UnlockNextStage();
        // Freezes the game. RestartBtn and MenuBtn set timeScale back to 1 before loading a scene.
        Time.timeScale = 0f;
        Menu_Num++;
    }
    public void Level_Paused()
    {
        Gameplay_Panel.SetActive(false);
        Lvl_Paused.SetActive(true);
        // With timeScale at 0, Update's countdowns stop until ResumeBtn sets it back to 1.
        Time.timeScale = 0f;
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGamePause();
        }
    }
    /// <summary>
    /// The first call per life hides the gameplay UI, sets the message, shows saved Cash and Xp,
    /// shows GC_Anim after 0.75 seconds and shows the failure panel after 2 seconds. Every call
    /// shows GO_Img and, with sound on, leaves the audio enabled until Call_Lvl_Gpanel turns it
    /// off.
    /// </summary>
    public void Level_GameOver(string GO_MSGT)
    {
        if (!GO_Chk)
        {
            GO_Chk = true;
            Gameplay_Panel.SetActive(false);
            Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
            StartCoroutine(Call_Lvl_Gpanel());
            StartCoroutine(GO_Fader());
            Level_GameOver_Text(GO_MSGT);
            // Clears any earlier message, such as the not-enough-cash notice.
            Msg_Txt.text = string.Empty;
            Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
            Xp_Img.fillAmount = PlayerPrefs.GetFloat("Xp");
            if (Constants.isSoundOn())
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
            }
        }
        foreach (GameObject image in GO_Img)
        {
            image.SetActive(true);
        }
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
        }
    }
    private IEnumerator GO_Fader()
    {
        yield return new WaitForSeconds(0.75f);
        GC_Anim.SetActive(true);
    }
    private IEnumerator Call_Lvl_Gpanel()
    {
        yield return new WaitForSeconds(2f);
        foreach (GameObject image in GO_Img)
        {
            image.SetActive(true);
        }
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }
        Gameplay_Panel.SetActive(false);
        Lvl_Failed.SetActive(true);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameFail();
        }
        // Lock_Chk is set only by a lock-pick time-out.
        if (Lock_Chk)
        {
            Lock.SetActive(false);
        }
    }
    public void ResumeBtn()
    {
        Gameplay_Panel.SetActive(true);
        Lvl_Paused.SetActive(false);
        Time.timeScale = 1f;
    }
    public void RestartBtn()
    {
        Time.timeScale = 1f;
        // timeScale is reset first so the reloaded scene does not start frozen.
        SceneManager.LoadScene("GamePlay");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnReplayButton();
        }
    }
    public void MenuBtn()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnHomeButton();
        }
    }
    public void Vid_Continue_Btn()
    {
        // The video option hides itself. Continue is offered only when a rewarded video is
        // available, and it appears right after the show call without waiting for the video's
        // result.
        ContinueBtns[0].SetActive(false);
        if (AdsManager.Instance && AdsManager.Instance.hasUnityAds_RewardedVideo())
        {
            AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.addCoins, 100);
            Active_Continue_btn();
        }
    }
    public void Cash_Continue_Btn()
    {
        ContinueBtns[1].SetActive(false);
        // A continue costs 500 saved cash. When there is not enough, only the message changes and
        // the cash button stays hidden.
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
            Active_Continue_btn();
        }
        else
        {
            Msg_Txt.text = "SORRY,NOT ENOUGH CASH!";
        }
    }
    public void Active_Continue_btn()
    {
        ContinueBtns[2].SetActive(true);
        Msg_Txt.text = "PRESS CONTINUE BUTTON TO RETURN TO GAME";
    }
    /// <summary>
    /// The game-over, time-out and alarm flags are cleared, so a later failure or level time-out
    /// ends the game again.
    /// </summary>
    public void Continue()
    {
        GO_Chk = false;
        Time_Chk = false;
        Alarm_Chk = false;
        ContinueBtns[2].SetActive(false);
        Player.GetComponent<Player_BehaviourController>().Return_Back_toLife();
        // The camera gets "ReturnMode" through SendMessage.
        Cam.SendMessage("ReturnMode");
        Gameplay_Panel.SetActive(true);
        Lvl_Failed.SetActive(false);
        GameUI_Texts[3].GetComponent<Animator>().enabled = false;
        GC_Anim.SetActive(false);
        Time.timeScale = 1f;
        // If 100 seconds or fewer remain, the clock is raised to 100 and the added seconds are
        // recorded. For example, after a time-out at -0.3, Added_Time grows by 100.3. With more
        // than 100 seconds left, nothing is added.
        if (TotalTime <= 100f)
        {
            Added_Time += 100f - TotalTime;
            TotalTime = 100f;
        }
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
        Fader.SetActive(false);
    }
    public void Cash_Picked()
    {
        Cash_Msg.SetActive(true);
        StartCoroutine(Stop_CashMsg());
    }
    private IEnumerator Stop_CashMsg()
    {
        yield return new WaitForSeconds(1.5f);
        Cash_Msg.SetActive(false);
    }
    public void Call_Animation()
    {
        StartCoroutine(Call_Animations());
    }
    public IEnumerator Call_Animations()
    {
        yield return new WaitForSeconds(2f);
        Gameplay.SetActive(false);
    }
    public void Open_PickUPDoor()
    {
        if (Levels[this.LevelNo].Door_forPickuP != null)
        {
            // Opens the door by enabling its Animator, and only if the level assigns one.
            Levels[this.LevelNo].Door_forPickuP.GetComponent<Animator>().enabled = true;
        }
    }
    public void Open_PassDoor()
    {
        if (Levels[this.LevelNo].Doorfor_Pass != null)
        {
            Levels[this.LevelNo].Doorfor_Pass.GetComponent<Animator>().enabled = true;
        }
    }
    public void Open_ContinuePanel()
    {
        // The joystick is hidden while the continue panel is open and restored when it closes.
        JoyPad.SetActive(false);
        Continue_Panel.SetActive(true);
    }
    public void Close_ContinuePanel()
    {
        JoyPad.SetActive(true);
        MT++;
        // Unfreezes the guards that Player_Lock_Rot stopped.
        Active_EnemiesOnLock();
        Gameplay_Panel.SetActive(true);
        Continue_Panel.SetActive(false);
    }


    /// <summary>
    /// Per-guard setup, matched by index to EnemyPostions. Start reads AttackType as a string
    /// ("Unarmed", "Knife", "Pistol" or "Rifle") and uses Move_Pos as patrol points only when Walk
    /// is true.
    /// </summary>
    [System.Serializable]
    public class Enemy_Move_Points
    {
        public enum AT
        {
            Unarmed,
            Knife,
            Pistol,
            Rifle
        }


        public GameObject[] Move_Pos;

        public bool Walk;

        public string AttackType;
    }
    /// <summary>
    /// Per-level inspector data read by index LevelNo. A lock slot set to None ends the lock chain,
    /// Timer and Door_LockPick_Time are in seconds, and GameComplete_Chk starts true but can be
    /// changed in the inspector.
    /// </summary>
    [System.Serializable]
    public class Level_Design
    {
        public enum Lock_Term
        {
            None,
            Laptop,
            Passcode,
            LockPickUp
        }
        public string Level_name;
        /// <summary>
        /// Number of spawned guards, counted from the first, that get First_Enemy.
        /// </summary>
        public int E_NotAlert;
        public GameObject Tip;
        public GameObject Prisoners;
        public GameObject[] PlayerInJail_Pos;
        public GameObject PlayerStartPosition;
        public GameObject LockPickUp_Door;
        public GameObject Passcode_Door;
        public GameObject Laptop_Access;
        public GameObject Door_forPickuP;
        public GameObject Doorfor_Pass;
        public Lock_Term First_Lock;
        public Lock_Term Sec_Lock;
        public Lock_Term Third_Lock;
        public GameObject[] EnemyPostions;
        public GameObject[] ExtraObjs;
        public GameObject[] Btns_ToTurnOff;
        public Enemy_Move_Points[] E_Pos;
        public int Passcode_Provider;
        public float Timer;
        public float Door_LockPick_Time;
        public bool GameComplete_Chk = true;
    }
}
