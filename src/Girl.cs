/*
 * Drives one girl card, used both by the cards in the selection list and by the single shared card
 * GirlPanel.MoveGirlScript; only cards with byMovePanel 0 take the list behaviour. SetValue fills
 * the labels and lock state and starts two loaders: one totals unlockable items from a JSON file,
 * the other loads the head icon and, for list cards, thirteen animation frames. Clicking an
 * unlocked list card copies its values into MoveGirlScript and hides itself, and the shared card
 * then glides to the detail position. After that it plays a head animation using the frames of
 * GirlPanel.Instance.NowGirlScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

public class Girl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Animation _animation;
    public RawImage _headIconImg;
    public Text _vidoText;
    public GameObject _sdObj;
    public Text _levelText;
    public Image _lockImg;
    public GameObject HotSaleObj;
    public byte byMovePanel;

    [HideInInspector]
    public byte byGirlOder;
    [HideInInspector]
    public ushort ushGirlId;

    private float f_timer;
    private bool b_isMove;

    private byte by_day;
    private short sh_vido;
    public Texture[] arr_headAniSprite;
    private int i_LockNum;
    private float f_aniTimer;
    private byte by_step;

    // Use this for initialization
    void Start()
    {
        if (gameObject.tag != "Girl")
        {
            gameObject.tag = "Girl";
        }
    }    

    // Update is called once per frame
    void Update()
    {
    }

    //按下放大
    public void OnPointerDown(PointerEventData eventData)
    {
        // Press and release clips play only on cards with byMovePanel 0.
        if (byMovePanel == 0)
        {
            _animation.Play("Press");
        }
    }
    //按起变大
    public void OnPointerUp(PointerEventData eventData)
    {
        if (byMovePanel == 0)
        {
            _animation.Play("Normal");
        }
    }
    //点击移动
    public void OnPointerClick(PointerEventData enventData)
    {
        GirlPanel.Instance.GirlTipPanelSct.NotShowTip();
        // A visible lock image blocks selection. Before guide step 210 only a notice appears;
        // afterwards a gem offer appears whose confirm runs GemUnlock. Either way the click ends
        // here.
        if (_lockImg != null && _lockImg.enabled)
        {
            if (Commons.Instance.byGuideStep < 210)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("解锁女主", "新手任务完成前无法解锁哦～", string.Empty, CanUnlockGirl);
            }
            else
            {
                Commons.byWitchUnlock = 0;
                SystemMessage.Instance.Set_SureButtonName("宝石解锁");
                SystemMessage.Instance.SetMessage("解锁女主", "夏美第20天解锁\n或者200宝石解锁", string.Empty, GemUnlock,null,null, false, true);
            }
            return;
        }
        else
        {
            // A card with no lock image at all starts its head animation at once; a card with a
            // hidden lock image does not.
            if (_lockImg == null)
            {
                StartHeadAni();
            }
        }
        // At guide step 0 the click ends without a move; at step 1 the guide is advanced and the
        // move goes ahead.
        if (Commons.Instance.byGuideStep == 0)
        {
            return;
        }
        else if (Commons.Instance.byGuideStep == 1)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
        Commons.Instance.byGirlOrder = byGirlOder;
        StartCoroutine(ToMove());
    }
    public void Click()
    {

    }
    //新手
    private void CanUnlockGirl()
    {
    }
    //获得信息完成
    /// <summary>
    /// 获得信息
    /// </summary>
    private IEnumerator GetLockNum(byte order,short vido)
    {
        // Reads the item file for id 1001 + order, so order 2 loads sc_1003.json.
        string scpath = string.Format("{0}GirlMemory/sc_{1}.json", ManagerScript.Instance.AssetsPath, 1001 + order);
        WWW content = new WWW(scpath);
        yield return content;
        JsonData AllContent = JsonMapper.ToObject(content.text);
        // The total is the sum of the five array lengths plus 20. With arrays of 3, 2, 4, 5 and 1
        // and a count of 7, the label reads 7 / 35.
        i_LockNum = ((JsonData)AllContent["hy"]).Count + ((JsonData)AllContent["yy"]).Count + ((JsonData)AllContent["zc"]).Count + ((JsonData)AllContent["zp"]).Count + ((JsonData)AllContent["xz"]).Count;
        i_LockNum += 20;
        _vidoText.text = vido + " / " + i_LockNum;
    }
    //金币解锁
    private void GoldUnlock()
    {
        if (GameMain.m_RoleData.Gold < 50000)
        {
            StartCoroutine(NotEnGo());
            return;
        }
        //判断玩家当前数值不足时...
        ProtoShop.CTS_BuyGirl packet = new ProtoShop.CTS_BuyGirl();
        packet.girlid = (byte)(byGirlOder + 1);
        packet.type = 0;
        ManagerScript.Instance.m_ClientNetwork.Send(packet, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_BuyGirl);
    }
    //宝石解锁
    private void GemUnlock()
    {
        // Checked locally before sending. Below 200 gems the shortage notice appears 0.2 s later
        // and no packet is sent.
        if (GameMain.m_RoleData.Gem < 200)
        {
            StartCoroutine(NotEnGem());
            return;
        }
        //判断玩家当前数值不足时...
        ProtoShop.CTS_BuyGirl packet = new ProtoShop.CTS_BuyGirl();
        // The id sent is one more than the card order, so the first card (order 0) goes out as 1.
        packet.girlid = (byte)(byGirlOder + 1);
        packet.type = 1;
        ManagerScript.Instance.m_ClientNetwork.Send(packet, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_BuyGirl);
    }
    private IEnumerator NotEnGo()
    {
        yield return new WaitForSeconds(0.2f);
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "金币不足", string.Empty);
    }
    private IEnumerator NotEnGem()
    {
        yield return new WaitForSeconds(0.2f);
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "宝石不足", string.Empty);
    }
    private IEnumerator ToMove()
    {
        // Only list cards move, and a click is ignored while the list is still fading (alpha below
        // 1), so a second choice cannot start during a transition.
        if (byMovePanel == 0)
        {
            if (GirlPanel.Instance.GirlSetGirlsScript._canvasGroup.alpha < 1)
            {
                yield break;
            }
            // The layout group is switched off so that hiding this card below does not make the
            // other cards close the gap.
            GirlPanel.Instance.GirlSetGirlsScript.hlg.enabled = false;
            // The shared card is parked off screen while it is activated and filled in. Only after
            // the 0.1 s wait is it placed over this card and set moving.
            GirlPanel.Instance.MoveGirlScript.transform.position = new Vector3(0, 1000, 0);
            GirlPanel.Instance.MoveGirlScript.gameObject.SetActive(true);
            GirlPanel.Instance.MoveGirlScript.SetValue(by_day, sh_vido, byGirlOder, (ushort)(1001 + byGirlOder));
            GirlPanel.Instance.GirlStartGameScript.SetGirlBaseInfo(GirlPanel.Instance.GirlSetGirlsScript.Cls_GirlBaseInfo[byGirlOder]);
            // Must be set before the moving card calls StartHeadAni, which reads its frames from
            // NowGirlScript.
            GirlPanel.Instance.NowGirlScript = this;
            yield return new WaitForSeconds(0.1f);
            GirlPanel.Instance.MoveGirlScript.transform.position = this.transform.position;
            GirlPanel.Instance.MoveGirlScript.StartMove();
            gameObject.SetActive(false);

            //计算相遇day
            Commons.Instance.GetTheGirlDay();
        }

    }
    public void SetValue(byte day, short vido, byte order, ushort id)
    {
        if (day == 0)
        {
            _sdObj.SetActive(false);
        }
        else
        {
            _sdObj.SetActive(true);
        }
        _levelText.text = string.Format("相遇{0}天", day);
        by_day = day;
        sh_vido = vido;
        byGirlOder = order;
        ushGirlId = id;
        // Id 1001 is always open. Id 1002 opens once the first girl reaches day 20 or the second
        // girl's Lock is 1. Any other id keeps the prefab's lock state. Only list cards change the
        // lock and sale markers.
        if (ushGirlId == 1001)
        {
            if (byMovePanel == 0)
            {
                HotSaleObj.SetActive(false);
                _lockImg.enabled = false;
            }
        }
        else if (ushGirlId == 1002)
        {
            if (GameMain.m_GirlInfo[0].Day >= 20 || GameMain.m_GirlInfo[1].Lock == 1)
            {
                if (byMovePanel == 0)
                {
                    HotSaleObj.SetActive(false);
                    _lockImg.enabled = false;
                }
            }
            else
            {
                if (byMovePanel == 0)
                {
                    HotSaleObj.SetActive(true);
                    _lockImg.enabled = true;
                }
            }
        }
        // Both loaders run side by side; the count label appears only when the JSON file has
        // arrived.
        StartCoroutine(GetLockNum(order, vido));
        StartCoroutine(HeadIcon(id.ToString()));
    }
    public void ResetValue(byte day, short vido)
    {
        if (day == 0)
        {
            _sdObj.SetActive(false);
        }
        else
        {
            _sdObj.SetActive(true);
        }
        // Uses the total from GetLockNum, which is still 0 if that load has not finished.
        _vidoText.text = vido + " / " + i_LockNum;
        // This label is built from day, as in SetValue.
        _levelText.text = string.Format("相遇{0}天",day);
        by_day = day;
        sh_vido = vido;

    }
    //头像
    private IEnumerator HeadIcon(string name)
    {
        string path = string.Format("girl{0}_zp_0", name);
        bool isload = false;
        // The callback sets isload even if the asset is not a Texture, in which case the icon gets
        // null.
        UIResourceLoadMgr.LoadAsset_Texture(path, delegate(System.Object o)
        {
            isload = true;
            if (_headIconImg != null)
            {
                _headIconImg.texture = o as Texture;
            }
        });
        // Waits frame by frame; if the callback never runs, this coroutine never ends.
        while (!isload)
        {
            yield return null;
        }
        if (byMovePanel == 0)
        {
            string hnPath = string.Empty;
            List<Texture> mTextures = new List<Texture>();
            // Frames 1 to 13 load one after another, so mTextures keeps their order. Their names
            // use 1001 + byGirlOder rather than the name argument.
            for (int i = 1; i <= 13; i++)
            {
                hnPath = string.Format("girl{0}_{1}_head", 1001 + byGirlOder, i);
                bool isLoad = false;
                UIResourceLoadMgr.LoadAsset_Texture(hnPath, delegate(System.Object o)
                {
                    mTextures.Add(o as Texture);
                    isLoad = true;
                });
                while (!isLoad)
                {
                    yield return null;
                }
            }
            arr_headAniSprite = mTextures.ToArray();
            // Each list card reports once; GirlPanel plays its entry clip when the count reaches
            // the number of cards.
            GirlPanel.Instance.CanJumpOut();
        }
        yield return null;
    }
    /// <summary>
    /// 开始移动
    /// </summary>
    private void StartMove()
    {
        // A second call during a running move is ignored.
        if (b_isMove)
        {
            //移动中的防止点击
            return;
        }
        //开始消失淡入
        GirlPanel.Instance.GirlSetGirlsScript.StartAlpha();
        GirlPanel.Instance.GirlVoiceBtnScript.ReShowSX();
        b_isMove = true;
        f_timer = 0;
        InvokeRepeating("Move", 0, 0.05f);
        //开始播放声音
        GetVoice();

    }
    private void Move()
    {
        f_timer += 0.05f;
        //移动
        transform.position = new Vector3(Mathf.Lerp(transform.position.x, GirlPanel.Instance.GirlStartGameScript.GirlPosObj.transform.position.x, f_timer), Mathf.Lerp(transform.position.y, GirlPanel.Instance.GirlStartGameScript.GirlPosObj.transform.position.y, f_timer), 0);
        if (f_timer >= 1)
        {
            // At the end the list is hidden, the attribute panel is reset and faded in, and the
            // head animation starts.
            CancelInvoke("Move");
            b_isMove = false;
            GirlPanel.Instance.GirlSetGirlsScript.gameObject.SetActive(false);
            GirlPanel.Instance.GirlAttributesScript.Reset();
            GirlPanel.Instance.StartGameObj.SetActive(true);
            GirlPanel.Instance.GirlAttributesScript.StartAlpha();
            StartHeadAni();
        }
    }
    /// <summary>
    /// 进场语音
    /// </summary>
    public void GetVoice()
    {
        // The voice comes from the base info at Commons.Instance.byGirlOrder, which the click set
        // before the move.
        StartCoroutine(ManagerScript.Instance.m_PlayVoice.Play("VoiceChat/" + GirlPanel.Instance.GirlSetGirlsScript.Cls_GirlBaseInfo[Commons.Instance.byGirlOrder].strVoice));
    }
    //头像动画
    private void StartHeadAni()
    {
        by_step = 0;
        f_aniTimer = 0;
        InvokeRepeating("HeadAni", 0, 0.02f);
        _headIconImg.texture = GirlPanel.Instance.NowGirlScript.arr_headAniSprite[by_step];
    }
    private void HeadAni()
    {
        // Adding 0.18 per 0.02 s tick reaches 1 after six ticks (1.08), so each frame holds about
        // 0.12 s and all 13 frames take about 1.5 s.
        f_aniTimer += 0.18f;
        if (f_aniTimer >= 1)
        {
            // Index 12 is the last of the thirteen frames: the animation stops there and advances
            // guide step 2. The assignment below then shows frame 12 again.
            if (by_step == 12)
            {
                if (Commons.Instance.byGuideStep == 2)
                {
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
                CancelInvoke("HeadAni");
            }
            else
            {
                by_step++;
            }
            f_aniTimer = 0;
            _headIconImg.texture = GirlPanel.Instance.NowGirlScript.arr_headAniSprite[by_step];
        }
    }
    public void CancelAni()
    {
        // Goes back to the first frame so the card is at rest when the list returns.
        _headIconImg.texture = GirlPanel.Instance.NowGirlScript.arr_headAniSprite[0];
        CancelInvoke("HeadAni");
    }
    public void UnLockGirl()
    {
        HotSaleObj.SetActive(false);
        _lockImg.enabled = false;
    }
}
