// Stand-in for Unity's Transform and RectTransform: the parent/children tree; positions are plain stored values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, only position takes in the parents, by adding their positions. Rotation,
	/// lossyScale, the matrices and TransformPoint ignore parent rotation and scale.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentField;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentField; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentField != null) t = t.parentField; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.position + localPosition; }
			set { localPosition = parentField == null ? value : value - parentField.position; }
		}
		/// <summary>
		/// Unity combines this with every parent's rotation; here the world rotation is the local
		/// one.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		public Vector3 lossyScale { get { return localScale; } }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.Translate(position); } }
		/// <summary>
		/// Both matrices are translations only, while Unity's also carry rotation and scale.
		/// </summary>
		public Matrix4x4 worldToLocalMatrix { get { return Matrix4x4.Translate(-position); } }
		public void Rotate(Vector3 eulerAngles) { localEulerAngles = localEulerAngles + eulerAngles; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
		public Vector3 TransformPoint(Vector3 point) { return position + point; }
		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentField) return;
			GameObject go = gameObject;
			bool wasActive = go.activeInHierarchy;
			bool wasInScene = go.isRoot || (parentField != null && parentField.InScene);
			Vector3 world = position;
			if (parentField != null) parentField.children.Remove(this);
			else Frames.RemoveRoot(go);
			parentField = null;
			if (parent != null) AttachTo(parent);
			else if (wasInScene) Frames.AddRoot(go);
			// Unity also keeps the world rotation and scale when worldPositionStays is set; here
			// only the position is kept.
			if (worldPositionStays) position = world;
			if (wasActive && !go.activeInHierarchy) Frames.Deactivate(go);
			else if (!wasActive && go.activeInHierarchy) Frames.Activate(go);
		}
		internal void AttachTo(Transform parent)
		{
			parentField = parent;
			parent.children.Add(this);
		}
		internal bool InScene { get { return root.gameObject.isRoot; } }

		internal virtual void CopyPlacement(Transform from)
		{
			localPosition = from.localPosition;
			localScale = from.localScale;
			localRotation = from.localRotation;
		}

		public int GetSiblingIndex() { return parentField == null ? 0 : parentField.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (parentField == null) return;
			List<Transform> list = parentField.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		// A child name or a path of child names ("A/B/C"), looked up among all children, active or not.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children) if (child.name == part) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentField) if (t == parent) return true;
			return false;
		}
		public void DetachChildren() { foreach (Transform child in children.ToArray()) child.SetParent(null); }
	}

	public sealed class RectTransform : Transform
	{
		public enum Edge { Left, Right, Top, Bottom }
		public enum Axis { Horizontal, Vertical }

		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = value + Vector2.Scale(sizeDelta, pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = min + Vector2.Scale(sizeDelta, pivot); }
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y);
			else sizeDelta = new Vector2(sizeDelta.x, size);
		}
		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
			float offset = inset + size / 2;
			if (edge == Edge.Left) anchoredPosition = new Vector2(offset, anchoredPosition.y);
			else if (edge == Edge.Right) anchoredPosition = new Vector2(-offset, anchoredPosition.y);
			else if (edge == Edge.Top) anchoredPosition = new Vector2(anchoredPosition.x, -offset);
			else anchoredPosition = new Vector2(anchoredPosition.x, offset);
		}
		internal override void CopyPlacement(Transform from)
		{
			base.CopyPlacement(from);
			if (from is RectTransform r) { sizeDelta = r.sizeDelta; anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; }
		}
	}
}
