/*
 * Pay button that plays the Press and Normal clips on pointer down and up. On click it scales
 * ScaleTrans up to 1.1 and then down to 0, through two chained InvokeRepeating phases that share
 * f_timer. When the shrink ends and MainBtnsCtr exists, it sets bIsGuildChange, calls ITReturn's
 * Return if there is one, and switches the shop panel. It then always hides the main UI and
 * destroys FahterObj.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PayNewPlayerPayBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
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
        // The grow phase reaches 1 after 13 steps of 0.08, and Lerp clamps 1.04 to 1.1.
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
        // This phase ends at 1.1 rather than 1, so it needs 14 steps (1.12). The zero scale is
        // held for one extra tick before teardown.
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
