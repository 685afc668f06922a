using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press feedback of a button: it shrinks while held and plays the button sound on click. Turned
/// off (enabled = false) on buttons that may not be used.
/// </summary>
public class AnimationAndSoundEffectTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (enabled)
        {
            transform.localScale = new Vector3(0.9f, 0.9f, 1);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (enabled)
        {
            MainAudioSources.Instance.PlayEffectSound(eButtons.bottonno);
        }
    }
}
