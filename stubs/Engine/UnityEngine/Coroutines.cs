// Stand-in for Unity's coroutine scheduler and message calls (SendMessage, Invoke, lifecycle methods by name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingFor;
		internal float resumeAt;
		internal int yieldedFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName = null)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			all.Add(co);
			Resume(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in all.ToArray())
				if (co.owner == (object)owner && which(co)) { co.done = true; all.Remove(co); }
		}

		static void Resume(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || co.done) { co.done = true; all.Remove(co); return; }
			object current = co.routine.Current;
			co.yieldedFrame = Time.frameCount;
			if (current is IEnumerator nested && !(current is CustomYieldInstruction)) current = Start(co.owner, nested);
			if (current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
			co.waitingFor = current;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitingFor)
			{
				case WaitForSeconds _: return Time.time + 1e-4f >= co.resumeAt;
				case Coroutine child: return child.done;
				case AsyncOperation op: return op.isDone;
				case WWW www: return www.isDone;
				case CustomYieldInstruction custom: return !custom.keepWaiting;
				// WaitForEndOfFrame falls through to this case, so it resumes on a later frame
				// rather than at the end of the current frame as in Unity.
				default: return Time.frameCount > co.yieldedFrame;
			}
		}

		internal static void Step()
		{
			foreach (Coroutine co in all.ToArray())
			{
				if (co.done) continue;
				// Only a destroyed owner ends its coroutines here. Unity also stops them when the
				// owner's game object is deactivated.
				if (co.owner.destroyed) { co.done = true; all.Remove(co); continue; }
				if (Ready(co)) Resume(co);
			}
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		// The first method of that name from the class up through its bases, public or not.
		internal static MethodInfo Find(Type type, string name, bool withoutParameters = false)
		{
			string key = type.FullName + ":" + name + withoutParameters;
			lock (cache)
			{
				if (cache.TryGetValue(key, out MethodInfo found)) return found;
				for (Type t = type; t != null && found == null && t != typeof(Object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= (withoutParameters ? 0 : 1) && !m.IsGenericMethodDefinition) { found = m; break; }
				cache[key] = found;
				return found;
			}
		}

		internal static object Invoke(object target, string name, object value, out bool found, bool withoutParameters = false)
		{
			MethodInfo method = Find(target.GetType(), name, withoutParameters);
			found = method != null;
			if (method == null) return null;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		// Calls the method by name; a method that returns IEnumerator runs as a coroutine.
		internal static bool Call(Component target, string name, object value, bool startCoroutine = true, bool withoutParameters = false)
		{
			object result = Invoke(target, name, value, out bool found, withoutParameters);
			if (startCoroutine && result is IEnumerator e && target is MonoBehaviour m) Coroutines.Start(m, e, name);
			return found;
		}
	}
}
