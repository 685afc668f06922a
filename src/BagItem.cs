using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item view in the bag grid. index is the item's position in Bag_List; the bag replies
/// renumber it when an entry is removed.
/// </summary>
public class BagItem : MonoBehaviour
{
    [HideInInspector]
    public byte index;
    public Text _countText;
    /// <summary>
    /// The worn mark.
    /// </summary>
    public GameObject Equip;
    public GameObject ValueBack;

    /// <summary>
    /// At 0 the row goes: it leaves the grid's active children at once (the use reply renumbers
    /// them right after) and is destroyed at the end of the frame.
    /// </summary>
    public void SetCount(ushort count)
    {
        _countText.text = count.ToString();
        if (count == 0)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 选中
    /// </summary>
    public void OnClick()
    {
        BagMain.Instance.SelectItem = this;
    }
}
