// Stand-in for Unity's UnityEngine.EventSystems: the pointer event data, the handler interfaces and UIBehaviour.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped here, unlike Unity, which keeps it on the event
		/// data.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
		public GameObject selectedObject { get { return EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject; } }
		public bool used { get; private set; }
		public void Use() { used = true; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position, delta, pressPosition;
		public GameObject pointerPress, pointerEnter, pointerDrag, rawPointerPress;
		public int pointerId, clickCount = 1;
		public InputButton button;
		public bool dragging, eligibleForClick = true;
		public float clickTime;
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem made;
		// The scene's EventSystem; one is made on first use when the scene has none.
		public static EventSystem current
		{
			get
			{
				EventSystem found = FindObjectOfType<EventSystem>();
				if (found == null && !made) made = new GameObject("EventSystem").AddComponent<EventSystem>();
				return found ?? made;
			}
			// Assignments are ignored here, unlike Unity, where setting current changes the active
			// EventSystem.
			set { }
		}
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		/// <summary>
		/// This is true whenever the left mouse button is held, with no raycast. Unity instead
		/// checks whether a UI object lies under the pointer.
		/// </summary>
		public bool IsPointerOverGameObject() { return Input.GetMouseButton(0); }
		public bool IsPointerOverGameObject(int pointerId) { return IsPointerOverGameObject(); }
	}

	internal static class ExecuteEvents
	{
		// The handlers of type T on the object, or on the nearest parent that has one.
		internal static List<T> Handlers<T>(GameObject target) where T : class
		{
			List<T> found = new List<T>();
			for (Transform t = target.transform; t != null && found.Count == 0; t = t.parent)
				foreach (Component c in t.gameObject.components)
					if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) found.Add(handler);
			return found;
		}
	}
}
