/*
 * Builds and manages the horizontal list of girl cards. CreateTheGirls creates one card per
 * GameMain.m_GirlInfo entry, then loads BaseInfo.json into Cls_GirlBaseInfo by the same index.
 * Alphaing and AlpahaZeroing fade the list out and back in around the detail view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class GirlSetGirls : MonoBehaviour

{
    public Transform Content;
    public HorizontalLayoutGroup hlg;
    public CanvasGroup _canvasGroup;
    public GirlBaseInfo[] Cls_GirlBaseInfo;  
    public List<Girl> List_Girls = new List<Girl>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CreateGirls()
    {
        // Unity cannot start a coroutine on an inactive object, so the call is skipped in that
        // case.
        if (gameObject.activeSelf)
        {
            StartCoroutine(CreateTheGirls());
        }
    }
    public IEnumerator CreateTheGirls()
    {
        if (GameMain.m_GirlInfo.Count == 0)
        {
            yield break;
        }
        // Reallocated on every run; its entries stay null until the JSON below has loaded.
        Cls_GirlBaseInfo = new GirlBaseInfo[GameMain.m_GirlInfo.Count];
        for (int i = 0; i < GameMain.m_GirlInfo.Count; i++)
        {
            // Stops once the list holds a card per entry, so a repeat run adds no duplicates.
            if (List_Girls.Count >= GameMain.m_GirlInfo.Count)
            {
                break;
            }
            //获得女主实例
            GameObject NewObj = Instantiate(Resources.Load("Girls/Girl")) as GameObject;
            //挂到Content
            NewObj.transform.SetParent(Content);
            //改变缩放
            NewObj.transform.localScale = Vector3.one;
            Girl NewGirlScript = NewObj.GetComponent<Girl>();
            // Card i gets order i, id 1001 + i and Collect + 1 as its count.
            NewGirlScript.SetValue(GameMain.m_GirlInfo[i].Day, (short)(GameMain.m_GirlInfo[i].Collect+1), (byte)i, (ushort)(1001 + i));

            List_Girls.Add(NewGirlScript);
        }
        //读取基础信息
        string path = string.Format("{0}BaseInfo/BaseInfo.json", ManagerScript.Instance.AssetsPath);
        WWW content = new WWW(path);
        yield return content;
        JsonData jsonCont = JsonMapper.ToObject(content.text);
        // The JSON array needs a record for every card. Height and age are read as ints and
        // narrowed to byte.
        for (int i = 0; i < Cls_GirlBaseInfo.Length; i++)
        {
            Cls_GirlBaseInfo[i] = new GirlBaseInfo();
            Cls_GirlBaseInfo[i].strName = jsonCont[i]["name"].ToString();
            Cls_GirlBaseInfo[i].strSanwei = jsonCont[i]["sanwei"].ToString();
            Cls_GirlBaseInfo[i].byHeight = (byte)((int)jsonCont[i]["height"]);
            Cls_GirlBaseInfo[i].byAge = (byte)((int)jsonCont[i]["age"]);
            Cls_GirlBaseInfo[i].strVoice = jsonCont[i]["voice"].ToString();
        }
        if (Commons.Instance.byGuideStep == 0)
        {
            Commons.Instance.CreateGuide();
        }
    }
    public void SetGirlsValue()
    {
        for (int i = 0; i < GameMain.m_GirlInfo.Count; i++)
        {
            // Needs at least as many cards as info entries; here Collect is passed without adding
            // 1.
            List_Girls[i].ResetValue(GameMain.m_GirlInfo[i].Day, GameMain.m_GirlInfo[i].Collect);
        }
    }

    /// <summary>
    /// 开始消失淡入
    /// </summary>
    public void StartAlpha()
    {
        InvokeRepeating("Alphaing", 0, 0.02f);
    }
    private void Alphaing()
    {
        // Subtracting 0.1 per 0.02 s tick fades the list out in about ten ticks, roughly 0.2 s.
        // ToMove ignores clicks until alpha is back at 1.
        _canvasGroup.alpha -= 0.1f;
        if (_canvasGroup.alpha <= 0)
        {
            CancelInvoke("Alphaing");
        }
    }
    /// <summary>
    /// 开始恢复显示淡入
    /// </summary>
    public void StartAlphaZero()
    {
        // The list is reactivated before fading in, and the shared card's head animation is
        // stopped at frame 0.
        GirlPanel.Instance.GirlSetGirlsScript.gameObject.SetActive(true);
        InvokeRepeating("AlpahaZeroing", 0, 0.02f);
        GirlPanel.Instance.MoveGirlScript.CancelAni();
    }
    public void AlpahaZeroing()
    {
        _canvasGroup.alpha += 0.1f;
        if (_canvasGroup.alpha >= 1)
        {
            CancelInvoke("AlpahaZeroing");
        }
    }

    /// <summary>
    /// 淡入淡出结束
    /// </summary>
    public void GroupBlock()
    {
        _canvasGroup.blocksRaycasts = true;
    }
    /// <summary>
    /// 淡入淡出开始
    /// </summary>
    public void GroupNotBlock()
    {
        _canvasGroup.blocksRaycasts = false;
    }
}
