/*
 * Backs one date-place card. ComLock reads the place's stat conditions from date_place and checks
 * them against either the VIP level or the girl's day count. It then shows or hides the lock, grey
 * button and next button, and records a reason code that Tip turns into a message. Clicking a
 * layer-0 card opens its sub-scene. On an unlocked card a click checks gold, a five-second click
 * guard and the remaining dates. It then either prices an extra date or downloads the scene voice
 * and sends the invite to the server.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PhonePlace : MonoBehaviour
{
    public Text _placeNameText;
    public RawImage _placeImg;
    public Text _moneyText;
    public Transform NextBtnTrans;
    public GameObject _lockObj;
    /// <summary>
    /// Gold cost of the date. It is compared with the player's gold before booking and copied to
    /// the main panel as iOutPay.
    /// </summary>
    public int i_pay;
    public string strPhoneCont;
    public PhonePlaceSPlaces PhonePlaceSPlacesScritp;
    /// <summary>
    /// Unlock threshold. It is a VIP level when ComLock gets type 4, and otherwise a day count.
    /// </summary>
    public byte byUnLock;
    public GameObject GreyBtn;
    [HideInInspector]
    public byte bySenceOrder;
    [HideInInspector]
    public byte byWitchLayer;
    /// <summary>
    /// Type last passed to ComLock. Tip reads it to choose between VIP and day wording.
    /// </summary>
    private byte by_type;
    /// <summary>
    /// Parallel arrays of condition keys and required values parsed from the condition column. Both
    /// are null when the column is empty.
    /// </summary>
    private string[] studyType;
    private string[] studyValue;
    /// <summary>
    /// Lock reason: 0 means the threshold is not met, and 1 to 4 means a stat is short while the
    /// threshold is met. 11 to 14 means both the threshold and a stat are short, and 20 means
    /// unlocked.
    /// </summary>
    private byte by_WitchNO;
    /// <summary>
    /// Blocks repeat clicks until ResetClick clears it five seconds later.
    /// </summary>
    private bool b_hasClick;
    /// <summary>
    /// Gem price of an extra date. It is computed when no dates are left and read by UseAddDate.
    /// </summary>
    private int i_addNeedGem;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnPointerClick()
    {
        // Clicks are ignored while the main panel fades, while a sent invite is in its five-second
        // window, or while objects are being created.
        if (PhonePlaceMainPanel.Instance.IsAlpha || PhonePlaceMainPanel.Instance.bIsSendMes || PhonePlaceMainPanel.Instance.bIsCreateObj)
        {
            return;
        }
        if (this.byWitchLayer == 0)
        {
            // A first-layer card switches the main panel to layer 1 and builds the sub-scene for
            // this scene order.
            PhonePlaceMainPanel.Instance.byNowLayer = 1;
            base.StartCoroutine(PhonePlaceMainPanel.Instance.PPP2.SetSence(this.bySenceOrder));
            return;
        }
        // An active lock object means ComLock found a condition unmet, so the click does nothing
        // here.
        if (this._lockObj.activeSelf)
        {
            return;
        }
        // Only option 0, the date mode, books anything.
        if (PhonePlaceMainPanel.WitchOption == 0)
        {
            // Gold is unsigned, so the comparison is done in long.
            if (this.i_pay > (long)((ulong)GameMain.m_RoleData.Gold))
            {
                PhonePlaceMainPanel.Instance.ContentText("太贵了，还是下次吧。");
            }
            else
            {
                if (!this.b_hasClick)
                {
                    this.b_hasClick = true;
                    // The guard is set before the date check, so the no-dates branch also blocks
                    // clicks for five seconds.
                    base.Invoke("ResetClick", 5f);
                    if (PhonePanel.Instance.ComputeLeftTime() <= 0)
                    {
                        // Each Convert.ToInt32 below needs an integer string as the value.
                        SqliteDataReader sqliteDataReader = SqLiteConnector.Instance.ExecuteQuery("select heart from task where id = " + 8);
                        if (sqliteDataReader.Read())
                        {
                            int @int = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("heart"));
                            // Extra-date price is task 8's heart divided by 5 (integer division),
                            // times 3, plus 10 per extra date already bought. Heart 52 with yh_add
                            // 2 gives 10*3+20 = 50. If no row is read, the previous price is kept.
                            this.i_addNeedGem = @int / 5 * 3 + 10 * (int)GameMain.m_RoleData.BinaryData.yh_add;
                        }
                        // Passes the gem price, task id 8 and this card to the main panel's
                        // purchase panel.
                        PhonePlaceMainPanel.Instance.MBSScript.SetPrice(this.i_addNeedGem.ToString(), 8, this);
                        PhonePlaceMainPanel.Instance.ContentText("妹子已经累了，明天再说吧～");
                        return;
                    }
                    base.StartCoroutine(this.GoDate());
                }
            }
        }
    }

    private IEnumerator GoDate()
    {
        // The voice asset key is GirlId_sceneOrder, so girl 1001 at scene 3 gives 1001_3.
        string temp = string.Concat(new object[]
        {
            GameMain.m_GirlBinaryData.GirlId,
            "_",
            this.bySenceOrder
        });
        // The invite is sent only from the download callback, so it waits until the voice for this
        // scene is available.
        MonoSingletion<DownLoadManager>.Instance.DownLoad(temp, DownLoadTypeEm.Voice, true, delegate (string o)
        {
            ProtoDate.CTS_InviteGirl cTS_InviteGirl = new ProtoDate.CTS_InviteGirl();
            // Type 0 is the ordinary invite. AddDate sends the same request with type 1.
            cTS_InviteGirl.type = 0;
            cTS_InviteGirl.placid = this.bySenceOrder;
            ManagerScript.Instance.m_ClientNetwork.Send(cTS_InviteGirl, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_InviteGirl, false);
            // The place details are copied onto the shared panels, and ResetIsSendMess then blocks
            // card clicks for five seconds.
            PhonePanel.Instance.byWitchPlace = this.bySenceOrder;
            PhonePlaceMainPanel.Instance.strAction = this.strPhoneCont;
            PhonePlaceMainPanel.Instance.byPlaceId = this.bySenceOrder;
            PhonePlaceMainPanel.Instance.iOutPay = this.i_pay;
            PhonePlaceMainPanel.Instance.ResetIsSendMess();
        }, null);
        yield return null;
    }

    public void UseAddDate()
    {
        // If gems are below the price, a message is shown after a short delay and nothing is sent.
        if (this.i_addNeedGem > (long)((ulong)GameMain.m_RoleData.Gem))
        {
            PhonePlaceMainPanel.Instance.GoldNO();
        }
        else
        {
            base.StartCoroutine(this.AddDate());
        }
    }

    private IEnumerator AddDate()
    {
        string temp = string.Concat(new object[]
        {
            GameMain.m_GirlBinaryData.GirlId,
            "_",
            this.bySenceOrder
        });
        MonoSingletion<DownLoadManager>.Instance.DownLoad(temp, DownLoadTypeEm.Voice, true, delegate (string o)
        {
            ProtoDate.CTS_InviteGirl cTS_InviteGirl = new ProtoDate.CTS_InviteGirl();
            // Type 1 is the only difference from GoDate's request.
            cTS_InviteGirl.type = 1;
            cTS_InviteGirl.placid = this.bySenceOrder;
            ManagerScript.Instance.m_ClientNetwork.Send(cTS_InviteGirl, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_InviteGirl, false);
            PhonePanel.Instance.byWitchPlace = this.bySenceOrder;
            PhonePlaceMainPanel.Instance.strAction = this.strPhoneCont;
            PhonePlaceMainPanel.Instance.byPlaceId = this.bySenceOrder;
            PhonePlaceMainPanel.Instance.iOutPay = this.i_pay;
            PhonePlaceMainPanel.Instance.ResetIsSendMess();
        }, null);
        yield return null;
    }

    public void ComLock(byte type)
    {
        // The type is stored before the null check, so Tip still sees it when the card has no lock
        // object.
        this.by_type = type;
        if (this._lockObj == null)
        {
            return;
        }
        string text = string.Empty;
        // Reads this scene's condition string, for example {"wh":30}, which JsonAZ splits into key
        // wh and value 30. An empty value or no row means no stat conditions.
        SqliteDataReader sqliteDataReader = SqLiteConnector.Instance.ExecuteQuery("select condition from date_place where id = " + this.bySenceOrder);
        if (sqliteDataReader.Read())
        {
            text = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("condition"));
        }
        if (text == string.Empty)
        {
            this.studyType = null;
            this.studyValue = null;
        }
        else
        {
            this.studyType = PhonePlaceMainPanel.Instance.JsonAZ(text, "key");
            this.studyValue = PhonePlaceMainPanel.Instance.JsonAZ(text, "value");
        }
        // Type 4 places unlock on VIP level alone. The parsed stat conditions are not checked in
        // this branch.
        if (this.by_type == 4)
        {
            this.by_WitchNO = 0;
            if (Commons.by_S_VIPLv >= this.byUnLock)
            {
                this._lockObj.SetActive(false);
                this.NextBtnTrans.gameObject.SetActive(true);
                this.GreyBtn.SetActive(false);
                return;
            }
            this._lockObj.SetActive(true);
            this.GreyBtn.SetActive(true);
            this.NextBtnTrans.gameObject.SetActive(false);
        }
        else if ((int)GameMain.m_GirlInfo[0].Day >= (int)this.byUnLock)
        {
            if (this.studyType != null)
            {
                // Conditions are checked in order. The first stat below its required value sets a
                // code from 1 to 4 and locks the card, and unknown keys are skipped.
                for (int i = 0; i < this.studyType.Length; i++)
                {
                    string text2 = this.studyType[i];
                    if (text2 != null)
                    {
                        if (!(text2 == "wh"))
                        {
                            if (!(text2 == "ys"))
                            {
                                if (!(text2 == "tn"))
                                {
                                    if (text2 == "rz")
                                    {
                                        if (GameMain.m_RoleData.BinaryData.rz_value < Convert.ToInt32(this.studyValue[i]))
                                        {
                                            this.by_WitchNO = 4;
                                            this.CloseLock();
                                            return;
                                        }
                                    }
                                }
                                else if (GameMain.m_RoleData.BinaryData.tn_value < Convert.ToInt32(this.studyValue[i]))
                                {
                                    this.by_WitchNO = 3;
                                    this.CloseLock();
                                    return;
                                }
                            }
                            else if (GameMain.m_RoleData.BinaryData.ys_value < Convert.ToInt32(this.studyValue[i]))
                            {
                                this.by_WitchNO = 2;
                                this.CloseLock();
                                return;
                            }
                        }
                        else if (GameMain.m_RoleData.BinaryData.wh_value < Convert.ToInt32(this.studyValue[i]))
                        {
                            this.by_WitchNO = 1;
                            this.CloseLock();
                            return;
                        }
                    }
                }
            }
            // All stat conditions passed, so the code is 20, which Tip ignores.
            this.by_WitchNO = 20;
            this._lockObj.SetActive(false);
            this.NextBtnTrans.gameObject.SetActive(true);
            this.GreyBtn.SetActive(false);
        }
        else
        {
            // The day threshold is not met, so the card is always locked. The code stays 0 unless
            // a stat is also short, which sets it to 11 to 14.
            this.by_WitchNO = 0;
            if (this.studyType != null)
            {
                for (int j = 0; j < this.studyType.Length; j++)
                {
                    string text2;
                    switch (text2 = this.studyType[j])
                    {
                        case "wh":
                            if (GameMain.m_RoleData.BinaryData.wh_value < Convert.ToInt32(this.studyValue[j]))
                            {
                                this.by_WitchNO = 11;
                                this.CloseLock();
                                return;
                            }
                            continue;
                        case "ys":
                            if (GameMain.m_RoleData.BinaryData.ys_value < Convert.ToInt32(this.studyValue[j]))
                            {
                                this.by_WitchNO = 12;
                                this.CloseLock();
                                return;
                            }
                            continue;
                        case "tn":
                            if (GameMain.m_RoleData.BinaryData.tn_value < Convert.ToInt32(this.studyValue[j]))
                            {
                                this.by_WitchNO = 13;
                                this.CloseLock();
                                return;
                            }
                            continue;
                        case "rz":
                            if (GameMain.m_RoleData.BinaryData.rz_value < Convert.ToInt32(this.studyValue[j]))
                            {
                                this.by_WitchNO = 14;
                                this.CloseLock();
                                return;
                            }
                            continue;
                    }
                }
            }
            this.CloseLock();
        }
    }

    public void CloseLock()
    {
        this._lockObj.SetActive(true);
        this.GreyBtn.SetActive(true);
        this.NextBtnTrans.gameObject.SetActive(false);
    }

    public void Tip()
    {
        // Code 0 reports only the VIP or day threshold, depending on the ComLock type.
        if (this.by_WitchNO == 0)
        {
            if (this.by_type == 4)
            {
                PhonePlaceMainPanel.Instance.PhoneTipPanelSct.SetVipContent(this.byUnLock);
            }
            else
            {
                PhonePlaceMainPanel.Instance.PhoneTipPanelSct.SetDayContent(this.byUnLock);
            }
        }
        else if (this.by_WitchNO < 10)
        {
            // Codes 1 to 9 report a stat shortfall and quote the first condition's value.
            PhonePlaceMainPanel.Instance.PhoneTipPanelSct.SetStudyContent(this.by_WitchNO, this.studyValue[0]);
        }
        else if (this.by_WitchNO < 20)
        {
            // Codes 10 to 19 combine the threshold line with the stat line. 20 and above show
            // nothing.
            PhonePlaceMainPanel.Instance.PhoneTipPanelSct.SetDVSContent(this.by_type, this.byUnLock, this.by_WitchNO, this.studyValue[0]);
        }
    }

    private void ResetClick()
    {
        this.b_hasClick = false;
    }
}
