// Stand-in for Unity's Component, Behaviour and MonoBehaviour: scripts on objects, with coroutines, Invoke and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;
		internal bool awoken, started;
		public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }
		public Transform transform { get { return gameObjectField.transform; } }
		public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectField.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObjectField.GetComponentInParent<T>(); }
		public bool CompareTag(string tag) { return gameObjectField.tag == tag; }
		public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectField.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectField.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value = null) { gameObjectField.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				if (gameObjectField != null && gameObjectField.activeInHierarchy && Frames.IsAwake(this))
					Frames.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return enabledField && gameObjectField.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Invocation> invokes;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			// A name with no such method returns null silently, where Unity logs an error.
			object result = Messages.Invoke(this, methodName, value, out bool found);
			return result is IEnumerator e ? Coroutines.Start(this, e, methodName) : null;
		}
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.routine == routine); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (invokes == null) invokes = new List<Invocation>();
			invokes.Add(new Invocation { methodName = methodName, due = Time.time + time, repeatRate = repeatRate });
			Frames.Track(this);
		}
		public void CancelInvoke() { if (invokes != null) invokes.Clear(); }
		public void CancelInvoke(string methodName) { if (invokes != null) invokes.RemoveAll(i => i.methodName == methodName); }
		public bool IsInvoking() { return invokes != null && invokes.Count > 0; }
		public bool IsInvoking(string methodName) { return invokes != null && invokes.Exists(i => i.methodName == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	internal class Invocation
	{
		internal string methodName;
		internal float due;
		internal float repeatRate;
	}
}
