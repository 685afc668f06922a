// Stand-in for Unity's UnityEngine.Object: the base of every engine object (implicit bool, destroyed == null, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string nameField;
		// A component is named as its object.
		public string name
		{
			get { return this is Component c && !ReferenceEquals(c.gameObjectField, null) ? c.gameObjectField.nameField : nameField; }
			set { if (this is Component c && !ReferenceEquals(c.gameObjectField, null)) c.gameObjectField.nameField = value; else nameField = value; }
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? ReferenceEquals(this, other) : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		/// <summary>
		/// This is a hash code, which two objects can share. Unity's instance ID is unique among
		/// the loaded objects.
		/// </summary>
		public int GetInstanceID() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Frames.QueueDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) Frames.DestroyNow(obj); }
		/// <summary>
		/// This does nothing here. Unity keeps the object alive when another scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			// Only components are matched here, so asking for typeof(GameObject) gives null.
			// Unity's FindObjectOfType can also return an active GameObject.
			foreach (GameObject go in Frames.AllActive())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) return c;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Frames.AllActive())
				foreach (Component c in go.components)
					if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }
		/// <summary>
		/// worldPositionStays is ignored here, and the clone always keeps its local placement under
		/// the parent. Unity with true keeps the original's world position instead.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Awake and OnEnable have already run inside Clone, so they see the copied placement
			// and not this position and rotation. Unity places the clone before calling them.
			T clone = (T)Cloner.Clone(original, null);
			Transform t = Cloner.TransformOf(clone);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T clone = (T)Cloner.Clone(original, parent);
			Transform t = Cloner.TransformOf(clone);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	// Copies an object tree: each component is made fresh and gets the original's serialized fields, with references
	// that point inside the copied tree turned to the copies.
	internal static class Cloner
	{
		internal static Transform TransformOf(Object o) { return o is GameObject g ? g.transform : o is Component c ? c.transform : null; }

		internal static Object Clone(Object original, Transform parent)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject g ? g : original is Component c ? c.gameObject : null;
			if (source == null)
			{
				// An object that is neither a GameObject nor a Component is copied member by
				// member here, so its arrays and lists stay shared with the original. Unity copies
				// their serialized data.
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (parent != null) root.transform.SetParent(parent, false);
			else Frames.AddRoot(root);
			Frames.Activate(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name, false);
			to.tag = from.tag;
			to.layer = from.layer;
			to.activeSelf = from.activeSelf;
			if (parent != null) to.transform.AttachTo(parent);
			to.transform.CopyPlacement(from.transform);
			map[from] = to;
			map[from.transform] = to.transform;
			foreach (Component c in from.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = to;
				to.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in from.transform.children) CopyTree(child.gameObject, to.transform, map);
			return to;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				bool engine = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || Views.IsSerialized(field))
						field.SetValue(to, Remap(field.GetValue(from), map));
			}
		}

		internal static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value is Events.UnityEventBase e) return e.CopyWired(map);
			if (value is Dictionary<string, Events.UnityEvent> clips)
			{
				var copy = new Dictionary<string, Events.UnityEvent>();
				foreach (var pair in clips) copy[pair.Key] = (Events.UnityEvent)pair.Value.CopyWired(map);
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class UnityException : Exception { public UnityException(string message) : base(message) { } }
}
