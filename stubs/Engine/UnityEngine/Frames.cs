// Stand-in for Unity's player loop internals: the scene's objects, the lifecycle calls and the frame steps.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Frames
	{
		internal const int FramesPerSecond = 45;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Component> toStart = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<MonoBehaviour> invoking = new HashSet<MonoBehaviour>();
		internal static readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();

		internal static void Reset()
		{
			roots.Clear(); toStart.Clear(); toDestroy.Clear(); invoking.Clear(); Coroutines.all.Clear();
			while (mainThread.TryDequeue(out Action a)) { }
			Time.Reset();
		}

		internal static void AddRoot(GameObject go)
		{
			if (go.isRoot) return;
			go.isRoot = true;
			roots.Add(go);
		}
		internal static void RemoveRoot(GameObject go)
		{
			go.isRoot = false;
			roots.Remove(go);
		}

		internal static IEnumerable<GameObject> AllActive()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Walk(root, found, true);
			return found;
		}
		internal static void Walk(GameObject go, List<GameObject> found, bool activeOnly)
		{
			if (activeOnly && !go.activeSelfField) return;
			found.Add(go);
			foreach (Transform child in go.transform.children) Walk(child.gameObject, found, activeOnly);
		}

		// GameObject.Find: a name, or a path ("A/B/C", a leading '/' anchors it at a root).
		internal static GameObject Find(string path)
		{
			bool anchored = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in AllActive())
			{
				if (go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!anchored || t.parent == null)) return go;
			}
			return null;
		}

		internal static bool IsAwake(Component c) { return c.awoken; }

		// A lifecycle message: only a method without parameters answers it.
		internal static void Call(Component c, string method) { Messages.Call(c, method, null, true, true); }

		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				toStart.Add(c);
			}
			if (!c.destroyed && (!(c is Behaviour b) || b.enabledField) && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		// The object (now active in the hierarchy) wakes or re-enables the components of its active subtree.
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			List<GameObject> objects = new List<GameObject>();
			Walk(go, objects, true);
			foreach (GameObject o in objects)
				foreach (Component c in o.components.ToArray()) Wake(c);
		}

		internal static void Deactivate(GameObject go)
		{
			List<GameObject> objects = new List<GameObject>();
			Walk(go, objects, true);
			foreach (GameObject o in objects)
				foreach (Component c in o.components.ToArray())
				{
					if (c is MonoBehaviour m) Coroutines.Stop(m, co => true);
					if (c.awoken && (!(c is Behaviour b) || b.enabledField)) Call(c, "OnDisable");
				}
		}

		internal static void Track(MonoBehaviour m) { invoking.Add(m); }

		internal static void QueueDestroy(Object obj, float delay)
		{
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				List<GameObject> objects = new List<GameObject>();
				Walk(go, objects, false);
				// Each object is gone (== null) once its own OnDestroy calls are done, as the ones after it see it.
				foreach (GameObject o in objects)
				{
					foreach (Component c in o.components.ToArray())
						if (c.awoken) Call(c, "OnDestroy");
					o.destroyed = true;
					foreach (Component c in o.components) { c.destroyed = true; if (c is MonoBehaviour m) invoking.Remove(m); }
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				RemoveRoot(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform does nothing here, with no message. Unity logs an error
				// that a Transform can't be destroyed and suggests destroying its GameObject
				// instead.
				if (c is Transform) return;
				if (c is MonoBehaviour m) { Coroutines.Stop(m, co => true); invoking.Remove(m); }
				if (c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabledField)) Call(c, "OnDisable");
				if (c.awoken) Call(c, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// One frame: Start, FixedUpdate (the fixed step runs once a frame), Update, Invoke (whatever the object's
		// active state, as Unity's), coroutines, LateUpdate, then the destroys that are due.
		internal static void Step()
		{
			Time.Advance();
			while (mainThread.TryDequeue(out Action action))
			{
				try { action(); } catch (Exception e) { Debug.LogException(e); }
			}
			foreach (Component c in toStart.ToArray())
			{
				if (c.destroyed) { toStart.Remove(c); continue; }
				if (!c.gameObject.activeInHierarchy || (c is Behaviour b && !b.enabledField)) continue;
				toStart.Remove(c);
				c.started = true;
				Call(c, "Start");
			}
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in AllActive())
				foreach (Component c in go.components)
					if (c is Behaviour b && c.started) live.Add(b);
			Run(live, "FixedUpdate");
			Run(live, "Update");
			foreach (MonoBehaviour m in new List<MonoBehaviour>(invoking))
			{
				if (m.destroyed || m.invokes == null) { invoking.Remove(m); continue; }
				foreach (Invocation i in m.invokes.ToArray())
				{
					if (i.due > Time.time) continue;
					if (i.repeatRate >= 0) i.due += Math.Max(i.repeatRate, 1f / FramesPerSecond);
					else m.invokes.Remove(i);
					Messages.Call(m, i.methodName, null, false);
				}
			}
			Coroutines.Step();
			Run(live, "LateUpdate");
			foreach (KeyValuePair<Object, float> pair in toDestroy.ToArray())
			{
				if (pair.Value > Time.time) continue;
				toDestroy.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		static void Run(List<Behaviour> live, string method)
		{
			foreach (Behaviour b in live)
				if (!b.destroyed && b.enabledField && b.gameObject.activeInHierarchy && Messages.Find(b.GetType(), method, true) != null)
					Call(b, method);
		}

		internal static void Quit()
		{
			foreach (GameObject go in AllActive())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) Call(c, "OnApplicationQuit");
			foreach (GameObject root in roots.ToArray()) DestroyNow(root);
			Reset();
		}
	}
}
