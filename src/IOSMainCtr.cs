using UnityEngine;

/// <summary>
/// ios中的支付控制类
/// </summary>
public class IOSMainCtr : MonoBehaviour
{
    /// <summary>
    /// iOS-苹果支付事务完成或者提示终止
    /// </summary>
    [HideInInspector]
    public bool bCanPayment = false;
    /// <summary>
    /// 结束事务id
    /// </summary>
    [HideInInspector]
    public string strTransactionId;
    /// <summary>
    /// 传递用户id；
    /// </summary>
    [HideInInspector]
    public string strUserName;

    /// <summary>
    /// 静态实例
    /// </summary>
    static private IOSMainCtr _instance;

    /// <summary>
    /// 能否购买状态
    /// </summary>
    public bool bCanPurcharse = true;

    /// <summary>
    /// 启动
    /// </summary>
    void Start()
    {
        // Instance stays null until Start runs, so code that reads it from another object's Awake
        // gets null.
        _instance = this;
        bCanPurcharse = true;

    }

    /// <summary>
    /// 每帧调用
    /// </summary>
    void Update()
    {


    }

    /// <summary>
    /// 账单分割
    /// </summary>
    /// <returns>The transaction.</returns>
    /// <param name="content">Content.</param>
    public string[] AZTransaction(string content)
    {
        // Splits on every comma without trimming. An empty string gives one empty element.
        return content.Split(',');

    }

    /// <summary>
    /// 找回票据api
    /// </summary>
    public void GetReceipt()
    {
    }

    /// <summary>
    /// 发起网络请求
    /// </summary>
    public void PostRecall(string content)
    {
    }

    /// <summary>
    /// 票据是否正常
    /// </summary>
    /// <returns><c>true</c>, if null was receipted, <c>false</c> otherwise.</returns>
    public bool ReceiptNull()
    {
        return false;
    }

    /// <summary>
    /// 删除本地票据
    /// </summary>
    public void DeleteFile()
    {
        // Sets the flag to 0 instead of deleting the key, so PlayerPrefs.HasKey still finds
        // "ReceiptSend".
        PlayerPrefs.SetInt("ReceiptSend", 0);
    }

    /// <summary>
    /// 完成事务
    /// </summary>
    /// <param name="transactionId">Transaction identifier.</param>
    public void FinishTransaction(string transactionId)
    {
    }

    /// <summary>
    /// 发起购买，防止连续调用
    /// </summary>
    public void Purchase(string productId)
    {
        if (!bCanPurcharse)
            return;
        // Cleared before connecting, so another tap while a purchase is pending returns early;
        // only the PurchaseError overloads set it back to true.
        bCanPurcharse = false;

        ShopConnect.Instance.StartConnect();
    }
    /// <summary>
    /// 如果购买失败的话 就给你弹出一个 错误框
    /// </summary>
    public void PurchaseError(string error)
    {
        // Turns purchasing back on so the player can retry after a failure.
        bCanPurcharse = true;

        ShopConnect.Instance.Cancel();

        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买失败：" + error, string.Empty, null, null, false);
    }

    /// <summary>
    /// 购买失败，恢复购买状态
    /// </summary>
    public void PurchaseError()
    {
        bCanPurcharse = true;

        ShopConnect.Instance.Cancel();
    }
    /// <summary>
    /// 静态实例
    /// </summary>
    public static IOSMainCtr Instance
    {
        get { return _instance; }
    }


}
