using UnityEngine;
using UnityEngine.UI;

public class VipReturnEvent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Click()
    {
        // The main UI is restored only when bIsGuildChange is false. The panel closes either way.
        if (!MainBtnsCtr.Instance.bIsGuildChange)
        {
            GameMain.Instance.ShowUI();
        }
        Commons.Instance.MemoryCollect();
        VipPanel.Instance.gameObject.SetActive(false);
    }
    public void JumpOver()
    {

    }

}
