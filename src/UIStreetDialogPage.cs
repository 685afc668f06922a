/*
 * Runs one branching street-event conversation on a UI page, step by step through a dialogue
 * table. Refresh loads the clothes table once, then loads the event's dialogue table and starts at
 * entry "1". From there, the entry's Dtype decides each step: ShowDialog draws the text,
 * background and portraits, and OnClickNext follows NextID or ends the event with a finish
 * request. Option clicks may ask to spend gold or gems before reporting liking and cost to the
 * server. A countdown may edit the options or jump to a fallback entry. Spent totals and portrait
 * slot assignments are page state that Reset clears, and Hide calls Reset.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using System;
using Utility;
using System.Linq;
using PribeZa.UI;

/// <summary>
/// The page expects its data to be a StreetPlaces, which gives the event ID, the place ID and the
/// clothes worn by each role.
/// </summary>
public class UIStreetDialogPage : TTUIPage
{
    /// <summary>
    /// Maps the dialogue ID of each option on screen to the option item showing it. The Selecting
    /// case of ShowDialog and the timeout "add" action fill it, the timeout "delete" and "modify"
    /// actions look items up in it, and OnClickNext clears it when a new Select entry starts.
    /// </summary>
    private Dictionary<int, GetElement> mSelectGetElementDir = new Dictionary<int, GetElement>();//选项对应对话表ID
    private GetElement mGetElement;
    /// <summary>
    /// The event table shared from StreetDataMgr, keyed by event ID string; Refresh indexes it
    /// directly, so an unknown event ID throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, StoryEvent> mStoryEventDir;
    /// <summary>
    /// Dialogue entries of the current event keyed by ID string, replaced each time Refresh loads
    /// the event's table.
    /// </summary>
    private Dictionary<string, StoryDialog> mStoryDialogDir;
    private Dictionary<string, RoleDressAttr> mRoleDressAttrDir;
    /// <summary>
    /// Filled once by the first Refresh before any dialogue is shown; ShowDialog reads it to
    /// resolve a clothes ID to image names and positions.
    /// </summary>
    private Dictionary<string, ClothesConfig> mClothesConfigDir;

    //人物展示坐标
    private Dictionary<ShowTypeEm, ShowRoleStrt> mRoleImageGeDir;
    /// <summary>
    /// Maps a role ID string to the slot its portrait occupies; ShowDialog swaps entries here
    /// whenever the speaker moves into Mid, and ServerChangeLiking reads it to place score notices.
    /// </summary>
    private Dictionary<string, ShowTypeEm> mRoleIdDir;
    /// <summary>
    /// Names of textures loaded during the event, each added once by LoadRes or the background
    /// loader and cleared by Reset.
    /// </summary>
    private List<string> mImageTextureList;

    private StreetPlaces mStreetPlaces;

    private VoiceControl mVoiceControl;
    /// <summary>
    /// Becomes true once ClothesConfig has been parsed, so later Refresh calls skip straight to
    /// loading the dialogue table.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Running totals for the current event, used only to build the summary shown when the finish
    /// request succeeds; Reset sets both back to zero.
    /// </summary>
    private uint costGem; //对话中花费钻石
    private uint costGold;//对话中花费金币

    /// <summary>
    /// Child element 0, the choice panel: its child elements are the option items, and it also
    /// holds the speaker head image (raw image 0, shown with object 2) and the dressed portrait
    /// (raw image 1, shown with object 3).
    /// </summary>
    private GetElement mXzGetElement;
    /// <summary>
    /// The entry being played. OnClickNext, SelectClock and the role, power and timeout branches
    /// all read it, while ShowDialog takes its displayed text from its own argument.
    /// </summary>
    private StoryDialog mCurStoryDialog;
    /// <summary>
    /// Countdown tween of the current Select step; an option click kills it so its completion jump
    /// to the fallback entry cannot run after a choice.
    /// </summary>
    private Tween mTimeClockTween;
    /// <summary>
    /// Animation on the dialogue box (rect transform 0), replayed each time text is set; Awake sets
    /// the box's x scale to 0 so it stays collapsed until the animation first plays.
    /// </summary>
    private DOTweenAnimation mDialogTween;
    /// <summary>
    /// String form of street_event.event_id, sent with the liking and currency requests.
    /// </summary>
    private string eventId;
    private StoryEvent mStoryEvent;

    /// <summary>
    /// Registers the page as a Normal page with no collider, whose prefab is loaded from uiPath.
    /// </summary>
    public UIStreetDialogPage()
        : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIStreetDialog";
    }
    /// <summary>
    /// Returns the entry with this ID from the current event's table, or null when no table is
    /// loaded yet or the ID is absent.
    /// </summary>
    public StoryDialog GetStoryDialogById(string id)
    {
        if (mStoryDialogDir != null && mStoryDialogDir.ContainsKey(id))
        {
            return mStoryDialogDir[id];
        }
        return null;
    }
    /// <summary>
    /// The three portrait slots: the current speaker sits in Mid, and earlier speakers are pushed
    /// to Left, then Right.
    /// </summary>
    private enum ShowTypeEm
    {
        Left,
        /// <summary>
        /// 中间为当前正在对话的人物，人物出现分左右依次出现，同一段对话向右出现的人物即使不说话，也必须在这个坐标对话。
        /// </summary>
        Mid,
        Right
    }
    /// <summary>
    /// Runs before Refresh and caches everything the dialogue flow needs. It reads the components
    /// and shared tables, builds the three portrait slots with fixed local positions, and wires the
    /// next button and every option button. It ends with Reset, so the first event starts from a
    /// blank page.
    /// </summary>
    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mVoiceControl = gameObject.GetComponent<VoiceControl>();
        mStoryEventDir = Singleton<StreetDataMgr>.Instance.MStoryEventDir;
        mRoleDressAttrDir = Singleton<StreetDataMgr>.Instance.MRoleDressAttrDir;
        // The same rect transform is both the animated dialogue box and, below, the box whose
        // scale is zeroed.
        mDialogTween = mGetElement.getRectTransform(0).GetComponent<DOTweenAnimation>();
        mGetElement.getRectTransform(0).localScale = new Vector3(0, 1, 1);
        mRoleImageGeDir = new Dictionary<ShowTypeEm, ShowRoleStrt>();
        mImageTextureList = new List<string>();
        GetElement mSpine_headGet = mGetElement.getGetElement(1);
        // Slot children are not in enum order: Left uses child 1, Mid child 0 and Right child 2 of
        // the portrait element, each given its own display position.
        mRoleImageGeDir.Add(ShowTypeEm.Left, new ShowRoleStrt(mSpine_headGet.getGetElement(1), new Vector3(-383, -105, 0)));
        mRoleImageGeDir.Add(ShowTypeEm.Mid, new ShowRoleStrt(mSpine_headGet.getGetElement(0), new Vector3(-6, -105, 0)));
        mRoleImageGeDir.Add(ShowTypeEm.Right, new ShowRoleStrt(mSpine_headGet.getGetElement(2), new Vector3(403, -105, 0)));
        mRoleImageGeDir[ShowTypeEm.Mid].SetActive(false);
        mRoleImageGeDir[ShowTypeEm.Left].SetActive(false);
        mRoleImageGeDir[ShowTypeEm.Right].SetActive(false);
        mRoleIdDir = new Dictionary<string, ShowTypeEm>();
        // SetDialogClick turns this button's interactable on and off, so OnClickNext is reachable
        // only after a step has finished drawing.
        mGetElement.getButton(0).onClick.AddListener(() =>
        {
            OnClickNext();
        });
        mXzGetElement = mGetElement.getGetElement(0);
        //选择事件
        for (int i = 0; i < mXzGetElement.getGetElementLength(); i++)
        {
            // A fresh local in each iteration, so each listener acts on its own item; ShowDialog
            // attaches the option's entry with setObject and it is read back here as object 0.
            GetElement mSeltItemGet = mXzGetElement.getGetElement(i);
            mSeltItemGet.getButton(0).onClick.AddListener(() =>
            {
                // Stops the timeout clock and the countdown before handling the choice, so the
                // timeout's Change edits and fallback jump no longer fire.
                ClockTools.Remove("UIStreetDialogSelectClock");
                if (mTimeClockTween != null)
                {
                    mTimeClockTween.Kill();
                }
                mTimeClockTween = null;
                mCurStoryDialog = mSeltItemGet.getObject(0) as StoryDialog;
                if (!string.IsNullOrEmpty(mCurStoryDialog.Cost))
                {
                    // Cost is a JSON array [type, amount] where type "0" means gold and anything
                    // else means gems. For example, [0, 50] asks about 50 gold when the player has
                    // at least 50, and otherwise shows a not-enough message.
                    JsonData mJsonData = JsonMapper.ToObject(mCurStoryDialog.Cost);
                    string ctype = mJsonData[0].ToString();
                    uint cost = uint.Parse(mJsonData[1].ToString());
                    string msg = string.Empty;
                    uint total = 0;
                    if (ctype.Equals("0"))
                    {
                        total = GameMain.m_RoleData.Gold;
                        msg = "将花费" + cost + "金币？";
                    }
                    else
                    {
                        total = GameMain.m_RoleData.Gem;
                        msg = "将花费" + cost + "钻石？";
                    }
                    // Only the confirm callback adds to the totals, sends the requests and
                    // advances. The shortage message has no callback, so the options stay on
                    // screen.
                    if (total >= cost)
                    {
                        SystemMessage.Instance.Set_SureButtonName("是");
                        SystemMessage.Instance.Set_CancleButtonName("否");
                        SystemMessage.Instance.SetMessage("提示", msg, string.Empty, new SystemMsgHandler(() =>
                        {
                            if (ctype.Equals("0"))
                            {
                                // Local tally for the finish summary only; the currency request
                                // itself is sent by ServerChangeCost below.
                                costGold += cost;
                            }
                            else
                            {
                                costGem += cost;
                            }
                            // mCurStoryDialog is now the chosen option, so liking and cost are
                            // reported for that option. OnClickNext then follows the option's own
                            // NextID.
                            ServerChangeLiking(mCurStoryDialog);
                            ServerChangeCost(mCurStoryDialog);
                            OnClickNext();
                        }), null, true);
                    }
                    else
                    {
                        string msg1 = string.Empty;
                        if (ctype.Equals("0"))
                        {
                            msg1 = "将花费" + cost + "金币,金币不足";
                        }
                        else
                        {
                            msg1 = "将花费" + cost + "钻石,钻石不足";
                        }
                        SystemMessage.Instance.Set_SureButtonName("确定");
                        SystemMessage.Instance.SetMessage("提示", msg1, string.Empty, null, null, false);
                    }
                }
                else
                {
                    // Free options skip the prompt; ServerChangeCost sends nothing when Cost is
                    // empty.
                    ServerChangeLiking(mCurStoryDialog);
                    ServerChangeCost(mCurStoryDialog);
                    OnClickNext();
                }
            });
        }
        Reset();
    }

    /// <summary>
    /// Returns the page to a blank state: clears the slot map and texture list, hides all slots,
    /// and zeroes the spent totals. It also makes the backgrounds and slot images transparent,
    /// hides the choice-panel pieces, empties the title and text, and drops the textures under
    /// child element 2.
    /// </summary>
    public void Reset()
    {
        mRoleIdDir.Clear();
        mImageTextureList.Clear();
        mRoleImageGeDir[ShowTypeEm.Mid].SetActive(false);
        mRoleImageGeDir[ShowTypeEm.Left].SetActive(false);
        mRoleImageGeDir[ShowTypeEm.Right].SetActive(false);
        costGem = 0;
        costGold = 0;
        // Both backgrounds start transparent: ShowDialog fades raw image 1 in and copies it into
        // raw image 0, which is made opaque only when it had no texture before.
        mGetElement.getRawImage(0).color = new Color(1, 1, 1, 0);
        mGetElement.getRawImage(1).color = new Color(1, 1, 1, 0);
        mGetElement.getGetElement(0).getGameObject(2).SetActive(false);
        mGetElement.getGetElement(0).getGameObject(3).SetActive(false);
        mGetElement.getGetElement(0).getGameObject(4).SetActive(false);
        mGetElement.getGameObject(0).SetActive(false);
        mGetElement.getGameObject(1).SetActive(false);
        mGetElement.getGameObject(2).SetActive(false);
        mGetElement.getText(0).text = string.Empty;
        mGetElement.getText(1).text = string.Empty;
        mGetElement.getGetElement(1).getRawImage(0).color = new Color(1, 1, 1, 0);
        mGetElement.getGetElement(1).getRawImage(1).color = new Color(1, 1, 1, 0);
        mGetElement.getGetElement(1).getRawImage(2).color = new Color(1, 1, 1, 0);
        // Clears every raw image under child element 2 so their textures are no longer referenced
        // when Hide unloads unused assets.
        for (int i = 0; i < mGetElement.getGetElement(2).getRawImageLength(); i++)
        {
            mGetElement.getGetElement(2).getRawImage(i).texture = null;
        }
    }

    /// <summary>
    /// Works in two stages. The first call loads ClothesConfig, sets isInit and calls Refresh again
    /// from the load callback. Later calls read the StreetPlaces data, look up the event, switch
    /// the music and load the event's dialogue table.
    /// </summary>
    public override void Refresh()
    {
        if (!isInit)
        {
            Singleton<StreetDataMgr>.Instance.LoadConfig("ClothesConfig", new OptionalSingleParams((o) =>
            {
                mClothesConfigDir = JsonMapper.ToObject<Dictionary<string, ClothesConfig>>(o as string);
                isInit = true;
                Refresh();
            }));
        }
        else
        {
            mStreetPlaces = data as StreetPlaces;
            eventId = mStreetPlaces.street_event.event_id.ToString();
            mStoryEvent = mStoryEventDir[eventId];
            LogManager.Log("--------------------------开始执行对话-----eventID:" + eventId + "-------------剧情表名：" + mStoryEvent.StoryDialogName);

            //背景音乐停止
            Singleton<EventManager>.Instance.DispatchEvent(EventID.BackgroundMusicClose);
            //松背景音乐
            PlayBackGroundMusic();
            // Wraps the LoadConfig call; if it throws, the table name and exception are logged and
            // the page is hidden.
            try
            {
                Singleton<StreetDataMgr>.Instance.LoadConfig(mStoryEvent.StoryDialogName, new OptionalSingleParams((o) =>
                {
                    mStoryDialogDir = JsonMapper.ToObject<Dictionary<string, StoryDialog>>(o as string);
                    // Object 4 of the choice panel is hidden by Reset and shown only once a
                    // dialogue table has arrived.
                    mGetElement.getGetElement(0).getGameObject(4).SetActive(true);
                    // Entry "1" is the start of every dialogue table; CarryOutDialog reports its
                    // liking and shows it.
                    mCurStoryDialog = mStoryDialogDir["1"];
                    CarryOutDialog();
                    TalkingDataCtr.Instance.StreetEvent();
                }));
            }
            catch (Exception e)
            {
                LogManager.LogError(string.Format("---------------------------请检查对话表------{0}------------{1}:", mStoryEvent.StoryDialogName, e));
                Hide();
            }
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    private void PlayBackGroundMusic()
    {
        // Pauses the main audio source, then plays the event's VioceBgm through VoiceControl. Any
        // exception is logged, so the dialogue still starts without music.
        MainAudioSources.Instance._backSouce.Pause();
      
        try
        {
            string path = mStoryEvent.VioceBgm;
            mVoiceControl.PlayBackGroundMusic(path);
        }
        catch (Exception e)
        {
            LogManager.LogError("--------------------------播放背景音乐出错----------：" + e);
        }
    }

    /// <summary>
    /// 服务器改变好感度
    /// </summary>
    private void ServerChangeLiking(StoryDialog mchoice = null)
    {
        // Does nothing when the entry has no Liking. Otherwise it posts a likability request with
        // the event and entry IDs and ignores the response. It then parses Liking as [roleId,
        // amount] pairs to build floating score notices at the portraits.
        if (!string.IsNullOrEmpty(mchoice.Liking))
        {
            WWWForm from = new WWWForm();
            from.AddField("event_id", eventId);
            from.AddField("conversation_id", mchoice.ID);
            NetLinkerManager.Http_Post_Bytes_Sign("user/conversation/likability", from,
                (JsonData jd) =>
                {
                }, (string str) =>
                {
                }, 5);
            JsonData mLikingJsonData_1 = JsonMapper.ToObject(mchoice.Liking);
            List<ScoreData> mScoreData = new List<ScoreData>();
            // Notices are built only while the Mid slot is visible. The first loop finds the pair
            // for Mid's role; for example, Liking [[1002,5]] with role 1002 in Mid gives one +5
            // notice at Mid's position.
            if (mRoleImageGeDir[ShowTypeEm.Mid].isShow)
            {
                // mRoleDressAttr on the Mid slot is set here, because a non-protagonist portrait
                // is currently shown in it.
                int rid = mRoleImageGeDir[ShowTypeEm.Mid].mRoleDressAttr.RoleID;
                for (int i = 0; i < mLikingJsonData_1.Count; i++)
                {
                    JsonData mJData = mLikingJsonData_1[i];
                    // A pair that is not an array is logged, and the search stops there.
                    if (!mJData.IsArray)
                    {
                        LogManager.LogError("----------------------增加好感度配置数据错误：" + mchoice.Liking);
                        break;
                    }
                    if ((int)mJData[0] == rid)
                    {
                        mScoreData.Add(new ScoreData(mRoleImageGeDir[ShowTypeEm.Mid].mGetElement.transform.position, (int)mJData[1]));
                        break;
                    }
                }
                // For the first pair whose role is not Mid's, a notice is added at that role's
                // recorded slot, provided the slot still holds that role; the loop ends after that
                // pair either way.
                for (int i = 0; i < mLikingJsonData_1.Count; i++)
                {
                    JsonData mJData = mLikingJsonData_1[i];
                    int id = (int)mJData[0];
                    if (id != rid)
                    {
                        if (mRoleIdDir.ContainsKey(id.ToString()))
                        {
                            ShowTypeEm t = mRoleIdDir[id.ToString()];
                            if (mRoleImageGeDir[t].mRoleDressAttr.RoleID == id)
                            {
                                mScoreData.Add(new ScoreData(mRoleImageGeDir[t].mGetElement.transform.position, (int)mJData[1]));
                            }
                        }
                        break;
                    }
                }
            }
            // The score page is opened only when at least one notice was built.
            if (mScoreData.Count > 0)
            {
                ShowPage<UIScoreNotice>(mScoreData);
            }
        }
    }

    private void ServerChangeCost(StoryDialog mchoice = null)
    {
        // Posts the currency request only when the chosen entry has a Cost; success is logged and
        // failure is ignored.
        if (!string.IsNullOrEmpty(mchoice.Cost))
        {
            WWWForm from = new WWWForm();
            from.AddField("event_id", eventId);
            from.AddField("conversation_id", mchoice.ID);
            NetLinkerManager.Http_Post_Bytes_Sign("user/conversation/currency", from,
                (JsonData jd) =>
                {
                    LogManager.Log("---------------修改成功");
                }, (string str) =>
                {
                }, 5);
        }
    }

    /// <summary>
    /// Advances from the current entry. An empty NextID ends the event. Otherwise NextID is a JSON
    /// array of entry IDs: Select steps show each listed ID as an option, and every other type
    /// moves to the first listed ID.
    /// </summary>
    private void OnClickNext()
    {
        DialogType mDialogType = (DialogType)mCurStoryDialog.Dtype;
        string strData = mCurStoryDialog.NextID;
        if (string.IsNullOrEmpty(strData))
        {
            // The finish request sends the event and place IDs. On success the spent summary and
            // phone events run, and the page is hidden on success or failure.
            WWWForm from = new WWWForm();
            from.AddField("event_id", mStoryEvent.ID);
            from.AddField("place_id", mStreetPlaces.id);
            NetLinkerManager.Http_Post_Bytes_Sign("street/event/finish", from,
                (JsonData jd) =>
                {
                    // With costGem 10 and costGold 50 the message reads "本次事件花费了10钻石和50金币", with
                    // gold only it names gold alone, and with both zero no message is shown.
                    string msg = string.Empty;
                    if (costGem > 0)
                    {
                        msg = "本次事件花费了" + costGem + "钻石";
                    }
                    if (costGold > 0)
                    {
                        if (costGem > 0)
                        {
                            msg += "和" + costGold + "金币";
                        }
                        else
                        {
                            msg = "本次事件花费了" + costGold + "金币";
                        }
                    }
                    if (!string.IsNullOrEmpty(msg))
                    {
                        SystemMessage.Instance.Set_SureButtonName("确定");
                        // With a message, the phone events and the guide check wait for the
                        // player's confirm, while Hide below runs at once.
                        SystemMessage.Instance.SetMessage("提示", msg, string.Empty, new SystemMsgHandler(() =>
                        {
                            Singleton<StreetDataMgr>.Instance.PhoneTriggerEvents();
                            if (CheckNewGuidePhone())
                            {
                                UIRoleInfo.OpenPhoneGuide();
                            }
                        }), null, false);
                    }
                    else
                    {
                        // With nothing spent, phone events are triggered immediately and the phone
                        // guide opens when CheckNewGuidePhone allows it.
                        Singleton<StreetDataMgr>.Instance.PhoneTriggerEvents();
                        if (CheckNewGuidePhone())
                        {
                            UIRoleInfo.OpenPhoneGuide();
                        }
                    }
                    Hide();
                }, (string errstr) =>
                {
                    Hide();
                }, 5);
        }
        else
        {
            JsonData mJsonData = JsonMapper.ToObject(strData);
            switch (mDialogType)
            {
                // Opens the choice panel and locks the next button so progress happens only
                // through an option or the timeout. It clears the previous options and the title
                // and text, and hides every option item before refilling them.
                case DialogType.Select:
                    //选择时间段
                    mGetElement.getGameObject(0).SetActive(true);
                    mGetElement.getGameObject(1).SetActive(true);
                    SetDialogClick(false);
                    mSelectGetElementDir.Clear();
                    mGetElement.getText(0).text = string.Empty;
                    mGetElement.getText(1).text = string.Empty;
                    for (int i = 0; i < mXzGetElement.getGetElementLength(); i++)
                    {
                        GetElement mItem_1 = mXzGetElement.getGetElement(i);
                        if (mItem_1.getGameObject(0).activeSelf)
                        {
                            mItem_1.getGameObject(0).SetActive(false);
                        }
                    }
                    //选择进度条显示时间
                    SelectClock();
                    for (int i = 0; i < mJsonData.Count; i++)
                    {
                        string mShowId = mJsonData[i].ToString();
                        // Each listed entry goes through ShowDialog; entries of Selecting type
                        // each take the next free option item.
                        ShowDialog(mStoryDialogDir[mShowId]);
                    }
                    mDialogTween.DORestart(false);
                    break;
                default:
                    // For example, NextID ["5"] makes entry "5" current and shows it through
                    // CarryOutDialog.
                    mCurStoryDialog = mStoryDialogDir[mJsonData[0].ToString()];
                    CarryOutDialog();
                    break;
            }
        }
    }

    /// <summary>
    /// The common step for making mCurStoryDialog current: reports its liking, hides the choice
    /// panel's object 0 and shows it. Used at start, on normal advance, after power results and on
    /// the countdown fallback.
    /// </summary>
    private void CarryOutDialog()
    {
        ServerChangeLiking(mCurStoryDialog);
        mGetElement.getGameObject(0).SetActive(false);
        ShowDialog(mCurStoryDialog);
    }

    /// <summary>
    /// Plays the entry's voice and crossfades the background when the entry names one. It then
    /// renders by Dtype: text with a portrait, an option button, a power game, or a timed wait.
    /// </summary>
    private void ShowDialog(StoryDialog mShowJData)
    {
        LogManager.Log("------------------CurShowDialogId:" + mShowJData.ID);
        DialogType mDialogType = (DialogType)mShowJData.Dtype;
        //显示声音播放
        if (!string.IsNullOrEmpty(mShowJData.VoiceName))
        {
            mVoiceControl.Play(mShowJData.VoiceName);
        }
        //背景是否改变
        if (!string.IsNullOrEmpty(mShowJData.BGImg))
        {
            // The old texture is captured before loading. Raw image 1 is cleared to transparent,
            // loaded, faded in over two seconds and then copied into raw image 0; the first
            // background after Reset also turns raw image 0 opaque.
            Texture tmpTexture = mGetElement.getRawImage(0).texture;
            mGetElement.getRawImage(1).color = new Color(1, 1, 1, 0);
            UIResourceLoadMgr.LoadAsset_Texture(mShowJData.BGImg, new OptionalSingleParams((o) =>
                {
                    if (!mImageTextureList.Contains(mShowJData.BGImg))
                    {
                        mImageTextureList.Add(mShowJData.BGImg);
                    }
                    mGetElement.getRawImage(1).DOFade(1, 2f).OnComplete(() =>
                        {
                            mGetElement.getRawImage(0).texture = mGetElement.getRawImage(1).texture;
                            if (tmpTexture == null)
                            {
                                mGetElement.getRawImage(0).color = new Color(1, 1, 1, 1);
                            };
                        });
                }), mGetElement.getRawImage(1));
        }
        switch (mDialogType)
        {
            case DialogType.Normal:
            case DialogType.Select:
                // Locks the next button while images load; every branch that finishes drawing text
                // calls SetDialogClick(true) to unlock it.
                SetDialogClick(false);
                mGetElement.getGameObject(0).SetActive(false);
                mGetElement.getGameObject(1).SetActive(false);
                //显示图片
                if (!string.IsNullOrEmpty(mCurStoryDialog.RoleID))
                {
                    RoleDressAttr mRoleDressAttr = null;
                    string dressName = null;
                    if (mCurStoryDialog.RoleID.Equals("-1"))
                    {
                        //主角
                        mXzGetElement.getGameObject(2).SetActive(true);
                        mXzGetElement.getGameObject(3).SetActive(false);
                        // The protagonist's head resource is chosen by the player's Head value.
                        string name = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
                        LoadRes(name, mXzGetElement.getRawImage(0), () =>
                        {
                            mXzGetElement.getRawImage(0).SetNativeSize();
                        });
                        (mXzGetElement.getRawImage(0).rectTransform).localPosition = new Vector3(0, -24, 0);
                        SetTitle(mShowJData);
                        SetDialog(mShowJData);
                        SetDialogClick(true);
                        // Returns early, so the protagonist never takes a slot and mRoleIdDir is
                        // unchanged.
                        return;
                    }
                    // The clothes come from the street event's per-role clothes map when it lists
                    // the role, otherwise from StreetDataMgr's value for that role.
                    int clothesId;
                    if (mStreetPlaces.street_event.mClothesDir != null)
                    {
                        if (!mStreetPlaces.street_event.mClothesDir.TryGetValue(int.Parse(mCurStoryDialog.RoleID), out clothesId))
                        {
                            //没有记录 顾客，巫婆，厨子的服装，为客户端显示服装
                            clothesId = Singleton<StreetDataMgr>.Instance.GetClothesIdByRoleID(mCurStoryDialog.RoleID);
                        }
                    }
                    else
                    {
                        clothesId = Singleton<StreetDataMgr>.Instance.GetClothesIdByRoleID(mCurStoryDialog.RoleID);
                    }
                    // RoleAction is 1-based and the image arrays are 0-based, so RoleAction "2"
                    // selects index 1.
                    int action = (int.Parse(mShowJData.RoleAction) - 1);
                    if (!mRoleDressAttrDir.ContainsKey(mCurStoryDialog.RoleID))
                    {
                        LogManager.LogError("-------------------角色穿戴属性表不含角色ID:" + mCurStoryDialog.RoleID);
                        return;
                    }
                    LogManager.Log("-------------------------------角色ID:" + mCurStoryDialog.RoleID + "------服装id:" + clothesId + "----动作：" + action);
                    mRoleDressAttr = mRoleDressAttrDir[mCurStoryDialog.RoleID];
                    if (!mClothesConfigDir.ContainsKey(clothesId.ToString()))
                    {
                        LogManager.LogError("------------------------服装配置表中不包含id:" + clothesId);
                        return;
                    }
                    ClothesConfig mClothesConfig = mClothesConfigDir[clothesId.ToString()];
                    LogManager.Log("------------------------衣服资源：" + mClothesConfig.DressImgName);
                    // DressImgName is a JSON string array holding one image name per action.
                    string[] dress_imag = JsonMapper.ToObject<string[]>(mClothesConfig.DressImgName);
                    if (action >= dress_imag.Length)
                    {
                        LogManager.LogError("-----------------------服装配置表中找不到对应动作-----rid:" + mCurStoryDialog.RoleID + "--------------服装ID:" + clothesId + "-----------动作：" + action);
                    }
                    else
                    {
                        dressName = dress_imag[action];
                    }
                    mXzGetElement.getGameObject(2).SetActive(false);
                    mXzGetElement.getGameObject(3).SetActive(true);
                    LoadRes(dressName, mXzGetElement.getRawImage(1), () =>
                    {
                        mXzGetElement.getRawImage(1).SetNativeSize();
                    });
                    LogManager.Log("------------------------衣服资源位置：" + mClothesConfig.DressHeadPos);
                    if (string.IsNullOrEmpty(mClothesConfig.DressHeadPos))
                    {
                        LogManager.LogError("------------------------衣服资源位置信息为空-------" + clothesId);
                    }
                    // DressHeadPos is a JSON array holding [x, y, scale] per action; [120, -40,
                    // 0.8] places the dressed image at (120, -40, 0) with uniform scale 0.8.
                    JsonData mDressHeadPos = JsonMapper.ToObject(mClothesConfig.DressHeadPos);
                    if (mDressHeadPos.Count <= action)
                    {
                        LogManager.Log("----------------------衣服资源动作没有位置信息：" + action);
                    }
                    JsonData tempDress = mDressHeadPos[action];
                    (mXzGetElement.getRawImage(1).rectTransform).localPosition
                        = new Vector3(float.Parse(tempDress[0].ToString()), float.Parse(tempDress[1].ToString()), 0);
                    float num = float.Parse(tempDress[2].ToString());
                    (mXzGetElement.getRawImage(1).rectTransform).localScale = new Vector3(num, num, num);
                    // Slot assignment: an empty Mid simply takes the speaker, and a shown Mid is
                    // handled by the three cases below.
                    if (!mRoleImageGeDir[ShowTypeEm.Mid].isShow)
                    {
                        mRoleIdDir.Add(mShowJData.RoleID, ShowTypeEm.Mid);
                        mRoleImageGeDir[ShowTypeEm.Mid].dressName = dressName;
                    }
                    else
                    {
                        // ID of the role currently in Mid, which may have to move to a side slot.
                        string rid = mRoleImageGeDir[ShowTypeEm.Mid].mRoleDressAttr.RoleID.ToString();
                        ShowRoleStrt mTempShowRoleStrt = null;

                        ShowTypeEm t;
                        if (mRoleIdDir.TryGetValue(mShowJData.RoleID, out t))
                        {
                            //当前显示的角色在Mid
                            if (t == ShowTypeEm.Mid)
                            {
                                // The same role in Mid with the same image only updates title and
                                // text, skipping the portrait reload.
                                if (mRoleImageGeDir[ShowTypeEm.Mid].dressName != null)
                                {
                                    if (mRoleImageGeDir[ShowTypeEm.Mid].dressName == dressName)
                                    {
                                        SetTitle(mShowJData);
                                        SetDialog(mShowJData);
                                        SetDialogClick(true);
                                        return;
                                    }
                                }
                                mRoleImageGeDir[ShowTypeEm.Mid].dressName = dressName;
                            }
                            else
                            {
                                // The speaker was in a side slot, so the two swap. For example,
                                // with A in Mid and B in Left, B speaking puts B in Mid and A in
                                // Left, and the mRoleIdDir entries are exchanged to match.
                                mTempShowRoleStrt = mRoleImageGeDir[t];
                                mTempShowRoleStrt.dressName = mRoleImageGeDir[ShowTypeEm.Mid].dressName;
                                mTempShowRoleStrt.mRoleDressAttr = mRoleImageGeDir[ShowTypeEm.Mid].mRoleDressAttr;
                                mRoleImageGeDir[ShowTypeEm.Mid].dressName = dressName;
                                ShowTypeEm mTempShowTypeEm = mRoleIdDir[mShowJData.RoleID];
                                mRoleIdDir[mShowJData.RoleID] = mRoleIdDir[rid];
                                mRoleIdDir[rid] = mTempShowTypeEm;
                                LoadRes(mTempShowRoleStrt.dressName, mTempShowRoleStrt.mGetElement.getRawImage(0), () =>
                                {
                                    mTempShowRoleStrt.LoadTexture(null);
                                });
                            }
                        }
                        else
                        {
                            //新角色
                            mRoleIdDir.Add(mShowJData.RoleID, ShowTypeEm.Mid);
                            // A new speaker takes Mid, and the previous Mid role moves to Left
                            // when Left is free, or else to Right, whose previous content it
                            // replaces.
                            mTempShowRoleStrt = mRoleImageGeDir[ShowTypeEm.Left];
                            if (mTempShowRoleStrt.isShow)
                            {
                                mTempShowRoleStrt = mRoleImageGeDir[ShowTypeEm.Right];
                                mRoleIdDir[rid] = ShowTypeEm.Right;
                            }
                            else
                            {
                                mRoleIdDir[rid] = ShowTypeEm.Left;
                            }
                            
                            mTempShowRoleStrt.dressName = mRoleImageGeDir[ShowTypeEm.Mid].dressName;
                            mTempShowRoleStrt.mRoleDressAttr = mRoleImageGeDir[ShowTypeEm.Mid].mRoleDressAttr;
                            //中间的给老角色
                            mRoleImageGeDir[ShowTypeEm.Mid].dressName = dressName;
                            LoadRes(mTempShowRoleStrt.dressName, mTempShowRoleStrt.mGetElement.getRawImage(0), () =>
                            {
                                mTempShowRoleStrt.LoadTexture(null);
                            });
                        }
                    }

                    // Title, text and the next button wait for Mid's image load callback, so the
                    // player cannot advance before the portrait appears.
                    mRoleImageGeDir[ShowTypeEm.Mid].mRoleDressAttr = mRoleDressAttr;
                    LoadRes(mRoleImageGeDir[ShowTypeEm.Mid].dressName, mRoleImageGeDir[ShowTypeEm.Mid].mGetElement.getRawImage(0), () =>
                    {
                        SetTitle(mShowJData);
                        SetDialog(mShowJData);
                        mRoleImageGeDir[ShowTypeEm.Mid].LoadTexture(null);
                        SetDialogClick(true);
                    });
                }
                else
                {
                    // With no role, the event's head image is shown at a fixed position instead of
                    // a portrait.
                    string name = mStoryEvent.StoryDialog_HeadImg;
                    mXzGetElement.getGameObject(2).SetActive(true);
                    mXzGetElement.getGameObject(3).SetActive(false);
                    LoadRes(name, mXzGetElement.getRawImage(0), () =>
                    {
                        mXzGetElement.getRawImage(0).SetNativeSize();
                    });
                    (mXzGetElement.getRawImage(0).rectTransform).localPosition = new Vector3(-1, 10, 0);
                    SetTitle(mShowJData);
                    SetDialog(mShowJData);
                    SetDialogClick(true);
                }
                break;
            // Puts this option into the first option item whose object 0 is inactive, keyed by
            // entry ID. Dictionary.Add throws if the same ID is already shown.
            case DialogType.Selecting:
                GetElement mItemGetElement = null;
                for (int i = 0; i < mXzGetElement.getGetElementLength(); i++)
                {
                    mItemGetElement = mXzGetElement.getGetElement(i);
                    if (!mItemGetElement.getGameObject(0).activeSelf)
                    {
                        break;
                    }
                }
                mSelectGetElementDir.Add(mShowJData.ID, mItemGetElement);
                mItemGetElement.setObject(new object[] { mShowJData });
                mItemGetElement.getGameObject(0).SetActive(true);
                mItemGetElement.getText(0).text = mShowJData.Dialog;
                break;
            // Shows the text and opens UIPowerGamePage with the current entry. IsPower holds the
            // follow-up IDs; when the power page calls back with an index, for example "2",
            // IsPower[2] becomes the current entry.
            case DialogType.Power:
                SetTitle(mShowJData);
                SetDialog(mShowJData);
                SetDialogClick(false);
                JsonData mPowerKeyJsonData_2 = JsonMapper.ToObject(mCurStoryDialog.IsPower);
                if (mPowerKeyJsonData_2.IsArray)
                {
                    int jdNum = 0;
                    for (int i = 0; i < mPowerKeyJsonData_2.Count; i++)
                    {
                        if (!((object)mPowerKeyJsonData_2).ToString().Equals("0"))
                        {
                            jdNum++;
                        }
                    }
                    ShowPage<UIPowerGamePage>(mCurStoryDialog);
                    // The callback is attached after ShowPage, through the page instance GetPage
                    // returns.
                    TTUIPage.GetPage<UIPowerGamePage>().mHindCall = new OptionalSingleParams((o) =>
                    {
                        jdNum = int.Parse(o.ToString());
                        LogManager.Log("------------------------点击力度：" + jdNum);
                        if (mStoryDialogDir.ContainsKey(mPowerKeyJsonData_2[jdNum].ToString()))
                        {
                            mCurStoryDialog = mStoryDialogDir[mPowerKeyJsonData_2[jdNum].ToString()];
                            CarryOutDialog();
                        }
                        else
                        {
                            LogManager.LogError("-----------------------" + mStoryEvent.StoryDialogName + "中不存在对话ID:" + mCurStoryDialog.ID);
                        }
                    });
                }
                else
                {
                    LogManager.Log("----------------------力度检测数据有误：" + mCurStoryDialog.ID);
                }
                break;
            // Shows the text with the next button locked and registers two clocks. The dots clock
            // redraws the text with 0 to 3 trailing "。". The other clock removes both clocks when
            // it runs, then Wait continues through OnClickNext and PowerNumbered runs an ability
            // check.
            case DialogType.Wait:
            case DialogType.PowerNumbered:
                //等待事件
                SetTitle(mShowJData);
                SetDialog(mShowJData);
                SetDialogClick(false);
                int mindex = 0;
                ClockTools.Add("UIStreetDialogWaitClock2", (oo) =>
                {
                    ClockTools.Remove("UIStreetDialogWaitClock1");
                    ClockTools.Remove("UIStreetDialogWaitClock2");
                    Debug.Log("----------------------UIStreetDialogWaitClock2:");
                    if (mDialogType == DialogType.Wait)
                    {
                        //时间段
                        OnClickNext();
                    }
                    else
                    {
                        // PowerSection is [attribute, thresholds]. Attribute 1 to 4 selects one of
                        // four player values, and any other value leaves the checked number at 0.
                        JsonData mPowerSectionData = JsonMapper.ToObject(mShowJData.PowerSection);
                        int qieshu = int.Parse(mPowerSectionData[0].ToString());
                        int curNum = 0;
                        if (qieshu == 1)
                        {
                            curNum = GameMain.m_RoleData.BinaryData.tn_value;
                        }
                        else if (qieshu == 2)
                        {
                            curNum = GameMain.m_RoleData.BinaryData.rz_value;
                        }
                        else if (qieshu == 3)
                        {
                            curNum = GameMain.m_RoleData.BinaryData.wh_value;
                        }
                        else if (qieshu == 4)
                        {
                            curNum = GameMain.m_RoleData.BinaryData.ys_value;
                        }
                        JsonData mSectionValue = mPowerSectionData[1];
                        LogManager.Log("------------------能力数值检测-----当前体能值：" + curNum + "-------检测区间：" + JsonMapper.ToJson(mSectionValue));
                        int changeSectionValue = -1;
                        // A single threshold t gives index 0 when the value is at most t,
                        // otherwise index 2; for [50] a value of 60 gives 2.
                        if (mSectionValue.Count == 1)
                        {
                            int bjNum = int.Parse(mSectionValue[0].ToString());
                            if (curNum <= bjNum)
                            {
                                changeSectionValue = 0;
                            }
                            else
                            {
                                changeSectionValue = 2;
                            }
                        }
                        else
                        {
                            // n ascending thresholds give n+1 bands. For [30, 60], a value of 30
                            // gives index 0, 45 gives 1 and 70 gives 2.
                            int len = mSectionValue.Count + 1;
                            for (int i = 0; i < len; i++)
                            {
                                if (i == 0)
                                {
                                    int bjNum = int.Parse(mSectionValue[i].ToString());
                                    if (curNum <= bjNum)
                                    {
                                        changeSectionValue = i;
                                        break;
                                    }
                                }
                                else if (i == mSectionValue.Count)
                                {
                                    int bjNum0 = int.Parse(mSectionValue[i - 1].ToString());
                                    if (curNum > bjNum0)
                                    {
                                        changeSectionValue = i;
                                        break;
                                    }
                                }
                                else
                                {
                                    int bjNum = int.Parse(mSectionValue[i].ToString());
                                    int bjNum0 = int.Parse(mSectionValue[i - 1].ToString());
                                    if (curNum > bjNum0 && curNum <= bjNum)
                                    {
                                        changeSectionValue = i;
                                        break;
                                    }
                                }
                            }
                        }
                        LogManager.Log("------------------能力数值检测结果：" + changeSectionValue);
                        JsonData mSubsequent = JsonMapper.ToObject(mShowJData.IsPower);
                        // The band index selects the follow-up ID from IsPower; an index past its
                        // end is logged and the dialogue does not advance.
                        if (mSubsequent.Count <= changeSectionValue)
                        {
                            LogManager.LogError("--------------------能力数值检测能力数值检测结果没有结果序号：" + changeSectionValue);
                        }
                        else
                        {
                            mCurStoryDialog = mStoryDialogDir[mSubsequent[changeSectionValue].ToString()];
                            CarryOutDialog();
                        }
                    }
                }, 3.2f, -1f, 0f, 1, null);
                ClockTools.Add("UIStreetDialogWaitClock1", (oo) =>
                    {
                        Debug.Log("----------------------UIStreetDialogWaitClock1:");
                        // mindex cycles 0, 1, 2, 3 and back to 0, adding one more "。" each time
                        // the clock runs.
                        if (mindex == 0)
                        {
                            mGetElement.getText(1).text = mShowJData.Dialog;
                        }
                        else if (mindex == 1)
                        {
                            mGetElement.getText(1).text = mShowJData.Dialog + "。";
                        }
                        else if (mindex == 2)
                        {
                            mGetElement.getText(1).text = mShowJData.Dialog + "。。";
                        }
                        else if (mindex == 3)
                        {
                            mGetElement.getText(1).text = mShowJData.Dialog + "。。。";
                        }
                        mindex++;
                        if (mindex > 3) { mindex = 0; }
                    }, 0.5f, 0f, 3f, 0, null);
                break;
            default:
                break;
        }
    }

    private void SetDialogClick(bool isClick)
    {
        // The button and its indicator, object 2, are always switched together.
        mGetElement.getButton(0).interactable = isClick;
        mGetElement.getGameObject(2).SetActive(isClick);
    }

    private void SetDialog(StoryDialog mShowJData)
    {
        // Replaying the box animation each time gives every new line of text the same entrance.
        mGetElement.getText(1).text = mShowJData.Dialog;
        mDialogTween.DORestart(false);
    }

    private void SetTitle(StoryDialog mShowJData)
    {
        // A title of "我" is replaced by the player's name, and an empty title clears the name
        // label.
        if (!string.IsNullOrEmpty(mShowJData.Title))
        {
            if (!mShowJData.Title.Equals("我"))
            {
                mGetElement.getText(0).text = mShowJData.Title;
            }
            else
            {
                mGetElement.getText(0).text = GameMain.m_RoleData.Name;
            }
        }
        else
        {
            mGetElement.getText(0).text = string.Empty;
        }
    }

    /// <summary>
    /// 选择时间段显示的时间段进度条
    /// </summary>
    private void SelectClock()
    {
        // Without Time, the timer bar is hidden and no countdown or timeout runs. Time is a JSON
        // array [seconds, showSeconds, fallbackId], and a fallbackId of "0" means no fallback.
        if (string.IsNullOrEmpty(mCurStoryDialog.Time))
        {
            mGetElement.getGameObject(1).SetActive(false);
            return;
        }
        else
        {
            JsonData mJsonData = JsonMapper.ToObject(mCurStoryDialog.Time);
            // For example, [5, 3, 12] registers the timeout clock with 5 seconds to apply Change.
            // It also drains the slider from 1 to 0 linearly over 8 seconds, then jumps to entry
            // "12".
            int seconds = int.Parse(mJsonData[0].ToString());
            int showSeconds = int.Parse(mJsonData[1].ToString());
            bool isSelectToDialog = false;//沉默   选择   沉默选择
            string timeEnddiaglId = null;
            if (mJsonData.Count > 2)
            {
                timeEnddiaglId = mJsonData[2].ToString();
                if (!timeEnddiaglId.Equals("0"))
                {
                    isSelectToDialog = true;
                }
                else
                {
                    timeEnddiaglId = null;
                }
            }
            int totlaSeconds = seconds + showSeconds;//总时间显示
            // A showSeconds of 0 hides the panel's object 0. If a fallback and Change are both
            // present, the fallback is dropped with an error.
            if (showSeconds == 0)
            {
                //不显示时间
                mXzGetElement.getGameObject(0).SetActive(false);
                if (isSelectToDialog && !string.IsNullOrEmpty(mCurStoryDialog.Change))
                {
                    LogManager.LogError("---------一个时间段存在超时沉默又存在超时选择-----");
                    timeEnddiaglId = null;
                }
            }
            else
            {
                mXzGetElement.getGameObject(0).SetActive(true);
            }
            // Change is an array of [type, id, newId]. Type 0 removes the shown option id, type 1
            // adds entry id into a free item, and type 2 swaps option id's entry and text for
            // newId while keeping the key id.
            ClockTools.Add("UIStreetDialogSelectClock", (o) =>
                {
                    //超时操作
                    if (!string.IsNullOrEmpty(mCurStoryDialog.Change))
                    {
                        JsonData mChangeJsonData = JsonMapper.ToObject(mCurStoryDialog.Change);
                        if (mChangeJsonData.IsArray)
                        {
                            for (int i = 0; i < mChangeJsonData.Count; i++)
                            {
                                int cType = int.Parse(mChangeJsonData[i][0].ToString());
                                int cId = int.Parse(mChangeJsonData[i][1].ToString());
                                if (cType == 0)
                                {
                                    //删除
                                    GetElement mItemGetElement = null;
                                    if (mSelectGetElementDir.TryGetValue(cId, out mItemGetElement))
                                    {
                                        mItemGetElement.getGameObject(0).SetActive(false);
                                        mItemGetElement.setObject(null);
                                        mSelectGetElementDir.Remove(cId);
                                    }
                                    else
                                    {
                                        LogManager.Log("-----------------------选择删除选项出错,表中填的对话ID在当前显示的选项中没有找到:" + mCurStoryDialog.ID + "-----id：" + cId);
                                    }

                                }
                                else if (cType == 1)
                                {
                                    //添加
                                    GetElement mItemGetElement = null;
                                    for (int s = 0; s < mXzGetElement.getGetElementLength(); s++)
                                    {
                                        mItemGetElement = mXzGetElement.getGetElement(s);
                                        if (!mItemGetElement.getGameObject(0).activeSelf)
                                        {
                                            break;
                                        }
                                    }
                                    if (mItemGetElement == null)
                                    {
                                        LogManager.LogError("------------------没有找到一个空的答案选择框:" + mCurStoryDialog.ID);
                                    }
                                    mSelectGetElementDir.Add(cId, mItemGetElement);
                                    StoryDialog mItemGetStory = mStoryDialogDir[cId.ToString()];
                                    mItemGetElement.setObject(new object[] { mItemGetStory });
                                    mItemGetElement.getGameObject(0).SetActive(true);
                                    mItemGetElement.getText(0).text = mItemGetStory.Dialog;
                                }
                                else if (cType == 2)
                                {
                                    //修改
                                    GetElement mItemGetElement = null;
                                    string showNewId = mChangeJsonData[i][2].ToString();
                                    if (mSelectGetElementDir.TryGetValue(cId, out mItemGetElement))
                                    {
                                        StoryDialog mItemGetStory = mStoryDialogDir[showNewId];
                                        mItemGetElement.setObject(new object[] { mItemGetStory });
                                        mItemGetElement.getText(0).text = mItemGetStory.Dialog;
                                    }
                                    else
                                    {
                                        LogManager.Log("-----------------------选择删除选项出错,表中填的对话ID在当前显示的选项中没有找到:" + mCurStoryDialog.ID + "-----id：" + cId);
                                    }
                                }
                            }
                        }
                        else
                        {
                            LogManager.Log("------------------选择Change数据出错：" + mCurStoryDialog.ID);
                        }
                    }
                }, seconds, -1f, 0f, 1, null);
            // The timer bar is the Slider on the choice panel's rect transform 1, reset to full
            // before draining.
            Slider mSlider = mXzGetElement.getRectTransform(1).GetComponent<Slider>();
            mSlider.value = 1;
            mXzGetElement.getGameObject(1).SetActive(true);
            // Completion hides both timer objects and, with a fallback, makes that entry current.
            // An option click kills this tween before it completes.
            mTimeClockTween = DOTween.To(delegate { return mSlider.value; }, x => mSlider.value = x, 0, totlaSeconds).SetEase(Ease.Linear).OnComplete(() =>
            {
                mGetElement.getGameObject(1).SetActive(false);
                mXzGetElement.getGameObject(1).SetActive(false);
                if (timeEnddiaglId != null)
                {
                    mGetElement.getGameObject(0).SetActive(false);
                    mCurStoryDialog = mStoryDialogDir[timeEnddiaglId];
                    CarryOutDialog();
                    mTimeClockTween = null;
                }
            });
        }
    }

    private void LoadRes(string resName, RawImage mRawImage, DELE_VOID callFun = null)
    {
        LogManager.Log("----------------------resName:" + resName);
        // Loads the named texture into the given raw image, records the name once in
        // mImageTextureList, then runs the optional callback once loading finishes.
        UIResourceLoadMgr.LoadAsset_Texture(resName, new OptionalSingleParams((o) =>
            {
                if (!mImageTextureList.Contains(resName))
                {
                    mImageTextureList.Add(resName);
                }
                if (callFun != null)
                {
                    callFun();
                }
            }), mRawImage);
    }

    private bool CheckNewGuidePhone()
    {
        // Returns true only when IsGuide("mobile_new") is false and the event's StoryDialog_RoleID
        // list, a JSON int array, contains one of the three role IDs checked below.
        if (!MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new"))
        {
            int[] roleIds = JsonMapper.ToObject<int[]>(mStoryEvent.StoryDialog_RoleID);
            for (int i = 0; i < roleIds.Length; i++)
            {
                if (roleIds[i] == 1016 || roleIds[i] == 1017 || roleIds[i] == 1014)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override void Hide()
    {
        // Undoes Refresh's audio changes, then hides the page, blanks it for the next event, frees
        // assets it no longer references and notifies mHindCall with null.
        Singleton<EventManager>.Instance.DispatchEvent(EventID.BackgroundMusicOpen);
        mVoiceControl.StopVoice();
        base.Hide();
        Reset();
        // Runs after Reset has dropped the texture references, so those textures can be unloaded.
        Resources.UnloadUnusedAssets();
        if (mHindCall != null)
            mHindCall(null);
    }
}
