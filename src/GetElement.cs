/*
 * Gives scripts indexed access to UI references assigned in the Inspector, grouped by type into
 * arrays. It also keeps a runtime store of object arrays under string keys, where the
 * parameterless-key methods use the key "acquiescent". Scripts fetch the single component on an
 * object and read elements by position, so the order of each array in the Inspector defines the
 * meaning of each index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Allows only one of these components per object, so GetComponent always finds the same store.
/// </summary>
[DisallowMultipleComponent]
public class GetElement : MonoBehaviour
{
    [SerializeField]
    RectTransform[] rectTransforms;

    [SerializeField]
    GameObject[] gameObjects;

    [SerializeField]
    Image[] uiImages;

    [SerializeField]
    RawImage[] uiRawImages;

    [SerializeField]
    Text[] uiTexts;

    [SerializeField]
    Button[] uiButtons;

    /// <summary>
    /// Nested GetElement components allow a lookup to step down through a hierarchy of prefabs.
    /// </summary>
    [SerializeField]
    GetElement[] uiGets;

    /// <summary>
    /// Created on first set, so every read checks it for null before use.
    /// </summary>
    Dictionary<string, object[]> ob;
    #region ob 组件存储
    public void setObject(params object[] _ob)
    {
        if (ob == null)
        {
            ob = new Dictionary<string, object[] >();
        }
        // Replaces the whole array under the default key and does not append to it.
        ob["acquiescent"] = _ob;
    }

    public void setObjectKey(string key, params object[] _ob)
    {
        if (ob == null)
        {
            ob = new Dictionary<string, object[]>();
        }
        ob[key] = _ob;
    }

    public object getObject(int iIndex)
    {
      return  getObjectKey("acquiescent", iIndex);
    }

    public object getObjectKey(string key,int iIndex)
    {
        // Returns null when the store, key or array is missing, when the index is at or past the
        // end, or when the element itself is null.
        if (ob == null || !ob.ContainsKey(key) || ob[key] == null )
        {
            return null;
        }

        if (iIndex >= ob[key].Length || ob[key][iIndex] == null)
        {
            return null;
        }
        return ob[key][iIndex];
    }

    public int getObjLength()
    {
        return getObjLengthKey("acquiescent");
    }
    public int getObjLengthKey(string key)
    {
        // Returns 0 when nothing has been stored under the key.
        if (ob == null || !ob.ContainsKey(key) )
        {
            return 0;
        }
        return ob[key].Length;
    }


    public void removeObj(string key)
    {
        removeObjKey("acquiescent");
    }
    public void removeObjKey(string key)
    {
        if (ob != null && ob.ContainsKey(key))
        {
            ob.Remove(key);
        }
    }
    #endregion



    #region 物体类型

    public RectTransform getRectTransform(int iIndex)
    {
        // Returns null when the array is unassigned or the index is at or past its length; the
        // other typed getters follow the same rule.
        if (rectTransforms == null || iIndex >= rectTransforms.Length)
        {
            return null;
        }
        return rectTransforms[iIndex];
    }

    public int getRectTransformLength()
    {
        return rectTransforms.Length;
    }

    public GameObject getGameObject(int iIndex)
    {
        if (gameObjects == null || iIndex >= gameObjects.Length)
        {
            return null;
        }
        return gameObjects[iIndex];
    }

    public int getGameObjectLength()
    {
        return gameObjects.Length;
    }

    public Image getImage(int iIndex)
    {
        if (uiImages == null || iIndex >= uiImages.Length)
        {
            return null;
        }
        return uiImages[iIndex];
    }

    public int getImageLength()
    {
        return uiImages.Length;
    }

    public RawImage getRawImage(int iIndex)
    {
        if (uiRawImages == null || iIndex >= uiRawImages.Length)
        {
            return null;
        }
        return uiRawImages[iIndex];
    }

    public int getRawImageLength()
    {
        return uiRawImages.Length;
    }

    public Text getText(int iIndex)
    {
        if (uiTexts == null || iIndex >= uiTexts.Length)
        {
            return null;
        }
        return uiTexts[iIndex];
    }

    public int getTextLength()
    {
        return uiTexts.Length;
    }

    public Button getButton(int iIndex)
    {
        if (uiButtons == null || iIndex >= uiButtons.Length)
        {
            return null;
        }
        return uiButtons[iIndex];
    }

    public int getButtonLength()
    {
        return uiButtons.Length;
    }

    public GetElement getGetElement(int iIndex)
    {
        if (uiGets == null || iIndex >= uiGets.Length)
        {
            return null;
        }
        return uiGets[iIndex];
    }

    public int getGetElementLength()
    {
        return uiGets.Length;
    }
    #endregion
}
