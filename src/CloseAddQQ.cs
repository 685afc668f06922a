/*
 * Button that plays the Press and Normal clips on pointer down and up and, on click, scales
 * ScaleTrans up to 1.1 and then down to 0 before destroying FatherObj. The two phases chain
 * through InvokeRepeating every 0.02 s and share f_timer, and each phase cancels itself once
 * f_timer reaches 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CloseAddQQ : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public GameObject FatherObj;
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
        // The null checks let the button work with no Animation assigned.
        if (_animation != null)
            _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (_animation != null)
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
        // Each tick adds 0.08, so each phase takes 13 ticks, about 0.26 s. Lerp clamps the final
        // 1.04 to 1, so the scale lands exactly on its end value.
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
        if (f_timer >= 1f)
        {
            CancelInvoke("ScaleStep2");
            GameObject.Destroy(FatherObj);
        }
    }
}
