using UnityEngine;

/// <summary>
/// A panel registered in UIResourceLoadMgr: its loaded prefab, and the instance once shown.
/// </summary>
public class LoadBeforehand
{
    public string name;
    public Object assetObject;
    /// <summary>
    /// Set when a show was asked for before the prefab arrived.
    /// </summary>
    public bool isLoadShow;
    public GameObject m_uiGameObject;
    public OnResourceLoadedParamsobject onloaded;
    public object[] args;

    public LoadBeforehand(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Makes the instance, named after the registered name so it can be found by it, and hands it
    /// to the waiting callback.
    /// </summary>
    public void LoadShow()
    {
        isLoadShow = false;
        m_uiGameObject = Object.Instantiate(assetObject) as GameObject;
        m_uiGameObject.name = name;
        if (onloaded != null)
        {
            if (args != null && args.Length > 0)
                onloaded.Invoke(m_uiGameObject, args);
            else
                onloaded.Invoke(m_uiGameObject);
        }
    }
}
