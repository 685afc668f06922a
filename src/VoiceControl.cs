/*
 * Plays sound effects and background music through two AudioSources created as children in Awake:
 * a non-looping one for effects and a looping one for music. Clips come from the m_AudioClips
 * array, from mp3 files read by the Load coroutines, or from ids that a VoiceConfig table maps to
 * file names. That table is loaded on first use and kept in a static field shared by all
 * instances. Commons.MusEffSwitch or Commons.MusicSwitch equal to 1 blocks effects or music. While
 * enabled, the component pauses and resumes music on the BackgroundMusicClose and
 * BackgroundMusicOpen events.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Utility;

/// <summary>
/// 音频播放管理
/// </summary>
public class VoiceControl : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// 音效Source
    /// </summary>
    private AudioSource mAudioSource;
    /// <summary>
    /// 背景音乐Source
    /// </summary>
    private AudioSource mBackGroundAudioSource;
    /// <summary>
    /// 声音配置数据
    /// </summary>
    private static Dictionary<string, VoiceConfig> mVoiceConfigDir;
    /// <summary>
    /// 声音资源路径
    /// </summary>
    public string resPath = "VoiceChat/DateVoice";
    /// <summary>
    /// 批量资源
    /// </summary>
    public AudioClip[] m_AudioClips;
    /// <summary>
    /// 是否跳入后台
    /// </summary>
    private bool isBackground;
    #endregion 

    #region 内置函数
    /// <summary>
    /// Both sources must exist before any play method runs, because PlayEffect and PlayBackGround
    /// use them without a null check.
    /// </summary>
    void Awake()
    {
        GameObject objBack = new GameObject("mBackGroundAudioSourceObj");
        objBack.transform.SetParent(transform, false);
        mBackGroundAudioSource = objBack.AddComponent<AudioSource>();

        GameObject objEffect = new GameObject("mAudioSourceObj");
        objEffect.transform.SetParent(transform, false);
        mAudioSource = objEffect.AddComponent<AudioSource>();

        if (mAudioSource)
        {
            // Effects play once, while a music clip keeps repeating until it is stopped, paused or
            // replaced.
            mAudioSource.loop = false;
            mAudioSource.playOnAwake = false;
        }

        if (mBackGroundAudioSource)
        {
            mBackGroundAudioSource.loop = true;
            mBackGroundAudioSource.playOnAwake = false;
        }
    }

    void OnEnable()
    {
        EventManager.Instance.AddEventListener(EventID.BackgroundMusicOpen, OnBackgroundMusicOpen);
        EventManager.Instance.AddEventListener(EventID.BackgroundMusicClose, OnBackgroundMusicClose);
    }

    void OnDisable()
    {
        EventManager.Instance.RemoveEventListener(EventID.BackgroundMusicOpen, OnBackgroundMusicOpen);
        EventManager.Instance.RemoveEventListener(EventID.BackgroundMusicClose, OnBackgroundMusicClose);
        // Disabling stops and clears the effect source but only pauses music, so the music clip
        // and position are kept.
        PauseVoice();
    }
    #endregion

    #region 自定义回调函数
    /// <summary>
    /// 后台回调
    /// </summary>
    /// <param name="obj"></param>
    void OnBackgroundMusicClose(params object[] obj)
    {
        // isBackground is set only if music was actually playing, so OnBackgroundMusicOpen resumes
        // only music that this event interrupted.
        if (mBackGroundAudioSource.isPlaying)
        {
            isBackground = true;
        }
        mBackGroundAudioSource.Pause();
    }

    /// <summary>
    /// 前台回调
    /// </summary>
    /// <param name="obj"></param>
    void OnBackgroundMusicOpen(params object[] obj)
    {
        if (isBackground)
        {
            mBackGroundAudioSource.Play();
        }
        // The flag is cleared in every case, so a second Open without a Close in between does
        // nothing.
        isBackground = false;
    }
    #endregion

    #region 自定义函数
    /// <summary>
    /// 根据索引播放声音
    /// </summary>
    /// <param name="mIndex">声音索引</param>
    public void PlayBackGroundByIndex(int mIndex)
    {
        if (Commons.MusicSwitch == 1)
            return;
        // A missing array or an index at or past the array length is ignored silently.
        if (m_AudioClips != null && mIndex < m_AudioClips.Length)
        {
            PlayBackGround(m_AudioClips[mIndex]);
        }
    }

    /// <summary>
    /// 播放音效声音
    /// </summary>
    /// <param name="mIndex"></param>
    public void PlayOneShotByIndex(int mIndex)
    {
        if (Commons.MusEffSwitch == 1)
            return;
        if (m_AudioClips != null && mIndex < m_AudioClips.Length)
        {
            PlayOneShot(m_AudioClips[mIndex]);
        }
    }


    /// <summary>
    /// 根据音频名播放声音
    /// </summary>
    /// <param name="resAudio">声音名字</param>
    public void Play(string resAudio)
    {
        //音效开关
        if (Commons.MusEffSwitch == 1)
            return;

        LogManager.Log("-------------------正在播放声音资源：" + resAudio);
        // Playback happens when the load coroutine finishes; if the file cannot be read the
        // callback is never called and nothing plays.
        StartCoroutine(Load(resAudio, (mClip) =>
        {
            PlayEffect(mClip);
        }));
    }


    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="resAudio"></param>
    public void PlayBackGroundMusic(string resAudio)
    {

        if (Commons.MusicSwitch == 1)
            return;

        LogManager.Log("--------开始播放背景音乐:" + resAudio);
        StartCoroutine(Load(resAudio, PlayBackGround));
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="resAudio"></param>
    public void PlayBackGroundMusic(string resAudio, string cresPath)
    {

        if (Commons.MusicSwitch == 1)
            return;

        LogManager.Log("--------开始播放背景音乐:" + resAudio);
        // Same as the one-argument overload, but reads from the folder cresPath instead of
        // resPath.
        StartCoroutine(Load(resAudio, cresPath, PlayBackGround));
    }

    /// <summary>
    /// 根据声音数据ID播放(DateVoice/vId.wav)
    /// </summary> vId已改，增加了一个json检索表，通过id索引到音效文件名，可兼容未来混淆后的id和各种奇葩名字
    /// <param name="vId"></param>
    public void PlayById(string vId)
    {
        // The config table is loaded only while the static dictionary is still null. Playback then
        // runs inside the LoadConfig callback, after the JSON text has been parsed into a map from
        // id to VoiceConfig.
        if (mVoiceConfigDir == null)
        {
            Singleton<StreetDataMgr>.Instance.LoadConfig("VoiceConfig", (texts) =>
            {
                mVoiceConfigDir = JsonMapper.ToObject<Dictionary<string, VoiceConfig>>(texts as string);
                PlayBy(vId);
            });
        }
        else
        {
            PlayBy(vId);
        }
    }

    /// <summary>
    /// 通过id播放
    /// </summary>
    /// <param name="vid"></param>
    void PlayBy(string vid)
    {
        if (mVoiceConfigDir.ContainsKey(vid))
        {
            //类型音效：1音乐 0音效
            VoiceConfig m_VoiceConfig = mVoiceConfigDir[vid];
            // Type 0 goes to the effect source and any other value to the looping music source,
            // and each branch checks its own switch.
            if (m_VoiceConfig.Type == 0)
            {
                if (Commons.MusEffSwitch == 1)
                    return;
                StartCoroutine(Load(m_VoiceConfig.VoiceName, PlayEffect));
            }
            else
            {
                if (Commons.MusicSwitch == 1)
                    return;
                StartCoroutine(Load(m_VoiceConfig.VoiceName, PlayBackGround));
            }
        }
        else
        {
            LogManager.LogError("----------VoiceConfig------------音效配置表中不存在ID:" + vid);
        }
    }

    /// <summary>
    /// 获取音效数据
    /// </summary>
    /// <param name="vid"></param>
    /// <returns></returns>
    VoiceConfig GetConfigData(string vid)
    {
        // Returns null for an unknown id after logging it, so callers must check the result.
        if (mVoiceConfigDir.ContainsKey(vid))
        {
            return mVoiceConfigDir[vid];
        }
        LogManager.LogError("----------VoiceConfig------------音效配置表中不存在ID:" + vid);
        return null;
    }

    /// <summary>
    /// 单次播放音效
    /// </summary>
    /// <param name="vid">声音ID</param>
    public void PlayOneShot(string vid)
    {
        if (Commons.MusEffSwitch == 1)
            return;
        if (mVoiceConfigDir == null)
        {
            Singleton<StreetDataMgr>.Instance.LoadConfig("VoiceConfig", (texts) =>
            {
                mVoiceConfigDir = JsonMapper.ToObject<Dictionary<string, VoiceConfig>>(texts as string);
                VoiceConfig m_VoiceConfig = GetConfigData(vid);
                if (m_VoiceConfig == null)
                    return;
                // This PlayOneShot method group binds to the AudioClip overload, so clips chosen
                // by id play overlapping on the effect source whatever their config Type.
                StartCoroutine(Load(m_VoiceConfig.VoiceName, PlayOneShot));
            });
        }
        else
        {
            VoiceConfig m_VoiceConfig = GetConfigData(vid);
            if (m_VoiceConfig == null)
                return;
            StartCoroutine(Load(m_VoiceConfig.VoiceName, PlayOneShot));
        }
    }

    /// <summary>
    /// 单次播放音效
    /// </summary>
    /// <param name="mClip"></param>
    private void PlayOneShot(AudioClip mClip)
    {
        if (mAudioSource)
        {
            // PlayOneShot lets clips overlap each other and any clip the effect source is already
            // playing.
            mAudioSource.PlayOneShot(mClip);
        }
    }

    /// <summary>
    /// 播放音效(vs连体)
    /// </summary>
    /// <param name="mClip"></param>
    void PlayEffect(AudioClip mClip)
    {
        // Unlike PlayOneShot, a new effect cuts off the current one, because the source holds a
        // single clip.
        if (mAudioSource.isPlaying)
        {
            mAudioSource.Stop();
            mAudioSource.clip = null;
        }
        mAudioSource.clip = mClip;
        mAudioSource.Play();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="mClip"></param>
    void PlayBackGround(AudioClip mClip)
    {
        // Starting new music replaces whatever music is playing; the new clip then loops.
        if (mBackGroundAudioSource.isPlaying)
        {
            mBackGroundAudioSource.Stop();
            mBackGroundAudioSource.clip = null;
        }
        mBackGroundAudioSource.clip = mClip;
        mBackGroundAudioSource.Play();
    }
    #endregion

    #region 功能函数

    /// <summary>
    /// 读取声音
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="cresPath"></param>
    /// <param name="mCallFun"></param>
    /// <returns></returns>
    private IEnumerator Load(string audio, string cresPath, VoiceOptionalSingleParams mCallFun = null)
    {
        string path = string.Empty;
        // Builds AssetsPath + folder + "/" + name + ".mp3" with no separator after AssetsPath,
        // e.g. folder "VoiceChat/DateVoice" and name "a" give
        // "<AssetsPath>VoiceChat/DateVoice/a.mp3", so AssetsPath must end with its own separator.
        path = string.Format("{0}{1}/{2}.mp3", ManagerScript.Instance.AssetsPath, cresPath, audio);
        WWW www_audio = new WWW(path);
        yield return www_audio;

        // On any load error the coroutine logs the error and ends without calling mCallFun.
        if (www_audio.error != null)
        {
            Debug.Log("--------本地没有资源----audioName:" + audio + "--------error:" + www_audio.error);
            yield break;
        }

        if (mCallFun != null)
        {
            mCallFun(www_audio.GetAudioClip());
        }
        // The clip is taken from the request and handed to the callback before the request is
        // disposed.
        www_audio.Dispose();

    }


    /// <summary>
    /// 读取声音
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="mCallFun"></param>
    /// <returns></returns>
    private IEnumerator Load(string audio, VoiceOptionalSingleParams mCallFun = null)
    {
        string path = string.Empty;
        // Same as the overload above, with resPath as the folder.
        path = string.Format("{0}{1}/{2}.mp3", ManagerScript.Instance.AssetsPath, resPath, audio);
        WWW www_audio = new WWW(path);
        yield return www_audio;

        if (www_audio.error != null)
        {
            Debug.Log("--------本地没有资源----audioName:" + audio + "--------error:" + www_audio.error);
            yield break;
        }

        if (mCallFun != null)
        {
            mCallFun(www_audio.GetAudioClip());
        }
        www_audio.Dispose();

    }

    #endregion

    #region 控制声音
    /// <summary>
    /// 停止声音
    /// </summary>
    public void StopVoice()
    {
        if (mAudioSource)
        {
            mAudioSource.Stop();
            mAudioSource.clip = null;
        }
        if (mBackGroundAudioSource)
        {
            mBackGroundAudioSource.Stop();
            mBackGroundAudioSource.clip = null;
        }
    }

    /// <summary>
    /// 暂停声音
    /// </summary>
    public void PauseVoice()
    {
        // Differs from StopVoice only for music: the music source keeps its clip and position,
        // while effects are still stopped and cleared.
        if (mAudioSource)
        {
            mAudioSource.Stop();
            mAudioSource.clip = null;
        }
        if (mBackGroundAudioSource)
        {
            mBackGroundAudioSource.Pause();
        }
    }
    #endregion


}
