// Stand-in for the MediaPlayerCtrl video player plugin. There is no picture or sound here: a loaded
// video reports that it is ready on the next frame; once played it reports its first frame, and on
// the frame after that its end (OnEnd), through the component's own Update; a video lasts at least PlaySeconds of game
// time (setting ENGINE_VIDEO_SECONDS, default 0).
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_ERROR
    {
        MEDIAPLAYER_ERROR_UNKNOWN,
        MEDIAPLAYER_ERROR_NOT_FOUND
    }

    public delegate void VideoReady();
    public delegate void VideoEnd();
    public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);
    public delegate void VideoFirstFrameReady();

    public VideoReady OnReady;
    public VideoEnd OnEnd;
    public VideoError OnVideoError;
    public VideoFirstFrameReady OnVideoFirstFrameReady;

    /// <summary>
    /// The name given to the last Load; kept until the caller clears it.
    /// </summary>
    public string m_strFileName = string.Empty;

    public static float PlaySeconds = float.TryParse(System.Environment.GetEnvironmentVariable("ENGINE_VIDEO_SECONDS"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds) ? seconds : 0;

    private enum State { Empty, Loading, Ready, Playing, Paused, Ended }

    private State mState = State.Empty;
    private bool mPlayWhenReady;
    private bool mFirstFrameShown;
    private float mPlayedSeconds;

    public void Load(string strFileName)
    {
        m_strFileName = strFileName;
        mState = State.Loading;
        mPlayWhenReady = false;
        mFirstFrameShown = false;
        mPlayedSeconds = 0;
    }

    public void Play()
    {
        if (mState == State.Empty)
        {
            return;
        }
        if (mState == State.Loading)
        {
            mPlayWhenReady = true;
            return;
        }
        if (mState == State.Ended)
        {
            mFirstFrameShown = false;
            mPlayedSeconds = 0;
        }
        mState = State.Playing;
    }

    public void Pause()
    {
        if (mState == State.Playing)
        {
            mState = State.Paused;
        }
    }

    public void Stop()
    {
        mPlayWhenReady = false;
        if (mState != State.Empty)
        {
            mState = State.Ready;
        }
        mFirstFrameShown = false;
        mPlayedSeconds = 0;
    }

    public void UnLoad()
    {
        mState = State.Empty;
        mFirstFrameShown = false;
        mPlayedSeconds = 0;
    }

    public void Resize()
    {
    }

    /// <summary>
    /// The playing position in milliseconds.
    /// </summary>
    public int GetSeekPosition()
    {
        return (int)(mPlayedSeconds * 1000);
    }

    void Update()
    {
        if (mState == State.Loading)
        {
            mState = mPlayWhenReady ? State.Playing : State.Ready;
            if (OnReady != null)
            {
                OnReady();
            }
        }
        else if (mState == State.Playing)
        {
            mPlayedSeconds += Time.deltaTime;
            if (!mFirstFrameShown)
            {
                mFirstFrameShown = true;
                if (OnVideoFirstFrameReady != null)
                {
                    OnVideoFirstFrameReady();
                }
            }
            else if (mPlayedSeconds >= PlaySeconds)
            {
                mState = State.Ended;
                if (OnEnd != null)
                {
                    OnEnd();
                }
            }
        }
    }
}
