/*
 * Publishes scene-wide loading flags through static properties backed by the instance that Awake
 * stores. At startup it chooses the LogManager setup from those flags.
 */
using UnityEngine;

public class SceneChangeDebug : MonoBehaviour
{
    public static SceneChangeDebug m_instance;

    public bool LoadAssetBundlesV = true;
    public string VerStr = string.Empty;
    /// <summary>
    /// Reads through m_instance, so these static properties work only after Awake has run; before
    /// that they throw a NullReferenceException.
    /// </summary>
    public static bool LoadAssetBundles { get { return m_instance.LoadAssetBundlesV; } }

    //是否强制加载streamingassets中的资源
    public bool FoceStreamingLoadV = true;
    public static bool FoceStreamingResouceLoad { get { return m_instance.FoceStreamingLoadV; } }

    public bool isTestMode = false; //是否是本地测试

    private static SceneChangeDebug my;
    
    void Awake()
    {
        m_instance = this;
        
        // Test mode, or both loading flags set, selects device debug logging; any other
        // combination selects the Editor setup with the first two options off.
        if (isTestMode)
        {
            LogManager.Init(true, true, false, LogManager.LogDeviceType.DeviceDebug);

        }
        else
        {
            if (FoceStreamingResouceLoad && LoadAssetBundles)
            {
                LogManager.Init(true, true, false, LogManager.LogDeviceType.DeviceDebug);
            }
            else
            {
                LogManager.Init(false, false, false, LogManager.LogDeviceType.Editor);
            }
        }

    }

}
