/*
 * Shows an incoming call from an NPC and reports the player's answer to the server. Refresh reads
 * the first entry of the events array in the JsonData it receives and keeps its npc, event and
 * clothes ids in fields. It animates the caller line once the portrait loads. The two clickable
 * objects call CallPhone with 0 or 1. After the server replies, 1 opens the NPC's street dialog
 * and 0 calls StreetDataMgr.PhoneTriggerEvents and closes the page; a failed request just closes
 * the page.
 */
using System.Collections.Generic;
using LitJson;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;


public class UIPhoneIncomingTelegramPage : TTUIPage
{
    GetElement mGetElement;
    int npc_id;
    int event_id;
    int clothes_id;
    public UIPhoneIncomingTelegramPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPhoneIncomingTelegramPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        // Object 0 sends call_type 0 and object 1 sends call_type 1. What each one does is set by
        // how CallPhone's success callback handles it.
        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate (GameObject o) { CallPhone(0); };
        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += delegate (GameObject o) { CallPhone(1); };

        mGetElement.getText(0).text = string.Empty;
    }

    public override void Refresh()
    {
        JsonData mJsonData = data as JsonData;
        JsonData msss = mJsonData["events"];
        // Only the first event is used. With an empty array the fields keep their previous values
        // and nothing is shown.
        if (msss.Count > 0)
        {
            npc_id = int.Parse(msss[0]["npc_id"].ToString());
            event_id = int.Parse(msss[0]["event_id"].ToString());
            clothes_id = int.Parse(msss[0]["clothes_id"].ToString());
            RoleDressAttr mRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(npc_id);
            Text mText = mGetElement.getText(0);
            mText.text = mRoleDressAttr.Name + " 来电";
            UIResourceLoadMgr.LoadAsset_Texture(mRoleDressAttr.LDtx, new OptionalSingleParams((o) =>
            {
                int mindex = 0;
                // Same 0 to 3 dot cycle as the outgoing call page. mindex lives in this closure,
                // so each Refresh starts with no dots.
                ClockTools.Add("UIPhoneIncomingTelegramPageTextClock", new OptionalSingleParams((oo) =>
                {
                    if (mindex == 0)
                    {
                        mText.text = mRoleDressAttr.Name + " 来电";
                    }
                    else if (mindex == 1)
                    {
                        mText.text = mRoleDressAttr.Name + " 来电。";
                    }
                    else if (mindex == 2)
                    {
                        mText.text = mRoleDressAttr.Name + " 来电。。";
                    }
                    else if (mindex == 3)
                    {
                        mText.text = mRoleDressAttr.Name + " 来电。。。";
                    }
                    mindex++;
                    if (mindex > 3) { mindex = 0; }
                }), 0.5f, -1f, 0f, 0);
                mGetElement.getGameObject(2).SetActive(true);
            }), mGetElement.getRawImage(0));

        }
    }

    void CallPhone(int call_type)
    {
        WWWForm mForm = new WWWForm();
        mForm.AddField("npc_id", npc_id);
        mForm.AddField("event_id", event_id);
        mForm.AddField("call_type", call_type);
        // The ids come from the last Refresh, so CallPhone should only run after one has parsed an
        // event.
        NetLinkerManager.Http_Post_Bytes_Sign("mobile/answer", mForm,
            delegate (JsonData jd)
            {
                if (call_type == 1)
                {
                    StreetPlaces mmStreetPlacess = new StreetPlaces();
                    mmStreetPlacess.id = 0;
                    mmStreetPlacess.name = "手机事件";
                    StreetEvent mStreetEvent = new StreetEvent();
                    mStreetEvent.mClothesDir = new Dictionary<int, int>();
                    // Unlike the outgoing call, the clothes entry is always added, even for a
                    // clothes_id of 0.
                    mStreetEvent.mClothesDir.Add(npc_id, clothes_id);
                    mStreetEvent.event_id = event_id;
                    mmStreetPlacess.street_event = mStreetEvent;
                    Hide();
                    MonoSingletion<VoiceCheck>.Instance.Check(Utility.Singleton<StreetDataMgr>.Instance.GetStoryEventByEventID(mmStreetPlacess.street_event.event_id.ToString()).VoiceGroup, () =>
                    {
                        TTUIPage.ShowPage<UIStreetDialogPage>(mmStreetPlacess);
                        // When the dialog ends, the street main page is refreshed if it exists.
                        TTUIPage.GetPage<UIStreetDialogPage>().mHindCall = new OptionalSingleParams((o) =>
                        {
                            UIStreetMainPage mPage = TTUIPage.GetPage<UIStreetMainPage>();
                            if (mPage != null) mPage.CallRefresh(null);
                        });
                    });
                }
                else if (call_type == 0)
                {
                    Utility.Singleton<StreetDataMgr>.Instance.PhoneTriggerEvents();
                    Hide();
                }
            },
            delegate (string e)
            {
                Hide();
            });
    }

    public override void Hide()
    {
        mGetElement.getText(0).text = string.Empty;
        base.Hide();
        // Removing the text clock stops the dot loop from writing to the cleared text after the
        // page hides.
        ClockTools.Remove("UIPhoneIncomingTelegramPageTextClock");
        mGetElement.getGameObject(2).SetActive(false);
    }
}
