// Stand-in for Unity's UnityEngine.UI: graphics, texts, images, buttons, toggles, sliders, input fields, scroll rects, layouts.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity, nothing here draws, lays out, clips or tints. Clicks, toggles, sliders, typed
	/// input and scroll dragging still run their events, and layout and mask types only hold their
	/// settings.
	/// </summary>
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	public class Font : Object { }

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public virtual void SetNativeSize() { }
		public void SetAllDirty() { }
		/// <summary>
		/// Unity fades the CanvasRenderer alpha over the duration and leaves color alone. Here
		/// color's alpha is set at once, and duration and ignoreTimeScale are ignored.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public bool supportRichText = true, resizeTextForBestFit;
		public float lineSpacing = 1f;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
		// No font metrics here: one character is fontSize wide and a line is fontSize high.
		public float preferredWidth { get { return (text ?? "").Length * fontSize; } }
		public float preferredHeight { get { return ((text ?? "").Split('\n').Length) * fontSize * lineSpacing; } }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public FillMethod fillMethod;
		public float fillAmount = 1f;
		public bool preserveAspect, fillClockwise = true;
		public int fillOrigin;
		public override void SetNativeSize()
		{
			Sprite s = overrideSprite ?? sprite;
			if (s != null) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
		public override void SetNativeSize()
		{
			if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
		}
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public bool interactable = true;
		public Transition transition = Transition.ColorTint;
		public SpriteState spriteState;
		public Graphic targetGraphic;
		// As the editor sets it: the Graphic on the same object unless another is given.
		public Image image { get { return (targetGraphic ?? GetComponent<Graphic>()) as Image; } set { targetGraphic = value; } }
		/// <summary>
		/// Empty here, so no transition runs. Unity applies the colour tint or sprite swap on press
		/// and release.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		public ToggleGroup group;
		bool on;
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				// Unity switches off every toggle registered with the group. Here only toggles
				// under the group's parent, or under the group itself when it has no parent, are
				// found.
				if (on && group != null)
					foreach (Toggle other in group.transform.parent == null ? group.GetComponentsInChildren<Toggle>() : group.transform.parent.GetComponentsInChildren<Toggle>())
						if (other != this && other.group == group) other.isOn = false;
				onValueChanged.Invoke(on);
			}
		}
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			if (on && group != null && !group.allowSwitchOff) return;
			isOn = !on;
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue, maxValue = 1f;
		public bool wholeNumbers;
		/// <summary>
		/// Never moved or resized when value changes, unlike Unity's Slider.
		/// </summary>
		public RectTransform fillRect, handleRect;
		float current;
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
		public float normalizedValue
		{
			get { return maxValue == minValue ? 0 : (current - minValue) / (maxValue - minValue); }
			set { this.value = minValue + value * (maxValue - minValue); }
		}
	}

	public class InputField : Selectable
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnValidateInput onValidateInput;
		public int characterLimit;
		public ContentType contentType;
		public Text textComponent;
		public Graphic placeholder;
		public bool readOnly;
		public bool isFocused { get; private set; }
		string value = "";
		// Setting the text shows it in textComponent and reports the change through onValueChanged.
		public string text
		{
			get { return value; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == this.value) return;
				this.value = v;
				if (textComponent != null) textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { isFocused = false; }

		// What the player loop's `type` does: each character passes onValidateInput, then the edit ends.
		internal void Type(string typed)
		{
			isFocused = true;
			string result = "";
			foreach (char c in typed)
			{
				char added = onValidateInput != null ? onValidateInput(result, result.Length, c) : c;
				if (added != '\0') result += added;
			}
			text = result;
			isFocused = false;
			onEndEdit.Invoke(value);
		}
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true, vertical = true, inertia = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f, decelerationRate = 0.135f, scrollSensitivity = 1f;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public Vector2 velocity;
		// The position follows the content: 0 where the content's left (bottom) edge meets the view's, 1 where its right
		// (top) edge does; setting it moves the content.
		public Vector2 normalizedPosition
		{
			get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
			set
			{
				Vector2 old = normalizedPosition;
				SetNormalized(0, value.x);
				SetNormalized(1, value.y);
				if (normalizedPosition != old) onValueChanged.Invoke(normalizedPosition);
			}
		}
		public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { normalizedPosition = new Vector2(value, GetNormalized(1)); } }
		public float verticalNormalizedPosition { get { return GetNormalized(1); } set { normalizedPosition = new Vector2(GetNormalized(0), value); } }
		public void StopMovement() { velocity = Vector2.zero; }
		/// <summary>
		/// Empty, so velocity, inertia, decelerationRate and elasticity never move the content, as
		/// Unity does each frame.
		/// </summary>
		protected virtual void LateUpdate() { }
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		// A drag moves the content; unless the scroll is Unrestricted it stays over the whole view (an Elastic one's pull
		// past an edge springs back at once here).
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (content == null) return;
			float x = horizontal ? eventData.delta.x : 0, y = vertical ? eventData.delta.y : 0;
			content.anchoredPosition = content.anchoredPosition + new Vector2(x + Offset(0, x), y + Offset(1, y));
			onValueChanged.Invoke(normalizedPosition);
		}
		public virtual void OnEndDrag(PointerEventData eventData) { }

		// On one axis (0 x, 1 y), the view's lower edge and size and the content's in the view's space; a content smaller
		// than the view counts as the view's size, grown away from its pivot.
		void Bounds(int axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
		{
			RectTransform view = viewport != null ? viewport : transform as RectTransform;
			Rect viewRect = view.rect, contentRect = content.rect;
			Vector3 offset = content.position - view.position;
			viewMin = axis == 0 ? viewRect.xMin : viewRect.yMin;
			viewSize = axis == 0 ? viewRect.width : viewRect.height;
			contentMin = axis == 0 ? contentRect.xMin + offset.x : contentRect.yMin + offset.y;
			contentSize = axis == 0 ? contentRect.width : contentRect.height;
			if (contentSize < viewSize)
			{
				contentMin -= (viewSize - contentSize) * (axis == 0 ? content.pivot.x : content.pivot.y);
				contentSize = viewSize;
			}
		}
		float GetNormalized(int axis)
		{
			if (content == null) return 0;
			Bounds(axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize);
			if (contentSize <= viewSize) return viewMin > contentMin ? 1 : 0;
			return (viewMin - contentMin) / (contentSize - viewSize);
		}
		void SetNormalized(int axis, float value)
		{
			if (content == null) return;
			Bounds(axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize);
			float move = viewMin - value * (contentSize - viewSize) - contentMin;
			content.anchoredPosition = content.anchoredPosition + (axis == 0 ? new Vector2(move, 0) : new Vector2(0, move));
		}
		// How far the content, moved by delta, has to go back to cover the view.
		float Offset(int axis, float delta)
		{
			if (movementType == MovementType.Unrestricted) return 0;
			Bounds(axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize);
			float min = contentMin + delta, max = min + contentSize;
			if (min > viewMin) return viewMin - min;
			if (max < viewMin + viewSize) return viewMin + viewSize - max;
			return 0;
		}
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	/// <summary>
	/// These groups never position or size their children, unlike Unity's layout groups.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
		public TextAnchor childAlignment;
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing;
		public bool childForceExpandWidth = true, childForceExpandHeight = true, childControlWidth, childControlHeight;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		public Constraint constraint;
		public int constraintCount = 2;
	}

	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }
		public FitMode horizontalFit, verticalFit;
	}

	public class LayoutElement : UIBehaviour
	{
		public bool ignoreLayout;
		public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
	}

	public static class LayoutRebuilder
	{
		/// <summary>
		/// Both are empty, so no layout is ever computed.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}

	public class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance = new Vector2(1, -1);
	}
	public class Outline : Shadow { }
	/// <summary>
	/// Neither mask clips its children here, unlike Unity.
	/// </summary>
	public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
	public class RectMask2D : UIBehaviour { }
	public class GraphicRaycaster : UIBehaviour { }
	public class CanvasScaler : UIBehaviour { }
}
