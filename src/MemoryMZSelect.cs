/*
 * Drives one girl's button in the memory selection list. SetGirl loads her sc_ JSON, counts
 * unlocked against total entries across the hy, yy, zc, zp and xz categories, mirrors the server's
 * Collect_List into one dictionary per category, and loads her icon. A click on a locked girl
 * shows an unlock prompt whose confirm button can send a gem purchase. A click on an unlocked girl
 * makes her MemoryPanel's current girl, parses the category arrays once in GetJson and starts
 * MemoryHuiYis.InitHY. StartUnLock, EndShaking and Alaping play the lock-opening effect and fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MemoryMZSelect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	/// <summary>
	/// Index into Collect_List and m_GirlInfo, set by SetGirl; it must be assigned before Init or
	/// ComputeUnLock run.
	/// </summary>
	[HideInInspector]
	public byte byGirlOrder; //对应ManagerScript的创建顺序

	public RawImage _iconImg; //对应icon

    public Text _nameText; //名字显示文本

    public Text _unlockNumText; //解锁数量

    public Text _lockNumText; //记录锁定的数量

    public Animation _animation; //此角色的动画

    public Image _lockImg; //锁的图片

    public Image _unLockImg; //陈列时显示的图片

    /// <summary>
    /// Built by ComputeUnLock; shown against lockTemp in the unlock and lock texts.
    /// </summary>
    public short shUnlockCount;//已解锁的数量

    /// <summary>
    /// Maps each collected hy id to its type; filled by Init, and InitHY also adds the final memory
    /// here.
    /// </summary>
    public Dictionary<int, byte> dic_HY = new Dictionary<int, byte>();

    /// <summary>
    /// Same id-to-type maps for the yy, zp, zc and xz lists of Collect_List.
    /// </summary>
    public Dictionary<int, byte> dic_YH = new Dictionary<int, byte>();

    public Dictionary<int, byte> dic_ZP = new Dictionary<int, byte>();

    public Dictionary<int, byte> dic_ZC = new Dictionary<int, byte>();

    public Dictionary<int, byte> dic_XZ = new Dictionary<int, byte>();

    /// <summary>
    /// Parsed from the JSON hy array by GetJson on the first open; InitHY reads it at index id-1.
    /// </summary>
    public MemoryDetal[] arr_HuiYi;

    /// <summary>
    /// Built in the same GetJson pass: arr_YueHui from yy, arr_ZhenCang from zc, arr_ZiPai from zp,
    /// arr_XieZhen from xz.
    /// </summary>
    public MemoryDetal[] arr_YueHui;

    public MemoryDetal[] arr_ZhenCang;

    public MemoryDetal[] arr_ZiPai;

    public MemoryDetal[] arr_XieZhen;

    /// <summary>
    /// Root of the girl's JSON, set in SetGirl; GetJson indexes it, so SetGirl must have finished
    /// before a click opens the girl.
    /// </summary>
    private JsonData AllContent;

    /// <summary>
    /// Total entries across all five JSON arrays; the locked count shown is this minus
    /// shUnlockCount.
    /// </summary>
    private int lockTemp = 0;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Merges server records into the dictionaries: a new id is added with its type, and a repeated
    /// id is overwritten only by a type-1 record, so this merge never turns an unlocked entry back
    /// to locked.
    /// </summary>
    void Init()
    {
        ///服务器记录会包含详情
        if (GameMain.m_RoleData.Collect_List.Count < byGirlOrder + 1)
        {
            // No server record exists for this index, e.g. order 2 needs at least three
            // Collect_List entries.
            return;
        }

        //服务器记录满值解锁
        for (int i = 0; i < GameMain.m_RoleData.Collect_List[byGirlOrder].hy.Count; i++)
        {
            if (!dic_HY.ContainsKey(GameMain.m_RoleData.Collect_List[byGirlOrder].hy[i].id))
            {
                dic_HY.Add(GameMain.m_RoleData.Collect_List[byGirlOrder].hy[i].id, GameMain.m_RoleData.Collect_List[byGirlOrder].hy[i].type);
            }
            else
            {
                if (GameMain.m_RoleData.Collect_List[byGirlOrder].hy[i].type == 1)
                {
                    dic_HY[GameMain.m_RoleData.Collect_List[byGirlOrder].hy[i].id] = GameMain.m_RoleData.Collect_List[byGirlOrder].hy[i].type;
                }
            }
        }

        // Same merge rule for yy into dic_YH, then zp, xz and zc below.
        for (int i = 0; i < GameMain.m_RoleData.Collect_List[byGirlOrder].yy.Count; i++)
        {
            if (!dic_YH.ContainsKey(GameMain.m_RoleData.Collect_List[byGirlOrder].yy[i].id))
            {
                dic_YH.Add(GameMain.m_RoleData.Collect_List[byGirlOrder].yy[i].id, GameMain.m_RoleData.Collect_List[byGirlOrder].yy[i].type);
            }
            else
            {
                if (GameMain.m_RoleData.Collect_List[byGirlOrder].yy[i].type == 1)
                {
                    dic_YH[GameMain.m_RoleData.Collect_List[byGirlOrder].yy[i].id] = GameMain.m_RoleData.Collect_List[byGirlOrder].yy[i].type;
                }
            }
        }

        for (int i = 0; i < GameMain.m_RoleData.Collect_List[byGirlOrder].zp.Count; i++)
        {
            if (!dic_ZP.ContainsKey(GameMain.m_RoleData.Collect_List[byGirlOrder].zp[i].id))
            {
                dic_ZP.Add(GameMain.m_RoleData.Collect_List[byGirlOrder].zp[i].id, GameMain.m_RoleData.Collect_List[byGirlOrder].zp[i].type);
            }
            else
            {
                if (GameMain.m_RoleData.Collect_List[byGirlOrder].zp[i].type == 1)
                {
                    dic_ZP[GameMain.m_RoleData.Collect_List[byGirlOrder].zp[i].id] = GameMain.m_RoleData.Collect_List[byGirlOrder].zp[i].type;
                }
            }
        }

        for (int i = 0; i < GameMain.m_RoleData.Collect_List[byGirlOrder].xz.Count; i++)
        {
            if (!dic_XZ.ContainsKey(GameMain.m_RoleData.Collect_List[byGirlOrder].xz[i].id))
            {
                dic_XZ.Add(GameMain.m_RoleData.Collect_List[byGirlOrder].xz[i].id, GameMain.m_RoleData.Collect_List[byGirlOrder].xz[i].type);
            }
            else
            {
                if (GameMain.m_RoleData.Collect_List[byGirlOrder].xz[i].type == 1)
                {
                    dic_XZ[GameMain.m_RoleData.Collect_List[byGirlOrder].xz[i].id] = GameMain.m_RoleData.Collect_List[byGirlOrder].xz[i].type;
                }
            }
        }

        for (int i = 0; i < GameMain.m_RoleData.Collect_List[byGirlOrder].zc.Count; i++)
        {
            if (!dic_ZC.ContainsKey(GameMain.m_RoleData.Collect_List[byGirlOrder].zc[i].id))
            {
                dic_ZC.Add(GameMain.m_RoleData.Collect_List[byGirlOrder].zc[i].id, GameMain.m_RoleData.Collect_List[byGirlOrder].zc[i].type);
            }
            else
            {
                if (GameMain.m_RoleData.Collect_List[byGirlOrder].zc[i].type == 1)
                {
                    dic_ZC[GameMain.m_RoleData.Collect_List[byGirlOrder].zc[i].id] = GameMain.m_RoleData.Collect_List[byGirlOrder].zc[i].type;
                }
            }
        }

    }

    /// <summary>
    /// Public entry to rerun Init; MemoryMain.Compare calls it between UpdateLock and
    /// SetUnlockAgain.
    /// </summary>
    public void CompareValue()
    {
        Init();
    }

    /// <summary>
    /// hy contributes only its type-1 entries while xz, yy, zc and zp contribute every record; e.g.
    /// 3 unlocked hy plus 2 yy records adds 5.
    /// </summary>
    void ComputeUnLock()
    {
        if (GameMain.m_RoleData.Collect_List.Count < byGirlOrder + 1)
        {
            return;
        }

        for (int i = 0; i < GameMain.m_RoleData.Collect_List[byGirlOrder].hy.Count; i++)
        {
            if (GameMain.m_RoleData.Collect_List[byGirlOrder].hy[i].type == 1)
            {
                shUnlockCount++;
            }
        }

        shUnlockCount += (short)GameMain.m_RoleData.Collect_List[byGirlOrder].xz.Count;
        shUnlockCount += (short)GameMain.m_RoleData.Collect_List[byGirlOrder].yy.Count;
        shUnlockCount += (short)GameMain.m_RoleData.Collect_List[byGirlOrder].zc.Count;
        shUnlockCount += (short)GameMain.m_RoleData.Collect_List[byGirlOrder].zp.Count;

    }

    /// <summary>
    /// Locked is lockTemp minus shUnlockCount, so 30 entries with 5 unlocked show 5 and 25.
    /// </summary>
    public void SetUnlockAgain()
    {
        _unlockNumText.text = shUnlockCount.ToString();
        _lockNumText.text = (lockTemp - shUnlockCount).ToString();
    }

    public void Click()
    {
        
    }

    /// <summary>
    /// Run once per girl by MemoryMain; the counters need lockTemp, so they are written only after
    /// the JSON arrives.
    /// </summary>
    public IEnumerator SetGirl(string name, byte order)
    {
        _nameText.text = name;
        byGirlOrder = order;

        // The unlock count needs only server data, so it is computed before the JSON load.
        ComputeUnLock();

        //暂时只处理头两个

        if (byGirlOrder == 0)
        {
            // Girl 0 is shown unlocked; girl 1 unlocks when girl 0 has reached day 20 or her own
            // Lock flag is 1; other orders keep the lock image as the prefab sets it.
            _lockImg.enabled = false;
        }
        else if (byGirlOrder == 1)
        {
            if (GameMain.m_GirlInfo[0].Day >= 20 || GameMain.m_GirlInfo[1].Lock == 1)
            {
                _lockImg.enabled = false;
            }
            else
            {
                _lockImg.enabled = true;
            }
        }

        // Order 0 reads sc_1001.json and order 1 reads sc_1002.json under the assets path.
        string scpath = string.Format("{0}GirlMemory/sc_{1}.json", ManagerScript.Instance.AssetsPath, 1001 + byGirlOrder);
        WWW content = new WWW(scpath);
 
        // Suspends until the WWW request completes, so content.text is ready on the next line.
        yield return content;

        AllContent = JsonMapper.ToObject(content.text);

        // Each of the five arrays must exist in the JSON or this sum fails.
        lockTemp = AllContent["hy"].Count + AllContent["yy"].Count + AllContent["zc"].Count + AllContent["zp"].Count + AllContent["xz"].Count;

        _unlockNumText.text = shUnlockCount.ToString();
        _lockNumText.text = (lockTemp - shUnlockCount).ToString();

        Init();

        // The icon texture key uses the same 1001+order numbering as the JSON file.
        string path = string.Format("memery{0}_picture_0", 1001 + order);

        bool isload = false;
        // The callback sets isload, and the loop below keeps the coroutine waiting until the
        // loader reports completion.
        UIResourceLoadMgr.LoadAsset_Texture(path, new OptionalSingleParams((p) =>
        {
            isload = true;
        }), _iconImg);
        while (!isload) yield return null;
    }

    /// <summary>
    /// Writes the same two counters as SetUnlockAgain.
    /// </summary>
    public void UpdateLock()
    {
        _unlockNumText.text = shUnlockCount.ToString();
        _lockNumText.text = (lockTemp - shUnlockCount).ToString();
    }

    /// <summary>
    /// 按钮显示
    /// </summary>
    /// <param name="eventData"></param>

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    /// <summary>
    /// Locked girls get a prompt instead of opening: below guide step 210 only a message is shown,
    /// otherwise the prompt's confirm button runs GemUnlock.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (_lockImg.enabled == true)
        {
            if (Commons.Instance.byGuideStep < 210)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("解锁女主", "新手任务完成前无法解锁哦～"
                    , "", CanUnlockGirl, null, false);
            }
            else
            {
                Commons.byWitchUnlock = 1;
                SystemMessage.Instance.Set_SureButtonName("宝石解锁");
                SystemMessage.Instance.SetMessage("解锁女主", "夏美第20天解锁\n"
                    + "或者200宝石解锁", "", GemUnlock, null, null, false, true);
            }
        }
        else
        {
            // The girl is made current before Open so GetJson and InitHY read the right index.
            MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
            MemoryPanel.Instance.byNowGirlOrder = byGirlOrder;
            Open();
            MemoryPanel.Instance.byWitchLayer = 1;

            // Null check lets this run when no MemorySingleBtns instance exists.
            if (MemorySingleBtns.Instance != null)
                MemorySingleBtns.Instance.NewTip();
        }

    }

    void CanUnlockGirl()
    {
    }

    /// <summary>
    /// Needs 50000 gold, then sends the same buy request as GemUnlock but with type 0.
    /// </summary>
    void GoldUnlock()
    {
        if (GameMain.m_RoleData.Gold < 50000)
        {
            StartCoroutine(NotEnGo());
            return;
        }
        ProtoShop.CTS_BuyGirl temp = new ProtoShop.CTS_BuyGirl();

        temp.girlid = (byte)(byGirlOrder + 1);
        temp.type = (byte)0;

        ManagerScript.Instance.m_ClientNetwork.Send(temp, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_BuyGirl);
    }

    /// <summary>
    /// Needs 200 gems; server girl ids are one-based, so order 1 is sent as girlid 2.
    /// </summary>
    void GemUnlock()
    {
        if (GameMain.m_RoleData.Gem < 200)
        {
            StartCoroutine(NotEnGem());
            return;
        }
        ProtoShop.CTS_BuyGirl temp = new ProtoShop.CTS_BuyGirl();

        temp.girlid = (byte)(byGirlOrder + 1);
        temp.type = (byte)1;

        ManagerScript.Instance.m_ClientNetwork.Send(temp, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_BuyGirl);
    }

    IEnumerator NotEnGo()
    {
        yield return new WaitForSeconds(0.2f);
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "金币不足", "", null, null, false);
    }

    IEnumerator NotEnGem()
    {
        yield return new WaitForSeconds(0.2f);
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "宝石不足", "", null, null, false);
    }

	void Open()
	{
		StartCoroutine(GetJson());
	}

	/// <summary>
	/// Parses the five arrays only while arr_HuiYi is null, then resets the panel's init marks,
	/// waits for the girl's head, swaps the panel animations and starts InitHY.
	/// </summary>
	IEnumerator GetJson()
	{
       

        if (arr_HuiYi == null)
        {
            JsonData SetsJson = AllContent["hy"];
            // InitHY compares collected ids against this count to detect the final memory.
            MemoryPanel.Instance.ush_huiyiCount = (ushort)SetsJson.Count;

            arr_HuiYi = new MemoryDetal[SetsJson.Count];
            for (int i = 0; i < arr_HuiYi.Length; i++)
            {
                arr_HuiYi[i] = new MemoryDetal();
                // Every element needs id, icon, name, money and resource fields; id and money are
                // cast to int.
                arr_HuiYi[i].id = (int)SetsJson[i]["id"];
                arr_HuiYi[i].strIcon = SetsJson[i]["icon"].ToString();
                arr_HuiYi[i].strName = SetsJson[i]["name"].ToString();
                arr_HuiYi[i].iMoney = (int)SetsJson[i]["money"];
                arr_HuiYi[i].strResource = SetsJson[i]["resource"].ToString();
            }

            SetsJson = AllContent["yy"];
            arr_YueHui = new MemoryDetal[SetsJson.Count];
            for (int i = 0; i < arr_YueHui.Length; i++)
            {
                arr_YueHui[i] = new MemoryDetal();
                arr_YueHui[i].id = (int)SetsJson[i]["id"];
                arr_YueHui[i].strIcon = SetsJson[i]["icon"].ToString();
                arr_YueHui[i].strName = SetsJson[i]["name"].ToString();
                arr_YueHui[i].iMoney = (int)SetsJson[i]["money"];
                arr_YueHui[i].strResource = SetsJson[i]["resource"].ToString();
            }

            SetsJson = AllContent["zc"];
            arr_ZhenCang = new MemoryDetal[SetsJson.Count];
            for (int i = 0; i < arr_ZhenCang.Length; i++)
            {
                arr_ZhenCang[i] = new MemoryDetal();
                arr_ZhenCang[i].id = (int)SetsJson[i]["id"];
                arr_ZhenCang[i].strIcon = SetsJson[i]["icon"].ToString();
                arr_ZhenCang[i].strName = SetsJson[i]["name"].ToString();
                arr_ZhenCang[i].iMoney = (int)SetsJson[i]["money"];
                arr_ZhenCang[i].strResource = SetsJson[i]["resource"].ToString();
            }

            SetsJson = AllContent["zp"];
            arr_ZiPai = new MemoryDetal[SetsJson.Count];
            for (int i = 0; i < arr_ZiPai.Length; i++)
            {
                arr_ZiPai[i] = new MemoryDetal();
                arr_ZiPai[i].id = (int)SetsJson[i]["id"];
                arr_ZiPai[i].strIcon = SetsJson[i]["icon"].ToString();
                arr_ZiPai[i].strName = SetsJson[i]["name"].ToString();
                arr_ZiPai[i].iMoney = (int)SetsJson[i]["money"];
                arr_ZiPai[i].strResource = SetsJson[i]["resource"].ToString();
            }

            SetsJson = AllContent["xz"];
            arr_XieZhen = new MemoryDetal[SetsJson.Count];
            for (int i = 0; i < arr_XieZhen.Length; i++)
            {
                arr_XieZhen[i] = new MemoryDetal();
                arr_XieZhen[i].id = (int)SetsJson[i]["id"];
                arr_XieZhen[i].strIcon = SetsJson[i]["icon"].ToString();
                arr_XieZhen[i].strName = SetsJson[i]["name"].ToString();
                arr_XieZhen[i].iMoney = (int)SetsJson[i]["money"];
                arr_XieZhen[i].strResource = SetsJson[i]["resource"].ToString();
            }
        }

        MemoryPanel.Instance.RestInitMark();

		yield return MemoryPanel.Instance.SetGirlHead(byGirlOrder);

		MemoryPanel.Instance._sAnimation.Play("SJumpInt");
		MemoryPanel.Instance._oAnimation.Play("OJumpOut");

        // Started without waiting; InitHY sets isInit itself when it finishes.
        StartCoroutine(MemoryPanel.Instance.MemorHuiYisScript.InitHY());
	}
	
	/// <summary>
	/// Spawns the lock particle at the lock image's position under the same parent, then plays
	/// Shaking and the lock sound.
	/// </summary>
	public void StartUnLock()
	{
		GameObject tempGO =  Instantiate<GameObject>(MemoryPanel.Instance._lockOpenParticl);

		tempGO.transform.SetParent(_lockImg.transform.parent);
		tempGO.transform.localPosition = _lockImg.transform.localPosition;
		tempGO.transform.localScale = Vector3.one;
        
		tempGO.GetComponent<ParticleSystem>().Play();

		_animation.Play("Shaking");

        MainAudioSources.Instance.PlayEffectSound(eButtons.lockopen);
	}

    /// <summary>
    /// Fade progress for Alaping, advanced 0.02 per tick; the fade ends at 1.
    /// </summary>
    float f_timer = 0;

	public void EndShaking() 
	{
		_lockImg.enabled = false;

		_unLockImg.enabled = true;

        // Starts immediately and repeats every 0.02 seconds until Alaping cancels it.
        InvokeRepeating("Alaping", 0, 0.02f);
		
	}

    void Alaping()
    {
        f_timer += 0.02f;
        // Alpha falls from 1 to 0 as f_timer rises; after 25 ticks alpha is 0.5, and after about
        // 50 ticks (about one second) the fade ends.
        _unLockImg.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, f_timer));
        
        if (f_timer >= 1)
        {
            _unLockImg.enabled = false;

            // Clears the flag that makes MemoryPlay ignore press and release.
            MemoryPanel.Instance.isShaking = false;

            CancelInvoke("Alaping");

        }
    }
}
