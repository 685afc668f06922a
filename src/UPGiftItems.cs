using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ProtoMain;
public class UPGiftItems : MonoBehaviour
{
    /// <summary>
    /// Item slots of the gift popup, assigned in the Inspector.
    /// </summary>
    public UPGiftItem[] arr_UpGiftItem;
    // Use this for initialization
    void Start()
    {
       
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    
}
