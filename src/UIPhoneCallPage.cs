/*
 * Plays an outgoing call to an NPC and then starts that NPC's story event. Refresh reads a
 * PhoneCallVo from data and shows the NPC's name and portrait. Once the portrait has loaded, it
 * starts an animated status line, switches to the chatting status and voice after 5 seconds, and
 * calls DispatchEvent after 8 seconds. DispatchEvent turns the call into a street event and opens
 * UIStreetDialogPage. Hide clears the text and removes the loop and dispatch clocks.
 */
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;


public class PhoneCallVo
{
    public int npc_id;
    public int event_id;
    public int clothes_id;
}
public class UIPhoneCallPage : TTUIPage
{
    GetElement mGetElement;
    VoiceControl m_VoiceControl;

    public UIPhoneCallPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPhoneCallPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mGetElement.getText(0).text = string.Empty;

        m_VoiceControl = transform.GetComponent<VoiceControl>();
    }

    public override void Refresh()
    {
        m_VoiceControl.PlayBackGroundMusic("phone", "VoiceChat/");
        PhoneCallVo mPhoneCallVo = data as PhoneCallVo;
        // The NPC is looked up by npc_id, so data must be a PhoneCallVo whose id StreetDataMgr
        // knows.
        RoleDressAttr mRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(mPhoneCallVo.npc_id);
        Text mText = mGetElement.getText(0);
        mText.text = mRoleDressAttr.Name + " 拨通中";
        UIResourceLoadMgr.LoadAsset_Texture(mRoleDressAttr.LDtx, new OptionalSingleParams((o) =>
        {
            StartWordLoop("拨通中", mRoleDressAttr);

            //5秒聊天中
            ClockTools.Add("UIPhoneCallPageClock2", new OptionalSingleParams((oo) =>
            {
                StartWordLoop("聊天中", mRoleDressAttr);
                // Any voice still playing is stopped before the NPC's own Sound starts.
                m_VoiceControl.StopVoice();
                m_VoiceControl.Play(mRoleDressAttr.Sound);
            }), 5f);

            //8秒派发
            ClockTools.Add("UIPhoneCallPageHindClock", new OptionalSingleParams((oo) => { DispatchEvent(); }), 8f);

            mGetElement.getGameObject(0).SetActive(true);
        }), mGetElement.getRawImage(0));
    }

    void StartWordLoop(string wstrs, RoleDressAttr mRoleDressAttr)
    {
        // Both status phases share one clock name, so the previous loop is removed before a new
        // one starts. mindex is local to each call, so each loop restarts with no dots.
        ClockTools.Remove("UIPhoneCallPageClock");
        int mindex = 0;
        Text mText = mGetElement.getText(0);
        mText.text = mRoleDressAttr.Name + wstrs;
        ClockTools.Add("UIPhoneCallPageClock", new OptionalSingleParams((oo) =>
        {
            if (mindex == 0)
            {
                mText.text = mRoleDressAttr.Name + wstrs;
            }
            else if (mindex == 1)
            {
                mText.text = mRoleDressAttr.Name + wstrs + "。";
            }
            else if (mindex == 2)
            {
                mText.text = mRoleDressAttr.Name + wstrs + "。。";
            }
            else if (mindex == 3)
            {
                mText.text = mRoleDressAttr.Name + wstrs + "。。。";
            }
            mindex++;
            // Cycles through 0 to 3 trailing dots: the name plus the word, then one, two and three
            // 。, then back to none.
            if (mindex > 3) { mindex = 0; }
        }), 0.5f, -1f, 0f, 0);
    }

    void DispatchEvent()
    {
        PhoneCallVo mPhoneCallVo = data as PhoneCallVo;
        StreetPlaces mmStreetPlacess = new StreetPlaces();
        mmStreetPlacess.id = 0;
        mmStreetPlacess.name = "手机事件";
        StreetEvent mStreetEvent = new StreetEvent();
        mStreetEvent.event_id = mPhoneCallVo.event_id;
        mStreetEvent.mClothesDir = new Dictionary<int, int>();
        // A clothes entry is added only for a nonzero clothes_id.
        if (mPhoneCallVo.clothes_id != 0)
            mStreetEvent.mClothesDir.Add(mPhoneCallVo.npc_id, mPhoneCallVo.clothes_id);
        mmStreetPlacess.street_event = mStreetEvent;
        Hide();
        // This page is hidden first. The dialog opens only after VoiceCheck finishes with the
        // event's VoiceGroup, and it receives this page's mHindCall as its callback.
        MonoSingletion<VoiceCheck>.Instance.Check(Utility.Singleton<StreetDataMgr>.Instance.GetStoryEventByEventID(mmStreetPlacess.street_event.event_id.ToString()).VoiceGroup, () =>
        {
            TTUIPage.ShowPage<UIStreetDialogPage>(mmStreetPlacess);
            TTUIPage.GetPage<UIStreetDialogPage>().mHindCall = mHindCall;
        });
    }

    public override void Hide()
    {
        mGetElement.getText(0).text = string.Empty;
        base.Hide();
        mGetElement.getGameObject(0).SetActive(false);
        ClockTools.Remove("UIPhoneCallPageClock");
        ClockTools.Remove("UIPhoneCallPageHindClock");
    }
}
