/*
 * Runs a timed tapping minigame. Refresh reads a StoryDialog: its IsPower JSON picks one of three
 * hint panels, and its PowerSection chooses a player attribute and a required value that set how
 * far each click moves the floor slider. A one-second countdown clock then starts two chains of
 * slider tweens, the idle-decay poll and the sprite animation. Clicks raise the floor slider, and
 * idling lets it fall. The round ends with a result code in mjd when the slider fills or the left
 * chain finishes. Hide stops the clocks, then after a delay clock passes mjd to mHindCall and
 * resets every slider.
 */
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIPowerGamePage : PribeZa.UI.TTUIPage
{
    public UIPowerGamePage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPowerGame";
    }
    GetElement mGetElement;

    GetElement mGetElementLeft;
    GetElement mGetElementRight;
    /// <summary>
    /// Summed width of the right group's segments. With widths 100, 200, 300 and 300, the total is
    /// 900. The bar speed is then 300 per second, so the four segment tweens last 0.33, 0.67, 1 and
    /// 1 seconds, which is 3 seconds in all.
    /// </summary>
    float allWight;

    /// <summary>
    /// Real time of the last accepted click. The poll in StartGame compares against it to decide
    /// when decay starts.
    /// </summary>
    float lastClickTime;

    /// <summary>
    /// baseAdd is the default rise per click. curAdd is that value adjusted in Refresh. lessen is
    /// the drop per decay tick.
    /// </summary>
    float baseAdd;
    float curAdd;
    float lessen;

    Tween mLeftTween;
    Tween mRightTween;

    Slider mFloorSlider;
    /// <summary>
    /// Count of nonzero entries in IsPower. A value of 3 switches ChangeColor to two bands, and 4
    /// selects banded scoring when the round ends.
    /// </summary>
    int jdNum;

    int tpindex;

    /// <summary>
    /// isClick records whether any click happened this round; with none, the result is 3. isStart
    /// gates the button until the countdown finishes.
    /// </summary>
    bool isClick;
    bool isStart;
    UnityEngine.Color mColor1;
    UnityEngine.Color mColor2;
    UnityEngine.Color mColor3;
    DOTweenAnimation mCountDownDOTweenAnimation;
    UGUISpriteAnimation mUGUISpriteAnimation;
    public override void Awake(GameObject go)
    {
        mColor1 = new UnityEngine.Color(0f, 0.56f, 1f, 0.75f);
        mColor2 = new UnityEngine.Color(1f, 0.98f, 0.38f, 0.75f);
        mColor3 = new UnityEngine.Color(1f, 0.33f, 0.87f, 0.75f);

        baseAdd = 0.05f;
        // 2/30 is about 0.0667, so ten decay ticks remove about two thirds of a full slider.
        lessen = (float)2 / 30;

        mGetElement = gameObject.GetComponent<GetElement>();
        mUGUISpriteAnimation = mGetElement.getRectTransform(2).GetComponent<UGUISpriteAnimation>();
        mGetElementLeft = mGetElement.getGetElement(1);
        // The left group is element 1 and the right group is element 0. Only the right group's
        // widths drive the timing of both chains.
        mGetElementRight = mGetElement.getGetElement(0);
        mCountDownDOTweenAnimation = mGetElement.getRectTransform(1).GetComponent<DOTweenAnimation>();
        mFloorSlider = mGetElement.getRectTransform(0).GetComponent<Slider>();
        mGetElement.getText(1).text = string.Empty;
        allWight = 0f;
        for (int i = 0; i < mGetElementRight.getRectTransformLength(); i++)
        {
            allWight += mGetElementRight.getRectTransform(i).sizeDelta.x;
        }
        // Zeroes every slider so the first showing starts empty.
        Reset();
        mGetElement.getButton(0).onClick.AddListener(() =>
        {
            if (!isStart) return;
            isClick = true;
            // Once the slider is full, further clicks only mark isClick.
            if (mFloorSlider.value >= 1) return;
            LogManager.Log("-----------------click");
            lastClickTime = Time.realtimeSinceStartup;
            mFloorSlider.value += curAdd;
            // Each click cancels any running decay. The poll can restart it only after 0.2 seconds
            // without a click.
            ClockTools.Remove("PowerGameUpdateToLessen");
            ChangeColor();
            //游戏成功
            if (mFloorSlider.value >= 1f)
            {
                mFloorSlider.value = 1;
                LogManager.Log("-----------------成功");
                // StopMove kills the bar tweens without completing them, so the left chain's
                // end-of-round scoring never runs after this success.
                StopMove();
                mjd = 2;
                Hide();
            }
        });
    }
    /// <summary>
    /// Example: a value of 0.45 gives mColor2 in three-band mode but mColor1 when jdNum is 3,
    /// because that mode splits only at 0.5.
    /// </summary>
    void ChangeColor()
    {
        if (jdNum == 3)
        {
            if (mFloorSlider.value < 0.5f)
            {
                mGetElement.getImage(0).color = mColor1;
            }
            else
            {
                mGetElement.getImage(0).color = mColor3;
            }
        }
        else
        {
            if (mFloorSlider.value < 0.3f)
            {
                mGetElement.getImage(0).color = mColor1;
            }
            else if (mFloorSlider.value >= 0.3f && mFloorSlider.value < 0.7f)
            {
                mGetElement.getImage(0).color = mColor2;
            }
            else if (mFloorSlider.value >= 0.7f)
            {
                mGetElement.getImage(0).color = mColor3;
            }
        }
    }
    /// <summary>
    /// Kill(false) discards the tween without running its OnComplete, which keeps the chain from
    /// advancing or scoring.
    /// </summary>
    void StopMove()
    {
        if (mLeftTween != null)
        {
            mLeftTween.Kill(false);

        }
        if (mRightTween != null)
        {
            mRightTween.Kill(false);
        }
    }
    public override void Hide()
    {
        mUGUISpriteAnimation.Stop();
        ClockTools.Remove("PowerGameUpdate");
        ClockTools.Remove("PowerGameUpdateToLessen");
        mLeftTween = null;
        mRightTween = null;
        isStart = false;
        ClockTools.Add("PowerGameHideClock", new OptionalSingleParams(o =>
        {
            ClockTools.Remove("PowerGameHideClock");

            if (mHindCall != null)
            {
                mHindCall.Invoke(mjd);
            }
            mHindCall = null;

            base.Hide();
            Reset();
        }), 2, -1, 0);
    }
    /// <summary>
    /// Slider values go back to 0 in both bar groups and on the floor slider. Hide calls this after
    /// the delay clock, and Awake calls it once.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < mGetElementRight.getRectTransformLength(); i++)
        {
            mGetElementRight.getRectTransform(i).GetComponent<Slider>().value = 0;
        }
        for (int i = 0; i < mGetElementLeft.getRectTransformLength(); i++)
        {
            mGetElementLeft.getRectTransform(i).GetComponent<Slider>().value = 0;
        }
        mFloorSlider.value = 0;
    }
    /// <summary>
    /// Result handed to mHindCall: 2 for a full slider or a passed threshold, 1 for the middle band
    /// when jdNum is 4, 3 when there was no click, and 0 otherwise.
    /// </summary>
    int mjd;
    public override void Refresh()
    {
        isClick = false;
        // data must be a StoryDialog with IsPower and PowerSection JSON; the later parsing reads
        // both.
        StoryDialog mInfo = data as StoryDialog;

        JsonData powerData = JsonMapper.ToObject(mInfo.IsPower);
        tpindex = 0;
        int maxIndex = 0;
        UIStreetDialogPage mUIStreetDialogPage = PribeZa.UI.TTUIPage.GetPage<UIStreetDialogPage>();
        if (powerData.IsArray)
        {
            jdNum = 0;
            for (int i = 0; i < powerData.Count; i++)
            {
                string jd = powerData[i].ToString();
                if (!jd.Equals("0"))
                {
                    jdNum++;
                    //宣传按钮只有3个
                    if (i < 3)
                    {
                        StoryDialog m = mUIStreetDialogPage.GetStoryDialogById(jd);
                        string j1 = m.Liking;
                        if (!string.IsNullOrEmpty(j1))
                        {
                            JsonData o1 = JsonMapper.ToObject(j1);
                            for (int o = 0; o < o1.Count; o++)
                            {
                                int t = int.Parse(o1[o][1].ToString());
                                if (t > maxIndex)
                                {
                                    tpindex = i;
                                    maxIndex = t;
                                }
                            }
                        }
                    }
                }
            }
        }

        JsonData sectionData = JsonMapper.ToObject(mInfo.PowerSection);
        // PowerSection is shaped [type, [need, ...]]. Types 1 to 4 choose one player attribute;
        // any other type leaves tnz at 0.
        int type = int.Parse(sectionData[0].ToString());
        int need = int.Parse(sectionData[1][0].ToString());
        float tnz = 0;
        if (type == 1)
        {
            tnz = GameMain.m_RoleData.BinaryData.tn_value;
        }
        else if (type == 2)
        {
            tnz = GameMain.m_RoleData.BinaryData.rz_value;
        }
        else if (type == 3)
        {
            tnz = GameMain.m_RoleData.BinaryData.wh_value;
        }
        else if (type == 4)
        {
            tnz = GameMain.m_RoleData.BinaryData.ys_value;
        }
        // With need 50, tnz 60 gives 0.1 per click (10 clicks to fill), tnz 40 gives 0.025 (40
        // clicks), and tnz 50 keeps 0.05 (20 clicks).
        curAdd = baseAdd;
        if (tnz > need)
        {
            curAdd *= 2;
        }
        else if (tnz < need)
        {
            curAdd /= 2;
        }
        LogManager.Log("---------------------tnz:" + tnz + "------------curAdd:" + curAdd);


        // Only the hint panel matching tpindex is shown, and it displays the required value.
        if (tpindex == 0)
        {
            mGetElement.getGetElement(2).getGameObject(0).SetActive(true);
            mGetElement.getGetElement(3).getGameObject(0).SetActive(false);
            mGetElement.getGetElement(4).getGameObject(0).SetActive(false);
            mGetElement.getGetElement(2).getText(0).text = "最优区域所需能力值" + need;
        }
        else if (tpindex == 1)
        {
            mGetElement.getGetElement(2).getGameObject(0).SetActive(false);
            mGetElement.getGetElement(3).getGameObject(0).SetActive(true);
            mGetElement.getGetElement(4).getGameObject(0).SetActive(false);
            mGetElement.getGetElement(3).getText(0).text = "最优区域所需能力值" + need;
        }
        else if (tpindex == 2)
        {
            mGetElement.getGetElement(2).getGameObject(0).SetActive(false);
            mGetElement.getGetElement(3).getGameObject(0).SetActive(false);
            mGetElement.getGetElement(4).getGameObject(0).SetActive(true);
            mGetElement.getGetElement(4).getText(0).text = "最优区域所需能力值" + need;
        }
        mGetElement.getText(0).text = "我的能力值：" + tnz;
        // Grey when the player is below the requirement, blue otherwise.
        if (tnz < need)
        {
            mGetElement.getText(0).color = new Color(0.55f, 0.55f, 0.55f);
        }
        else
        {
            mGetElement.getText(0).color = new Color(0.169f, 0.68f, 0.98f);
        }
        mGetElement.getGameObject(2).SetActive(true);
        int count = 0;
        mGetElement.getText(1).text = string.Empty;
        // Ticks 0 to 3 show 3, 2, 1 and then the start label. Tick 4 hides the overlay, starts
        // both bar chains and the decay poll, opens the button and removes this clock.
        ClockTools.Add("PowerGameCountDownClock", new OptionalSingleParams(o =>
        {
            if (count == 4)
            {
                mGetElement.getGameObject(2).SetActive(false);
                StartAnim(true);
                StartAnim(false);
                StartGame();
                isStart = true;
                ClockTools.Remove("PowerGameCountDownClock");
            }
            if (count == 3)
            {
                mGetElement.getText(1).text = "开始";

            }
            else
            {
                mGetElement.getText(1).text = (3 - count).ToString();
            }
            count++;
        }), 1f, 0, 0, 5);
    }
    /// <summary>
    /// Chains four linear tweens that fill segments 0 to 3 in order, each timed from the right
    /// group's widths so both sides move in step. Every new tween is written to mLeftTween or
    /// mRightTween, so StopMove always kills whichever segment is currently running.
    /// </summary>
    void StartAnim(bool isLeft)
    {
        Tween mTween;
        GetElement sGetElement = mGetElementRight;
        if (isLeft) sGetElement = mGetElementLeft;
        float speed = allWight / 3;
        Slider mSlider = sGetElement.getRectTransform(0).GetComponent<Slider>();
        float mWidth = mGetElementRight.getRectTransform(0).sizeDelta.x;
        float mtime = mWidth / speed;
        mTween = DOTween.To(() => mSlider.value, x => mSlider.value = x, 1f, mtime)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                mSlider = sGetElement.getRectTransform(1).GetComponent<Slider>();
                mWidth = mGetElementRight.getRectTransform(1).sizeDelta.x;
                mtime = mWidth / speed;
                mTween = DOTween.To(() => mSlider.value, x => mSlider.value = x, 1f, mtime)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        mSlider = sGetElement.getRectTransform(2).GetComponent<Slider>();
                        mWidth = mGetElementRight.getRectTransform(2).sizeDelta.x;
                        mtime = mWidth / speed;
                        mTween = DOTween.To(() => mSlider.value, x => mSlider.value = x, 1f, mtime)
                            .SetEase(Ease.Linear)
                            .OnComplete(() =>
                            {
                                mSlider = sGetElement.getRectTransform(3).GetComponent<Slider>();
                                mWidth = mGetElementRight.getRectTransform(3).sizeDelta.x;
                                mtime = mWidth / speed;
                                mTween = DOTween.To(() => mSlider.value, x => mSlider.value = x, 1f, mtime)
                                    .SetEase(Ease.Linear)
                                    .OnComplete(() =>
                                    {

                                        // Only the left chain ends the round, which keeps scoring
                                        // and Hide from running twice.
                                        if (isLeft)
                                        {
                                            //游戏结束
                                            LogManager.Log("-----------------------------游戏结束");
                                            StopMove();
                                            //能力达到30%或者70%
                                            float jd = mFloorSlider.value;
                                            mjd = 0;
                                            // Example with jdNum 4: a final value of 0.5 gives 1
                                            // and 0.8 gives 2. Otherwise tpindex 0 needs more than
                                            // 0.3 and tpindex 2 needs more than 0.7 to get 2,
                                            // while tpindex 1 stays at 0.
                                            if (isClick)
                                            {
                                                if (jdNum == 4)
                                                {
                                                    if (jd >= 0.3f && jd <= 0.7f) mjd = 1;
                                                    else if (jd > 0.7f) mjd = 2;
                                                }
                                                else
                                                {
                                                    if (tpindex == 0)
                                                    {
                                                        if (jd > 0.3f) mjd = 2;
                                                    }
                                                    else if (tpindex == 2)
                                                    {
                                                        if (jd > 0.7f) mjd = 2;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                mjd = 3;
                                            }
                                            Hide();
                                        }
                                    });
                                if (isLeft) mLeftTween = mTween;
                                else mRightTween = mTween;

                            });
                        if (isLeft) mLeftTween = mTween;
                        else mRightTween = mTween;
                    });
                if (isLeft) mLeftTween = mTween;
                else mRightTween = mTween;

            });
        // This stores the first segment's tween; each completion callback replaces it with the
        // next one.
        if (isLeft) mLeftTween = mTween;
        else mRightTween = mTween;
    }
    /// <summary>
    /// Starts the sprite animation, resets the idle timer and adds the PowerGameUpdate poll on a
    /// 0.01 interval.
    /// </summary>
    void StartGame()
    {
        mUGUISpriteAnimation.StartAni();
        lastClickTime = Time.realtimeSinceStartup;
        ClockTools.Add("PowerGameUpdate", new OptionalSingleParams(o =>
        {
            if (Time.realtimeSinceStartup - lastClickTime > 0.2f)
            {
                Debug.Log("--------------mFloorSlider.value:" + mFloorSlider.value);
                // While the player has been idle for over 0.2 seconds and the slider is above 0,
                // the poll adds the PowerGameUpdateToLessen clock; the next click removes it.
                if (mFloorSlider.value > 0)
                {
                    ClockTools.Add("PowerGameUpdateToLessen", new OptionalSingleParams(oo =>
                    {
                        Debug.Log("---------开始减少:" + lessen);
                        mFloorSlider.value -= lessen;
                        ChangeColor();
                        // Clamps at 0 and removes the decay clock, so the slider never goes
                        // negative.
                        if (mFloorSlider.value <= 0)
                        {
                            mFloorSlider.value = 0;
                            ClockTools.Remove("PowerGameUpdateToLessen");
                        }
                    }), 0.1f, 0, 3, 0);
                }
            }
        }), 0.01f, 0, 3, 0);
    }
}
