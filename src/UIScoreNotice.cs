/*
 * Shows floating score labels at world positions given in a List<ScoreData>. Positive scores use a
 * "+" label from the pool under rect 0, and the rest use the pool under rect 1. Pooled children
 * are reused by index and cloned from templates 2 or 3 when the pool runs short. The first entry's
 * sign picks the icon and sound. A clock hides the page, and Hide deactivates every pooled child.
 */
using System;
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;

struct ScoreData
{
    public Vector3 Pos;
    public int Score;

    public ScoreData(Vector3 Pos, int Score)
    {
        this.Pos = Pos;
        this.Score = Score;
    }
}
public class UIScoreNotice : TTUIPage
{
    public UIScoreNotice() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIScoreNotice";
    }

    GetElement mGetElement;
    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
    }
    public override void Refresh()
    {
        List<ScoreData> mScoreData = data as List<ScoreData>;
        // Each pool has its own counter. Scores [5, -2, 3] use positive items 0 and 1 and negative
        // item 0.
        int index = 0;
        int indexL = 0;
        for (int i = 0; i < mScoreData.Count; i++)
        {
            var m = mScoreData[i];
            if (m.Score > 0)
            {
                GameObject obj = GetItem(index, true);
                string s = "+" + m.Score;
                obj.GetComponent<ScoreShow>().Open(s);
                obj.transform.position = m.Pos;
                index++;
            }
            else
            {
                GameObject obj = GetItem(indexL, false);
                obj.GetComponent<ScoreShow>().Open(m.Score.ToString());
                obj.transform.position = m.Pos;
                indexL++;
            }
        }
        // One-shot clock: its callback removes itself and then hides the page.
        ClockTools.Add("UIScoreNoticeClock", new OptionalSingleParams(o =>
        {
            ClockTools.Remove("UIScoreNoticeClock");
            Hide();
        }), 5, -1, 0);
        if (mScoreData.Count > 0)
        {
            // Only the first entry decides the up or down icon and sound, even when the list mixes
            // signs.
            if (mScoreData[0].Score > 0)
            {
                mGetElement.getGameObject(4).SetActive(true);
                mGetElement.getGameObject(5).SetActive(false);
                MainAudioSources.Instance.PlayEffectSound2(eButtons.loveup);
            }
            else
            {
                mGetElement.getGameObject(4).SetActive(false);
                mGetElement.getGameObject(5).SetActive(true);
                MainAudioSources.Instance.PlayEffectSound2(eButtons.lovedown);
            }
        }
    }
    public override void Hide()
    {
        base.Hide();
        mGetElement.getGameObject(4).SetActive(false);
        mGetElement.getGameObject(5).SetActive(false);
        RectTransform mRectTransform = mGetElement.getRectTransform(0);
        // Children are deactivated rather than destroyed, so GetItem reuses them next time.
        for (int i = 0; i < mRectTransform.childCount; i++)
        {
            mRectTransform.GetChild(i).gameObject.SetActive(false);
        }
        mRectTransform = mGetElement.getRectTransform(1);
        for (int i = 0; i < mRectTransform.childCount; i++)
        {
            mRectTransform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns the child at idex under the chosen pool and activates it. Otherwise it clones the
    /// matching template and parents it with worldPositionStays false; Refresh then sets the
    /// position.
    /// </summary>
    GameObject GetItem(int idex, bool isAdd)
    {
        RectTransform mRectTransform;
        if (isAdd)
        {
            mRectTransform = mGetElement.getRectTransform(0);
        }
        else
        {
            mRectTransform = mGetElement.getRectTransform(1);
        }
        GameObject obj;
        if (idex < mRectTransform.childCount)
        {
            obj = mRectTransform.GetChild(idex).gameObject;
            obj.SetActive(true);
        }
        else
        {
            if (isAdd)
            {
                obj = UnityEngine.Object.Instantiate(mGetElement.getGameObject(2));
            }
            else
            {
                obj = UnityEngine.Object.Instantiate(mGetElement.getGameObject(3));
            }
            obj.transform.SetParent(mRectTransform, false);
        }
        return obj;
    }
}
