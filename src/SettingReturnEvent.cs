using UnityEngine;

public class SettingReturnEvent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Restores the main UI and then deactivates the whole settings panel.
    /// </summary>
    public void Click()
    {
        GameMain.Instance.ShowUI();

        Commons.Instance.MemoryCollect();

        SettingPanel.Instance.gameObject.SetActive(false);
    }

    public void JumpOver()
    {
    }
}
