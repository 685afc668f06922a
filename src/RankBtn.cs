/*
 * Plays the "Press" animation when the rank button is pressed and "Normal" when it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RankBtn : MonoBehaviour , IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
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
    }

    public void OnClick()
    {
    }
}
