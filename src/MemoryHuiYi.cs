/*
 * Drives one memory entry in a panel: its cover image, name, price and lock state, and the clicks
 * it receives through RayClick. A locked entry is either unlocked for free, or the player is
 * offered a gold purchase or an ad through SystemMessage dialogs. An unlocked entry plays a
 * particle effect and then a video, requesting a download first when the video is not local.
 * Clicks are gated by shared flags on MemoryPanel.Instance (bIsLock, bUnLockSend, isShaking,
 * bVedioOver); VedioResetCompute clears them 5 seconds after VedioReSet. InitValue must run before
 * any click, because it sets id, which indexes per-girl lists as id − 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class MemoryHuiYi : MonoBehaviour, RayInterface
{
    public RawImage _mainImg;
    public Text _zjText;
    public Image _playImg;
    public Image _lockImg;
    public Image _unLockImg;
    public Text _moneyText;

    public GameObject MoneObj;
    public Animation _animation;
    /// <summary>
    /// 1 means unlocked and 0 locked; RayClick branches on this value.
    /// </summary>
    public byte byIsUnLock = 0;
    /// <summary>
    /// 1-based entry id, set by InitValue.
    /// </summary>
    int id = 0;
    /// <summary>
    /// Fade progress for Alaping, counted from 0 up to 1.
    /// </summary>
    float f_timer = 0;

    float f_tieTimer = 0;
    /// <summary>
    /// While true, RayClick ignores clicks.
    /// </summary>
    bool b_isTieging = false;
    void Start()
    {
      
    }

    void Update()
    {

    }

    public void Click() 
    {       
      
    }

    public IEnumerator InitValue(string mainImg, string name, int pay, int theid)
    {
        _zjText.text = name;
        id = theid;
        // Each count entry lowers the price by 500. For example, 1500 with a count of 2 becomes
        // 500. The reduced value lives only in _moneyText, which later code parses back.
        pay -= 500 * GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy[id - 1].count;
        _moneyText.text = pay.ToString();
        // The entry counts as unlocked only when dic_HY holds this id with the value 1.
        if (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY.ContainsKey(id) 
            && MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY[id]==1)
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
        }
        // Returns only after the cover texture callback has fired.
        yield return StartCoroutine(GetSprite(mainImg));
    }

    IEnumerator GetSprite(string mainImg) 
    {
        bool isload = false;
        // The texture callback only flips the flag that the loop below polls once per frame.
        UIResourceLoadMgr.LoadAsset_Texture(Util.RemoveFileSuffix(mainImg, "."), new OptionalSingleParams((o) => 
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
        // Stops ComputeCDTime from rewriting the dialog's cancel label.
        CancelInvoke("ComputeCDTime");
        // Blocks a second send while one is still pending; VedioResetCompute clears the flag after
        // 5 seconds.
        if (MemoryPanel.Instance.bUnLockSend)
            return;
        ProtoDate.CTS_Collect CTS_CollectSend = new ProtoDate.CTS_Collect();
        // girlid is 1001 plus the girl order, so order 2 sends 1003.
        CTS_CollectSend.girlid = (ushort)( 1001+MemoryPanel.Instance.byNowGirlOrder);
        CTS_CollectSend.type = 1;
        CTS_CollectSend.id = (ushort)id;
        ManagerScript.Instance.m_ClientNetwork.Send(CTS_CollectSend, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_Collect, false);
        MemoryPanel.Instance.bUnLockSend = true;

        // Blocks further clicks until VedioResetCompute runs.
        MemoryPanel.Instance.isShaking = true;
        VedioReSet();
        MemoryPanel.Instance.TheDisLocked();
    }

    public void NotGold() 
    {
        CancelInvoke("ComputeCDTime");
        MemoryPanel.Instance.TheDisLocked();
    }

    public void StartUnLock()
    {
        // Spawns the lock-open particle at the lock icon's local position under the same parent.
        GameObject obj = GameObject.Instantiate(MemoryPanel.Instance._lockOpenParticl) as GameObject;
        obj.transform.SetParent(_lockImg.transform.parent);
        obj.transform.localPosition = _lockImg.transform.localPosition;
        obj.transform.localScale = Vector3.one;
        ParticleSystem pa = obj.GetComponent<ParticleSystem>();
        pa.Play();

        _animation.Play("Shaking");
        MoneObj.SetActive(false);
        MainAudioSources.Instance.PlayEffectSound(eButtons.lockopen);
    }

    public void EndShaking()
    {
        //解锁完成
        _lockImg.enabled = false;
        _unLockImg.enabled = true;
        byIsUnLock = 1;
        // Fades the unlock icon in 0.02-second steps.
        InvokeRepeating("Alaping", 0, 0.02f);
    }

    void Alaping() 
    {
        // Each call adds 0.02, so the fade takes 50 calls, about one second, before switching to
        // the play icon.
        f_timer += 0.02f;
        _unLockImg.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, f_timer));
        if (f_timer >= 1)
        {
            _unLockImg.enabled = false;
            _playImg.enabled = true;
            // Clearing isShaking allows RayClick to act again.
            MemoryPanel.Instance.isShaking = false;
            CancelInvoke("Alaping");
        }
    }

    public IEnumerator StartTie(float delayTime)
    {
        // Waits, then slides the entry forward every 0.02 seconds.
        yield return new WaitForSeconds(delayTime);
        f_tieTimer = 0;
        b_isTieging = true;
        InvokeRepeating("Tieing", 0, 0.02f);
    }

    void Tieing()
    {
        // Each call adds 0.05, so the slide takes 20 calls. Local z goes from −700 to 0 while y is
        // pinned to 0.
        f_tieTimer += 0.05f;
        transform.localPosition = new Vector3(transform.localPosition.x, 0, Mathf.Lerp(-700, 0, f_tieTimer));
        if (f_tieTimer >= 1)
        {
            CancelInvoke("Tieing");
            b_isTieging = false;
            // When the last sliding entry finishes, the panel is told that sliding is done.
            MemoryPanel.Instance.byHowManyTie--;
            //第一次贴吧判断完成
            if (MemoryPanel.Instance.byHowManyTie == 0) 
            {
                MemoryPanel.Instance.bIsTieOver = true;
            }
        }
    }

    public bool IsTieing
    {
        get {
            return b_isTieging;
        }
    }

    public void RayClick() 
    {
        // Ignores clicks while sliding, while an unlock request is pending, or while PayGuilde is
        // set.
        if (b_isTieging || MemoryPanel.Instance.bUnLockSend
              || Commons.Instance.PayGuilde != null)
            return;
        if (MemoryPanel.Instance.bIsLock || MemoryPanel.Instance.isShaking)//锁住后的状态
            return;
        if (MemoryPanel.Instance.bVedioOver)
            return;
        // Taken before any branch; it is released by TheDisLocked in the dialog handlers or by
        // VedioResetCompute.
        MemoryPanel.Instance.bIsLock = true;
        //解锁  不是解锁的状态
        if (byIsUnLock == 0)
        {				
		   //免费解锁
             if (GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy[id - 1].type == 1)
             {
                  StartUnLock();
                  MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].UpdateLock();
                  MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].shUnlockCount++;
                  if (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY.ContainsKey(id))
                  {
                       MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY[id] = 1;
                  }
                  VedioReSet();
             }
             else
             {
                   //新手引导阶段
				 if (Commons.Instance.byGuideStep < 210)
				 { 
		              // The price is parsed back from the displayed text. With too little gold,
		              // confirming calls NotGold; otherwise it calls UnLock.
		              if (GameMain.m_RoleData.Gold < Convert.ToInt32(_moneyText.text))
						{
							 SystemMessage.Instance.Set_SureButtonName("确定");
							 SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", "金币不足", NotGold, CancelMessage, false);
						}
						else
						{
							SystemMessage.Instance.Set_SureButtonName("确定");
							SystemMessage.Instance.Set_CancleButtonName("取消");
							SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", string.Empty, UnLock, CancelMessage, true);
						}
							
				 }
				 else
				{        
					// Called before CheckHYTime(0), which decides whether an ad button is offered.
					Commons.Instance.CompareHYToday();
					int pay = Convert.ToInt32(_moneyText.text); 
					if (GameMain.m_RoleData.Gold < pay)
					{ 
						SystemMessage.Instance.Set_SureButtonName("确定");
						if (Commons.Instance.CheckHYTime(0))
						{ 
							// The ad button label depends on whether the price exceeds 500.
							if (pay > 500)
							{
								SystemMessage.Instance.Set_CancleButtonName("看广告减500金");
							}
							else
							{
								SystemMessage.Instance.Set_CancleButtonName("看广告解锁");
							}
							Commons.Instance.bIsAdCancel = false;
							SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", "金币不足", NotGold, CheckVedio, CancelMessage, true, true);
						}
						else 
						{ 
							// While the ad is on cooldown, ComputeCDTime refreshes the cancel
							// label every second and no ad handler is passed.
							InvokeRepeating("ComputeCDTime", 0, 1.0f);
							Commons.Instance.NullMesCal();
							SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", "金币不足", NotGold, null, CancelMessage, true, true);
						}					
					}
					else
					{
						SystemMessage.Instance.Set_SureButtonName("确定");
						if (Commons.Instance.CheckHYTime(0))
						{ 
							if (pay > 500)
							{
								SystemMessage.Instance.Set_CancleButtonName("看广告减500金");
							}
							else
							{
								SystemMessage.Instance.Set_CancleButtonName("看广告解锁");
							}
							Commons.Instance.bIsAdCancel = false;
							SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", string.Empty, UnLock, CheckVedio, CancelMessage, true, true);
						}
						else
						{
							InvokeRepeating("ComputeCDTime", 0, 1.0f);
							Commons.Instance.NullMesCal();
							SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", string.Empty, UnLock, null, CancelMessage, true, true);
						}				
					}
				}
                // Plays for every path that is neither free nor already unlocked.
                MainAudioSources.Instance.PlayEffectSound(eButtons.tlock); 
             }
         }              
        else
        {
            //播放中的状态
            GameObject obj = GameObject.Instantiate(MemoryPanel.Instance._playParticl) as GameObject;
            obj.transform.SetParent(_playImg.transform.parent);
            obj.transform.localPosition = _playImg.transform.localPosition;
            obj.transform.localScale = Vector3.one; 
            ParticleSystem pa = obj.GetComponent<ParticleSystem>();
            pa.Play();

            // Delay is the particle duration minus 5 seconds; a 6-second effect gives a 1-second
            // delay.
            StartCoroutine(DlayPlayMove(pa.duration - 5));
            // Makes RayClick ignore further clicks on the panel.
            MemoryPanel.Instance.bVedioOver = true;
            MainAudioSources.Instance.PlayEffectSound(eButtons.begin);
        }
    }
  
    void ComputeCDTime() 
    { 
       int pay = Convert.ToInt32(_moneyText.text);
       if (Commons.Instance.GetHYOtherSeconds() > 0)
       {
           // Whole minutes are shown when at least 60 seconds remain: 130 seconds shows 2 minutes,
           // and 45 seconds shows 45 seconds.
           int othertime = Commons.Instance.GetHYOtherSeconds() / 60;
           if (othertime > 0)
           {
               SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + othertime + "分钟");
           }
           else
           {
                othertime = Commons.Instance.GetHYOtherSeconds() % 60;
                SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + othertime + "秒");
           }         
       }
       else
       {
           // When the cooldown ends, the label is restored, the countdown stops and the dialog is
           // reissued with the ad handler.
           if (pay > 500)
           {
               SystemMessage.Instance.Set_CancleButtonName("看广告减500金");
           }
           else
           {
               SystemMessage.Instance.Set_CancleButtonName("看广告立即完成");
           }
           CancelInvoke("ComputeCDTime");
           Commons.Instance.bIsAdCancel = false;           
           if (GameMain.m_RoleData.Gold < pay)
           {               
               SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", "金币不足", UnLock, CheckVedio, CancelMessage, true, true);
           }
           else
           {               
               SystemMessage.Instance.SetMessage("开通回忆", "需要" + Convert.ToInt32(_moneyText.text) + "金币解锁", string.Empty,  UnLock, CheckVedio, CancelMessage, true, true);
           }
       }
    
    }
    

    IEnumerator DlayPlayMove(float delay) 
    {
        yield return new WaitForSeconds(delay);
        // Video name is "<girlid>_<strResource>"; order 0 with resource "a" gives "1001_a".
        string m_movename = string.Format("{0}_{1}", (1001+MemoryPanel.Instance.byNowGirlOrder), MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[id - 1].strResource);
          Debug.Log("--------准备播放的视频名字：" + m_movename);
        if (MonoSingletion<DownLoadManager>.Instance.CheckLocalResExist(m_movename, DownLoadTypeEm.Video))
        {
            StartCoroutine(ManagerScript.Instance.m_PlayMovie.PlayVideo(m_movename));
            ManagerScript.Instance.m_PlayMovie.SetFinishEvent(SetFinish);
        }
        else
        {
              //发送下载消息开
            ProtoMain.CTS_DownLoadPath CTS_PathSend = new ProtoMain.CTS_DownLoadPath();
            string[] m_currResName = m_movename.Split('_');
            CTS_PathSend.type = 1;
            // Only the first two '_'-separated parts are sent, so "1001_a_b" requests "1001_a".
            CTS_PathSend.name = string.Format("{0}_{1}", m_currResName[0], m_currResName[1]);
            ManagerScript.Instance.m_ClientNetwork.Send(CTS_PathSend, (byte)Network_Cmd.Main,
                (byte)Network_Main.CTS_DownLoadPath, false);
            //下载成功
            Utility.EventManager.OnEventCallBack call = null;
            call = (obj) => 
            {
                  Debug.Log("--------准备播放的视频名字2：" + m_movename);
                 // Accepts the event only when its first argument is a substring of this video
                 // name.
                 if (m_movename.IndexOf(obj[0].ToString()) != -1)//判断是否为自己下载的
                {
                     StartCoroutine(ManagerScript.Instance.m_PlayMovie.PlayVideo(m_movename));
                     ManagerScript.Instance.m_PlayMovie.SetFinishEvent(SetFinish);
                     // One-shot handler, removed after the first matching download.
                     Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.DownloadSuccess, call);
                }
            };
            Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.DownloadSuccess, call);
        }
    }

    public void CancelMessage() 
    {
        CancelInvoke("ComputeCDTime");
        MemoryPanel.Instance.TheDisLocked();
    }

    public void SetFinish() 
    {
        MemoryPanel.Instance.TheDisLocked();
        // Unsubscribes so that later videos do not call back into this entry.
        ManagerScript.Instance.m_PlayMovie.DelFinishEvent(SetFinish);
    }
   
    //广告调用的方法
    public void ReduceMoney() 
    {
        // Prices are read from _moneyText, so this 500 reduction carries into later dialogs; 800
        // becomes 300.
        int pay = Convert.ToInt32(_moneyText.text);
        pay -= 500;
        _moneyText.text = pay.ToString();
    }

    public void CheckVedio()
    {
        // Does nothing while the ad cooldown is active.
        if (!Commons.Instance.CheckHYTime(0))
            return;
        Commons.Instance.bIsThisAd[1] = true;
        VedioReSet();
        // Removing before adding keeps at most one SendVedioToServer subscription.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.AdShow, SendVedioToServer);
        Utility.Singleton<AdMgr>.Instance.ShowAd(AdsSeat.huiYi);
    }

    void OnDisable()
    {
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);
    }

    public void SendVedioToServer(object[] obj)
    {
        // Unsubscribes first, so one ad-shown event sends at most one request.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);        
        ProtoDate.CTS_Collect CTS_CollectSend = new ProtoDate.CTS_Collect();
        CTS_CollectSend.girlid = (ushort)(1001+MemoryPanel.Instance.byNowGirlOrder);
        CTS_CollectSend.type = 100;
        CTS_CollectSend.id = (ushort)id;
        ManagerScript.Instance.m_ClientNetwork.Send(CTS_CollectSend, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_Collect, false);
        TalkingDataCtr.Instance.GuangGao();
    }
    /// <summary>
    /// 如果广告没有成功  5s后恢复状态
    /// </summary>
    void VedioReSet()
    {    
            Invoke("VedioResetCompute", 5);
    }

    void VedioResetCompute()
    {
        // Clears all four shared flags, re-enabling RayClick and UnLock.
        MemoryPanel.Instance.bIsLock = false;
        MemoryPanel.Instance.bVedioOver = false;
        MemoryPanel.Instance.isShaking = false;
        MemoryPanel.Instance.bUnLockSend = false;
    }
}
