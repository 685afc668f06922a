/*
 * The outfit-customization screen: it shows the current outfits with their vote counts, a
 * scrolling ranking of voters, the player's own rank, and a countdown for a 30-day voting period.
 * Refresh resets the ranking list and calls RefreshUI, which fires three independent requests
 * whose callbacks can finish in any order and each fill their own part of the screen. The activity
 * request decides isCanCustomize, which enables or greys every outfit item and is checked before
 * an item click opens UIClothCustomizeDeliverPage. That page's hide callback calls RefreshUI
 * again, so vote counts and ranks reload after each vote.
 */
using LitJson;
using System;
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIClothCustomizeMainPage : TTUIPage
{
    private GetElement mGetElement;

    private List<CustomizeData> mCustomizeDataList;

    private List<CustomizeRankIngVo> mCustomizeRankIngVoList;
    private RectTransform mGridPart;
    private LoopVerticalScrollRect mLoopVerticalScrollRect;
    /// <summary>
    /// Set by the activity response and reset when the countdown ends; while false, outfit clicks
    /// are ignored and items are greyed.
    /// </summary>
    private bool isCanCustomize;

    public UIClothCustomizeMainPage():base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIClothCustomizeMainPage";
    }

    public override void Awake(GameObject go)
    {
       mCustomizeDataList = new List<CustomizeData>();
        mCustomizeRankIngVoList = new List<CustomizeRankIngVo>();
        mGetElement = gameObject.GetComponent<GetElement>();
        mLoopVerticalScrollRect = mGetElement.getRectTransform(1).GetComponent<LoopVerticalScrollRect>();
        

        EventTriggerListener.GetListener(mGetElement.getGameObject(3)).onPointerClick +=
            o => { TTUIPage.ShowPage<UIMoraGameRuleNotice>(RuleTypeEm.ClothCustomize); };
        mGridPart = mGetElement.getRectTransform(0); 
		EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += (eventData) =>
        {
            Hide();
        };
        // Only the template item is hooked here; clones made in RefreshUI are hooked when created.
        EventTriggerListener.GetListener(mGetElement.getGetElement(0).getGameObject(0)).onPointerClick += OnClickItemCustomize; 
    }

    public override void Refresh()
    {
        // Resets the ranking list to the first cell before fresh data arrives from RefreshUI.
        mLoopVerticalScrollRect.RefillCells(0);
        RefreshUI();
    }
	
	
	/// <summary>
	/// Fill callback for the recycling scroll list: cell idx shows ranking row idx, and
	/// out-of-range or null calls are ignored.
	/// </summary>
	private void SetProvideData(Transform transform, int idx)
    {
        if (transform == null || idx < 0 || idx >= mCustomizeRankIngVoList.Count)
        {
            return;
        }
        var getElement = transform.GetComponent<GetElement>();
        var vo = mCustomizeRankIngVoList[idx];
        getElement.getText(0).text = vo.nickname;
        getElement.getText(1).text = vo.votes + "张定制卡";
        // Rank pm is 1-based; ranks 1 to 3 each show their own badge object (3, 4 or 5), all
        // others share object 2 with the number written as text.
        var pm = idx + 1;
        if (pm ==1)
        {
            getElement.getGameObject(2).SetActive(false);
            getElement.getGameObject(3).SetActive(true);
            getElement.getGameObject(4).SetActive(false);
            getElement.getGameObject(5).SetActive(false);
        }else if (pm == 2)
        {
            getElement.getGameObject(2).SetActive(false);
            getElement.getGameObject(3).SetActive(false);
            getElement.getGameObject(4).SetActive(true);
            getElement.getGameObject(5).SetActive(false);
        }else if (pm == 3)
        {
            getElement.getGameObject(2).SetActive(false);
            getElement.getGameObject(3).SetActive(false);
            getElement.getGameObject(4).SetActive(false);
            getElement.getGameObject(5).SetActive(true);
        }else
        {
            // Because cells are recycled, every branch sets all four badge objects, and the scale
            // and colour are reset for ranks above 5.
            getElement.getGameObject(2).SetActive(true);
            getElement.getGameObject(3).SetActive(false);
            getElement.getGameObject(4).SetActive(false);
            getElement.getGameObject(5).SetActive(false);
             getElement.getText(2).text  = pm.ToString();
             if (pm == 4)
             {
                 // Rank 4 is scaled 1.28 and rank 5 1.16, both with cyan text; later ranks stay at
                 // scale 1 with white text.
                 getElement.getRectTransform(0).localScale = new Vector3(1.28f,1.28f,1.28f);
                 getElement.getText(2).color = new Color(0.0078f, 0.996f, 0.98f);
             }else if (pm ==5)
             {
                 getElement.getRectTransform(0).localScale = new Vector3(1.16f, 1.16f, 1.16f);
                 getElement.getText(2).color = new Color(0.0078f, 0.996f, 0.98f);
             }else
             {
                 getElement.getRectTransform(0).localScale = new Vector3(1f, 1f, 1f);
                 getElement.getText(2).color = new Color(1f, 1f, 1f);
             }
            
        }

        // The player's own row is found by nickname equality and gets yellow vote text; every
        // other row gets the default colour.
        if (vo.nickname.Equals(GameMain.m_RoleData.Name))
        {
             getElement.getText(1).color = new Color(253f/255,228f/255,58f/255,1);
        }
        else
        {
            getElement.getText(1).color = new Color(112f/255,68f/255,84f/255,1); 
        }

        // The avatar texture name is built from the row's image number, so image 3 loads
        // touxiang_man_3.
        string url = string.Format("touxiang_man_{0}", vo.image);
        UIResourceLoadMgr.LoadAsset_Texture(url, null, getElement.getRawImage(0));
    }

    private void OnClickItemCustomize(GameObject eventData)
    {
        // Clicks are ignored outside the active period or after the countdown has run out.
        if (!isCanCustomize)
        {
            return;
        }
        var getElement = eventData.GetComponent<GetElement>();
        // The outfit record is the object RefreshUI stored on this item with setObject.
        var vo = getElement.getObject(0) as CustomizeData;
        TTUIPage.ShowPage<UIClothCustomizeDeliverPage>(vo);
        // ShowPage runs first so GetPage finds the page instance; its hide callback reloads this
        // screen after a vote or cancel.
        TTUIPage.GetPage<UIClothCustomizeDeliverPage>().mHindCall = o =>
        {
            RefreshUI();
        };

    }
    
    private void RefreshUI()
    {
        UIRoleInfo.OpenUI(transform);
        // The list is replaced inside the activity callback; clearing here leaves it empty until
        // that response arrives.
        mCustomizeDataList.Clear();
        //活动信息
        NetLinkerManager.Http_Get_Bytes_Sign("dress_custom/custom/ranking", (jd) =>
        {
            var data = jd["data"];
            
            // If start_day fails to parse, startDate stays DateTime.MinValue, the elapsed time is
            // huge, and the period is treated as over.
            var date = ((object)data["start_day"]).ToString();
            DateTime startDate;
            DateTime.TryParse(date, out startDate);
            var dateSub = ServerTime.GetDateTimeNow().Subtract(startDate);
            // A TimeSpan's components share one sign, so any negative part means the start time is
            // still in the future.
            if (dateSub.Days < 0 || dateSub.Hours < 0 || dateSub.Minutes < 0 || dateSub.Seconds < 0)
            {
                mGetElement.getText(3).text = "定制活动还未开始";
                isCanCustomize = false;
            }else if (dateSub.Days >= 30)
            {
                mGetElement.getText(3).text = "待下期定制内容";
                isCanCustomize = false;
            }
            else
            {
                isCanCustomize = true;
                mGetElement.getGameObject(4).SetActive(true);
                mGetElement.getGameObject(5).SetActive(false);
                var script = mGetElement.getRectTransform(2).GetComponent<clockShow>();
                // Runs when the countdown reaches zero: it closes the period and greys the items
                // under mGridPart without another request.
                script.deleParmsEnd = o =>
                {
                    isCanCustomize = false;
                    mGetElement.getText(3).text = "待下期定制内容";
                    mGetElement.getGameObject(4).SetActive(false);
                    mGetElement.getGameObject(5).SetActive(true);
                    for (int i = 0; i < mGridPart.childCount; i++)
                    {
                        var element = mGridPart.GetChild(i).GetComponent<GetElement>();
                        element.getGameObject(0).GetComponent<AnimationAndSoundEffectTrigger>().enabled = isCanCustomize;
                        element.getGameObject(0).GetComponent<SetGray>().SetGrayBy(!isCanCustomize);
                    }
                };
                // Elapsed seconds since the start; example: 2 days 3 hours gives 172800 + 10800 =
                // 183600, so the countdown starts at 2592000 - 183600 = 2408400 seconds.
                var countValue = dateSub.Days*24*3600 + dateSub.Hours*3600 + dateSub.Minutes*60 + dateSub.Seconds;
                script.SetCountdown(60*60*24*30-countValue);
                
            }

            // Both closed cases swap objects 4 and 5 back here, the inverse of the active branch.
            if (!isCanCustomize)
            {
                mGetElement.getGameObject(4).SetActive(false);
                mGetElement.getGameObject(5).SetActive(true);
            }
            
            mGetElement.getText(0).text = ((object)data["npc_name"]).ToString();
            UIResourceLoadMgr.LoadAsset_Texture(((object)data["npc_image_name"]).ToString(), o =>
            {
                mGetElement.getRawImage(0).SetNativeSize();
                mGetElement.getRawImage(0).color = new Color(1, 1, 1);
            },mGetElement.getRawImage(0));

            // Outfits are converted by round-tripping the JSON through LitJson into CustomizeData
            // records.
            mCustomizeDataList = JsonMapper.ToObject<List<CustomizeData>>(JsonMapper.ToJson(data["customes"]));
            GetElement maxVotes = null;
            var maxVotesValue = -1;
            for (int i = 0; i < mCustomizeDataList.Count; i++)
            {
                //取值，生成
                GameObject targetItemGameObject = null;
                GetElement targetItemGetElement =null;
                // Item 0 always uses the template object; later items reuse existing children of
                // mGridPart by index and instantiate more only when there are too few.
                if (i == 0)
                {
                    targetItemGameObject = mGetElement.getGameObject(2);
                    targetItemGetElement = targetItemGameObject.GetComponent<GetElement>();
                }
                else
                {
                    if (i < mGridPart.childCount)
                    { 
                        targetItemGameObject = mGridPart.GetChild(i).gameObject;
                        targetItemGetElement = targetItemGameObject.GetComponent<GetElement>();
                    }
                    else
                    {
                        targetItemGameObject = UnityEngine.Object.Instantiate(mGetElement.getGameObject(2));
                        targetItemGameObject.transform.SetParent(mGridPart, false);
                        targetItemGetElement = targetItemGameObject.GetComponent<GetElement>();
                        // New clones get the click handler once at creation; reused children
                        // already have it, so re-subscribing them would fire it twice.
                        EventTriggerListener.GetListener(targetItemGetElement.getGameObject(0)).onPointerClick += OnClickItemCustomize;
                    }
                }
                // Every item's click effect and grey state follow isCanCustomize as set above.
                targetItemGetElement.getGameObject(0).GetComponent<AnimationAndSoundEffectTrigger>().enabled = isCanCustomize;
                targetItemGetElement.getGameObject(0).GetComponent<SetGray>().SetGrayBy(!isCanCustomize);
                var target = mCustomizeDataList[i];
                targetItemGetElement.getText(0).text = target.clothes_name;
                targetItemGetElement.getText(1).text = target.votes + "票";
                // The strict comparison keeps the first item on a tie, so with votes 5, 8, 8 the
                // second item is highlighted.
                if (maxVotesValue < target.votes)
                {
                    maxVotesValue = target.votes;
                    maxVotes = targetItemGetElement;
                }
                // Every vote count first gets the default cyan; only the leader is recoloured
                // after the loop.
                targetItemGetElement.getText(1).color = new Color(41/255f, 200/255f, 214/255f, 1);

                UIResourceLoadMgr.LoadAsset_Texture(target.clothes_image_name, null, targetItemGetElement.getRawImage(0));
                targetItemGetElement.getGetElement(0).setObject(new object[]{target});
            }
            //设置最高分的颜色
            if (maxVotesValue == 0)
            {
                // When every outfit has 0 votes, the first child of mGridPart is highlighted; with
                // no outfits maxVotesValue stays -1 and nothing is coloured.
                maxVotes = mGridPart.GetChild(0).GetComponent<GetElement>();
            }
            // Unity's object truth test skips the highlight when no leader was found.
            if (maxVotes)
            {
                maxVotes.getText(1).color = new Color(237/255.0f, 237/255.0f, 36/255.0f, 1);
            }

        });
        //当前排行榜
        NetLinkerManager.Http_Get_Bytes_Sign("dress_custom/user/ranking",(jd) =>
        {
            var data = jd["data"];
            mCustomizeRankIngVoList.Clear();
            // The scroll list's callback and count are set together before RefreshCells so it
            // redraws from the new rows.
            mCustomizeRankIngVoList = JsonMapper.ToObject<List<CustomizeRankIngVo>>(JsonMapper.ToJson(data));
            mLoopVerticalScrollRect.mProvideDataCallFun = SetProvideData;
            mLoopVerticalScrollRect.totalCount = mCustomizeRankIngVoList.Count;
            mLoopVerticalScrollRect.RefreshCells();

            
            
        });
        //自已排行
        NetLinkerManager.Http_Get_Bytes_Sign("dress_custom/user/rank", (jd) =>
        {
            var data = jd["data"];
            var rank = ((object) data["rank"]).ToString();
            var votesCount = ((object) data["votes"]).ToString();
            // The server sends rank 0 for a player not on the list, which is shown as the unranked
            // text.
            if (rank.Equals("0"))
            {
                rank = "未上榜";
            }

            mGetElement.getText(1).text = rank;
            mGetElement.getText(2).text = "投递了" + votesCount + "张定制卡";
        });
    }

    public override void Hide()
    {
        base.Hide();
        if (mHindCall != null)
            mHindCall(null);
        mHindCall = null;
    }

}
