/*
 * Handles login-phase server replies and carries the player from login to girl selection to the
 * main game. LoginResponse branches on a result code and, on success, requests girl info.
 * STC_GirlInfo rebuilds GameMain.m_GirlInfo, sets the guide step and then either asks for a name
 * or builds the girl list. STC_PlayerInfo and STC_GirlData fill m_RoleData and m_GirlBinaryData
 * before the main UI is created. The static Commons flags bIsGReCon and bIsPRecon decide whether a
 * reply only refreshes data or runs the full step.
 */
using System;
using ProtocolBuffer;
using UnityEngine;
using ProtoLogin;
using System.Collections.Generic;
using System.Threading;
using ExecuteFunc;

namespace ExecuteFunc
{
    /// <summary>
    /// 登陆模块，数据请求回应
    /// </summary>
    class LoginHandler
    {
        /// <summary>
        /// Loads the main camera prefab asynchronously and names the spawned instance
        /// GameMainCamera.
        /// </summary>
        static System.Collections.IEnumerator LoadGameMainCamera()
        {
            ResourceRequest req = Resources.LoadAsync("Main/GameMainCamera");
            yield return req;
            UnityEngine.Object.Instantiate(req.asset).name = "GameMainCamera";
        }

        /// <summary>
        /// Waits 1.5 seconds before calling ReLogin_Quick; LoginResponse starts this for type 6.
        /// </summary>
        static System.Collections.IEnumerator CallReLogin_Quick()
        {
            yield return new WaitForSeconds(1.5f);
            ManagerScript.Instance.ReLogin_Quick();
        }

