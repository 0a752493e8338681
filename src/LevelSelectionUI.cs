/*
 * Drives the level picker for the selected mission. When enabled, it works out how many levels are
 * playable and sets each stage object's active state. Objects for levels past that count are
 * shown, and the rest are hidden. LevelClicked records the chosen level in PlayerPrefs and
 * GameController and highlights that stage. It also fills the reward panel, and startClicked then
 * loads the gameplay scene. Level numbers are 1-based, so every per-level array or list is read at
 * lvlNumb - 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelSelectionUI : MonoBehaviour {

	public GameObject[] stagesArray;

	/// <summary>
	/// Starts at 1 and is overwritten on each OnEnable before any stage is toggled.
	/// </summary>
	private int unlockedLevels=1 ;

	public Text coins;
    public Text RewardText;
    public Text ShipsText;
    public Text HeliText;
    private int currentCoins;
    public List<int> LevelsReward;
    public GameObject RewardPanel;
    public GameObject Objs_toShow;
    public GameObject comingSoon;
    public GameObject LevelUp;
    public GameObject LevelFail;
    public List<int> ShipsInLevel;
    public List<int> HeliInLevel;
    /// <summary>
    /// Guard counts for first-mission levels, read at lvlNumb - 1; for example, level 3 shows 7.
    /// Later missions show a fixed 11 instead.
    /// </summary>
    public int[] Kills =   {    3,5,7,9,11,11,11,11,11,11,11,11,11,11,11 };


    void Start () {
	
	}
    void OnEnable()
    {
        Time.timeScale = 1;
        // A selected mission below the unlocked mission count is treated as finished. It gets 100,
        // so the i < unlockedLevels test passes for every stage index under 100, and LevelClicked
        // accepts any level up to 100.
        if (Singleton<GameController>.Instance.SelectedMission < Singleton<GameController>.Instance.getUnlockedMissions())
        {
            unlockedLevels = 100;
        }
        else
        {
            unlockedLevels = Singleton<GameController>.Instance.getUnlockedLevels();
        }
        print(unlockedLevels);
        StartCoroutine(InstantiateStages());
    }
    void OnDisable()
    {
        UIScreensHandler uiman = FindObjectOfType<UIScreensHandler>();
        if (uiman != null)
            uiman.LevelDisabled();
    }
    /// <summary>
    /// The whole loop runs in the first frame, before the yield. The wait at the end has nothing
    /// after it.
    /// </summary>
    IEnumerator InstantiateStages () {
        Debug.Log("unlocked stages "+unlockedLevels);
        for (int i = 0; i < stagesArray.Length; i++)
        {
            if (i < unlockedLevels)
            {
                stagesArray[i].SetActive(false);
            }
            else
            {
                stagesArray[i].SetActive(true);
            }
        }

        yield return new WaitForSeconds(0.2f);
    }


    public void LevelClicked(int lvlNumb)
    {
    
        // For missions after the first, levels above 10 show the coming-soon object and hide the
        // reward panel instead of being selected.
        if (MissionSelectionUI.instance.Mission_No > 1 && lvlNumb > 10)
        {
            comingSoon.SetActive(true);
            RewardPanel.SetActive(false);
        }
        else
        {
            Debug.Log("unlockedStages " + unlockedLevels);
            // Locked levels are ignored. With unlockedLevels at 3, clicking level 4 returns and
            // leaves the previous selection untouched.
            if (lvlNumb > unlockedLevels)
            {
                return;
            }
            PlayerPrefs.SetInt("Level", lvlNumb);
            Singleton<GameController>.Instance.SelectedLevel = lvlNumb;

            // The highlight is child 0 of each stage's parent. Every highlight is cleared before
            // the clicked one is turned on, so only one stays lit.
            for (int i = 0; i < stagesArray.Length; i++)
            {
                stagesArray[i].gameObject.transform.parent.transform.GetChild(0).transform.gameObject.SetActive(false);
            }
            stagesArray[lvlNumb - 1].gameObject.transform.parent.transform.GetChild(0).transform.gameObject.SetActive(true);
            RewardPanel.SetActive(true);
            // LevelsReward must hold at least lvlNumb entries, or this indexing throws.
            RewardText.text = "" + LevelsReward[lvlNumb - 1];
            comingSoon.SetActive(false);
            if (MissionSelectionUI.instance.Mission_No > 1)
            {
                ShipsText.text = "GUARDS TO KILL :  11";
            }
            else
            {
                ShipsText.text = "GUARDS TO KILL : " + Kills[lvlNumb - 1];
            }
        }

    }
    /// <summary>
    /// The screen is switched before the scene load. The lines after LoadScene still run in this
    /// frame.
    /// </summary>
    public void startClicked()
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        FindObjectOfType<UIScreensHandler>().setScreen(5);
        SceneManager.LoadScene("Gameplay");
        Resources.UnloadUnusedAssets();
        Objs_toShow.SetActive(false);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnLoading();
        }

    }

    public void BackClicked()
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        FindObjectOfType<UIScreensHandler>().setScreen(1);
        int level = Singleton<GameController>.Instance.SelectedLevel;
        RewardPanel.SetActive(false);
        // A SelectedLevel of 0 means nothing was picked, and indexing with it would read element
        // -1.
        if (level != 0)
        {
            stagesArray[Singleton<GameController>.Instance.SelectedLevel - 1].gameObject.transform.parent.transform.GetChild(0).transform.gameObject.SetActive(false);

            for (int i = 0; i < stagesArray.Length; i++)
            {
                stagesArray[i].gameObject.transform.parent.transform.GetChild(0).transform.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens screen 6 and tells the cash panel that it was opened from the level screen.
    /// </summary>
    public void OpenStore()
    {
        UIScreensHandler uiman = FindObjectOfType<UIScreensHandler>();
        if (uiman != null)
        {
            uiman.setScreen(6);
            uiman.OpenCashPanel("Level");
        }
    }

    public void OpenLevelCompletepanel()
    {
        LevelUp.SetActive(true);
    }
}
