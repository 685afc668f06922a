/*
 * Ad adapter that forwards Init and Show to FaceBookAdsSDK; Show does not read the seat argument.
 */
using UnityEngine;
public class FaceBookAds : AdBase
{

    public FaceBookAds(string uid, AdsID mAdsID) : base(uid, mAdsID)
    {
    }

    public override void Init()
    {
        FaceBookAdsSDK.Init();
    }

    public override bool Show(AdsSeat mAdsSeat = AdsSeat.unKnow)
    {
        return FaceBookAdsSDK.Instance.Show();
    }

    
}
