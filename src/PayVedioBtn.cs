using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Video pay button that plays the Press and Normal clips on pointer down and up. A click runs a
/// grow-to-1.1 and shrink-to-0 animation on ScaleTrans through two InvokeRepeating phases that
/// share f_timer. After the shrink, if MainBtnsCtr exists, it flags bIsGuildChange, calls
/// ITReturn's Return when one is set, and changes the shop panel. In every case it then hides the
/// main UI and destroys FahterObj.
/// </summary>
public class PayVedioBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public GameObject FahterObj;
    public Transform ScaleTrans;
    public Animation _animation;
    float f_timer;


    void Start()
    {

    }
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        StartScale();
    }

    public void Click()
    {
        
    }
    void StartScale()
    {
        f_timer = 0f;
        InvokeRepeating("ScaleStep1", 0f, 0.02f);
    }
    void ScaleStep1()
    {
        // At 0.08 per 0.02 s tick, this phase finishes on its 13th tick, where f_timer is 1.04.
        f_timer += 0.08f;
        ScaleTrans.localScale = new Vector3(Mathf.Lerp(1f, 1.1f, f_timer), Mathf.Lerp(1f, 1.1f, f_timer), 1f);
        if (f_timer >= 1f)
        {
            f_timer = 0f;
            InvokeRepeating("ScaleStep2", 0f, 0.02f);
            CancelInvoke("ScaleStep1");
        }
    }
    void ScaleStep2()
    {
        f_timer += 0.08f;
        ScaleTrans.localScale = new Vector3(Mathf.Lerp(1.1f, 0f, f_timer), Mathf.Lerp(1.1f, 0f, f_timer), 1f);
        // The threshold is 1.1, so the shrink runs 14 ticks to reach 1.12. The scale stays at 0
        // for one tick before the cleanup below.
        if (f_timer >= 1.1f)
        {
            CancelInvoke("ScaleStep2");
            if (MainBtnsCtr.Instance != null)
            {
                MainBtnsCtr.Instance.bIsGuildChange = true;
                if (MainBtnsCtr.Instance.ITReturn != null)
                {
                    MainBtnsCtr.Instance.ITReturn.Return();
                }
                MainBtnsCtr.Instance.ShopButton.ChangeShopPanel();
            }
            GameMain.Instance.HideUI();
            GameObject.Destroy(FahterObj);
        }
    }
}
