/*
 * Applies the server's date and collection replies to client state. Each static method
 * deserializes one reply from its byte buffer and then updates shared singletons
 * (PhonePlaceMainPanel, MemoryPanel, Commons, MainBtnsCtr) and the GameMain role data.
 * STC_GoStreet and STC_Calendar both spawn the date canvas and start its coroutine. STC_Calendar
 * also raises MainBtnsCtr.bIsSpEvent, which a later type-5 STC_Collect reply reads to auto-play an
 * item and then clears. STC_Collect keeps the per-girl collection lists, the Commons unlock queue,
 * the PlayerPrefs flags and any open memory panel in step.
 */
using System;
using ProtocolBuffer;
using ProtoMain;
using ProtoDate;
using UnityEngine;
using ProtoLogin;

namespace ExecuteFunc
{
    /// <summary>
    /// 约会处理
    /// </summary>
    public class DateHandler
    {
        public DateHandler()
        {
        }
        
        /// <summary>
        /// Resets the talk step to 0 and sets byIsSuccess to 1 before opening the date chat. bYHAdd
        /// is first set to false and ends true only when result is 1; any other result leaves it
        /// false.
        /// </summary>
        public static void STC_InviteGirl(byte[] buffer)
        {
            STC_InviteGirl res = new STC_InviteGirl();
            Serializer.Deserialize(res, buffer);

            ScrollBtns.Instance.ResetIsLock();

            PhonePlaceMainPanel.Instance.byTalkStep = 0;
            PhonePlaceMainPanel.Instance.byIsSuccess = 1;
            // The chat line names the panel's current strAction. DateMode and SetShow then switch
            // the chat into date mode and show it.
            ManagerScript.Instance.m_MovieChat.SetMovieChat("我", "我们一起去" + PhonePlaceMainPanel.Instance.strAction + "？");
            ManagerScript.Instance.m_MovieChat.DateMode();
            // Removing the handler before adding it keeps NextChat subscribed exactly once, even
            // when this reply arrives more than once.
            ManagerScript.Instance.m_MovieChat.Next_Event -= PhonePlaceMainPanel.Instance.PPP2.NextChat;
            ManagerScript.Instance.m_MovieChat.Next_Event += PhonePlaceMainPanel.Instance.PPP2.NextChat;

            ManagerScript.Instance.m_MovieChat.SetShow(true, false);
            PhonePlaceMainPanel.Instance.bYHAdd = false;
            if (res.result == 1)
            {
                PhonePlaceMainPanel.Instance.bYHAdd = true;
            }
        }

        /// <summary>
        /// Fades the phone panel, hides the main UI, counts the date toward yh_count, then loads
        /// the DateTimeCanvas prefab under GameMain and runs its StartDateTime coroutine with the
        /// reply's place and path.
        /// </summary>
        public static void STC_GoStreet(byte[] buffer)
        {
            STC_GoStreet res = new STC_GoStreet();
            Serializer.Deserialize(res, buffer);

            PhonePlaceMainPanel.Instance.StartAlpha();
            GameMain.Instance.HideUI();
            // yh_count is capped at GetVipTime. With GetVipTime 3 and yh_count 3, data is 4, so
            // the count stays at 3. With yh_count 2, data is 3, so the count rises to 3.
            int data = GameMain.m_RoleData.BinaryData.yh_count + 1;

            //--------------------充值优惠数据检测--------------------------
            if (data > PhonePanel.Instance.GetVipTime)
                GameMain.m_RoleData.BinaryData.yh_count = PhonePanel.Instance.GetVipTime;
            else
                GameMain.m_RoleData.BinaryData.yh_count++;
            UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("DateTime/DateTimeCanvas")) as GameObject;
            obj.name = "DateTimeCanvas";
            obj.transform.SetParent(GameMain.Instance.gameObject.transform);
            // DateTimeMain is taken from the new canvas, but the coroutine runs on ManagerScript.
            // This call passes false where STC_Calendar passes true.
            DateTimeMain dtm = obj.GetComponent<DateTimeMain>();
            ManagerScript.Instance.StartCoroutine(dtm.StartDateTime(GameMain.m_GirlBinaryData.GirlId, res.placeid, res.path, false));
            PhonePlaceMainPanel.Instance.bIsSendMes = false;
        }

