using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ProtoLogin;
using ProtoBag;

/// <summary>
/// The bag panel: the grid of item views, the selected item and what is worn. bSendMsg is set while a
/// bag request waits for its reply; each (10,x) reply clears it.
/// </summary>
public class BagMain : MonoBehaviour
{
    public GameObject Grid;
    public Text _equipText;
    [HideInInspector]
    public BagItem SelectItem;
    [HideInInspector]
    public bool bSendMsg;

    static BagMain _instance;

    public static BagMain Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        CreateItems();
        ShowEquipInfo();

        // Guide step 84 goes on to the gift's steps once the bag shows.
        if (Commons.Instance.byGuideStep == 84)
            Commons.Instance.GuideCanvasScript.NextStep();
    }

    void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }

    /// <summary>
    /// One view per Bag_List entry, in list order, named after the item's id.
    /// </summary>
    void CreateItems()
    {
        GameObject ItemOne = Resources.Load("Bag/BagItem") as GameObject;
        List<Bag_Data> list = GameMain.m_RoleData.BinaryData.Bag_List;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = Instantiate(ItemOne) as GameObject;
            obj.name = list[i].id.ToString();
            obj.transform.SetParent(Grid.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            BagItem item = obj.GetComponent<BagItem>();
            item.index = (byte)i;
            item.SetCount(list[i].count);
            item.Equip.SetActive(list[i].equip == 1);
            item.ValueBack.SetActive(list[i].equip == 1);
        }
    }

    public void Use()
    {
        if (CanSend())
            Send(new CTS_Use { index = SelectItem.index }, Network_Bag.CTS_Use);
    }

    public void Sell()
    {
        if (CanSend())
            Send(new CTS_Sell { index = SelectItem.index }, Network_Bag.CTS_Sell);
    }

    public void PutOn()
    {
        if (CanSend())
            Send(new CTS_PutOn { index = SelectItem.index }, Network_Bag.CTS_PutOn);
    }

    public void GetOff()
    {
        if (CanSend())
            Send(new CTS_GetOff { index = SelectItem.index }, Network_Bag.CTS_GetOff);
    }

    /// <summary>
    /// An item is selected and no request waits for its reply.
    /// </summary>
    bool CanSend()
    {
        return !bSendMsg && SelectItem != null;
    }

    /// <summary>
    /// Sends a request for the selected item; bSendMsg stays set until its reply.
    /// </summary>
    void Send(ProtocolBuffer.IExtensible cts, Network_Bag sub)
    {
        bSendMsg = true;
        ManagerScript.Instance.m_ClientNetwork.Send(cts, (byte)Network_Cmd.Bag, (byte)sub);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        GameMain.Instance.ShowUI();
        Destroy(gameObject);
    }

    /// <summary>
    /// Shows how many of the bag's items are worn.
    /// </summary>
    public void ShowEquipInfo()
    {
        int count = 0;
        foreach (Bag_Data data in GameMain.m_RoleData.BinaryData.Bag_List)
        {
            if (data.equip == 1)
                count++;
        }
        _equipText.text = "已装备" + count + "件";
    }

    /// <summary>
    /// How many of the item the role holds.
    /// </summary>
    public static int GetPropDataById(int id)
    {
        int count = 0;
        foreach (Bag_Data data in GameMain.m_RoleData.BinaryData.Bag_List)
        {
            if (data.id == id)
                count += data.count;
        }
        return count;
    }
}
