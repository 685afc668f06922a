// Stand-in for the Facebook SDK: FB.Init, FB.ActivateApp and FB.ShareLink. There is no Facebook here:
// Init marks the SDK initialised and calls its callback, activation logs nothing, and a share reaches
// no one: its link is printed on standard error and it calls back with a plain result (not cancelled, no
// error, no post id).
using System;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate<T>(T result);

public interface IShareResult
{
    bool Cancelled { get; }
    string Error { get; }
    string PostId { get; }
}

public static class FB
{
    public static bool IsInitialized { get; private set; }

    public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
    {
        IsInitialized = true;
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void ActivateApp()
    {
    }

    public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
    {
        Console.Error.WriteLine("facebook: shared {0} ({1}: {2})", contentURL, contentTitle, contentDescription);
        if (callback != null)
        {
            callback(new ShareResult());
        }
    }

    private class ShareResult : IShareResult
    {
        public bool Cancelled { get { return false; } }
        public string Error { get { return null; } }
        public string PostId { get { return null; } }
    }
}
