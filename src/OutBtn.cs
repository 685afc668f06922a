/*
 * Opens the place-choice phone panel with the same click-then-hide-UI pattern as the other main
 * buttons. OnClick marks this button, sets PhonePlaceMainPanel.WitchOption to 1 and calls
 * GameMain.HideUI. The HideUI_Event subscription then calls OpenPanel, which acts only when marked
 * and always clears the mark.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class OutBtn : MonoBehaviour 
{
    /// <summary>
    /// 提示Img
    /// </summary>
    public Image _tipImg;
    private bool b_thisBtn;
    private GameObject Obj;
    void Start()
    {
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(CreateOut);

        StartCoroutine(Init());
    }
    void Update()
    {

    }

    public void OnClick()
    {
        if (GameMain.Instance.MainLock)
        {
            b_thisBtn = true;
            PhonePlaceMainPanel.WitchOption = 1;
            GameMain.Instance.HideUI();
        }
    }

    public void CreateOut()
    {
            OpenPanel();
    }

    private void OpenPanel()
    {
        if (b_thisBtn)
        {
            // Whether the panel exists is judged by its static Instance rather than by Obj; an
            // existing panel is reactivated and its StartAlpha called.
            if (PhonePlaceMainPanel.Instance == null)
            {
                UIResourceLoadMgr.LoadUIPanel("Phone/PlaceChooseCanvas",
                    (o, objs) =>
                    {
                        Obj = o as GameObject;
                        Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                        Obj.transform.localScale = Vector3.one;
                        Obj.transform.localPosition = Vector3.zero;
                    });
            }
            else
            {
                PhonePlaceMainPanel.Instance.gameObject.SetActive(true);
                PhonePlaceMainPanel.Instance.StartAlpha();
            }
        }
        b_thisBtn = false;
    }

    /// <summary>
    /// Waits frame by frame until GameMain, its role data and that data's BinaryData exist, in that
    /// order.
    /// </summary>
    private IEnumerator Init()
    {
        while (GameMain.Instance == null)
        {
            yield return null;
        }
        while (GameMain.m_RoleData == null)
        {
            yield return null;
        }
        while (GameMain.m_RoleData.BinaryData == null)
        {
            yield return null;
        }
    }

    /// <summary>
    /// 显示Tip
    /// </summary>
    public void ShowTip()
    {
        _tipImg.enabled = true;
    }
    /// <summary>
    /// 关闭Tip
    /// </summary>
    public void HideTip()
    {
        _tipImg.enabled = false;
    }
}
