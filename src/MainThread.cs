using System;
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// Runs work handed over from worker threads (downloads, file copies) on the main thread, where
/// the engine may be touched. Install creates the pump object, which drains the queue every frame.
/// </summary>
public class MainThread : MonoBehaviour
{
    private static MainThread instance;
    private static ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();

    public static void Install()
    {
        if (instance != null)
            return;
        GameObject obj = new GameObject("MainThread");
        DontDestroyOnLoad(obj);
        instance = obj.AddComponent<MainThread>();
    }

    /// <summary>
    /// Safe from any thread; the action runs in the next frame's Update.
    /// </summary>
    public static void RunOnMainThread(Action action)
    {
        actions.Enqueue(action);
    }

    void Update()
    {
        Action action;
        while (actions.TryDequeue(out action))
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
