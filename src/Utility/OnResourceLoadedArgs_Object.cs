namespace Utility
{
    /// <summary>
    /// Callback arguments of UIResourceLoadMgr.LoadAsset.
    /// </summary>
    public class OnResourceLoadedArgs_Object : OnResourceLoadedArgs
    {
    }
}
