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

    public void SetCount(ushort count)
    {
        _countText.text = count.ToString();
    }
}
