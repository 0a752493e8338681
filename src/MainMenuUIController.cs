/*
 * Runs the main menu. String button actions are routed to UIScreensHandler screens, scene loads or
 * AdsManager calls. While enabled, the menu listens to AdsManager's purchase and rewarded-video
 * events and drops them on disable, so callbacks only reach an active menu. A successful
 * remove-ads purchase writes the "RemoveAds" pref, which Kill_Btns reads on each enable to lock
 * the matching buttons. A completed rewarded video adds coins to the "Cash" pref, refreshes the
 * label and opens the reward screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;


public class MainMenuUIController : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance's Start; later instances leave it pointing at the first.
    /// </summary>
    public static MainMenuUIController instance;

	public AudioClip clickClip ;
    public GameObject remove_ads;
    public GameObject MoreGames_Prefeb;
    public GameObject Objs_toShow;
    public Image watchVdoBtn;
    public Button[]  Btns;
    public Text coinsText;
    public GameObject RateUsPopUp; 
    public GameObject refDailySpin;
    private int currentCoins;
    public GameObject VideoUnAvailable;
    public GameObject ref_FreeCash;
    /// <summary>
    /// OnEnable runs before Start, so on the first enable the static instance is not yet assigned.
    /// </summary>
    void OnEnable()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased += Purchaseremove_ads;
            AdsManager.Instance.OnRewardedVideoCallBack += GetCoins;
        }
        UIScreensHandler uiman = FindObjectOfType<UIScreensHandler>();
        if (uiman != null)
            uiman.Check_Status();
        // Run on every enable so that purchases made elsewhere disable their buttons when the menu
        // returns.
        Kill_Btns();
        
    }
    void OnDisable()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased -= Purchaseremove_ads;
            AdsManager.Instance.OnRewardedVideoCallBack -= GetCoins;
        }
    }
    void Start ()
    {

        if (instance == null)
        {
            instance = this;
        }
        Time.timeScale = 1;
        SetInitialPrefs();

        currentCoins = PlayerPrefs.GetInt("Cash",0);
        coinsText.text = "" + currentCoins;
    }

    /// <summary>
    /// Btns must hold at least three entries. Slot 0 locks once all levels are open, and slots 1
    /// and 2 lock once ads are removed.
    /// </summary>
    public void Kill_Btns()
    {
        if (PlayerPrefs.GetString("All_Levels") == "Open")
        {
            Btns[0].interactable = false;
        }
        // Purchaseremove_ads stores "true" once ads are removed.
        if (PlayerPrefs.GetString("RemoveAds") == "true")
        {
            Btns[1].interactable = false;
            Btns[2].interactable = false;
        }
    }
    
    public void ActivateLocalNotification()
    {
        Debug.Log("ActivateScheduleNotification");
    }

    void SetInitialPrefs()
    {
        // A first run opens mission 1 at its first level.
        if (!PlayerPrefs.HasKey("unlockedMissions"))
        {
            PlayerPrefs.SetString("unlockedMissions", "1_1");
        }
    }
    /// <summary>
    /// Each action plays the click sound first. A string that matches no case plays only the click.
    /// </summary>
    public void ButtonClick(string act)
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        switch (act)
        {
            case "Play":
                Play();
                break;

            case "Store":
                SceneManager.LoadScene("Store");
                break;

            case "StoreInApp":
                FindObjectOfType<UIScreensHandler>().setScreen(6);
                break;

            case "Settings":
                FindObjectOfType<UIScreensHandler>().setScreen(3);
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnSettingsScreen();
                }
                break;

            // The exit screen is opened before Objs_toShow is hidden.
            case "Exit":
                ExitPressed();
                Objs_toShow.SetActive(false);
                break;

            case "WatchVideo":
                WatchVideo();
                break;
            case "WatchVideoOk":
                FindObjectOfType<UIScreensHandler>().setScreen(0);
                break;
            case "remove_ads":
                if (AdsManager.Instance)
                {
                    // The outcome arrives later through OnItemPurchased, which reaches
                    // Purchaseremove_ads.
                    AdsManager.Instance.PurchaseProduct(Constants.SKU_RemoveAdd);
                }
                break;
            case "weaponStore":
                SceneManager.LoadScene("WeaponsUpgrade");
                break;
            case "FreeCash":
                ref_FreeCash.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Only a successful purchase of the remove-ads product is recorded; failures and other
    /// products are ignored here.
    /// </summary>
    public void Purchaseremove_ads(bool _result, string skuName)
    {
        if (_result && skuName.Equals(Constants.SKU_RemoveAdd))
        {
            PlayerPrefs.SetString("RemoveAds", "true");
        }
    }

    public void Play()
    {
        FindObjectOfType<UIScreensHandler>().setScreen(1);
    }

    public void ratePressed()
    {
		// Builds the store page link from the running app's identifier.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

	public void settingPressed()
	{
        // Id 1 only waits 0.1 seconds, because its case does nothing further.
        StartCoroutine(waitforSound(1));
    }

	public void moreGamesPressed()
	{
        MoreGames_Prefeb.SetActive(true);
    }

	public void InfosPressed()
	{
        // Id 4 matches no case in waitforSound, so this only waits 0.1 seconds.
        StartCoroutine(waitforSound(4));
    }

	public void ExitPressed()
	{
        FindObjectOfType<UIScreensHandler>().setScreen(4);
        if (AdsManager.Instance)
		       AdsManager.Instance.OnExitScreen();
    }

	/// <summary>
	/// Every id first waits 0.1 seconds. Id 0 then waits 0.31 seconds more, ids 2 and 3 open a URL,
	/// and other ids end there.
	/// </summary>
	IEnumerator waitforSound(int id)
	{
		yield return new WaitForSeconds(0.1f);

		switch (id)
		{
		case 0:

			yield return new WaitForSeconds(0.31f);
			break;

		case 1:
			//settings
			break;

		case 2:
			Application.OpenURL(Utilities.MOREGAMES_URL);
			break;

		case 3:
			Application.OpenURL(Utilities.BRIVOLOR_URL);
			break;
		}

	}

    /// <summary>
    /// Only id 4 acts, hiding the remove-ads object; every other id does nothing.
    /// </summary>
    public void PurchasedCB(int id)
    {
        switch (id)
        {
            case 4:
                print("remove_ads CB");
                CallToStopAllAds();
                break;
            default:

                break;
        }
    }

    void CallToStopAllAds()
    {
        remove_ads.SetActive(false);

    }

    /// <summary>
    /// Asks for 100 coins, but no coins are added here; they come only through GetCoins once the
    /// video reports back.
    /// </summary>
    private void WatchVideo()
    {
        if (AdsManager.Instance && AdsManager.Instance.hasUnityAds_RewardedVideo())
        {
            AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.addCoins, 100);
        }
        else
        {
            VideoUnAvailable.SetActive(true);
        }
    }

    /// <summary>
    /// Pays only for a completed video of the addCoins type. "Cash" is read back after the write to
    /// refresh the label; for example, 250 plus 100 shows 350.
    /// </summary>
    void GetCoins(RewardVideoResults _result, RewardType _type, int val)
    {
        if (_result.Equals(RewardVideoResults.Completed) && _type.Equals(RewardType.addCoins))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + val);
            currentCoins = PlayerPrefs.GetInt("Cash");
            coinsText.text = "" + currentCoins;
            GiveReward();
        }
    }

    public void GiveReward()
    {
        FindObjectOfType<UIScreensHandler>().setScreen(7);
    }

    private void Update()
    {
        
    }
    /// <summary>
    /// Shows the daily spin object; nothing here checks whether a spin is due.
    /// </summary>
    public void DailyBonusPress()
    {
        refDailySpin.SetActive(true);
    }
}
