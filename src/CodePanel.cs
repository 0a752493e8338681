/*
 * Runs a four-digit keypad panel that opens a door when the player types the level's pass code.
 * Each time the panel is enabled it resets itself, hides OtherObjs and P_imgs, and listens for
 * rewarded-video results. Digits go through Btn_Press and Back_Pressed. Enter_Pressed starts
 * Access_Chk, which compares the typed text with Game_Controller.Instance.PassCode. A match, a
 * 500-coin payment or a completed video runs Access_Granted, which opens the door and disables the
 * panel. Three wrong codes run Intruder_Alert instead. The Access flag is the shared lock that
 * decides whether key presses are taken.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class CodePanel : MonoBehaviour {

    /// <summary>
    /// Screen_Txt holds the typed digits and also shows the status messages, so Access_Chk compares
    /// whatever text it holds at that moment.
    /// </summary>
    public Text Screen_Txt, Chance_Txt, Enter_Txt, Msg;
    public GameObject[] OtherObjs;
    public GameObject[] P_imgs;
    public GameObject[] ContinueBtns;
    [HideInInspector]
    public GameObject Player;
    /// <summary>
    /// Set only by Intruder_Alert, just before the level-over call.
    /// </summary>
    public bool False_Code;
    bool Access;
    int Tries;
    AudioSource Audio;
    public AudioClip[] Panel_Sounds;
    // Use this for initialization
    void Start () {
        // Start runs once, so the choice between video button (index 0) and the other button
        // (index 1) is not refreshed on later enables.
        if (AdsManager.Instance && AdsManager.Instance.hasUnityAds_RewardedVideo())
        {
            ContinueBtns[0].SetActive(true);
        }
        else
        {
            ContinueBtns[1].SetActive(true);
        }
    }

    /// <summary>
    /// Attached in OnEnable. Only a completed addCoins reward grants entry, and val is not used.
    /// </summary>
    void GetCoins(RewardVideoResults _result, RewardType _type, int val)
    {
        if (_result.Equals(RewardVideoResults.Completed))
        {
            if (_type.Equals(RewardType.addCoins))
            {
                StartCoroutine(Access_Granted());
            }
        }
    }

    public void WatchVideo()
    {
        if (AdsManager.Instance && AdsManager.Instance.hasUnityAds_RewardedVideo())
        {
            // The 100 is passed to AdsManager, but GetCoins opens the door rather than adding
            // coins.
            AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.addCoins, 100);
        }
    }

    public void EnoughCash()
    {
        // For example, a balance of 650 becomes 150 and entry is granted. A balance of 499 only
        // shows the message and is left unchanged.
        if(PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            StartCoroutine(Access_Granted());
        }
        else
        {
            Msg.text = "NOT ENOUGH COINS!";
        }
    }

    void OnEnable()
    {
        if (AdsManager.Instance)
        {
            // OnDisable removes this handler, so a panel that has closed itself no longer reacts
            // to videos.
            AdsManager.Instance.OnRewardedVideoCallBack += GetCoins;
        }

        // Each enable restores three tries, the red colours and an empty screen.
        Open_Panel();
        Player = GameObject.Find("Player");
        for (int N = 0; N <= (OtherObjs.Length - 1); N++)
        {
            OtherObjs[N].SetActive(false);
        }
        for (int N = 0; N <= (P_imgs.Length - 1); N++)
        {
            P_imgs[N].SetActive(false);
        }
    }

    void OnDisable()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnRewardedVideoCallBack -= GetCoins;
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
   
    public void Open_Panel()
    {
        // Tries drops by one per wrong code, and zero triggers the intruder alert.
        Tries = 3;
        Chance_Txt.text = "TRY : " + Tries;
        Screen_Txt.text = string.Empty;
        Screen_Txt.color = new Color(1f, 0f, 0f);
        Enter_Txt.color = new Color(1f, 0f, 0f);
        Screen_Txt.fontSize = 63;
        // Play_Sounds uses Audio, which is set here from OnEnable before any button can be
        // pressed.
        Audio=this.gameObject.GetComponent<AudioSource>();
        Access = false;
    }

    public void Btn_Press(string S)
    {
        // Access also blocks typing while a code is checked or a result is shown, since it is set
        // true from Enter and after a wrong code until Retry clears it.
        if(Screen_Txt.text.Length < 4 && !Access)
        {
            Screen_Txt.text = Screen_Txt.text + S;
            Play_Sounds(0);
            // The fourth digit turns Enter green. Enter_Pressed does not check the length, so
            // shorter input is compared too.
            if (Screen_Txt.text.Length == 4)
            {
                Enter_Txt.color = new Color(0f, 1f, 0f);
                Play_Sounds(1);
            }
        }
    }
    public void Back_Pressed()
    {
        string S = Screen_Txt.text;
        if (S.Length > 0 && !Access)
        {
            S = S.Substring(0, S.Length - 1);
            Screen_Txt.text = S;
            // With fewer than four digits left, Enter goes back to red.
            Enter_Txt.color = new Color(1f, 0f, 0f);
            Play_Sounds(0);
        }
    }

    public void Enter_Pressed()
    {
        if (!Access)
        {
            // Access stays set while the code is checked, so a second Enter takes no second try.
            Access = true;
            StartCoroutine(Access_Chk());
            Play_Sounds(2);
        }
    }

    IEnumerator Access_Chk()
    {
        yield return new WaitForSeconds(0.5f);
        // This is a text comparison. For example, PassCode 1234 matches only the exact typed text
        // "1234".
        if (Screen_Txt.text == Game_Controller.Instance.PassCode.ToString())
        {
            Access = true;
        }
        else
        {
            Access = false;
        }
        if (Access)
        {
            Screen_Txt.text = "Access Granted";
            Screen_Txt.color = new Color(0f, 1f, 0);
            Play_Sounds(3);
            StartCoroutine(Access_Granted());
        }
        else
        {
            Tries--;
            Chance_Txt.text = "TRY : " + Tries;
            if (Tries > 0)
            {
                Screen_Txt.text = "Access Denied";
                StartCoroutine(Retry());
                Play_Sounds(4);
            }
            else
            {
                Screen_Txt.text = "INTRUDER ALERT";
                StartCoroutine(Intruder_Alert());
                Play_Sounds(5);
            }
            // After a miss the keypad stays locked: Retry unlocks it after a second, and after the
            // alert it is never unlocked.
            Access = true;
        }
        // The smaller font fits the status words, and Retry restores 63 for digits.
        Screen_Txt.fontSize = 55;
    }

    IEnumerator Retry()
    {
        yield return new WaitForSeconds(1f);
        Access = false;
        Enter_Txt.color = new Color(1f, 0f, 0f);
        Screen_Txt.fontSize = 63;
        Screen_Txt.text = string.Empty;
        StopCoroutine(Retry());
    }

    IEnumerator Access_Granted()
    {
        yield return new WaitForSeconds(0.2f);
        // The tutorial animation plays only while "Tutorial_Shown" is not 1. The door then opens
        // and relocks, and disabling the panel runs OnDisable.
        OtherObjs[0].SetActive(true);
        if (PlayerPrefs.GetInt("Tutorial_Shown") != 1)
        {
            Game_Controller.Instance.Call_Animation();
        }
        Game_Controller.Instance.Open_PassDoor();
        Game_Controller.Instance.Call_LockAgain();
        this.gameObject.SetActive(false);
    }

    IEnumerator Intruder_Alert()
    {
        yield return new WaitForSeconds(1f);
        False_Code = true;
        Game_Controller.Instance.Level_GameOver("TIME");
        this.gameObject.SetActive(false);
    }

    void Play_Sounds(int n)
    {
        if (Constants.isSoundOn())
        {
            // Sound indexes: 0 key, 1 four digits, 2 enter, 3 granted, 4 denied, 5 alert.
            Audio.PlayOneShot(Panel_Sounds[n]);
        }
    }
    public void Back_Btn()
    {
        this.gameObject.SetActive(false);
    }
}
