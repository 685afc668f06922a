using UnityEngine;
using UnityEngine.UI;
public class UPGiftItem : MonoBehaviour
{
    public Image iconSprite;
    public Text countText;
    // Use this for initialization
    void Start()
    {
       
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// iconid is the sprite asset name to load; count is shown exactly as passed.
    /// </summary>
    public void SetItem(string iconid, string count)
    {
        UIResourceLoadMgr.LoadAsset_Sprite(iconid, null, iconSprite);
        countText.text = count;
    }
}