        //服务器回消息，获取登陆信息
        public static void LoginResponse(byte[] buffer)
        {
            STC_Login res = new STC_Login();
            Serializer.Deserialize(res, buffer);

            // m_encrypt is stored before branching, so every result code updates it.
            GameMain.m_encrypt = res.encrypt;

            //登陆失败,向本地通知失败
            if (res.type == 0)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("登录失败", "密码错误");
            }
            //销毁登陆界面，创建选择女友界面
            else if (res.type == 1)
            {
                UIResourceLoadMgr.DestroyUIPanel("LoginCamera");
                Commons.Instance.CreateGirlPanel();

                CTS_GirlInfo cti = new CTS_GirlInfo();
                ManagerScript.Instance.m_ClientNetwork.Send(cti, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_GirlInfo, false);

                // uid and ticket are cast to int so that PlayerPrefs.SetInt can store them.
                PlayerPrefs.SetInt("uid", (int)res.uid);
                PlayerPrefs.SetInt("ticket", (int)res.ticket);

                LoginCtr.SaveAccountAndPassWord();
            }
            //服务器繁忙
            else if (res.type == 2)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("登录失败", "服务器繁忙");
            }
                //版本过低
            else if (res.type == 3)
            {
                // Type 3 only logs. Codes 4, 5 and any value not listed fall through with no
                // effect.
                Debug.Log("版本过低");
            }
            else if (res.type == 6)
            {
                ManagerScript.Instance.StartCoroutine(CallReLogin_Quick());
            }
            else if (res.type == 7)
            {
                // Type 7 re-requests girl and player info for GameMain's current girl id, clears
                // bChangeDayOut and runs the reconnect check; each singleton is null-checked.
                CTS_GirlInfo cti = new CTS_GirlInfo();
                ManagerScript.Instance.m_ClientNetwork.Send(cti, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_GirlInfo, false);
                CTS_PlayerInfo ti = new CTS_PlayerInfo();
                ti.girlid = GameMain.m_GirlBinaryData.GirlId;
                ManagerScript.Instance.m_ClientNetwork.Send(ti, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_PlayerInfo, false);
                if (MainBtnsCtr.Instance != null) MainBtnsCtr.Instance.bChangeDayOut = false;
                if (TimeCount.Instance != null) TimeCount.Instance.ReConnectChcek();
            }
            else if (res.type == 8)
            {
                // Type 8 tears down the main game if it exists.
                if (GameMain.Instance)
                {
                    GameMain.Instance.DestroyGameMain();
                }
            }
        }

        //获取服务器登陆绑定的角色信息
        public static void STC_GirlInfo(byte[] buffer)
        {
            STC_GirlInfo res = new STC_GirlInfo();
            Serializer.Deserialize(res, buffer);

            // The list is cleared and rebuilt from the reply, copying six fields per girl.
            GameMain.m_GirlInfo.Clear();
            for (int i = 0; i < res.GirlInfo_List.Count; i++)
            {
                ProtoLogin.GirlInfo info = new ProtoLogin.GirlInfo();
                info.Head = res.GirlInfo_List[i].Head;
                info.Day = res.GirlInfo_List[i].Day;
                info.Collect = res.GirlInfo_List[i].Collect;
                info.Activity = res.GirlInfo_List[i].Activity;
                info.Lock = res.GirlInfo_List[i].Lock;
                info.Girl_Feeling = res.GirlInfo_List[i].Girl_Feeling;
                GameMain.m_GirlInfo.Add(info);
            }
            // A reconnect with no girl panel open only refreshes the data. The flag is cleared on
            // both paths.
            if (Commons.bIsGReCon && GirlPanel.Instance == null)
            {
                Commons.bIsGReCon = false;
                return;
            }
            Commons.bIsGReCon = false;

            //----------新手引导-------------
            Commons.Instance.byGuideStep = res.Newbie;
            // A player with Newbie 0 whose first girl has Day 1 or more jumps to guide step 210.
            // This reads m_GirlInfo[0], so the reply must list at least one girl.
            if (res.Newbie == 0 && GameMain.m_GirlInfo[0].Day >= 1)
            {
                Commons.Instance.byGuideStep = 210;
            }
            // Guide step 19 on day 2 of the current girl advances to step 23, and that step is
            // saved to the server.
            if (Commons.Instance.byGuideStep == 19 && GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == 2)
            {
                Commons.Instance.byGuideStep = 23;
                ProtoMain.CTS_SaveNewbie newbie = new ProtoMain.CTS_SaveNewbie();
                newbie.value = 23;
                ManagerScript.Instance.m_ClientNetwork.Send(newbie, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
            }

            if (GirlPanel.Instance != null) GirlPanel.Instance.CloseMask();
            // A UserNameBool of 0 opens the name panel and stops here; STC_PlayerSetName builds
            // the girls once a name is accepted.
            if (res.UserNameBool == 0)
            {
                Commons.Instance.CreateSetNamePanel();
                return;
            }

            // Without a panel, the login view is destroyed and GirlsCanvas is loaded; CreateGirls
            // runs in the load callback once the panel exists.
            if (GirlPanel.Instance == null)
            {
                UIResourceLoadMgr.DestroyUIPanel("LoginCamera");
                UIResourceLoadMgr.LoadUIPanelBeforehand("Girls/GirlsCanvas", "GirlsCanvas(Clone)", null);
                UIResourceLoadMgr.GetUIPanel("GirlsCanvas(Clone)", (obj, objs) =>
                {
                    GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
                });
            }
            else
            {
                GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
            }
        }

        //获取登陆角色基本信息
        public static void STC_PlayerInfo(byte[] buffer)
        {
            // Copies selected fields into the existing m_RoleData instead of replacing it. Uid is
            // also kept as uiDelayGirlId and as a string in m_uid.
            RoleData login = new RoleData();
            Serializer.Deserialize(login, buffer);
            Commons.uiDelayGirlId = login.Uid;
            GameMain.m_RoleData.Uid = login.Uid;
            GameMain.m_uid = login.Uid.ToString();
            GameMain.m_RoleData.Name = login.Name;
            GameMain.m_RoleData.Gold = login.Gold;
            GameMain.m_RoleData.Gem = login.Gem;
            GameMain.m_RoleData.Shop_List = login.Shop_List;
            GameMain.m_RoleData.Collect_List = login.Collect_List;
            GameMain.m_RoleData.BinaryData = login.BinaryData;
            GameMain.m_RoleData.Update_Gift = login.Update_Gift;
            GameMain.m_RoleData.StudyCount = login.StudyCount;
            PlayerPrefs.SetString("playerName",login.Name);
            TalkingDataCtr.Instance.SetCount();
        }


        //服务器回消息，设定角色名字
        public static void STC_PlayerSetName(byte[] buffer)
        {
            STC_PlayerSetName res = new STC_PlayerSetName();
            Serializer.Deserialize(res, buffer);

            SetName sn = Commons.Instance.SetNameObj.GetComponent<SetName>();
            // An empty name in the reply shows the duplicate-name hint and keeps the panel open.
            if (res.name == string.Empty)
            {
                sn.TintText.gameObject.SetActive(true);
                sn.TintText.text = "*名字重复*";
            }
            else
            {
                GameMain.m_RoleData.Name = res.name;
                GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
                Commons.Instance.DestroySetName();
            }
        }


        //服务器回消息，获取对应女友的人物信息
        public static void STC_GirlData(byte[] buffer)
        {
            // Without bIsPRecon, the reply is not deserialized and isDelayToLogin is set instead.
            // Otherwise the flag is cleared and the girl data is applied.
            if (Commons.bIsPRecon == false)
            {
                Commons.isDelayToLogin = true;
                return;
            }
            Commons.bIsPRecon = false;

            UIResourceLoadMgr.GetUIPanel("GameMainCamera");
            GirlBinaryData girl = new GirlBinaryData();
            Serializer.Deserialize(girl, buffer);
            GameMain.m_GirlBinaryData.GirlId = girl.GirlId;
            GameMain.Girl_Feeling = girl.Girl_Feeling;
            GameMain.m_GirlBinaryData.Girl_Path = girl.Girl_Path;
            GameMain.m_GirlBinaryData.Girl_Progress = girl.Girl_Progress;
            GameMain.m_GirlBinaryData.Girl_pylist = girl.Girl_pylist;
            GameMain.m_GirlBinaryData.Girl1_wxlist = girl.Girl1_wxlist;
            GameMain.m_GirlBinaryData.PassTime = girl.PassTime;
            GameMain.m_GirlBinaryData.TaskData = girl.TaskData;

            for (int i = 0; i < GameMain.m_GirlInfo.Count; i++)
            {
                // Feeling from m_GirlInfo overrides the value just read. Girl ids start at 1001,
                // so GirlId 1002 matches index 1.
                if (1001 + i == GameMain.m_GirlBinaryData.GirlId)
                {
                    GameMain.Girl_Feeling = GameMain.m_GirlInfo[i].Girl_Feeling;
                    break;
                }
            }

            GirlInfo gi = UnityEngine.Object.FindObjectOfType<GirlInfo>();
            if (gi != null)
                gi.UpDataUI();
            PlayerInfo pi = UnityEngine.Object.FindObjectOfType<PlayerInfo>();
            if (pi != null)
                pi.UpDataUI();
            // CreateUI runs as a coroutine on ManagerScript after the info panels refresh; guide
            // step 3 advances once the coroutine has started.
            ManagerScript.Instance.StartCoroutine(GameMain.Instance.CreateUI());
            if (Commons.Instance.byGuideStep == 3)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }

            ///SDK注册    
            Utility.Singleton<AdMgr>.Instance.Init(GameMain.m_RoleData.Uid.ToString());

        }


        /// <summary>
        /// Ignores the buffer and returns to girl selection.
        /// </summary>
        public static void STC_BackGirlInfo(byte[] buffer)
        {
            GameMain.Instance.ToGirlsChoice();
        }
    }
}
