/*
 * Shows a promotion poster for the "clothes" activity. The poster stays transparent until its
 * texture loads. If the activity is open and has not ended, a countdown runs to its end and closes
 * the page when it finishes; otherwise the page closes at once. Element 0 closes the page, and
 * element 1 calls Commons.Play with fixed arguments before closing. Hide unloads the poster
 * texture.
 */
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class UIPromotionPage : PribeZa.UI.TTUIPage
{
    public UIPromotionPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPromotionPage";
    }
    GetElement mGetElement;
    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        SimpleEventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate (GameObject o)
        {
            Hide();
        };
        SimpleEventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += delegate (GameObject o)
        {
            Commons.Play("com.caldalio.belle.1016", "钟晨-夏日狂欢服装", "6");
            Hide();
        };
    }
    public override void Refresh()
    {
        mGetElement.getRawImage(0).color = new UnityEngine.Color(1, 1, 1, 0);
        UIResourceLoadMgr.LoadAsset_Texture("cuxiao_haibao", new OptionalSingleParams(o =>
        {
            mGetElement.getRawImage(0).color = new UnityEngine.Color(1, 1, 1, 1);
        }), mGetElement.getRawImage(0));
        var mActivityVo = Singleton<ActivityDataManager>.Instance.GetActivityData("clothes");
        if (mActivityVo != null && mActivityVo.IsOpen() && !mActivityVo.IsTimeEnd())
        {
            // Remaining time is end_at minus the current stamp; an end_at of 1000 at stamp 400
            // counts down from 600.
            double result = mActivityVo.end_at - Util.GetTimeStamp();
            var mclockShow = mGetElement.getRectTransform(0).GetComponent<clockShow>();
            mclockShow.SetCountdown((float)result);
            mclockShow.deleParmsEnd = delegate (object[] o)
            {
                Hide();
            };
        }
        else
        {
            Hide();
        }
    }
    public override void Hide()
    {
        base.Hide();
        // The RawImage reference is cleared before the texture is unloaded.
        mGetElement.getRawImage(0).texture = null;
        UIResourceLoadMgr.UnloadAsset_Texture("cuxiao_haibao");
    }
}
