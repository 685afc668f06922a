/*
 * Loads the current girl's phone portrait into the head image unless byOrder is 1, and opens the
 * phone panel from the load callback. The asset name is phone_ plus 1001 plus the girl order, so
 * order 2 gives phone_1003.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhonePepole : MonoBehaviour
{
    public PhoneInfo PhoneInfoScript;
    public RawImage _headImg;
    public Transform CallBtnTrans;
    public byte byOrder;
    private static OptionalSingleParams zt;

    private void Start()
    {
        this.SetHeadSprite();
    }

    public void SetHeadSprite()
    {
        if (this.byOrder == 1)
        {
            return;
        }
        string strPortraitName = string.Format("phone_{0}", 1001 + (int)Commons.Instance.byGirlOrder);
        UIResourceLoadMgr.LoadAsset_Texture(strPortraitName, new OptionalSingleParams(delegate
        {
            PhonePanel.Instance.Open();
            return ;
        }), this._headImg);
    }
}
