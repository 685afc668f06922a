/*
 * Sends GET and POST requests through coroutines started on MonoBehaviourForSCO, signs the URL
 * when asked, and adds timeout-driven retries. Each public call opens the shared loading notice
 * and starts Get_Bytes or Do_Bytes. When RetryCount is above zero, it also records the request in
 * m_dicURL under its url and registers a ClockTools timer with the same key. If the timer fires
 * first, OnHttpRequestTimeOut stops the coroutine and either restarts it or gives up. If the
 * coroutine finishes first, it closes the notice and removes both the entry and the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class HttpManager
{

    /// <summary>
    /// Holds everything needed to restart a tracked request: the callbacks, the form (null means a
    /// retry goes through Get_Bytes), the signing flag and the coroutine currently running it.
    /// </summary>
    class URLData
    {
        public string url;
        /// <summary>
        /// Counts the attempts still allowed; OnHttpRequestTimeOut restarts the request only while
        /// this is above 1, and decrements it each time it does.
        /// </summary>
        public int lastReTryCount;
        public WWWForm param;
        public DELE_VOID_STRING succeedFunc;
        public DELE_VOID_STRING errorFunc;
        public Coroutine mCoroutine;
        public bool isSign;

        public URLData(string url, int count)
        {
            this.url = url;
            this.lastReTryCount = count;
            this.succeedFunc = null;
            this.errorFunc = null;
            this.param = null;
        }
    }

    private const float OPEN_WAIT_UI_TIME = 5f;

    private static HttpManager instance = null;
    /// <summary>
    /// Holds the requests that have retries, keyed by url; the same url is also the ClockTools
    /// timer key, so at most one tracked request exists per url.
    /// </summary>
    Dictionary<string, URLData> m_dicURL;

    private HttpManager()
    {
        m_dicURL = new Dictionary<string, URLData>();
    }
    /// <summary>
    /// Creates the single instance lazily on first call, without any locking.
    /// </summary>
    public static HttpManager GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpManager();
        }
        return instance;
    }
    /// <summary>
    /// get请求
    /// </summary>
    public void Http_Get_Bytes(string url, bool isSign = true, DELE_VOID_STRING succeedFunc = null, DELE_VOID_STRING errorFunc = null, int RetryCount = 0, bool isEffect = true)
    {
        // The notice stays open long enough for every attempt: with RetryCount 2 it is opened for
        // 5 * 3 = 15 seconds.
        if (isEffect) NetLinkerWaitMgr.instance.OpenWaitUI(OPEN_WAIT_UI_TIME * (RetryCount + 1), null);
        Coroutine mCoroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Get_Bytes(url, isSign, succeedFunc, errorFunc));
        // A url that is already tracked is not tracked again: the new coroutine still runs but
        // gets no entry or timer, and whichever coroutine for that url finishes first removes the
        // shared entry and timer.
        if (RetryCount > 0 && !m_dicURL.ContainsKey(url))
        {
            URLData temp = new URLData(url, RetryCount);
            temp.succeedFunc = succeedFunc;
            temp.errorFunc = errorFunc;
            temp.mCoroutine = mCoroutine;
            temp.isSign = isSign;
            m_dicURL.Add(url, temp);
            // Registers the timeout timer under the url and passes the url back as the argument of
            // OnHttpRequestTimeOut.
            ClockTools.Add(url, OnHttpRequestTimeOut, OPEN_WAIT_UI_TIME, -1, 0, RetryCount, url);
        }
    }
    /// <summary>
    /// post携带数据
    /// </summary>
    /// <param name="isEffect">是否显示等待动画</param>
    /// <param name="RetryCount">重试次数</param>
    public void Http_Post_Bytes(string url, WWWForm param, bool isSign = true, DELE_VOID_STRING succeedFunc = null, DELE_VOID_STRING errorFunc = null, int RetryCount = 0, bool isEffect = true)
    {
        if (isEffect) NetLinkerWaitMgr.instance.OpenWaitUI(OPEN_WAIT_UI_TIME * (RetryCount + 1), null);
        Coroutine mCoroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Do_Bytes(url, isSign, param, succeedFunc, errorFunc));
        // Uses the same tracking as the GET path and also keeps the form, so a retry can send it
        // again.
        if (RetryCount > 0 && !m_dicURL.ContainsKey(url))
        {
            URLData temp = new URLData(url, RetryCount);
            temp.succeedFunc = succeedFunc;
            temp.errorFunc = errorFunc;
            temp.mCoroutine = mCoroutine;
            temp.param = param;
            temp.isSign = isSign;
            m_dicURL.Add(url, temp);
            ClockTools.Add(url, OnHttpRequestTimeOut, OPEN_WAIT_UI_TIME, -1, 0, RetryCount, url);
        }
    }
    /// <summary>
    /// Runs one GET and reports the outcome. On success the response text goes straight to
    /// succeedFunc; on an error a dialog is shown and errorFunc gets the error text only from the
    /// dialog's callback. In both cases it then closes one occurrence of the shared loading notice
    /// and drops any retry tracking for the url.
    /// </summary>
    IEnumerator Get_Bytes(string url, bool isSign, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc)
    {
        string signUrl = url;
        if (isSign)
        {
            // The appended part starts with '?', so url is expected to carry no query string of
            // its own; the log lines below show the unsigned url.
            signUrl = StringPool.StringConcat(url, "?uid=" + GameMain.m_uid + "&encrypt=" + GameMain.m_encrypt + "&sign=" + Util.CreatGameSign(), string.Empty);
        }
        LogManager.LogWarning("http start:" + url);
        WWW www = new WWW(signUrl);
        yield return www;
        if (www.error != null)
        {
            LogManager.LogError("---------Get_Bytes-----------DoGetError:" + www.error + "---url:" + url);
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "服务器返回错误：" + www.error, string.Empty, () =>
            {
                if (errorFunc != null) errorFunc(www.error);
            });
        }
        else
        {
            LogManager.Log("----------Get_Bytes----------Get:" + www.text + "---url:" + url);
            if (succeedFunc != null) succeedFunc(www.text);
        }
        NetLinkerWaitMgr.instance.EndWaitUI();
        // Finishing before the timeout cancels the retry timer, so OnHttpRequestTimeOut no longer
        // fires for this url.
        if (m_dicURL.ContainsKey(url))
        {
            ClockTools.Remove(url);
            m_dicURL.Remove(url);
        }
    }

    /// <summary>
    /// Follows the same flow as Get_Bytes; with a null form it makes a plain WWW request, which
    /// behaves like a GET.
    /// </summary>
    IEnumerator Do_Bytes(string url, bool isSign, WWWForm param, DELE_VOID_STRING successCallBack, DELE_VOID_STRING errorCallBack)
    {
        WWW post;
        string signUrl = url;
        if (isSign)
        {
            signUrl = StringPool.StringConcat(url, "?uid=" + GameMain.m_uid + "&encrypt=" + GameMain.m_encrypt + "&sign=" + Util.CreatGameSign(), string.Empty);
        }
        LogManager.LogWarning("http post start:" + url);
        if (param == null)
        {
            post = new WWW(signUrl);
        }
        else
        {
            post = new WWW(signUrl, param);
        }
        yield return post;
        if (post.error != null)
        {
            LogManager.LogError("---------Do_Bytes-----------DoPostError:" + post.error + "---url:" + url);
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "服务器返回错误：" + post.error, string.Empty, () =>
            {
                if (errorCallBack != null) errorCallBack(post.error);
            });
        }
        else
        {
            LogManager.Log("----------Do_Bytes----------DoPost:" + post.text + "---url:" + url);
            if (successCallBack != null) successCallBack(post.text);
        }
        NetLinkerWaitMgr.instance.EndWaitUI();
        if (m_dicURL.ContainsKey(url))
        {
            ClockTools.Remove(url);
            m_dicURL.Remove(url);
        }
    }

    /// <summary>
    /// The url timer calls this with the url as its argument. The running attempt is stopped first,
    /// so its late completion cannot report a second time. With RetryCount 3, the first timeout
    /// lowers the count to 2 and restarts, the second lowers it to 1 and restarts, and the third
    /// gives up, so three attempts are made in all.
    /// </summary>
    private void OnHttpRequestTimeOut(object ob)
    {
        if (ob == null)
        {
            Debug.LogError("OnHttpRequestTimeOut: ob is null");
            return;
        }
        string url = (string)ob;
        if (m_dicURL.ContainsKey(url))
        {
            URLData urlData = m_dicURL[url];
            if (urlData.mCoroutine != null)
            {
                MonoBehaviourForSCO.GetInstance().StopCoroutine(urlData.mCoroutine);
                urlData.mCoroutine = null;
            }
            if (urlData.lastReTryCount > 1)
            {
                urlData.lastReTryCount--;
                if (urlData.param == null)
                {
                    urlData.mCoroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Get_Bytes(url, urlData.isSign, urlData.succeedFunc, urlData.errorFunc));
                }
                else
                {
                    urlData.mCoroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Do_Bytes(url, urlData.isSign, urlData.param, urlData.succeedFunc, urlData.errorFunc));
                }
            }
            else
            {
                // On giving up, the entry is removed and the notice closed here, because the
                // stopped coroutine never reaches its own cleanup; errorFunc receives null rather
                // than an error text.
                if (m_dicURL.ContainsKey(urlData.url))
                    m_dicURL.Remove(urlData.url);
                NetLinkerWaitMgr.instance.EndWaitUI();

                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "请求超时，请检查网络连接是否正常！", string.Empty, () =>
                {
                    if (urlData.errorFunc != null) urlData.errorFunc(null);
                });
            }
        }
    }

    /// <summary>
    /// Joins the pairs as key=escaped value with '&amp;' between them and no trailing '&amp;', in
    /// the dictionary's key order; for example, a=1 and b=2 give "a=1&amp;b=2". An exception is
    /// logged, and the text built so far is returned.
    /// </summary>
    private string URLEcoder(Dictionary<string, string> _params)
    {
        ArrayList keyList = new ArrayList(_params.Keys);
        string result = string.Empty;

        try
        {
            for (int i = 0; i < keyList.Count; i++)	//格式化成 key=value
            {
                string key = keyList[i] as string;
                string value = _params[key];
                if (i == keyList.Count - 1)
                {
                    result = result + key + "=" + WWW.EscapeURL(value);
                }
                else
                {
                    value = value == null ? string.Empty : value;
                    result = result + key + "=" + WWW.EscapeURL(value) + "&";
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
        return result;
    }

}
