/*
 * Runs a five-reel hacking game. Each reel shows five consecutive random numbers that rotate at
 * their own rate, and a target number is picked from among them. Pressing a reel's button stops
 * it. If the middle slot then shows the target, that reel is locked as hacked. Otherwise the
 * button reads START and the next press restarts the reel. When all five reels are hacked, or the
 * player pays 500 coins or finishes a rewarded video, Got_Access hacks the cameras, relocks
 * through Game_Controller and disables the panel. Each reel's stop flag, stored enumerator and
 * target are shared between its _Range, _Count and _Click methods.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class ComputerHack : MonoBehaviour {

    /// <summary>
    /// Each array holds a reel's five slots, and index 2 is the slot compared with the target.
    /// </summary>
    public Text[] T1, T2, T3, T4, T5;
    /// <summary>
    /// These labels show each reel's target.
    /// </summary>
    public Text T1_C, T2_C, T3_C, T4_C, T5_C;
    public Text Msg, Btn1_T, Btn2_T, Btn3_T, Btn4_T, Btn5_T;
    /// <summary>
    /// For each reel, _S is the lowest shown number and _E is _S + 5 as the exclusive upper bound.
    /// </summary>
    int T1_S, T1_E, T2_S, T2_E, T3_S, T3_E, T4_S, T4_E, T5_S, T5_E;
    int T1_Target, T2_Target, T3_Target, T4_Target, T5_Target;
    /// <summary>
    /// Counts reels that stopped on their target, and Got_Access runs when it reaches 5. A hacked
    /// reel's button is made non-interactable, so that reel cannot add to the count again.
    /// </summary>
    int Access;
    /// <summary>
    /// True while a reel is stopped. The reel's _Count step checks it and does not schedule the
    /// next step.
    /// </summary>
    bool Chk_B1, Chk_B2, Chk_B3, Chk_B4, Chk_B5;
    // The step each reel has queued, so a stop ends it.
    IEnumerator T1_Routine, T2_Routine, T3_Routine, T4_Routine, T5_Routine;
    public Button[] Btn;
    public GameObject[] ContinueBtns;
    public GameObject G, O,Tip;
    public GameObject Laptop_MSg;
    public AudioClip[] Sounds;
    // Use this for initialization
    void Start () {
        T1_Range();
        T2_Range();
        T3_Range();
        T4_Range();
        T5_Range();
        // The tip shows only on the first run, because the flag is saved at once.
        if (PlayerPrefs.GetInt("FirstTime_Hack", 0) == 0)
        {
            Tip.SetActive(true);
            PlayerPrefs.SetInt("FirstTime_Hack", 1);
        }
        if (AdsManager.Instance && AdsManager.Instance.hasUnityAds_RewardedVideo())
        {
            ContinueBtns[0].SetActive(true);
        }
        else
        {
            ContinueBtns[1].SetActive(true);
        }
    }

    void OnEnable()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnRewardedVideoCallBack += GetCoins;
        }
    }

    void OnDisable()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnRewardedVideoCallBack -= GetCoins;
        }
    }

    /// <summary>
    /// Attached in OnEnable and removed in OnDisable. A completed addCoins reward skips the game
    /// entirely.
    /// </summary>
    void GetCoins(RewardVideoResults _result, RewardType _type, int val)
    {
        if (_result.Equals(RewardVideoResults.Completed))
        {
            if (_type.Equals(RewardType.addCoins))
            {
                Got_Access();
            }
        }
    }

    public void WatchVideo()
    {
        if (AdsManager.Instance)
        {
            if (AdsManager.Instance.hasUnityAds_RewardedVideo())
            {
                AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.addCoins, 100);
            }
            else
            {
                // Without a Unity Ads video it tries ChartBoost. Either result is expected back
                // through OnRewardedVideoCallBack.
                AdsManager.Instance.ShowChartBoost_RewardedVideo(RewardType.addCoins, 100);
            }
        }
    }

    public void EnoughCash()
    {
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            // The same 500-coin price as the keypad panel. A balance below 500 only shows the
            // message.
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            Got_Access();
        }
        else
        {
            Msg.text = "NOT ENOUGH COINS!";
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    void T1_Range()
    {
        // Integer Random.Range excludes its maximum, so the start is 0 to 999 and the target lies
        // in S to S+4. For example, S = 417 shows 417 to 421 and could pick 419 as the target.
        T1_S = UnityEngine.Random.Range(0, 1000);
        T1_E = T1_S + 5;
        T1_Target = UnityEngine.Random.Range(T1_S, T1_E);
        T1_C.text = T1_Target.ToString();
        for (int N = 0; N <= 4; N++)
        {
            T1[N].text = (T1_S + N).ToString();
        }
        // The enumerator is stored so Btn1_Click can stop exactly this reel's pending step.
        StartCoroutine(T1_Routine = T1_Count());
    }

    void T2_Range()
    {
        T2_S = UnityEngine.Random.Range(0, 1000);
        T2_E = T2_S + 5;
        T2_Target = UnityEngine.Random.Range(T2_S, T2_E);
        T2_C.text = T2_Target.ToString();
        for (int N = 0; N <= 4; N++)
        {
            T2[N].text = (T2_S + N).ToString();
        }
        // The same setup as reel 1, with its own random range and target.
        StartCoroutine(T2_Routine = T2_Count());
    }

    void T3_Range()
    {
        T3_S = UnityEngine.Random.Range(0, 1000);
        T3_E = T3_S + 5;
        T3_Target = UnityEngine.Random.Range(T3_S, T3_E);
        T3_C.text = T3_Target.ToString();
        for (int N = 0; N <= 4; N++)
        {
            T3[N].text = (T3_S + N).ToString();
        }
        StartCoroutine(T3_Routine = T3_Count());
    }

    void T4_Range()
    {
        T4_S = UnityEngine.Random.Range(0, 1000);
        T4_E = T4_S + 5;
        T4_Target = UnityEngine.Random.Range(T4_S, T4_E);
        T4_C.text = T4_Target.ToString();
        for (int N = 0; N <= 4; N++)
        {
            T4[N].text = (T4_S + N).ToString();
        }
        StartCoroutine(T4_Routine = T4_Count());
    }

    void T5_Range()
    {
        T5_S = UnityEngine.Random.Range(0, 1000);
        T5_E = T5_S + 5;
        T5_Target = UnityEngine.Random.Range(T5_S, T5_E);
        T5_C.text = T5_Target.ToString();
        for (int N = 0; N <= 4; N++)
        {
            T5[N].text = (T5_S + N).ToString();
        }
        StartCoroutine(T5_Routine = T5_Count());
    }

    IEnumerator T1_Count()
    {
        // Each step waits, shifts the slots left by one with wraparound, then starts a new copy of
        // itself. For example, 417,418,419,420,421 becomes 418,419,420,421,417, and the middle
        // slot moves from 419 to 420.
        yield return new WaitForSeconds(0.5f);
        // The flag is checked after the wait, so a reel stopped during the wait does not rotate
        // once more.
        if (!Chk_B1)
        {
            string T = T1[0].text;
            for (int N = 0; N <= 4; N++)
            {
                if (N != 4)
                {
                    T1[N].text = T1[N + 1].text;
                }
                else
                {
                    T1[N].text = T;
                }
            }
            StartCoroutine(T1_Routine = T1_Count());
        }
    }

    IEnumerator T2_Count()
    {
        // Reel periods shorten from 0.5 s to 0.3 s, so reel 5 is the fastest.
        yield return new WaitForSeconds(0.45f);
        if (!Chk_B2)
        {
            string T = T2[0].text;
            for (int N = 0; N <= 4; N++)
            {
                if (N != 4)
                {
                    T2[N].text = T2[N + 1].text;
                }
                else
                {
                    T2[N].text = T;
                }
            }
            StartCoroutine(T2_Routine = T2_Count());
        }
    }

    IEnumerator T3_Count()
    {
        yield return new WaitForSeconds(0.4f);
        if (!Chk_B3)
        {
            string T = T3[0].text;
            for (int N = 0; N <= 4; N++)
            {
                if (N != 4)
                {
                    T3[N].text = T3[N + 1].text;
                }
                else
                {
                    T3[N].text = T;
                }
            }
            StartCoroutine(T3_Routine = T3_Count());
        }
    }

    IEnumerator T4_Count()
    {
        // Reel 4 steps every 0.35 s, with the same rotation as reel 1.
        yield return new WaitForSeconds(0.35f);
        if (!Chk_B4)
        {
            string T = T4[0].text;
            for (int N = 0; N <= 4; N++)
            {
                if (N != 4)
                {
                    T4[N].text = T4[N + 1].text;
                }
                else
                {
                    T4[N].text = T;
                }
            }
            StartCoroutine(T4_Routine = T4_Count());
        }
    }

    IEnumerator T5_Count()
    {
        // Reel 5 steps every 0.3 s, the hardest reel to stop on its target.
        yield return new WaitForSeconds(0.3f);
        if (!Chk_B5)
        {
            string T = T5[0].text;
            for (int N = 0; N <= 4; N++)
            {
                if (N != 4)
                {
                    T5[N].text = T5[N + 1].text;
                }
                else
                {
                    T5[N].text = T;
                }
            }
            StartCoroutine(T5_Routine = T5_Count());
        }
    }

    public void Btn1_Click()
    {
        if (!Chk_B1)
        {
            Chk_B1 = true;
            // Stopping the queued step keeps a quick restart to one running reel.
            StopCoroutine(T1_Routine);
            // Only the middle slot counts. A stop one step early or late fails.
            if (T1_Target.ToString() == T1[2].text)
            {
                Btn[0].image.color = new Color(0f, 1f, 0f);
                // A non-interactable button fires no more clicks, so a hacked reel stays stopped.
                Btn[0].interactable = false;
                T1[2].color = new Color(0f, 1f, 0f);
                Btn1_T.color = new Color(0f, 1f, 0f);
                Btn1_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                // START marks a missed stop. The next press takes the else branch below.
                Btn1_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn1_T.text = "STOP";
            // The flag is cleared before restarting, otherwise the new step would see it set and
            // end at once.
            Chk_B1 = false;
            StartCoroutine(T1_Routine = T1_Count());

        }
        // The click sound plays on every press, after any right or wrong sound.
        Btn_ClickSound();
    }

    public void Btn2_Click()
    {
        if (!Chk_B2)
        {
            Chk_B2 = true;
            StopCoroutine(T2_Routine);
            // The same check as reel 1, using Btn[1] and the reel 2 labels.
            if (T2_Target.ToString() == T2[2].text)
            {
                Btn[1].image.color = new Color(0f, 1f, 0f);
                Btn[1].interactable = false;
                T2[2].color = new Color(0f, 1f, 0f);
                Btn2_T.color = new Color(0f, 1f, 0f);
                Btn2_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn2_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn2_T.text = "STOP";
            Chk_B2 = false;
            StartCoroutine(T2_Routine = T2_Count());

        }
        Btn_ClickSound();
    }

    public void Btn3_Click()
    {
        if (!Chk_B3)
        {
            Chk_B3 = true;
            StopCoroutine(T3_Routine);
            // The same check as reel 1, using Btn[2].
            if (T3_Target.ToString() == T3[2].text)
            {
                Btn[2].image.color = new Color(0f, 1f, 0f);
                Btn[2].interactable = false;
                T3[2].color = new Color(0f, 1f, 0f);
                Btn3_T.color = new Color(0f, 1f, 0f);
                Btn3_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn3_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn3_T.text = "STOP";
            Chk_B3 = false;
            StartCoroutine(T3_Routine = T3_Count());

        }
        Btn_ClickSound();
    }

    public void Btn4_Click()
    {
        if (!Chk_B4)
        {
            Chk_B4 = true;
            StopCoroutine(T4_Routine);
            // The same check as reel 1, using Btn[3].
            if (T4_Target.ToString() == T4[2].text)
            {
                Btn[3].image.color = new Color(0f, 1f, 0f);
                Btn[3].interactable = false;
                T4[2].color = new Color(0f, 1f, 0f);
                Btn4_T.color = new Color(0f, 1f, 0f);
                Btn4_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn4_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn4_T.text = "STOP";
            Chk_B4 = false;
            StartCoroutine(T4_Routine = T4_Count());

        }
        Btn_ClickSound();
    }

    public void Btn5_Click()
    {
        if (!Chk_B5)
        {
            Chk_B5 = true;
            StopCoroutine(T5_Routine);
            // The same check as reel 1, using Btn[4]. Whichever reel is hacked fifth triggers
            // Got_Access.
            if (T5_Target.ToString() == T5[2].text)
            {
                Btn[4].image.color = new Color(0f, 1f, 0f);
                Btn[4].interactable = false;
                T5[2].color = new Color(0f, 1f, 0f);
                Btn5_T.color = new Color(0f, 1f, 0f);
                Btn5_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn5_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn5_T.text = "STOP";
            Chk_B5 = false;
            StartCoroutine(T5_Routine = T5_Count());

        }
        Btn_ClickSound();
    }

    public void Got_Access()
    {
        G.SetActive(true);
        O.SetActive(true);
        // Only objects tagged "Cam" and also named "Move" get Hack_Cam, and each one needs a
        // CCTV_CAM component.
        GameObject[] Cams = GameObject.FindGameObjectsWithTag("Cam");
        foreach (GameObject g in Cams)
        {
            if (g.name == "Move")
            {
                g.gameObject.GetComponent<CCTV_CAM>().Hack_Cam();
            }
        }
        Laptop_MSg.SetActive(true);
        Game_Controller.Instance.Call_LockAgain();
        // Disabling the panel runs OnDisable, which unsubscribes from the ad callback.
        this.gameObject.SetActive(false);
    }

    void Btn_ClickSound()
    {
        if (Constants.isSoundOn())
        {
            // Sound indexes: 0 click, 1 wrong, 2 right. The AudioSource is fetched on each call.
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[0]);
        }
    }

    void Wrong_Sound()
    {
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[1]);
        }
    }

    void Right_Sound()
    {
        if (Constants.isSoundOn())
        {
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[2]);
        }
    }
}
