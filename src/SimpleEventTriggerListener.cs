using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click-only relay for items inside scroll lists: GetListener returns the object's listener, adding one
/// the first time, and onPointerClick receives the clicked object.
/// </summary>
public class SimpleEventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onPointerClick;

    public static SimpleEventTriggerListener GetListener(GameObject go)
    {
        SimpleEventTriggerListener listener = go.GetComponent<SimpleEventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<SimpleEventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onPointerClick != null)
        {
            onPointerClick(gameObject);
        }
    }
}
