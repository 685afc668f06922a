/*
 * Wraps the Unity Ads "rewardedVideo" placement as an AdBase; only a finished view reports through
 * the inherited CallFun.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAds : AdBase
{
    ShowOptions options_unity;
    public UnityAds(string uid,AdsID mAdsID) : base(uid, mAdsID) { }

    public override void Init()
    {
        options_unity = new ShowOptions();
        options_unity.resultCallback = HandleShowResult;
    }

    public override bool Show(AdsSeat mAdsSeat= AdsSeat.unKnow)
    {
        // Returning false when not ready lets AdMgr try another network.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            
            Advertisement.Show("rewardedVideo", options_unity);
            return true;
        }
        return false;
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // finish
            CallFun();
        }
    }
}
