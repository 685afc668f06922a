/*
 * Base ad holder that keeps an id and an AdsID, with overridable Init and Show hooks; AdsData
 * pairs an integer weight with an AdsID.
 */
using UnityEngine;
public class AdBase
{
    public string uid;
    public bool isWait;
    public AdsID mAdsID;
    public AdBase(string uid, AdsID mAdsID)
    {
        this.uid = uid;
        this.mAdsID = mAdsID;
        // Virtual call from the constructor, so a subclass override runs before the subclass
        // constructor body.
        Init();
    }
    public virtual void Init()
    {

    }
    public virtual bool Show(AdsSeat mAdsSeat = AdsSeat.unKnow)
    {
        return false;
    }
    public void CallFun()
    {
        Utility.Singleton<AdMgr>.Instance.CallFun();
    }

}

struct AdsData
{
    public int weighing;
    public AdsID adsid;
    public AdsData(int weighing, AdsID adsid)
    {
        this.weighing = weighing;
        this.adsid = adsid;
    }
}
