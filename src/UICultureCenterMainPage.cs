/*
 * Shows a page where the player steps through a list of NPCs and spends gold or gems to praise the
 * current one, next to a monthly praise leaderboard. Awake wires the close, rules, next, previous
 * and the two praise buttons. Refresh sends two separate GET requests whose replies may arrive in
 * either order: one fills the leaderboard rows, and the other replaces mCultureCenterVoList and
 * then calls SetPraisesUI. SetPraisesUI copies mCultureCenterVoList[mIndex] into mCultureCenterVo,
 * which the praise handlers read, so those handlers need SetPraisesUI to have run at least once.
 * After a successful praise POST, the reward page opens and Refresh reloads both lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PribeZa.UI;
using LitJson;

public class UICultureCenterMainPage : TTUIPage {

    /// <summary>
    /// Root element lookup; the page's buttons, texts, raw image and row template are fetched from
    /// it by slot index.
    /// </summary>
    private GetElement mGetElement;

    /// <summary>
    /// Leaderboard container; rows from index 1 on are read as its children and are cloned from the
    /// row template when it has too few.
    /// </summary>
    private RectTransform mGridPart;
    /// <summary>
    /// Gold praise panel: slot 0 is its button, rect 0 holds its reward rows, and slots 2–4 switch
    /// between enabled and disabled looks.
    /// </summary>
    private GetElement mGoldContGem;
    private GetElement mGemContGem;

    /// <summary>
    /// Replaced whole by every "npc/praises" reply; mIndex points into it.
    /// </summary>
    private List<CultureCenterVo> mCultureCenterVoList;
    private CultureCenterVo mCultureCenterVo;
    /// <summary>
    /// Index of the NPC on show; it wraps at both ends, so with 4 entries, next from 3 gives 0 and
    /// previous from 0 gives 3.
    /// </summary>
    private int mIndex = 0;
    private bool isGem = true;
    private bool isGold = true;
    public UICultureCenterMainPage()
        : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UICultureCenterMainPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mGoldContGem = mGetElement.getGetElement(0);
        mGemContGem = mGetElement.getGetElement(1);
        mGridPart = mGetElement.getRectTransform(0);
        mCultureCenterVoList = new List<CultureCenterVo>();

        // Close button; Hide also fires and clears mHindCall.
        EventTriggerListener.GetListener(mGetElement.getGameObject(3)).onPointerClick += delegate(GameObject eventData)
        {
            Hide();
        };
        EventTriggerListener.GetListener(mGetElement.getGameObject(4)).onPointerClick += delegate(GameObject o)
        {
            ShowPage<UIMoraGameRuleNotice>(RuleTypeEm.CultureCenter);
        };
        // Next button: it advances and wraps mIndex, then redraws from the list already loaded,
        // with no request.
        EventTriggerListener.GetListener(mGetElement.getGameObject(2)).onPointerClick += delegate(GameObject eventData)
        {
            mIndex++;
            if (mIndex >= mCultureCenterVoList.Count)
                mIndex = 0;
            SetPraisesUI();

        };
        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += delegate(GameObject eventData)
        {
            mIndex--;
            if (mIndex < 0)
                mIndex = mCultureCenterVoList.Count - 1;
            SetPraisesUI();
        };

        // Gold praise button; it reads mCultureCenterVo, which SetPraisesUI sets.
        EventTriggerListener.GetListener(mGoldContGem.getGameObject(0)).onPointerClick += delegate(GameObject eventData)
        {
            // A gold_praise of 0 is the state SetPraisesUI draws greyed out, so the click is
            // ignored and nothing is sent.
            if (mCultureCenterVo.gold_praise == 0)
            {
                return;
            }

            // A client-side check against 3000 gold; below it, the lack-of-gold tip shows and no
            // request is made.
            if (GameMain.m_RoleData.Gold < 3000)
            {
                Commons.Instance.GoldLackingTips();
                return;
            }

            WWWForm wf = new WWWForm();
            wf.AddField("npc_id", mCultureCenterVo.npc_id);

            // On success, data describes one debris reward, wrapped as a one-item list for the
            // reward page; Refresh then reloads the leaderboard and the NPC list so praise flags
            // and counts update.
            NetLinkerManager.Http_Post_Bytes_Sign("npc/praise/gold", wf, delegate(JsonData jd)
            {
                JsonData obj = jd["data"];
                PropVo vo = new PropVo();
                vo.Name = obj["debris_name"].ToString();
                vo.Count = 1;
                // Type "1" is the value this code gives debris entries, the same as debris in
                // UIDrawGetPropShowPage.
                vo.Type = "1";
                vo.Icon = obj["icon_name"].ToString();
                vo.Level = obj["level"].ToString();
                List<PropVo> propList = new List<PropVo>();
                propList.Add(vo);
                ShowPage<UIGetPropShowListPage>(propList);
                Refresh();

            });
        };
        EventTriggerListener.GetListener(mGemContGem.getGameObject(0)).onPointerClick += delegate(GameObject eventData)
        {
            if (mCultureCenterVo.gem_praise == 0)
            {
                return;
            }

            // The gem path checks a 100-gem threshold in the same way as the gold path.
            if (GameMain.m_RoleData.Gem < 100)
            {
                Commons.Instance.GemLackingTips();
                return;
            }

            WWWForm wf = new WWWForm();
            wf.AddField("npc_id", mCultureCenterVo.npc_id);

            NetLinkerManager.Http_Post_Bytes_Sign("npc/praise/gem", wf, delegate(JsonData jd)
            {
               // The analytics event is recorded only on the gem path; the gold callback has no
               // such call.
               TalkingDataCtr.Instance.GoodWenhua();
                JsonData obj = jd["data"];
                PropVo vo = new PropVo();
                vo.Name = obj["debris_name"].ToString();
                vo.Count = 1;
                vo.Type = "1";
                vo.Icon = obj["icon_name"].ToString();
                vo.Level = obj["level"].ToString();
                List<PropVo> propList = new List<PropVo>();
                propList.Add(vo);
                ShowPage<UIGetPropShowListPage>(propList);
                Refresh();
            });

        };
    }

    public override void Refresh()
    {
        // Opens the role info UI under this page's transform before the data requests go out.
        UIRoleInfo.OpenUI(this.transform);
        //请求给赞排行榜
        NetLinkerManager.Http_Get_Bytes_Sign("praise/rank/month", delegate(JsonData jd)
        {
            JsonData obj = jd["data"];
            //第一名赞为进度条最大值
            float maxPraises = 0;
            // Each bar is scaled against the first entry, e.g. a top score of 500 and a row with
            // 250 give a slider value of 0.5.
            for (int i = 0; i < obj.Count; i++)
            {
                JsonData temp = obj[i];
                string npc_id = temp["npc_id"].ToString();
                string praises = temp["praises"].ToString();
                float value = float.Parse(praises);
                GameObject part = null;
                // Row 0 is the template object itself; later rows reuse existing grid children or
                // clone the template, with worldPositionStays false so the clone takes the grid's
                // layout.
                if (i == 0)
                {
                    part = mGetElement.getGameObject(0);
                    maxPraises = value;
                }
                else if (i < mGridPart.childCount)
                {
                    part = mGridPart.GetChild(i).gameObject;
                }
                else
                {
                    part = GameObject.Instantiate(mGetElement.getGameObject(0)) as GameObject;
                    part.transform.SetParent(mGridPart, false);
                }
                // Rows may have been hidden by a shorter earlier reply, so each filled row is
                // switched back on.
                part.SetActive(true);
                GetElement key = part.GetComponent<GetElement>();
                UIResourceLoadMgr.LoadAsset_Texture(StreetDataMgr.Instance.GetRoleDressAttrByRoleID(npc_id).MainHeadIcon, null, key.getRawImage(0));
                // The rank label is 1-based: index 0 shows rank 1.
                key.getText(0).text = "第" + (i + 1) + "名";
                key.getText(1).text = praises + "赞";
                Slider mSlider = key.getRectTransform(0).GetComponent<Slider>();
                mSlider.value = value / maxPraises;

            }

            // Hides rows past the reply's length, so a shorter leaderboard leaves no stale rows
            // from an earlier load.
            for (int i = obj.Count; i < mGridPart.childCount; i++)
            {
                mGridPart.GetChild(i).gameObject.SetActive(false);
            }
        });


        //请求给赞信息
        NetLinkerManager.Http_Get_Bytes_Sign("npc/praises", delegate(JsonData jd)
        {
            JsonData obj = jd["data"];
            mCultureCenterVoList.Clear();
            // A JSON round trip through LitJson turns the JsonData array into typed
            // CultureCenterVo objects.
            mCultureCenterVoList = JsonMapper.ToObject<List<CultureCenterVo>>(JsonMapper.ToJson(obj));

            // Redraws with the current mIndex, which this reply does not reset.
            SetPraisesUI();
        });
    }

    /// <summary>
    /// Draws mCultureCenterVoList[mIndex]: its portrait, its name looked up by npc_id, the gold and
    /// gem reward rows, and whether each praise panel is enabled.
    /// </summary>
    void SetPraisesUI()
    {
        mCultureCenterVo = mCultureCenterVoList[mIndex];
        // Once the texture loads, the raw image is sized to it and its colour is set to opaque
        // white.
        UIResourceLoadMgr.LoadAsset_Texture(mCultureCenterVo.img, delegate(object ob)
        {
            mGetElement.getRawImage(0).SetNativeSize();
            mGetElement.getRawImage(0).color = new Color(1, 1, 1);
        }, mGetElement.getRawImage(0));
        mGetElement.getText(0).text = StreetDataMgr.Instance.GetRoleDressAttrByRoleID(mCultureCenterVo.npc_id).Name;

        // The same row filler serves both panels; only the data list and the container differ.
        SetPraisesUIByData(mCultureCenterVo.gold, mGoldContGem.getRectTransform(0));
        SetPraisesUIByData(mCultureCenterVo.gem, mGemContGem.getRectTransform(0));

        // A gem_praise of 1 removes the grey, shows slots 2 and 3, hides slot 4 and enables the
        // button's animation and sound trigger; any other value does the reverse.
        if (mCultureCenterVo.gem_praise == 1)
        {
            mGemContGem.transform.GetComponent<SetGray>().SetGrayBy(false);
            mGemContGem.getGameObject(2).SetActive(true);
            mGemContGem.getGameObject(3).SetActive(true);
            mGemContGem.getGameObject(4).SetActive(false);
            mGemContGem.getGameObject(0).GetComponent<AnimationAndSoundEffectTrigger>().enabled = true;

        }
        else
        {
            mGemContGem.getGameObject(2).SetActive(false);
            mGemContGem.getGameObject(3).SetActive(false);
            mGemContGem.getGameObject(4).SetActive(true);
            mGemContGem.transform.GetComponent<SetGray>().SetGrayBy(true);
            mGemContGem.getGameObject(0).GetComponent<AnimationAndSoundEffectTrigger>().enabled = false;

        }

        // The gold panel follows the same rule, driven by gold_praise.
        if (mCultureCenterVo.gold_praise == 1)
        {
            mGoldContGem.transform.GetComponent<SetGray>().SetGrayBy(false);
            mGoldContGem.getGameObject(2).SetActive(true);
            mGoldContGem.getGameObject(3).SetActive(true);
            mGoldContGem.getGameObject(4).SetActive(false);
            mGoldContGem.getGameObject(0).GetComponent<AnimationAndSoundEffectTrigger>().enabled = true;

        }
        else
        {
            mGoldContGem.getGameObject(2).SetActive(false);
            mGoldContGem.getGameObject(3).SetActive(false);
            mGoldContGem.getGameObject(4).SetActive(true);
            mGoldContGem.transform.GetComponent<SetGray>().SetGrayBy(true);
            mGoldContGem.getGameObject(0).GetComponent<AnimationAndSoundEffectTrigger>().enabled = false;

        }
    }

    /// <summary>
    /// Fills one reward row per DebrisVo, using child 0 as the template; e.g. 2 items in a
    /// container with 4 children fill children 0 and 1 and hide 2 and 3.
    /// </summary>
    private void SetPraisesUIByData(List<DebrisVo> goldList, RectTransform goldPart)
    {
        for (int i = 0; i < goldList.Count; i++)
        {
            GameObject go = null;
            if (i == 0)
                go = goldPart.GetChild(0).gameObject;

            else if (i < goldPart.childCount)
                go = goldPart.GetChild(i).gameObject;

            else
            {
                // When the list is longer than the container, child 0 is cloned and parented
                // without keeping its world position.
                go = GameObject.Instantiate(goldPart.GetChild(0).gameObject) as GameObject;
                go.transform.SetParent(goldPart, false);
            }
            // Reactivated because the trailing loop may have hidden this row on an earlier,
            // shorter draw.
            go.SetActive(true);
            GetElement key = go.GetComponent<GetElement>();
            DebrisVo debris = goldList[i];
            PropVo vo = new PropVo();
            vo.Name = debris.debris_name;
            vo.Icon = debris.icon_name;
            vo.Level = debris.level.ToString();
            vo.Type = "1";
            ItemSetProvideData item = key.getRectTransform(0).GetComponent<ItemSetProvideData>();
            item.SetProvideData(vo);
        }
        for (int i = goldList.Count; i < goldPart.childCount; i++)
        {
            goldPart.GetChild(i).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// After the base hide, mHindCall runs once and is cleared, so a later Hide will not call it
    /// again.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        if (mHindCall != null)
        {
            mHindCall(null);
        }
        mHindCall = null;
        // Clears the portrait so a reopened page does not show the previous NPC while the next
        // texture loads.
        mGetElement.getRawImage(0).texture = null;
    }


}
