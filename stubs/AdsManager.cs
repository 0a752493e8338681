// Stand-in for the game's ad-network and in-app-store manager: no ad network or store is reachable
// here. No rewarded video is ready unless a test sets one ready, and every purchase comes back
// unpaid. The calls where the real manager shows banners and interstitials log their name.
using System;
using UnityEngine;

public enum RewardType { addCoins }

public enum RewardVideoResults { Completed, Failed }

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public bool RewardedVideoReady;
    public event Action<RewardVideoResults, RewardType, int> OnRewardedVideoCallBack;
    public event Action<bool, string> OnItemPurchased;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public bool hasUnityAds_RewardedVideo() { return RewardedVideoReady; }
    public void ShowUnityAds_RewardedVideo(RewardType type, int value) { ShowVideo(type, value); }
    public void ShowChartBoost_RewardedVideo(RewardType type, int value) { ShowVideo(type, value); }

    void ShowVideo(RewardType type, int value)
    {
        if (OnRewardedVideoCallBack != null)
        {
            OnRewardedVideoCallBack(RewardedVideoReady ? RewardVideoResults.Completed : RewardVideoResults.Failed, type, value);
        }
    }

    public void PurchaseProduct(string sku)
    {
        if (OnItemPurchased != null)
        {
            OnItemPurchased(false, sku);
        }
    }

    public void HideBanner() { print("HideBanner"); }
    public void OnGameComplete() { print("OnGameComplete"); }
    public void OnGamePause() { print("OnGamePause"); }
    public void OnGameFail() { print("OnGameFail"); }
    public void OnReplayButton() { print("OnReplayButton"); }
    public void OnHomeButton() { print("OnHomeButton"); }
    public void OnLoading() { print("OnLoading"); }
    public void OnSettingsScreen() { print("OnSettingsScreen"); }
    public void OnExitScreen() { print("OnExitScreen"); }
}
