/*
 * Wraps HttpManager in static request helpers. Apart from the raw Http_Get_Bytes, each helper
 * parses the reply as JSON and branches on its integer "code" field. Code 0 hands the parsed
 * JsonData to succeedFunc. Code 418 shows a disconnect dialog, and confirming it destroys
 * GameMain. Any other code shows a server-error dialog, adds the reply's "message" when present,
 * and calls errorFunc after confirmation. The _Sign variants put
 * CurrentBundleVersion.webGameServerIp in front of the path and always sign, while the _JsonData
 * ones take a full url and a signing flag.
 */
using System;
using UnityEngine;
using LitJson;
/// <summary>
/// 网络请求管理类
/// </summary>
public class NetLinkerManager:MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so GetInstance returns null until a NetLinkerManager component has awakened,
    /// and after that returns the one that awakened last.
    /// </summary>
    private static NetLinkerManager instance;

    public  static NetLinkerManager GetInstance
    {
        get { return instance; }
    }


    void Awake ()
    {
        instance = this;
    }
    
    /// <summary>
    /// get请求
    /// </summary>
    public static void Http_Get_Bytes(string url, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount = 0)
    {
        HttpManager.GetInstance().Http_Get_Bytes(url, false, succeedFunc, errorFunc, RetryCount);
    }

    /// <summary>
    /// get请求并且按照固定格式解析
    /// </summary>
    public static void Http_Get_JsonData(string url, bool isSign = true, DELE_VOID_JsonData succeedFunc = null, DELE_VOID_STRING errorFunc = null, int RetryCount = 0)
    {
        HttpManager.GetInstance().Http_Get_Bytes(url, isSign, (string st) =>
        {
            string text = st;
            // Unlike the other JSON helpers, an empty reply here shows a dialog and calls
            // errorFunc once the dialog is confirmed.
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("-----Http_Get_JsonData服务器返回数据为空-------url:" + url);
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "服务器返回数据为空!", string.Empty, () => { if (errorFunc != null) errorFunc("服务器返回数据为空!"); });
                return;
            }
            JsonData jsonData = JsonMapper.ToObject(text);
            // The reply must hold a "code" field whose text parses as an int, since int.Parse
            // throws otherwise.
            int code = int.Parse(jsonData["code"].ToString());
            if (code != 0)
            {
                LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
				// Code 418 ends the session: confirming the dialog destroys GameMain when it
				// exists, and errorFunc is not called.
				if(code == 418)
				{
					string errormessage = "游戏服务器断开连接" ;
					// A reply with no "message" field is logged here, and the dialog shows the
					// text without it.
					try {
						errormessage += "：" + jsonData["message"].ToString();
					} catch (Exception e) {
						LogManager.Log("------------解析出错：" + e);
					}
					
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, () => { if (GameMain.Instance != null) GameMain.Instance.DestroyGameMain(); });
				}
				else{
					LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
					string errormessage = "服务器错误";
					// A missing "message" is handled here the same way as in the 418 branch.
					try {
						errormessage += "：" + jsonData["message"].ToString();
					} catch (Exception e) {
						LogManager.Log("------------解析出错：" + e);
					}
					
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, () => { if (errorFunc != null)errorFunc("服务器返回数据为空!"); });
				}
                return;
            }
            if (succeedFunc != null) succeedFunc(jsonData);


        }, errorFunc, RetryCount);
    }

    /// <summary>
    /// get请求并且按照固定格式解析
    /// </summary>
    public static void Http_Get_Bytes_Sign(string url, DELE_VOID_JsonData succeedFunc, DELE_VOID_STRING errorFunc = null, int RetryCount = 0)
    {
        url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, url, string.Empty);
        HttpManager.GetInstance().Http_Get_Bytes(url, true, (string st) =>
        {
            string text = st;
            // An empty reply is only logged: no dialog is shown and neither callback runs.
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("-----Http_Get_Bytes_Sign服务器返回数据为空-------url:" + url);
                return;
            }
            JsonData jsonData = JsonMapper.ToObject(text);
            int code = int.Parse(jsonData["code"].ToString());
            if (code != 0)
            {
                LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
                // Handles codes the same way as Http_Get_JsonData: 418 destroys GameMain after
                // confirmation, and other codes call errorFunc after confirmation.
                if (code == 418)
                {
                    string errormessage = "游戏服务器断开连接";
                    try
                    {
                        errormessage += "：" + jsonData["message"].ToString();
                    }
                    catch (Exception e)
                    {
                        LogManager.Log("------------解析出错：" + e);
                    }
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, () =>
                    {
                        if (GameMain.Instance != null) GameMain.Instance.DestroyGameMain();
                    });
                }
                else
                {
                    LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
                    string errormessage = "服务器错误";
                    try
                    {
                        errormessage += "：" + jsonData["message"].ToString();
                    }
                    catch (Exception e)
                    {
                        LogManager.Log("------------解析出错：" + e);
                    }

                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, () =>
                    {
                        if (errorFunc != null) errorFunc("服务器返回数据为空!");
                    });
                }
                return;
            }
            if (succeedFunc != null) succeedFunc(jsonData);
        }, errorFunc, RetryCount);
    }

    /// <summary>
    /// post携带数据
    /// </summary>
    public static void Http_Post_Bytes_Sign(string url, WWWForm param, DELE_VOID_JsonData succeedFunc, DELE_VOID_STRING errorFunc = null, int RetryCount = 0)
    {
        url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, url, string.Empty);
        HttpManager.GetInstance().Http_Post_Bytes(url, param, true, (string text) =>
        {
            // An empty body is logged and dropped without calling either callback.
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("------Http_Post_Bytes_Sign服务器返回数据为空-------url：" + url);

                return;
            }
            JsonData jsonData = JsonMapper.ToObject(text);
            int code = int.Parse(jsonData["code"].ToString());
            if (code != 0)
            {
                LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
                if (code == 418)
                {
                    string errormessage = "游戏服务器断开连接";
                    try
                    {
                        errormessage += "：" + jsonData["message"].ToString();
                    }
                    catch (Exception e)
                    {
                        LogManager.Log("------------解析出错：" + e);
                    }
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, () =>
                    {
                        if (GameMain.Instance != null) GameMain.Instance.DestroyGameMain();
                    });
                }
                else
                {
                    LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
                    string errormessage = "服务器错误";
                    try
                    {
                        errormessage += "：" + jsonData["message"].ToString();
                    }
                    catch (Exception e)
                    {
                        LogManager.Log("------------解析出错：" + e);
                    }

                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, 
                        () => { if (errorFunc != null) errorFunc("服务器返回数据为空!"); });
                }
                return;
            }
            if (succeedFunc != null) succeedFunc(jsonData);
        }, errorFunc, RetryCount);
    }

    /// <summary>
    /// post请求 并且携带数据
    /// </summary>
    public static void Http_Post_JsonData(string url, WWWForm param, bool isSign = true, DELE_VOID_JsonData succeedFunc = null, DELE_VOID_STRING errorFunc = null, int RetryCount = 0)
    {
        HttpManager.GetInstance().Http_Post_Bytes(url, param, isSign, (string text) =>
        {
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("------Http_Post_Bytes_Sign服务器返回数据为空-------url：" + url);
                return;
            }
            JsonData jsonData = JsonMapper.ToObject(text);
            int code = int.Parse(jsonData["code"].ToString());
            // Handles codes like the other helpers, except that only the 418 branch logs the reply
            // text a second time.
            if (code != 0)
            {
                LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
                if (code == 418)
                {
                    string errormessage = "游戏服务器断开连接";
                    try
                    {
                        errormessage += "：" + jsonData["message"].ToString();
                    }
                    catch (Exception e)
                    {
                        LogManager.Log("------------解析出错：" + e);
                    }
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, () =>
                    {
                        if (GameMain.Instance != null) GameMain.Instance.DestroyGameMain();
                    });
                }
                else
                {
                    string errormessage = "服务器错误";
                    try
                    {
                        errormessage += "：" + jsonData["message"].ToString();
                    }
                    catch (Exception e)
                    {
                        LogManager.Log("------------解析出错：" + e);
                    }

                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", errormessage, string.Empty, () =>
                    {
                        if (errorFunc != null) errorFunc("服务器返回数据为空!");
                    });
                }
                return;
            }
            if (succeedFunc != null) succeedFunc(jsonData);
        }, errorFunc, RetryCount);

    }
}
