/*
 * One reward slot: loads the sprite named by the icon id into the image and shows the count label
 * only for counts above 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailItem : MonoBehaviour
{
    public Image IconImg;
    public Text NumberTxt;
    public GameObject NumberObj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetItem(uint iconid, int count)
    {
        UIResourceLoadMgr.LoadAsset_Sprite(iconid.ToString(), null, IconImg);

        if (count > 1)
        {
            NumberTxt.text = count.ToString();
            NumberObj.SetActive(true);
        }
        else
        {
            NumberObj.SetActive(false);
        }
    }
}
