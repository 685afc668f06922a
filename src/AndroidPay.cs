using UnityEngine;
using LitJson;

/// <summary>
/// The game's bridge to the store on Android. A purchase is handed to the device's Java side (the
/// player's activity); the store's answer for a paid order comes back through
/// UnitySendMessage("AndroidPay", "PayResult", json) and is sent to the game server (11,5), which
/// grants it and answers with the purchase state (11,7). UseCommodity then consumes the order.
/// </summary>
public class AndroidPay : MonoBehaviour
{
    AndroidJavaObject ajo;
    static AndroidPay _instance;

    public static AndroidPay Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject("AndroidPay");
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<AndroidPay>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void BuyCommodity(string payid)
    {
        if (null == ajo)
        {
            return;
        }
        ajo.Call("buyCommodity", payid);
    }

    public void UseCommodity(string productId)
    {
        if (null == ajo)
        {
            return;
        }
        ajo.Call("useCommodity", productId);
    }

    /// <summary>
    /// The store's answer for a paid order: {"signature":..., "originalJson":...}.
    /// </summary>
    void PayResult(string result)
    {
        JsonData jd = JsonMapper.ToObject(result);
        ProtoShop.CTS_BuyAndriodItem cts = new ProtoShop.CTS_BuyAndriodItem();
        cts.signature = (string)jd["signature"];
        cts.originalJson = (string)jd["originalJson"];
        cts.area = ManagerScript.Instance.area;
        ManagerScript.Instance.m_ClientNetwork.Send(cts, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_BuyAndriodItem);
    }
}
