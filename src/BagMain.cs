using UnityEngine;
using UnityEngine.UI;
using ProtoLogin;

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

    void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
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
