/*
 * Pairs an asset's name and type with the callback and arguments to run once it has loaded;
 * GetAbLoadedBean fills all four fields in one call.
 */
using System;

/// <summary>
/// A request waiting for its asset bundle to open.
/// </summary>
public class ABLoadedBean
{
    public string mAssetName;
    public Type mAssetType;
    public OnResourceLoaded mOnLoaded;
    public OnResourceLoadedArgs mOnLoadedArgs;

    /// <summary>
    /// No argument is checked, so a null is stored as given.
    /// </summary>
    public static ABLoadedBean GetAbLoadedBean(OnResourceLoaded onloaded, OnResourceLoadedArgs args, string assetName, Type assetType)
    {
        ABLoadedBean bean = new ABLoadedBean();
        bean.mOnLoaded = onloaded;
        bean.mOnLoadedArgs = args;
        bean.mAssetName = assetName;
        bean.mAssetType = assetType;
        return bean;
    }
}
