/*
 * One collectible video tile. InitValue shows its name and gem price, reads the lock state from
 * the current girl's dic_ZC and loads its cover; RayClick then either runs the unlock flow or
 * plays the video. The flow is guarded by MemoryPanel flags that all tiles share (bIsLock,
 * isShaking, bUnLockSend, bVedioOver). These flags are set as each step starts and cleared
 * together by VedioResetCompute six seconds after VedioReSet. StartTie and Tieing slide the tile
 * in along z and use the panel's byHowManyTie counter, as the picture tiles do.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Utility;

public class MemoryZhenCang : MonoBehaviour, RayInterface{
    public RawImage _mainImg;
    public Text _zjText;
    public Image _playImg;
    public Image _lockImg;
    public Image _unLockImg;
    public Text _moneyText;
    public GameObject MoneObj;
    public Animation _animation;
    public byte byIsUnLock;

    private int id;
    private float f_timer;
    private float f_tieTimer;
    private bool b_isTieging;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Click()
    {
    }

    public IEnumerator InitValue(string mainImg, string name, int pay,  int theid)
    {
        _zjText.text = name;
        // The price is read back from this text with Convert.ToInt32 when the tile is clicked.
        _moneyText.text = pay.ToString();
        id = theid;

        // Unlocked only when the id is present and mapped to 1; unlocked tiles show the play icon
        // instead of the lock and the price.
        if (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC.ContainsKey(id) && MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC[id] == 1)
        {
            byIsUnLock = 1;
            _playImg.enabled = true;
            _lockImg.enabled = false;
            MoneObj.SetActive(false);
        }
        else
        {
            byIsUnLock = 0;
            _playImg.enabled = false;
            _lockImg.enabled = true;
            MoneObj.SetActive(true);
        }

        yield return StartCoroutine(GetSprite(mainImg));
    }

    IEnumerator GetSprite(string mainImg)
    {
        bool isload = false;
        UIResourceLoadMgr.LoadAsset_Texture(Util.RemoveFileSuffix(mainImg, "."), new OptionalSingleParams(
        (object o) =>
        {
            isload = true;
        }), _mainImg);

        while (!isload)
        {
            yield return null;
        }
    }

    public void UnLock()
    {
        if (MemoryPanel.Instance.bUnLockSend)
        {
            return;
        }

        ProtoDate.CTS_Collect tmp_msg = new ProtoDate.CTS_Collect();
        // The girl id is 1001 plus the selected order, so order 2 sends 1003; the tile id is
        // narrowed to ushort.
        tmp_msg.girlid = (ushort)(1001 + MemoryPanel.Instance.byNowGirlOrder);
        tmp_msg.type = 5;
        tmp_msg.id = (ushort)id;
        ManagerScript.Instance.m_ClientNetwork.Send(tmp_msg, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_Collect);

        // Set right after sending, so further clicks and UnLock calls return early until
        // VedioResetCompute clears it.
        MemoryPanel.Instance.bUnLockSend = true;

        MemoryPanel.Instance.isShaking = true;
        VedioReSet();

        //结束锁的震动
        MemoryPanel.Instance.TheDisLocked();
    }
   
   public void NotGold()
    {
        //结束锁的震动
        MemoryPanel.Instance.TheDisLocked();
    }

    /// <summary>
    /// 开始解锁的震动
    /// </summary>
    public void StartUnLock()
    {
        _animation.Play("Shaking");
        MainAudioSources.Instance.PlayEffectSound(eButtons.lockopen);
    }
    /// <summary>
    /// 渐隐解锁,金币播放动画
    /// </summary>
    public void EndShaking()
    {
        _lockImg.enabled = false;
        _unLockImg.enabled = true;

        InvokeRepeating("Alaping", 0, 0.02f);

    }
    private void Alaping()
    {
        // Adding 0.02 on each 0.02 s tick fades the open-lock image out over about 50 ticks
        // (roughly 1 s); only then is the tile marked unlocked and isShaking cleared.
        f_timer += 0.02f;

        _unLockImg.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, f_timer));
        if (f_timer >= 1)
        {
            _unLockImg.enabled = false;
            _playImg.enabled = true;
            CancelInvoke("Alaping");
            byIsUnLock = 1;
            MemoryPanel.Instance.isShaking = false;
        }
    }

    //开始归位
    public IEnumerator StartTie(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        f_tieTimer = 0;
        b_isTieging = true;
        InvokeRepeating("Tieing", 0, 0.02f);
    }
    //归位
    private void Tieing()
    {
        // Same slide as the picture tiles: 0.05 per 0.02 s tick moves z from -700 to 0 in about 20
        // ticks, and the last tile to finish sets bIsTieOver.
        f_tieTimer += 0.05f;

        transform.localPosition = new Vector3(transform.localPosition.x, 0, Mathf.Lerp(-700, 0, f_tieTimer));
        if (f_tieTimer >= 1)
        {
            CancelInvoke("Tieing");
            b_isTieging = false;

            MemoryPanel.Instance.byHowManyTie--;
            if (MemoryPanel.Instance.byHowManyTie == 0)
            {
                MemoryPanel.Instance.bIsTieOver = true;
            }
        }
    }

    public bool IsTieing
    {
        get
        {
            return b_isTieging;
        }
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void RayClick()
    {
        // Each guard below drops the click: reconnecting, sliding in, a pending unlock request, an
        // open pay guide, a lock already in progress, or a video already started.
        if (Commons.Instance.ReconnectScript != null)
        {
            return;
        }
        if (b_isTieging || MemoryPanel.Instance.bUnLockSend || Commons.Instance.PayGuilde != null)
        {
            return;
        }

        //震动
         if (MemoryPanel.Instance.bIsLock || MemoryPanel.Instance.isShaking)
        {
            return;
        }

        if (MemoryPanel.Instance.bVedioOver)
        {
            return;
        }

          // The very first click only shows the pay video guide and stores the PayVedio key; later
          // clicks go on to the unlock or play steps.
          if (!PlayerPrefs.HasKey("PayVedio"))
        {        
            Commons.Instance.CreatePayVedioGuild();
            PlayerPrefs.SetInt("PayVedio", 1);
            MemoryPanel.Instance.Return();
            return;
        }

        
        // Set before either branch, so clicks on other tiles are dropped while this one is
        // handled.
        MemoryPanel.Instance.bIsLock = true;
        if (byIsUnLock == 0)
        {
            // An entry with this id and type 1 in the role's zc list means the video is already
            // owned, so the tile unlocks locally without a dialog or a request.
            for (int i = 0; i < GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].zc.Count; i++)
            {
                if (GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].zc[i].id == id && GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].zc[i].type == 1)
                {
                    if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC.ContainsKey(id))
                    {
                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC.Add(id, 1);
                    }
                    StartUnLock();
                    MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].UpdateLock();

                    VedioReSet();
                    return;
                }
            }
            // With too few gems, the message's confirm button only calls NotGold; with enough gems
            // it offers confirm and cancel, and confirm sends the UnLock request.
            if (GameMain.m_RoleData.Gem  < System.Convert.ToInt32(_moneyText.text))
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("开通珍藏", "需要" + System.Convert.ToInt32(_moneyText.text) + "宝石解锁", "宝石不足", NotGold, CancelMessage,false);
             
                //提示对话框
            }
            else
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.Set_CancleButtonName("取消");
                SystemMessage.Instance.SetMessage("开通珍藏", "需要" + System.Convert.ToInt32(_moneyText.text) + "宝石解锁","", UnLock, CancelMessage,true);
            }
            MainAudioSources.Instance.PlayEffectSound(eButtons.tlock);
        }
        else
        {
            //粒子效果
            GameObject temppar = Instantiate(MemoryPanel.Instance._playParticl);
            // The particle is placed over the play icon. The video step begins duration - 5
            // seconds later, so a 6 s particle waits 1 s.
            temppar.transform.SetParent(_playImg.transform.parent);
            temppar.transform.localPosition = _playImg.transform.localPosition;
            temppar.transform.localScale = Vector3.one;
            ParticleSystem _particl = temppar.GetComponent<ParticleSystem>();
            _particl.Play();
            StartCoroutine(DlayPlayMove(_particl.duration - 5));

            MemoryPanel.Instance.bVedioOver = true;

            //play
            MainAudioSources.Instance. PlayEffectSound(eButtons.begin);
        }
    }

    IEnumerator DlayPlayMove(float delay)
    {
        yield return new WaitForSeconds(delay);

        // The video name is the girl id and the entry's resource joined by an underscore, so order
        // 0 with resource intro gives 1001_intro; arr_ZhenCang is indexed by id - 1, so ids start
        // at 1.
        string m_movename = string.Format("{0}_{1}", 1001 + MemoryPanel.Instance.byNowGirlOrder, MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_ZhenCang[id - 1].strResource);
   

        if (MonoSingletion<DownLoadManager>.Instance.CheckLocalResExist(m_movename, DownLoadTypeEm.Video))
        {
            StartCoroutine(ManagerScript.Instance.m_PlayMovie.PlayVideo(m_movename));
            ManagerScript.Instance.m_PlayMovie.SetFinishEvent(SetFinish);
        }
        else
        {
            ProtoMain.CTS_DownLoadPath tmp = new ProtoMain.CTS_DownLoadPath();
            // The request name keeps only the first two underscore-separated parts, so a resource
            // a_b asks for 1001_a.
            string[] temp = m_movename.Split('_');
            tmp.type = 1;
            tmp.name = string.Format("{0}_{1}", temp[0], temp[1]);
            ManagerScript.Instance.m_ClientNetwork.Send(tmp, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_DownLoadPath);

            //下载的部分回调处理
            Utility.EventManager.OnEventCallBack call = delegate(object[] obj)
            {
                // Plays once a DownloadSuccess event carries a name that is contained in this
                // video name.
                if (m_movename.IndexOf(obj[0].ToString()) != -1)
                {
                    StartCoroutine(ManagerScript.Instance.m_PlayMovie.PlayVideo(m_movename));
                    ManagerScript.Instance.m_PlayMovie.SetFinishEvent(SetFinish);
                }
            };
            Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.DownloadSuccess, call);
        }
    }

    public void CancelMessage()
    {
       MemoryPanel.Instance.TheDisLocked();
    }

    public void SetFinish()
    {
        MemoryPanel.Instance.TheDisLocked();
        // Unregisters itself so that later videos do not call this tile's SetFinish.
        ManagerScript.Instance.m_PlayMovie.DelFinishEvent(SetFinish);
    }

    /// <summary>
    /// 视频播放完成之后锁状态恢复
    /// </summary>
    private void VedioReSet()
    {
        // Six seconds after an unlock or a confirmed request, all four panel flags are cleared
        // together.
        Invoke("VedioResetCompute", 6f);
    }

    private void VedioResetCompute()
    {
        MemoryPanel.Instance.bIsLock = false;
        MemoryPanel.Instance.bVedioOver = false;
        MemoryPanel.Instance.isShaking = false;
        MemoryPanel.Instance.bUnLockSend = false;
    }
}