        /// <summary>
        /// Dispatches on res.type: 1 for hy (回忆), 2 for yy, 3 for xz, 4 for zp, 5 for zc, 6 for zl,
        /// and 100 for a repeat of an hy entry that costs money. Girl ids map to slots by
        /// subtracting 1001, so girlid 1003 uses Collect_List[2] and arr_MMZS[2].
        /// </summary>
        public static void STC_Collect(byte[] buffer)
        {
            STC_Collect res = new STC_Collect();
            Serializer.Deserialize(res, buffer);

            // One UnLockDetal is shared by whichever case adds to Commons.List_UnLock. byWitch
            // records the case number and ushid records the item id.
            Commons.UnLockDetal deta = new Commons.UnLockDetal();
            switch (res.type)
            {
                case 1:
                    // A value of 1 marks an existing hy entry as unlocked at index id-1. Any other
                    // value appends a new entry whose type is that value and queues an unlock
                    // notice.
                    if (res.value == 1)
                    {
                        if (MemoryPanel.Instance != null)
                        {
                            // The panel grid lists hy entries newest first, three per row. With
                            // hy.Count 7 and id 2 the offset is 5, which gives row 1, column 2.
                            if (MemoryPanel.Instance.gameObject.activeSelf)
                            {
                                /////////////////////回忆//////////////////
                                MemoryPanel.Instance.MemorHuiYisScript.List_MemoryMems[(GameMain.m_RoleData.Collect_List[res.girlid - 1001].hy.Count - res.id) / 3].arr_mhy
                                    [(GameMain.m_RoleData.Collect_List[res.girlid - 1001].hy.Count - res.id) % 3].StartUnLock();
                                MemoryPanel.Instance.bUnLockSend = false;
                                MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].UpdateLock();
                            }
                            // shUnlockCount grows for the reply's girl even when the panel is
                            // hidden.
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[res.girlid - 1001].shUnlockCount++;
                        }
                        // Index id-1 relies on hy ids starting at 1 and being stored in order.
                        GameMain.m_RoleData.Collect_List[res.girlid - 1001].hy[res.id - 1].type = 1;
                    }
                    else
                    {
                        Collect_Item coll = new Collect_Item();
                        coll.id = res.id;
                        coll.type = res.value;
                        GameMain.m_RoleData.Collect_List[res.girlid - 1001].hy.Add(coll);

                        deta.byWitch = 1;
                        deta.ushid = res.id;
                        Commons.Instance.List_UnLock.Add(deta);
                        if (MainBtnsCtr.Instance != null)
                        {
                            MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();
                        }
                    }
                    // dic_HY is keyed by id and is written for the girl shown in the panel
                    // (byNowGirlOrder); an existing key has its value overwritten.
                    if (MemoryPanel.Instance != null)
                    {
                        if (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY.ContainsKey(res.id))
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY[res.id] = res.value;
                        }
                        else
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY.Add(res.id, res.value);
                        }
                    }
                    break;
                case 2:
                    // If a yy entry with this id is already present, the method returns at once,
                    // so nothing is added and the SetUnlockAgain refresh at the end is skipped.
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[res.girlid - 1001].yy.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[res.girlid - 1001].yy[i].id == res.id)
                            return;
                    }
                    Collect_Item it = new Collect_Item();
                    it.id = res.id;
                    it.type = 1;
                    GameMain.m_RoleData.Collect_List[res.girlid - 1001].yy.Add(it);
                    // Collect counts against the girl at Commons.byGirlOrder, not the reply's
                    // girlid.
                    GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect++;
                    deta.byWitch = 2;
                    deta.ushid = res.id;
                    Commons.Instance.List_UnLock.Add(deta);

                    // The PlayerPrefs key joins the prefix, the girl order and the id as text, so
                    // order 0 and id 12 give MYH012.
                    PlayerPrefs.SetInt("MYH" + Commons.Instance.byGirlOrder + res.id, 1);
                    Commons.Instance.bYHNew = true;

                    MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();

                    if (MemoryPanel.Instance != null)
                    {
                        // The dictionary entry is added only if missing, while shUnlockCount still
                        // grows for the reply's girl.
                        if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_YH.ContainsKey(res.id))
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_YH.Add(res.id, res.value);
                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[res.girlid - 1001].shUnlockCount++;
                    }

                    TalkingDataCtr.Instance.SetYHUnLock(res.id);
                    break;
                case 3:
                    // Follows the same flow as case 2 for xz, with the MXZ key and the bXZNew
                    // flag. It also starts the unlock animation on NowXieZhenScript when one is
                    // set.
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[res.girlid - 1001].xz.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[res.girlid - 1001].xz[i].id == res.id)
                            return;
                    }
                    Collect_Item i2 = new Collect_Item();
                    i2.id = res.id;
                    i2.type = 1;
                    GameMain.m_RoleData.Collect_List[res.girlid - 1001].xz.Add(i2);
                    GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect++;
                    deta.byWitch = 3;
                    deta.ushid = res.id;
                    Commons.Instance.List_UnLock.Add(deta);
                    PlayerPrefs.SetInt("MXZ" + Commons.Instance.byGirlOrder + res.id, 1);
                    Commons.Instance.bXZNew = true;
                    MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();
                    if (MemoryPanel.Instance != null)
                    {
                        if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_XZ.ContainsKey(res.id))
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_XZ.Add(res.id, res.value);
                        if (MemoryPanel.Instance.MemoryXieZhensScript.NowXieZhenScript != null)
                        {
                            MemoryPanel.Instance.MemoryXieZhensScript.NowXieZhenScript.StartPlayUnLock();
                        }
                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[res.girlid - 1001].shUnlockCount++;
                    }

                    TalkingDataCtr.Instance.SetXZUnlock(res.id);
                    break;
                case 4:
                    // Repeats case 2 for zp, with the MZP key and the bZPNew flag.
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[res.girlid - 1001].zp.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[res.girlid - 1001].zp[i].id == res.id)
                            return;
                    }
                    Collect_Item i3 = new Collect_Item();
                    i3.id = res.id;
                    i3.type = 1;
                    GameMain.m_RoleData.Collect_List[res.girlid - 1001].zp.Add(i3);
                    GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect++;
                    deta.byWitch = 4;
                    deta.ushid = res.id;
                    Commons.Instance.List_UnLock.Add(deta);

                    PlayerPrefs.SetInt("MZP" + Commons.Instance.byGirlOrder + res.id, 1);
                    Commons.Instance.bZPNew = true;

                    MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();

                    if (MemoryPanel.Instance != null)
                    {
                        if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZP.ContainsKey(res.id))
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZP.Add(res.id, res.value);
                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[res.girlid - 1001].shUnlockCount++;
                    }

                    TalkingDataCtr.Instance.SetZPUnlock(res.id);
                    break;
                case 5:
                    // Case 5 has no duplicate check and always appends to zc. With the panel open,
                    // the grid cell is row (id-1)/3, column (id-1)%3, so id 5 gives row 1, column
                    // 1, and Collect rises for the panel's girl. Otherwise Collect rises for
                    // Commons.byGirlOrder.
                    if (MemoryPanel.Instance != null)
                    {
                        if (MemoryPanel.Instance.gameObject.activeSelf)
                        {
                            GameMain.m_GirlInfo[MemoryPanel.Instance.byNowGirlOrder].Collect++;
                            MemoryPanel.Instance.MemoryZhenCangsScript.List_MemoryZCS[(res.id - 1) / 3].arr_ZC[(res.id - 1) % 3].StartUnLock();
                            MemoryPanel.Instance.bUnLockSend = false;

                            // The lock display is refreshed only when the id is new to dic_ZC.
                            if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC.ContainsKey(res.id))
                            {
                                MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC.Add(res.id, res.value);
                                MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].UpdateLock();
                            }
                        }
                        else
                        {
                            // bIsSpEvent is set by STC_Calendar. When it is true the item
                            // auto-plays, and every type-5 reply clears the flag further down.
                            if(MainBtnsCtr.Instance.bIsSpEvent == true)
                                Commons.Instance.AutoPlayZC(res.id);
                            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect += 1;
                        }
                    }
                    else
                    {
                        if(MainBtnsCtr.Instance.bIsSpEvent == true)
                            Commons.Instance.AutoPlayZC(res.id);
                        GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect += 1;
                    }
                    Collect_Item item = new Collect_Item();
                    item.id = res.id;
                    item.type = 1;
                    GameMain.m_RoleData.Collect_List[res.girlid - 1001].zc.Add(item);

                    MainBtnsCtr.Instance.bIsSpEvent = false;


                    TalkingDataCtr.Instance.SetZCUnlock(res.id);
                    break;
                case 6:
                    // zl follows the duplicate check of case 2 but skips the Collect count and the
                    // new-item flag. It shows the tip on DataBtnScript instead of the memory
                    // button.
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[res.girlid - 1001].zl.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[res.girlid - 1001].zl[i].id == res.id)
                            return;
                    }
                    Collect_Item CI = new Collect_Item();
                    CI.id = res.id;
                    CI.type = 1;
                    GameMain.m_RoleData.Collect_List[res.girlid - 1001].zl.Add(CI);
                    deta.byWitch = 6;
                    deta.ushid = res.id;
                    Commons.Instance.List_UnLock.Add(deta);
                    PlayerPrefs.SetInt("MZL" + Commons.Instance.byGirlOrder + res.id, 1);
                    MainBtnsCtr.Instance.DataBtnScript.ShowTip();
                    break;
                // Increments count on the hy entry at id-1, releases the panel's two lock flags,
                // then calls ReduceMoney on the same grid cell that case 1 uses.
                // MemoryPanel.Instance is read here without a null check.
                case 100:
                    GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy[res.id - 1].count++;
                    MemoryPanel.Instance.bUnLockSend = false;
                    MemoryPanel.Instance.bIsLock = false;
                    MemoryPanel.Instance.MemorHuiYisScript.List_MemoryMems[(GameMain.m_RoleData.Collect_List[res.girlid - 1001].hy.Count - res.id) / 3].arr_mhy[(GameMain.m_RoleData.Collect_List[res.girlid - 1001].hy.Count - res.id) % 3].ReduceMoney();
                    break;
            }

            // Runs after every case except the early duplicate returns.
            if (MemoryPanel.Instance != null)
            {
                MemoryPanel.Instance.MemoryMainScript.arr_MMZS[res.girlid - 1001].SetUnlockAgain();
            }
        }


        /// <summary>
        /// Starts a calendar date the same way as STC_GoStreet, but passes res.id and true and
        /// leaves yh_count untouched. It then sets bIsSpEvent for the next type-5 collect, sets the
        /// current girl's Activity to 1 and hides the event button.
        /// </summary>
        public static void STC_Calendar(byte[] buffer)
        {
            STC_Calendar res = new STC_Calendar();
            Serializer.Deserialize(res, buffer);

            GameMain.Instance.HideUI();
            UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("DateTime/DateTimeCanvas")) as GameObject;
            obj.name = "DateTimeCanvas";
            obj.transform.SetParent(GameMain.Instance.gameObject.transform);
            DateTimeMain dtm = obj.GetComponent<DateTimeMain>();
            ManagerScript.Instance.StartCoroutine(dtm.StartDateTime(GameMain.m_GirlBinaryData.GirlId, res.placeid, res.id, true));

            SpEventButton.Instance.isSend = false;
            MainBtnsCtr.Instance.bIsSpEvent = true;
            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Activity = 1;
            SpEventButton.Instance.ShowObj.SetActive(false);
        }
    }
}
