/*
 * Plays press and release animations on a button, and a click opens a fixed web address in the
 * system browser via Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DataToGirl : MonoBehaviour , IPointerClickHandler , IPointerDownHandler , IPointerUpHandler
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

    public void Click()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Opening the address hands control to the platform's browser; the app does not wait for
        // or see any result.
        Application.OpenURL("http://www.baidu.com/");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
}
