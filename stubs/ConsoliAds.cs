// Stand-in for the ConsoliAds SDK: there is no ad network here. It prints and keeps what it is
// asked to show; a rewarded video completes only when the host says that the viewer watched it to
// its end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onConsoliAdsInitializationSuccess;
    public static event Action onRewardedVideoAdCompletedEvent;
    public readonly List<string> shown = new List<string>();
    int rewardedOnScreen = -1;

    void Show(string what)
    {
        shown.Add(what);
        Debug.Log("ConsoliAds: " + what);
    }
    public void initialize(bool userConsent)
    {
        Debug.Log("ConsoliAds: initialized, user consent " + userConsent);
        if (onConsoliAdsInitializationSuccess != null) onConsoliAdsInitializationSuccess();
    }
    public void ShowBanner(int index) { Show("banner " + index); }
    public void HideBanner() { Show("banner hidden"); }
    public void ShowInterstitial(int index) { Show("interstitial " + index); }
    public void LoadRewarded(int index) { Debug.Log("ConsoliAds: rewarded video " + index + " loaded"); }
    public void ShowRewardedVideo(int index)
    {
        rewardedOnScreen = index;
        Show("rewarded video " + index);
    }
    // The host's side: the rewarded video on screen plays to its end.
    public void RewardedVideoWatched()
    {
        if (rewardedOnScreen < 0)
        {
            Debug.Log("ConsoliAds: no rewarded video on screen");
            return;
        }
        rewardedOnScreen = -1;
        if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
    }
    public string MoreFunURL() { return "https://store.example/developer/more-games"; }
    public string RateUsURL() { return "https://store.example/app/rate-us"; }
}
