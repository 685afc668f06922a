// Stand-in for Unity's UnityEngine.Events: UnityEvent with runtime listeners and the calls wired in the editor (views.txt).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEventBase
	{
		// A wired call: a method by name on a component, with an optional constant argument.
		internal class Wired
		{
			internal Object target;
			internal string method;
			internal object argument;
			internal bool hasArgument;
		}

		internal readonly List<Wired> wired = new List<Wired>();
		internal readonly List<Delegate> listeners = new List<Delegate>();

		internal void AddWired(Object target, string method, object argument, bool hasArgument)
		{
			wired.Add(new Wired { target = target, method = method, argument = argument, hasArgument = hasArgument });
		}

		internal UnityEventBase CopyWired(Dictionary<Object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Wired w in wired)
				copy.AddWired(map.TryGetValue(w.target, out Object t) ? t : w.target, w.method, w.argument, w.hasArgument);
			return copy;
		}

		public int GetPersistentEventCount() { return wired.Count; }
		public string GetPersistentMethodName(int index) { return wired[index].method; }
		public void RemoveAllListeners() { listeners.Clear(); }

		protected void Send(params object[] args)
		{
			foreach (Wired w in wired.ToArray())
			{
				if (!w.target) continue;
				MethodInfo method = Messages.Find(w.target.GetType(), w.method);
				if (method == null) { Debug.LogError("Wired call has no method " + w.target.GetType().Name + "." + w.method); continue; }
				ParameterInfo[] parameters = method.GetParameters();
				object[] values = parameters.Length == 0 ? null : w.hasArgument ? new[] { w.argument } : args.Length > 0 ? new[] { args[0] } : new object[] { null };
				try { method.Invoke(w.target, values); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
			foreach (Delegate listener in listeners.ToArray())
			{
				try { listener.DynamicInvoke(args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		/// <summary>
		/// Removing a listener that was added twice takes out only the first copy here. Unity's
		/// RemoveListener takes out every matching call.
		/// </summary>
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { Send(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { Send(arg0); }
	}

	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { Send(arg0, arg1); }
	}
}

namespace UnityEngine.Sprites
{
	// Stand-in for Unity's sprite data helpers; no caller needs a member yet.
	public static class DataUtility { }
}
