using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 返回按钮
/// </summary>
public class MailReturnBtn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler {


    public Animation _animation;


    // Use this for initialization
    void Start () {

      
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        
        // Refresh the unread badge before closing so reads done in the panel are reflected on the
        // main menu.
        MainBtnsCtr.Instance.MailBtnScript.MailCount();

        MailPanel.Instance.JumpIn();
    }

    public void Click()
    {

        
    }
}
public class MailReturnEvent: MonoBehaviour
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
        GameMain.Instance.ShowUI();
        Commons.Instance.MemoryCollect();
        // Destroying the panel leaves MailPanel.Instance pointing at a destroyed object; callers
        // test it against null, which Unity reports as true after destruction.
        Destroy(MailPanel.Instance.gameObject);
    }

    public void JumpOver()
    {
    }

}
