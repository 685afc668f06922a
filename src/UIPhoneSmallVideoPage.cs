/*
 * Plays an mp4 named by the page data through MediaPlayerCtrl and closes the background music
 * while the page is open. Refresh starts the load, OnReady starts playback and shows the video
 * image, and OnEnd fades the page out before calling Hide. Clicking element 0 switches to the
 * full-screen image and sets isPause. OnEnd reads isPause to choose which fade to run. Hide
 * reopens the music, clears both textures and stops the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PribeZa;
using PribeZa.UI;
using DG.Tweening;
using Utility;

/// <summary>
/// 包厢-游戏界面
/// </summary>
public class UIPhoneSmallVideoPage : PribeZa.UI.TTUIPage
{
    public UIPhoneSmallVideoPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPhoneSmallVideoPage";
    }

    private GetElement mGetElement;
    private MediaPlayerCtrl mMediaPlayerCtrl;
    private bool isPause;

    private GameObject smallRawImag;
    private GameObject fullScreenRawImag;

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mMediaPlayerCtrl = transform.GetComponent<MediaPlayerCtrl>();
        // The callbacks are wired once here; every later Refresh depends on them to play, close on
        // error and close at the end.
        mMediaPlayerCtrl.OnReady = OnReady;
        mMediaPlayerCtrl.OnVideoError = OnVideoError;
        mMediaPlayerCtrl.OnEnd = OnEnd;

        smallRawImag = mGetElement.getGameObject(1);
        fullScreenRawImag = mGetElement.getGameObject(2);

        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate(GameObject o)
        {
            // isPause blocks repeated clicks until the next Refresh clears it.
            if (isPause) return;
            fullScreenRawImag.SetActive(true);
            mGetElement.getRawImage(1).color = new Color(1, 1, 1, 1);
            // Element 0 is hidden here; Hide reactivates it so the next showing starts in small
            // mode.
            mGetElement.getGameObject(0).SetActive(false);
            isPause = true;
        };

        mGetElement.getRawImage(0).color = new Color(1, 1, 1, 0);
    }

    public override void Refresh()
    {
        Singleton<EventManager>.Instance.DispatchEvent(EventID.BackgroundMusicClose);
        isPause = false;
        mGetElement.getGameObject(0).GetComponent<CanvasGroup>().alpha = 1;
        mGetElement.getRawImage(0).color = new Color(1, 1, 1, 0);
        // The data's text is the file stem, so data 12 loads AssetsPath +
        // "Memory/Resource/Movie/12.mp4".
        string s = data.ToString();
        mMediaPlayerCtrl.Load(ManagerScript.Instance.AssetsPath + "Memory/Resource/Movie/" + s + ".mp4");
    }

    void OnReady()
    {
        mMediaPlayerCtrl.Play();
        // Refresh left image 0 transparent, so it only becomes visible once playback has started.
        mGetElement.getRawImage(0).color = new Color(1, 1, 1, 1);
    }

    void OnVideoError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        Hide();
    }

    void OnEnd()
    {
        if (isPause)
        {
            // In full-screen mode, RawImage 1 fades to zero alpha over 2 seconds and then the page
            // hides.
            mGetElement.getRawImage(1).DOFade(0, 2).OnComplete(Hide);
        }
        else
        {
            var mUIMask = mGetElement.getGameObject(0).GetComponent<CanvasGroup>();
            // Tweens the CanvasGroup alpha of element 0 to 0 over 2 seconds. Refresh sets it back
            // to 1 for the next video.
            DOTween.To(() => mUIMask.alpha, x => mUIMask.alpha = x, 0, 2).OnComplete(Hide);
        }
    }

    public override void Hide()
    {
        base.Hide();
        mGetElement.getGameObject(0).SetActive(true);
        Singleton<EventManager>.Instance.DispatchEvent(EventID.BackgroundMusicOpen);
        mGetElement.getRawImage(0).texture = null;
        mGetElement.getRawImage(1).texture = null;
        mMediaPlayerCtrl.Stop();
        fullScreenRawImag.SetActive(false);
    }
}
