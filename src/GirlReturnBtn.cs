/*
 * Return button of the detail view. Press and release play button clips, and a click closes the
 * detail view and fades the card list back in.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GirlReturnBtn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{
    public Animation _animation;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    //按下放大
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    //按起变大
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    //点击移动
    public void OnPointerClick(PointerEventData eventData)
    {
        // During guide steps below 4, the guide is told to go back to card selection.
        if (Commons.Instance.byGuideStep < 4)
        {
            Commons.Instance.GuideCanvasScript.ReSelectGirl();
        }
        GirlPanel.Instance.StartGameObj.SetActive(false);
        GirlPanel.Instance.MoveGirlScript.gameObject.SetActive(false);
        GirlPanel.Instance.GirlAttributesScript.ReturnBtnObj.SetActive(false);
        // Relies on List_Girls being in card order, as CreateTheGirls builds it, to reshow the
        // card hidden when it was chosen.
        GirlPanel.Instance.GirlSetGirlsScript.List_Girls[GirlPanel.Instance.MoveGirlScript.byGirlOder].gameObject.SetActive(true);
        //恢复消失淡入
        GirlPanel.Instance.GirlSetGirlsScript.StartAlphaZero();
    }
    public void Click()
    {
       
    }
}
