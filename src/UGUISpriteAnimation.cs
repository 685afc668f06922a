/*
 * Plays an array of sprites on this object's Image at FPS frames per second, forward or backward,
 * looping or stopping at the end. Frames come from the inspector or from AddSprites, which loads
 * paths one after another through UIResourceLoadMgr. Update steps frames only while IsPlaying is
 * set and frames exist. The public methods only change the flags and the current frame. FinishCall
 * fires when a non-looping run ends or when PuaseAning is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(Image))]
public class UGUISpriteAnimation : MonoBehaviour
{
    public float FPS = 5;
    private Image ImageSource;
    private int mCurFrame;
    private float mDelta;
    public Sprite[] SpriteFrames;
    private OptionalSingleParams mLoadCall;
    /// <summary>
    /// Paths still waiting to load during AddSprites, taken from the front.
    /// </summary>
    List<string> reStr = new List<string>();
    List<Sprite> listSpriteFrames = new List<Sprite>();
    public bool IsPlaying = false;      //动画是否在播放

    /// <summary>
    /// 播放方式
    /// </summary>
    public bool AutoPlay;

    /// <summary>
    /// 正序播放
    /// </summary>
    public bool Foward = true;

    /// <summary>
    /// 是否循环
    /// </summary>
    public bool Loop;

    /// <summary>
    /// 图片是否要设置为im原生大小
    /// </summary>
    public bool isSetNativeSize = false;

    /// <summary>
    /// 获得精灵总数
    /// </summary>
    /// <value>The frame count.</value>
    public int FrameCount
    {
        get { return SpriteFrames.Length; }
    }

    /// <summary>
    /// 播放完成后可能需要做的事
    /// </summary>
    public DELE_VOID FinishCall;

    #region 生命周期函数
    void Awake()
    {
        ImageSource = GetComponent<Image>();
    }

    void Start()
    {
        if (AutoPlay)
            StartAni();
        else
            IsPlaying = false;
    }
    #endregion

    /// <summary>
    /// Loads the first path from args, and each completion loads the next, so the frames keep the
    /// order of args; args must hold at least one path, otherwise reStr[0] throws.
    /// </summary>
    public void AddSprites(OptionalSingleParams mcall, params string[] args)
    {
        mLoadCall = mcall;
        listSpriteFrames.Clear();
        reStr.Clear();
        reStr.AddRange(args);
        string resPath = reStr[0];
        reStr.RemoveAt(0);
        UIResourceLoadMgr.LoadAsset_Sprite(resPath, new OptionalSingleParams(LoadFinish), null);
    }

    void LoadFinish(object o)
    {
        // A loaded object that is not a Sprite is stored as null.
        listSpriteFrames.Add(o as Sprite);
        if (reStr.Count <= 0)
        {
            // When every load has finished, the new array replaces SpriteFrames and mcall receives
            // it; the callback is then cleared, so it runs only once.
            SpriteFrames = listSpriteFrames.ToArray();
            listSpriteFrames.Clear();
            if (mLoadCall != null)
            {
                mLoadCall(SpriteFrames);
            }
            mLoadCall = null;
            return;
        }
        string resPath = reStr[0];
        reStr.RemoveAt(0);
        UIResourceLoadMgr.LoadAsset_Sprite(resPath, new OptionalSingleParams(LoadFinish), null);
    }

    /// <summary>
    /// 设置精灵
    /// </summary>
    /// <param name="idx">Index.</param>
    private void SetSprite(int idx)
    {
        ImageSource.sprite = SpriteFrames[idx];

        if (isSetNativeSize)
            ImageSource.SetNativeSize();
    }



    /// <summary>
    /// 开始动画
    /// </summary>
    public void StartAni()
    {
        IsPlaying = true;
        // Sets only the flags, so playback continues from the current frame rather than frame 0.
        Foward = true;
    }

    /// <summary>
    /// 开始动画并修改为反向播放
    /// </summary>
    public void PlayReverse()
    {
        IsPlaying = true;
        Foward = false;
    }

    void Update()
    {
        if (!IsPlaying || FrameCount == 0)
            return;
        // With FPS 5 the frame changes once more than 0.2 seconds have built up, and any time left
        // over is dropped by the reset. FPS 0 makes the step time infinite, so frames never
        // advance.
        mDelta += Time.deltaTime;

        // 差值记时
        if (mDelta > 1 / FPS)
        {
            mDelta = 0;

            // 按方向改变计数
            if (Foward)
                mCurFrame++;
            else
                mCurFrame--;

            // 判断是否超出最大帧
            if (mCurFrame >= FrameCount)
            {
                // Example with 4 frames and Loop off: forward play shows frames 1, 2 and 3, then
                // the step to 4 ends the run and PuaseAning puts the image back on frame 0.
                if (Loop)
                    mCurFrame = 0;
                else
                {
                    PuaseAning();
                    return;
                }
            }else if (mCurFrame < 0)
            {
                // Backward play wraps to the last frame when looping; started from frame 0 without
                // Loop, the first step already ends the run.
                if (Loop)
                {
                    mCurFrame = FrameCount-1;
                }else
                {
                    PuaseAning();
                    return;
                }
            }

            SetSprite(mCurFrame);
        }
    }

    public void PuaseAning()
    {
        // Resets to the first frame and raises FinishCall, whereas Stop resets without the
        // callback.
        mCurFrame = 0;
        IsPlaying = false;
        //设置精灵为第一张
        if(SpriteFrames.Length > 0)
            SetSprite(0);

        if (FinishCall != null)
            FinishCall();
    }

    /// <summary>
    /// 恢复播放
    /// </summary>
    public void Resume()
    {
        if (!IsPlaying)
        {
            // Keeps the current frame and direction.
            IsPlaying = true;
        }
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public void Stop()
    {
        mCurFrame = 0;
        SetSprite(mCurFrame);
        IsPlaying = false;
    }

    /// <summary>
    /// 重置动画
    /// </summary>
    public void Rewind()
    {
        // Restarts from frame 0 and always plays forward.
        mCurFrame = 0;
        SetSprite(mCurFrame);
        StartAni();
    }
}
