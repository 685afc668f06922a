/*
 * Drives the street map screen. Awake binds each place button and builds a map from place enum to
 * element. Refresh loads street data once through StreetDataMgr, then fills the screen from the
 * page's JSON data. RefreshUI redraws the character cards, the clothes activity countdown and each
 * place's portrait slots, and stores each place's StreetPlaces object on its element. The click
 * handlers read that object back to show a "nothing here" message, ask the server to unlock a
 * locked event, or open UIStreetDialogPage. The dialog, clothing and culture center pages opened
 * from here get CallRefresh as their hide callback, so closing them fetches "street" data again,
 * runs Reset and redraws.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine.UI;
using Mono.Data.Sqlite;

/// <summary>
/// TTUIPage subclass for the street map; the constructor passes Normal type, DoNothing mode and no
/// collider to the base and sets uiPath.
/// </summary>
public class UIStreetMainPage : TTUIPage 
{
    /// <summary>
    /// Root element lookup for the page. Awake and RefreshUI read its buttons, game objects, raw
    /// image 0 and nested elements by index, so those indices must match the prefab.
    /// </summary>
    private GetElement mGetElement = null;
    /// <summary>
    /// Maps each place enum value to its button element. Awake fills it from the first eight
    /// children of the place container; the unlock reply, RefreshUI and Reset read it.
    /// </summary>
    private Dictionary<StreetPlaceEnm, GetElement> mStreetPlaceGem;
    /// <summary>
    /// Other characters' street info keyed by girlid, rebuilt on every RefreshUI; IsUnlockingByRID
    /// treats any key here as unlocked.
    /// </summary>
    private Dictionary<int, StreetGirlInfo> mStreetGirlInfoDir;
    /// <summary>
    /// Stays false until StreetDataMgr.InitData calls back; Refresh defers all drawing until then.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Placeholder portrait copied in Awake from the first slot of the first place; it is shown for
    /// characters that are not unlocked.
    /// </summary>
    private Texture mNoRoleTexture = null;
    /// <summary>
    /// Static so OpenBackGround needs no instance; each Awake overwrites it with this page's
    /// VoiceControl.
    /// </summary>
    public static VoiceControl mVoiceControl; 

    public UIStreetMainPage()
       : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIStreetMain";
    }

    /// <summary>
    /// Plays background clip 0 when istrue and pauses the voice otherwise. It does nothing before
    /// any Awake has set the control, or while the control's object is inactive.
    /// </summary>
    public static void OpenBackGround(bool istrue)
    {
        if (mVoiceControl == null)
        {
            return;
        }
        if (!mVoiceControl.gameObject.activeSelf)
        {
            return;
        }

        if (istrue)
        {
            mVoiceControl.PlayBackGroundByIndex(0);
        }
        else
        {
            mVoiceControl.PauseVoice();
        }
    }
    /// <summary>
    /// Records whether the day or the night background is loaded, so RefreshUI reloads the texture
    /// only when the period changes.
    /// </summary>
    bool isDay = true;
    /// <summary>
    /// Wires the buttons, hides every place's portrait slots, builds mStreetPlaceGem and loads the
    /// background for the current server hour.
    /// </summary>
    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mVoiceControl = transform.GetComponent<VoiceControl>();

        // Element object 1 opens the rules notice for the street main screen.
        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += o =>
        {
            TTUIPage.ShowPage<UIMoraGameRuleNotice>(RuleTypeEm.StreetMain);
        };

        // Element object 2 is the promotion entry; RefreshActivityState shows or hides it.
        EventTriggerListener.GetListener(mGetElement.getGameObject(2)).onPointerClick += o =>
        {
            TTUIPage.ShowPage<UIPromotionPage>();
        };

        mGetElement.getButton(0).onClick.AddListener(Hide);

        // Opens the dialog for an event id typed into the input field, wrapped in a StreetPlaces
        // with id 9 built here instead of one stored on a place button.
        mGetElement.getButton(1).onClick.AddListener(() =>
        {
            string eventID = mGetElement.getRectTransform(1).GetComponent<InputField>().text;
            // Empty input, or an id with no story event in StreetDataMgr, does nothing.
            if (string.IsNullOrEmpty(eventID))
            {
                return;
            }

            LogManager.Log("--------------------------------eventID:" + eventID);
            if (Utility.Singleton<StreetDataMgr>.Instance.GetStoryEventByEventID(eventID) == null)
            {
                return;
            }
            // VoiceCheck.Check receives the event's voice group and a callback; the dialog opens
            // only from that callback.
            MonoSingletion<VoiceCheck>.Instance.Check(Utility.Singleton<StreetDataMgr>.Instance.GetStoryEventByEventID(eventID).VoiceGroup,() =>
            {
                // Only the id, the name and the event id are set on this hand-built place.
                StreetPlaces streetPlaces = new StreetPlaces();
                streetPlaces.id = 9;
                streetPlaces.name = "测试地点";
                StreetEvent mStreet_event = new StreetEvent();
                mStreet_event.event_id = int.Parse(eventID);
                streetPlaces.street_event = mStreet_event;

                // CallRefresh goes on the page instance that GetPage returns after ShowPage, so
                // closing the dialog redraws this screen.
                TTUIPage.ShowPage<UIStreetDialogPage>(streetPlaces);
                TTUIPage.GetPage<UIStreetDialogPage>().mHindCall = CallRefresh;
            });
        });

        // Set to false here so the next Refresh calls StreetDataMgr.InitData before it draws.
        isInit = false;
        // The children of this container are the place buttons, and their order decides which
        // place each child becomes.
        GetElement mGetFunction = mGetElement.getGetElement(0);

        mStreetPlaceGem = new Dictionary<StreetPlaceEnm, GetElement>();
        mStreetGirlInfoDir = new Dictionary<int, StreetGirlInfo>();

        for (int i = 0; i < mGetFunction.getGetElementLength(); i++)
        {
            GetElement mfunctionGet = mGetFunction.getGetElement(i);
            RectTransform mfunctionRectTransform = mfunctionGet.getRectTransform(0);

            int count = mfunctionRectTransform.childCount;
            // Hides every portrait slot, so no place shows characters until RefreshUI draws it.
            for (int mindex = 0; mindex < count; mindex++)
            {
                mfunctionRectTransform.GetChild(mindex).gameObject.SetActive(false);
                // The first slot of the first place holds the placeholder texture in the prefab;
                // it is copied here before a redraw loads a portrait into that slot.
                if (i == 0 && mindex == 0)
                {
                    mNoRoleTexture = mfunctionRectTransform.GetChild(mindex).GetComponent<GetElement>().getRawImage(0).texture;
                }                
            }

            StreetPlaceEnm mStreetPlaceEnm = StreetPlaceEnm.unKnow;
            // Child index picks the place enum, 0 for tushuguan up to 7 for gouwujie. Children at
            // index 8 or above stay unKnow and are left out of the map, but they still get a click
            // handler.
            switch (i)
            {
                case 0:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.tushuguan;
                        break;
                    }
                case 1:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.gongyuan;
                        break;
                    }
                case 2:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.huadian;
                        break;
                    }
                case 3:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.jiuba;
                        break;
                    }
                case 4:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.ktv;
                        break;
                    }
                case 5:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.xiezilou;
                        break;
                    }
                case 6:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.kafeidian;
                        break;
                    }
                case 7:
                    {
                        mStreetPlaceEnm = StreetPlaceEnm.gouwujie;
                        break;
                    }
                default:
                    break;
            }

            if (mStreetPlaceEnm != StreetPlaceEnm.unKnow)
            {
                mStreetPlaceGem.Add(mStreetPlaceEnm, mfunctionGet);
            }

            // Three children are recognised by their GameObject name and open their own pages. Any
            // other child checks the StreetPlaces that RefreshUI stored with setObject.
            SimpleEventTriggerListener.GetListener(mfunctionGet.getGameObject(1)).onPointerClick += o =>
            {
                if (mfunctionGet.gameObject.name == "toggery")
                {
                    OnClickToggery();
                }
                else if (mfunctionGet.gameObject.name == "clothCustomize")
                {
                    OnClickClothCustomize();
                }
                else if (mfunctionGet.gameObject.name == "CultureCenter")
                {
                    OnClickCultureCenter();
                }
                else if (mfunctionGet.getObject(0) == null)
                {
                    LogManager.Log("--------------------------:" + mfunctionGet.getText(0).text + "没有事件!");

                    SystemMessage.Instance.Set_SureButtonName("确定");
                    string subStr = mfunctionGet.getText(0).text;
                    string[] temps = subStr.Split('\n');
                    subStr = "";
                    for (int j = 0; j < temps.Length; j++)
                    {
                        subStr += temps[j];
                    }
                    SystemMessage.Instance.SetMessage("提示", subStr + "...没有发生事情哦~去其他地方看看吧", string.Empty, null, null, false); ;
                    transform.GetComponent<VoiceControl>().PlayOneShotByIndex(2);
                }
                else
                {
                    // A place with a stored StreetPlaces plays sound 1 before branching on its
                    // lock state.
                    transform.GetComponent<VoiceControl>().PlayOneShotByIndex(1);

                    StreetPlaces mmStreetPlacess = (mfunctionGet.getObject(0) as StreetPlaces);
                    // For a locked event the server is asked to unlock it. Each known place in the
                    // reply gets its marker object 0 shown, and the message appends the names,
                    // joined by commas, to the prefix text; for example, names A and B give the
                    // prefix followed by "A,B".
                    if (mmStreetPlacess.street_event.is_locked == 1)
                    {
                        WWWForm form = new WWWForm();
                        form.AddField("event_id", mmStreetPlacess.street_event.event_id);
                        NetLinkerManager.Http_Post_Bytes_Sign("street/unlock_event", form, (o2) =>
                        {
                            JsonData mNewData = o2["data"];
                            string toastStr = "请前往解锁";
                            for (int mj = 0; mj < mNewData.Count; mj++)
                            {
                                JsonData mjNewData = mNewData[mj];
                                // Ids that are not defined in StreetPlaceEnm are logged by name
                                // and get no marker, but their names still go into the message.
                                if (Enum.IsDefined(typeof(StreetPlaceEnm), int.Parse(mjNewData["id"].ToString())))
                                {
                                    StreetPlaceEnm mmStreetPlaceEnm = (StreetPlaceEnm)int.Parse(mjNewData["id"].ToString());
                                    mStreetPlaceGem[mmStreetPlaceEnm].getGameObject(0).SetActive(true);
                                }
                                else
                                {
                                    LogManager.LogError("--------------------------服务器下发的地点ID与本地的ID不一致----------：" + mjNewData["name"].ToString());
                                }

                                // The comma goes only between names, never before the first one.
                                if (mj == 0)
                                {
                                    toastStr += mjNewData["name"].ToString();
                                }
                                else
                                {
                                    toastStr += "," + mjNewData["name"].ToString();
                                }
                            }
                            SystemMessage.Instance.Set_SureButtonName("确定");
                            SystemMessage.Instance.SetMessage("提示", toastStr, string.Empty, null, null, false);

                        },(erro) =>
                        {
                        }, 5);
                    }
                    else
                    {                    
                        LogManager.Log("--------------------------UIStreetMainOnClick:" + mmStreetPlacess.name + "------eventID:" + mmStreetPlacess.street_event.event_id);
                        // For an unlocked event, a place whose event is missing from StreetDataMgr
                        // does nothing. Otherwise the place's marker is hidden, and the dialog
                        // opens after the voice check with CallRefresh as its hide callback.
                        if (Utility.Singleton<StreetDataMgr>.Instance.GetStoryEventByEventID(mmStreetPlacess.street_event.event_id.ToString()) == null)
                        {
                            return;
                        }
                        int mmStreetPlacesId = mmStreetPlacess.id;
                        // The marker is cleared only when the place id is a defined enum value.
                        if (Enum.IsDefined(typeof(StreetPlaceEnm), mmStreetPlacesId))
                        {
                            StreetPlaceEnm mmmStreetPlaceEnm = (StreetPlaceEnm)mmStreetPlacesId;
                            if (mStreetPlaceGem[mmmStreetPlaceEnm].getGameObject(0).activeSelf)
                            {
                                mStreetPlaceGem[mmmStreetPlaceEnm].getGameObject(0).SetActive(false);
                            }
                        }

                        MonoSingletion<VoiceCheck>.Instance.Check(Utility.Singleton<StreetDataMgr>.Instance.GetStoryEventByEventID(mmStreetPlacess.street_event.event_id.ToString()).VoiceGroup,() =>
                        {
                            TTUIPage.ShowPage<UIStreetDialogPage>(mmStreetPlacess);
                            TTUIPage.GetPage<UIStreetDialogPage>().mHindCall = CallRefresh;
                        });
                    }
                }
            };
        }

        // Server hours 6 through 17 count as day; for example, hour 18 loads the night texture.
        // The load callback resets the raw image colour to white.
        DateTime mNowTime = ServerTime.GetDateTimeNow();
        if (mNowTime.Hour >= 6 && mNowTime.Hour < 18)
        {
            UIResourceLoadMgr.LoadAsset_Texture("beijing_jiequditu2", o =>
            {
                mGetElement.getRawImage(0).color = new Color(1, 1, 1);
            },mGetElement.getRawImage(0));
            isDay = true; 
        }
        else 
        {
            UIResourceLoadMgr.LoadAsset_Texture("beijing_jiequditu3", o =>
            {
                mGetElement.getRawImage(0).color = new Color(1, 1, 1);
            },mGetElement.getRawImage(0));
            isDay = false;
        }
    }

    /// <summary>
    /// Hide callback for child pages. If this page is still active it reopens role info and
    /// requests "street"; on success it runs Reset before drawing the returned data, and errors are
    /// ignored.
    /// </summary>
    public void CallRefresh(object iVo)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        UIRoleInfo.OpenUI(transform);
        NetLinkerManager.Http_Get_Bytes_Sign("street", jd =>
        {
            JsonData mjd = jd;
            JsonData mNewData = mjd["data"];
            Reset();
            RefreshUI(mNewData);
        }, es =>
        {
        }, 5);
    }

    /// <summary>
    /// The first call after Awake only starts StreetDataMgr.InitData, whose callback sets isInit
    /// and calls Refresh again; later calls draw at once.
    /// </summary>
    public override void Refresh()
    {
        if (!isInit)
        {
            Utility.Singleton<StreetDataMgr>.Instance.InitData(() => { isInit = true; Refresh(); });
            return;
        }
        // Pauses the main background source and starts this page's own background clip.
        MainAudioSources.Instance._backSouce.Pause();
        OpenBackGround(true);
        // The page data must be a JsonData with a data field; RefreshUI reads the places from it.
        JsonData mJsonData = data as JsonData;
        JsonData mNewData = mJsonData["data"];
        RefreshUI(mNewData);
        // The street guide notice is shown when IsDay6 holds, no streetMainGuide key exists for
        // this uid and the is_new guide is not marked; the phone guide starts when the notice
        // closes. Otherwise the phone guide starts directly if mobile_new is not marked yet.
        if (GameMain.Instance.IsDay6() && !PlayerPrefs.HasKey("streetMainGuide" + GameMain.m_uid) && !MonoSingletion<GuideManager>.Instance.IsGuide("is_new"))
        {
            TTUIPage.ShowPage<UIStreetGuideTipsNotice>(GuideTypeEnum.streetOpen);
            TTUIPage.GetPage<UIStreetGuideTipsNotice>().mHindCall = (o) =>
            {
                
                // UIRoleInfo opens the phone guide when CheckNewGuidePhone succeeds; otherwise
                // PhoneGuideConfig is loaded and the guide advances one step.
                if (CheckNewGuidePhone())
                {
                    UIRoleInfo.OpenPhoneGuide();
                }
                else
                {
                    MonoSingletion<GuideManager>.Instance.InitLoad("PhoneGuideConfig", () => { MonoSingletion<GuideManager>.Instance.Next(); });
                }
            };
        }
        else if (!MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new"))
        {
            if (CheckNewGuidePhone())
            {
                UIRoleInfo.OpenPhoneGuide();
            }
            else
            {     
                MonoSingletion<GuideManager>.Instance.InitLoad("PhoneGuideConfig",()=>{ MonoSingletion<GuideManager>.Instance.Next(); });
            }
        }
    }

    /// <summary>
    /// Returns true only while mobile_new is not marked and StreetDataMgr's character dictionary
    /// has key 1014, 1016 or 1017. Other keys are skipped, and the method returns at the first
    /// match.
    /// </summary>
    private bool CheckNewGuidePhone()
    {
        //手机引导
        if (MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new") == false)
        {
            foreach (var iKVP in Utility.Singleton<StreetDataMgr>.Instance.MNpcGirlInfoDir)
            {
                if (iKVP.Key != 1016 && iKVP.Key != 1017 && iKVP.Key != 1014)
                    continue;

                return true;
            }
        }
        return false;
    }

    public void RefreshActivityState()
    {
        if (gameObject == null)
        {
            return;
        }
        // The clothes activity drives both the promotion popup and the countdown on element object
        // 2.
        ActivityVo mActivityVo = Utility.Singleton<ActivityDataManager>.Instance.GetActivityData("clothes");
        // The popup needs the mobile_new guide marked, the activity open and not ended, and bounce
        // equal to 1. After the bounce POST succeeds, bounce is set to 0 locally so later
        // refreshes skip the popup.
        if (MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new") && mActivityVo != null && mActivityVo.IsOpen() && !mActivityVo.IsTimeEnd() && mActivityVo.bounce == 1)
        {
            TTUIPage.ShowPage<UIPromotionPage>();
            WWWForm form = new WWWForm();
            form.AddField("guide_type", "mobile_new");

            NetLinkerManager.Http_Post_Bytes_Sign("bounce", form, o =>
            {
                Utility.Singleton<ActivityDataManager>.Instance.GetActivityData("clothes").bounce = 0;
            }, null, 0);
        }

        // Same test without bounce. The remaining time is end_at minus the current stamp, so
        // end_at 5000 and stamp 1400 pass 3600 to SetCountdown; the entry hides itself when the
        // countdown ends.
        if (MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new") && mActivityVo != null && mActivityVo.IsOpen() && !mActivityVo.IsTimeEnd())
        {
            double mTime = mActivityVo.end_at - Util.GetTimeStamp();
            mGetElement.getGameObject(2).SetActive(true);
            clockShow mclockShow = mGetElement.getGetElement(1).getRectTransform(0).GetComponent<clockShow>();
            mclockShow.SetCountdown((float)mTime);
            mclockShow.deleParmsEnd = o =>
            {
                mGetElement.getGameObject(2).SetActive(false);
            };
        }
        else
        {
            mGetElement.getGameObject(2).SetActive(false);
        }
    }

    /// <summary>
    /// Redraws the whole screen from the data object: role info, activity state, player cards,
    /// other characters' cards, then each place.
    /// </summary>
    private void RefreshUI(JsonData mJsonData)
    {
        UIRoleInfo.OpenUI(transform);
        RefreshActivityState();
        // StreetDataMgr is updated first, so MNpcGirlInfoDir and the story event lookups below see
        // this data.
        Utility.Singleton<StreetDataMgr>.Instance.UpDataStreetData(mJsonData);
        Dictionary<int, StreetGirlInfo> mStreetGirlInfoDirs = Utility.Singleton<StreetDataMgr>.Instance.MNpcGirlInfoDir;
        // The places go through ToJson and back to become typed StreetPlaces objects.
        List<StreetPlaces> mStreetPlacesList = JsonMapper.ToObject<List<StreetPlaces>>(JsonMapper.ToJson(mJsonData["places"]));

        DateTime mNowTime = ServerTime.GetDateTimeNow();
        // Reloads the background only when the period differs from isDay; for example, isDay true
        // at hour 19 loads the night texture and sets isDay to false.
        if (mNowTime.Hour >= 6 && mNowTime.Hour < 18)
        {
            if (!isDay)
            {
                UIResourceLoadMgr.LoadAsset_Texture("beijing_jiequditu2", null , mGetElement.getRawImage(0));
            }
            isDay = true;
        }
        else
        {
            if (isDay)
            {
                UIResourceLoadMgr.LoadAsset_Texture("beijing_jiequditu3", null, mGetElement.getRawImage(0));
            }            
            isDay = false;
        }


        // The ninth child of the place container, which Awake maps to no place, shows its object 0
        // only while the is_new guide is not marked.
        mGetElement.getGetElement(0).getGetElement(8).getGameObject(0).SetActive(!MonoSingletion<GuideManager>.Instance.IsGuide("is_new"));

        GameObject mGameObject = null;
        RectTransform mRectTransform = mGetElement.getRectTransform(0);

        // The player's characters come from GameMain. Each one drawn gets a card with object 0
        // shown, its level text, a head icon and a feeling bar.
        List<ProtoLogin.GirlInfo> girlInfo = GameMain.m_GirlInfo;
        int numCount = girlInfo.Count;
        //update my girl
        for (int i = 0; i < numCount; i++)
        {
            // A character with Day 0 gets no card and lowers numCount. numCount is both this
            // loop's bound and the offset where the other characters' cards begin.
            if (girlInfo[i].Day == 0)
            {
                numCount--;
                continue;
            }

            GameObject mnewGameObject;
            // The first card is the template from the scene and is reused as is; later cards reuse
            // existing children or clone that template. The clone branch takes the template from
            // the scene directly, so it works even when the card at index 0 was skipped.
            if (i == 0)
            {
                mGameObject = mGetElement.getGameObject(0);
                mnewGameObject = mGameObject;
            }
            else if (mRectTransform.childCount > i)
            {
                mnewGameObject = mRectTransform.GetChild(i).gameObject;
            }
            else
            {
                mnewGameObject = GameObject.Instantiate(mGetElement.getGameObject(0)) as GameObject;
                mnewGameObject.transform.SetParent(mRectTransform, false);
            }

            GetElement mnewGetElement = mnewGameObject.GetComponent<GetElement>();
            mnewGetElement.getGameObject(0).SetActive(true);
            // The role id is 1001 plus the list index, so index 2 gives 1003.
            int mRoleId = 1001 + i;
            UIResourceLoadMgr.LoadAsset_Texture(Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(mRoleId).MainHeadIcon, null, mnewGetElement.getRawImage(0));
            mnewGetElement.getText(0).text = "等级" + girlInfo[i].Day;

            // Queries the growth row for the character's level, and only the first row is read.
            SqliteDataReader resultReader = SqLiteConnector.Instance.ExecuteQuery("select exp,exp2 from role_grow_up where level = " + girlInfo[i].Day);

            resultReader.Read();
            int fullexp = 0;
            // Role 1001 reads column exp, and other roles read exp followed by the role id minus
            // 1000; for example, role 1002 reads exp2.
            if (mRoleId - 1001 == 0)
            {
                fullexp = resultReader.GetInt32(resultReader.GetOrdinal("exp"));
            }
            else
            {
                fullexp = resultReader.GetInt32(resultReader.GetOrdinal("exp" + (mRoleId - 1000)));
            }

            mnewGetElement.getText(1).text = girlInfo[i].Girl_Feeling + "/" + fullexp;
            // The bar value is feeling divided by the level's full value; for example, 30 of 120
            // gives 0.25.
            mnewGetElement.getRectTransform(0).GetComponent<Slider>().value = (float)girlInfo[i].Girl_Feeling / (float)fullexp;
        }

        // Rebuilt on every redraw, so IsUnlockingByRID sees only the characters in this data.
        mStreetGirlInfoDir.Clear();
        //Update other girl status
        int index = 0;
        foreach (var item in mStreetGirlInfoDirs)
        {
            StreetGirlInfo mStreetGirlInfoVo = item.Value;
            mStreetGirlInfoDir.Add(mStreetGirlInfoVo.girlid, mStreetGirlInfoVo);
            GameObject mnewGameObject;
            // These cards follow the player's cards at child numCount plus index; with two player
            // cards, the third other character uses child 4. With no card placed yet the template
            // itself is used; otherwise an existing child is reused or mGameObject is cloned.
            if (index == 0 && mGameObject == null)
            {
                mGameObject = mGetElement.getGameObject(0);
                mnewGameObject = mGameObject;
            }
            else if (mRectTransform.childCount > numCount + index)
            {
                mnewGameObject = mRectTransform.GetChild(numCount + index).gameObject;
            }
            else
            {
                mnewGameObject = GameObject.Instantiate(mGameObject) as GameObject;
                mnewGameObject.transform.SetParent(mRectTransform, false);
            }

            GetElement mnewGetElement = mnewGameObject.GetComponent<GetElement>();
            // Object 0 stays hidden here, unlike on the player's cards, and no level text is set.
            mnewGetElement.getGameObject(0).SetActive(false);

            UIResourceLoadMgr.LoadAsset_Texture(Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(mStreetGirlInfoVo.girlid.ToString()).MainHeadIcon, null, mnewGetElement.getRawImage(0));
            mnewGetElement.getText(1).text = mStreetGirlInfoVo.felling + "/" + mStreetGirlInfoVo.fellingfull;
            mnewGetElement.getRectTransform(0).GetComponent<Slider>().value = (float)mStreetGirlInfoVo.felling / (float)mStreetGirlInfoVo.fellingfull;

            index++;
        }

        //Update location information
        for (int i = 0; i < mStreetPlacesList.Count; i++)
        {
            StreetPlaces mStreetPlaces = mStreetPlacesList[i];
            GetElement mGetElementPlaces = null;
            StreetPlaceEnm mStreetPlaceEnm = (StreetPlaceEnm)(mStreetPlaces.id);
            // Place ids with no element in mStreetPlaceGem are logged and skipped.
            if (mStreetPlaceGem.TryGetValue(mStreetPlaceEnm, out mGetElementPlaces))
            {
                // Stored for the click handler that Awake set up.
                mGetElementPlaces.setObject(new object[] { mStreetPlaces });

                RectTransform mmRectTransform = mGetElementPlaces.getRectTransform(0);

                if (mStreetPlaces.street_event.is_locked == 0)
                {

                }

                // is_refresh 0 hides the portrait container. Otherwise the event's
                // StoryDialog_RoleID JSON array sets the layout for one, two or three roles, and
                // any other length sets no slot.
                if (mStreetPlaces.is_refresh == 0)
                {
                    mmRectTransform.gameObject.SetActive(false);
                }
                else
                {
                    mmRectTransform.gameObject.SetActive(true);
                    string event_id = mStreetPlaces.street_event.event_id.ToString();
                    StoryEvent mStoryEvent = Utility.Singleton<StreetDataMgr>.Instance.GetStoryEventByEventID(event_id);
                    int[] roleIDs = JsonMapper.ToObject<int[]>(mStoryEvent.StoryDialog_RoleID);
                    // One role: slot 0 is centred at (78, 3) with no rotation.
                    if (roleIDs.Length == 1)
                    {
                        RectTransform mainrectTransform = mmRectTransform.GetChild(0).GetComponent<RectTransform>();
                        mainrectTransform.gameObject.SetActive(true);
                        GetElement mmainGetElement = mainrectTransform.GetComponent<GetElement>();

                        mainrectTransform.localPosition = new Vector3(78, 3, 0);
                        mainrectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        mmainGetElement.getRectTransform(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                        RoleDressAttr mmainRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(roleIDs[0]); 
                        // Unlocked roles get their head icon at 128x128; the rest get
                        // mNoRoleTexture at 60x85.
                        if (IsUnlockingByRID(mmainRoleDressAttr.RoleID))
                        {
                            UIResourceLoadMgr.LoadAsset_Texture(mmainRoleDressAttr.MainHeadIcon, null, mmainGetElement.getRawImage(0));
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(128, 128);
                        }
                        else
                        {
                            mmainGetElement.getRawImage(0).texture = mNoRoleTexture;
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(60, 85);
                        }
                    }
                    else if (roleIDs.Length == 2)
                    {
                        RectTransform mmainrectTransform = mmRectTransform.GetChild(0).GetComponent<RectTransform>();
                        mmainrectTransform.gameObject.SetActive(true);
                        GetElement mmainGetElement = mmainrectTransform.GetComponent<GetElement>();

                        mmainrectTransform.localPosition = new Vector3(75.5f, 52.5f, 0);
                        mmainrectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 36));
                        mmainGetElement.getRectTransform(0).localRotation = Quaternion.Euler(new Vector3(0, 0, -36));

                        RoleDressAttr mmainRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(roleIDs[0]);
                        if (IsUnlockingByRID(mmainRoleDressAttr.RoleID))
                        {
                            UIResourceLoadMgr.LoadAsset_Texture(mmainRoleDressAttr.MainHeadIcon, null, mmainGetElement.getRawImage(0));
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(128, 128);
                        }
                        else
                        {
                            mmainGetElement.getRawImage(0).texture = mNoRoleTexture;
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(60, 85);
                        }

                        // Slot 1 is reused if it exists; otherwise it is cloned from slot 0 and
                        // parented to the same container.
                        if (mmRectTransform.childCount > 1)
                        {
                            mmainrectTransform = mmRectTransform.GetChild(1).GetComponent<RectTransform>();
                            mmainrectTransform.gameObject.SetActive(true);
                        }
                        else
                        {
                            mmainrectTransform = GameObject.Instantiate(mmainrectTransform) as RectTransform;
                            mmainrectTransform.SetParent(mmRectTransform, false);
                        }
                        mmainGetElement = mmainrectTransform.GetComponent<GetElement>();

                        mmainrectTransform.localPosition = new Vector3(75.5f, -44.5f, 0);
                        mmainrectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -36));
                        mmainGetElement.getRectTransform(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 36));

                        mmainRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(roleIDs[1]);
                        if (IsUnlockingByRID(mmainRoleDressAttr.RoleID))
                        {
                            UIResourceLoadMgr.LoadAsset_Texture(mmainRoleDressAttr.MainHeadIcon, null, mmainGetElement.getRawImage(0));
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(128, 128);
                        }
                        else
                        {
                            mmainGetElement.getRawImage(0).texture = mNoRoleTexture;
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(60, 85);
                        }
                    }
                    else if (roleIDs.Length == 3)
                    {
                        RectTransform mmainrectTransform = mmRectTransform.GetChild(0).GetComponent<RectTransform>();
                        mmainrectTransform.gameObject.SetActive(true);
                        GetElement mmainGetElement = mmainrectTransform.GetComponent<GetElement>();
                        mmainrectTransform.localPosition = new Vector3(75.5f, 52.5f, 0);
                        mmainrectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 36));
                        mmainGetElement.getRectTransform(0).localRotation = Quaternion.Euler(new Vector3(0, 0, -36));
                        RoleDressAttr mmainRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(roleIDs[0]);
                        if (IsUnlockingByRID(mmainRoleDressAttr.RoleID))
                        {
                            UIResourceLoadMgr.LoadAsset_Texture(mmainRoleDressAttr.MainHeadIcon, null, mmainGetElement.getRawImage(0));
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(128, 128);
                        }
                        else
                        {
                            mmainGetElement.getRawImage(0).texture = mNoRoleTexture;
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(60, 85);
                        }

                        if (mmRectTransform.childCount > 1)
                        {
                            mmainrectTransform = mmRectTransform.GetChild(1).GetComponent<RectTransform>();
                            mmainrectTransform.gameObject.SetActive(true);
                        }
                        else
                        {
                            mmainrectTransform = GameObject.Instantiate(mmainrectTransform) as RectTransform;
                            mmainrectTransform.SetParent(mmRectTransform, false);
                        }

                        mmainGetElement = mmainrectTransform.GetComponent<GetElement>();
                        mmainrectTransform.localPosition = new Vector3(78, 3, 0);
                        mmainrectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        mmainGetElement.getRectTransform(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        mmainRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(roleIDs[1]);
                        if (IsUnlockingByRID(mmainRoleDressAttr.RoleID))
                        {
                            UIResourceLoadMgr.LoadAsset_Texture(mmainRoleDressAttr.MainHeadIcon, null, mmainGetElement.getRawImage(0));
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(128, 128);
                        }
                        else
                        {
                            mmainGetElement.getRawImage(0).texture = mNoRoleTexture;
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(60, 85);
                        }


                        // When slot 2 is missing it is cloned from slot 1.
                        if (mmRectTransform.childCount > 2)
                        {
                            mmainrectTransform = mmRectTransform.GetChild(2).GetComponent<RectTransform>();
                            mmainrectTransform.gameObject.SetActive(true);
                        }
                        else
                        {
                            mmainrectTransform = GameObject.Instantiate(mmainrectTransform) as RectTransform;
                            mmainrectTransform.SetParent(mmRectTransform, false);
                        }

                        mmainGetElement = mmainrectTransform.GetComponent<GetElement>();
                        mmainrectTransform.localPosition = new Vector3(75.5f, -44.5f, 0);
                        mmainrectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -36));
                        mmainGetElement.getRectTransform(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 36));
                        mmainRoleDressAttr = Utility.Singleton<StreetDataMgr>.Instance.GetRoleDressAttrByRoleID(roleIDs[2]); if (IsUnlockingByRID(mmainRoleDressAttr.RoleID))
                        {
                            UIResourceLoadMgr.LoadAsset_Texture(mmainRoleDressAttr.MainHeadIcon, null, mmainGetElement.getRawImage(0));
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(128, 128);
                        }
                        else
                        {
                            mmainGetElement.getRawImage(0).texture = mNoRoleTexture;
                            mmainGetElement.getRawImage(0).rectTransform.sizeDelta = new Vector2(60, 85);
                        }
                    }
                }
            }
            else
            {
                LogManager.LogError("---------------------不存在地点Id:" + mStreetPlaces.id);
            }

        }
    }

    /// <summary>
    /// A role counts as unlocked if it was among the other characters in the last redraw, or falls
    /// between 1001 and 1000 plus the player's character count. For example, three entries cover
    /// 1001 to 1003 whatever their Day.
    /// </summary>
    private bool IsUnlockingByRID(int rid)
    {
        if (mStreetGirlInfoDir.ContainsKey(rid))
        {
            return true;
        }
        List<ProtoLogin.GirlInfo> girlInfo = GameMain.m_GirlInfo;
        int numCount = girlInfo.Count;
        for (int i = 0; i < numCount; i++)
        {
            int mRoleId = 1001 + i;
            if (rid == mRoleId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Restores the main music, returns to the main screen and runs Reset, so the places hold no
    /// stale event when the page is shown again.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        MainAudioSources.Instance.OpenBackMusic();
        GameMain.OpenMain();
        Reset();
    }

    /// <summary>
    /// Clears each place's stored StreetPlaces and hides all its portrait slots. CallRefresh runs
    /// this before redrawing, so places left out of the new data stay empty.
    /// </summary>
    public void Reset()
    {
        foreach (var item in mStreetPlaceGem)
        {
            item.Value.setObject(null);
            RectTransform mmRectTransform = item.Value.getRectTransform(0);
            int count = mmRectTransform.childCount;
            for (int i = 0; i < count; i++)
            {
                mmRectTransform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each of these handlers opens a page and sets CallRefresh as its hide callback, so street
    /// data is fetched again when that page closes.
    /// </summary>
    private void OnClickToggery()
    {
        TTUIPage.ShowPage<UIClothMainPage>();
        TTUIPage.GetPage<UIClothMainPage>().mHindCall = CallRefresh;
    }

    private void OnClickClothCustomize()
    {
        TTUIPage.ShowPage<UIClothCustomizeMainPage>();
        TTUIPage.GetPage<UIClothCustomizeMainPage>().mHindCall = CallRefresh;
    }
    private void OnClickCultureCenter()
    {
        TTUIPage.ShowPage<UICultureCenterMainPage>();
        TTUIPage.GetPage<UICultureCenterMainPage>().mHindCall = CallRefresh;
    }
}
