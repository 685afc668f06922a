/*
 * Holds the currently selected settings tab and moves the shared selection frame. Each time it is
 * enabled, it shows or hides element 0 according to the login mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingBtns : MonoBehaviour
{
    public SettingInterface _nowBtn;
    public Transform SelectFrameTrans;
    private Vector3 mPos1 = new Vector3(0, -200f, 0);
    private Vector3 mPos2 = new Vector3(0, -300f, 0);
    public GetElement mGetElement;

    void OnEnable()
    {
        // PlayerPrefs returns 0 when "loginMode" was never saved, so that value decides the
        // default layout.
        LoginMode thisMode = (LoginMode)PlayerPrefs.GetInt("loginMode");
        // Visitors see element 0 placed at y -300; other modes hide it and place it at y -200.
        if (thisMode == LoginMode.visitor)
        {
            mGetElement.getGameObject(0).SetActive(true);
            mGetElement.getRectTransform(0).anchoredPosition = mPos2;
        }
        else {
            mGetElement.getGameObject(0).SetActive(false);
            mGetElement.getRectTransform(0).anchoredPosition = mPos1;
        }
    }

    public void SetSelectFramePosY(float posY)
    {
        // Only the world y changes; x and z keep the frame's current values.
        SelectFrameTrans.position = new Vector3(SelectFrameTrans.position.x,
            posY, SelectFrameTrans.position.z);
    }
}
