/*
 * Notice panel that registers itself as the static Instance in Start, so Instance is null until
 * then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class NoticeCanvas : MonoBehaviour
{
    public Text mesText;

    public ScrollRect scrollRect;

    private static NoticeCanvas _instance;

    public static NoticeCanvas Instance
    {
        get
        {
            return _instance;
        }
    }
    void Start()
    {
        _instance = this;
        StartCoroutine(Init());
    }

    void Update()
    {

    }
    IEnumerator Init()
    {
        // Downloads notice.json from under CurrentBundleVersion.download.
        string path = CurrentBundleVersion.download + "/myfiles/" + "notice.json";

        WWW JSONT = new WWW(path);

        yield return JSONT;
        // The JSON is not parsed: the raw response text is shown in mesText as it arrives.
        mesText.text = JSONT.text;
    }
}
