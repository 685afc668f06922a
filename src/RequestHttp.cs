/*
 * Sends form POSTs and plain GETs as coroutines and passes the response text to an optional
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RequestHttp
{
    /// <summary>
    /// Shared fields for every Post. Post does not clear it, so entries stay for later requests
    /// until callers remove them.
    /// </summary>
    public static Dictionary<string, string> data = new Dictionary<string, string>();

    public static IEnumerator Post(string Url, RequestHttpCallBack callback = null)
    {
        WWWForm form = new WWWForm();
        foreach (var it in data)
        {
            form.AddField(it.Key, it.Value);
        }
        WWW post = new WWW(Url, form);
        yield return post;
        // On a POST error it shows a network dialog, and the callback is not called.
        if (post.error != null)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "无法连接\n请检查您的网络", string.Empty, null, null, false);
            yield break;
        }
        if (callback != null)
        {
            callback(post.text);
        }
    }
    public static IEnumerator Get(string Url, RequestHttpCallBack callback = null)
    {
        // There is no error check here: the callback gets the response text even when the request
        // failed.
        WWW get = new WWW(Url);
        yield return get;
        if (callback != null)
        {
            callback(get.text);
        }
    }
}
