using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Closes the unlock-day tip when it is tapped.
/// </summary>
public class MissionTipHide : MonoBehaviour, IPointerClickHandler
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData dataEvent)
    {
        MissionPanel.Instance.HideTip();
    }
}
