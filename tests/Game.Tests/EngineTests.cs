using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one player per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests : System.IDisposable
{
	public class Recorder : MonoBehaviour
	{
		/// <summary>
		/// Every Recorder and every test share this list, and only the constructor clears it.
		/// </summary>
		public static List<string> calls = new List<string>();
		void Awake() { calls.Add("Awake"); }
		void OnEnable() { calls.Add("OnEnable"); }
		void Start() { calls.Add("Start"); StartCoroutine(Waits()); }
		/// <summary>
		/// Update and LateUpdate are logged only once, so the log stays at five entries and the
		/// coroutine entries land at indexes 5 and 6.
		/// </summary>
		void Update() { if (!calls.Contains("Update")) calls.Add("Update"); }
		void LateUpdate() { if (!calls.Contains("LateUpdate")) calls.Add("LateUpdate"); }
		void OnDisable() { calls.Add("OnDisable"); }
		void OnDestroy() { calls.Add("OnDestroy"); }
		IEnumerator Waits()
		{
			yield return new WaitForSeconds(1);
			yield return Nested();
			calls.Add("done " + Time.frameCount);
		}
		IEnumerator Nested() { yield return null; calls.Add("nested " + Time.frameCount); }
	}

	public EngineTests()
	{
		Player.FrameMilliseconds = 0;
		Player.Start();
		// The list is cleared after Start, so it holds only what this test's objects record.
		Recorder.calls.Clear();
	}

	public void Dispose() { Player.Stop(); }

	[Fact]
	public void LifecycleCoroutinesAndDestroyAtEndOfFrame()
	{
		int first = Time.frameCount;
		GameObject go = new GameObject("R", typeof(Recorder));
		Player.RunFrames(2);
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate" }, Recorder.calls);
		Player.RunFrames(46);
		// After 2 + 46 frames, the nested coroutine has logged on frame first + 47, and the outer
		// one resumes one frame later, at first + 48.
		Assert.Equal(new[] { "nested " + (first + 47), "done " + (first + 48) }, Recorder.calls.GetRange(5, 2));
		Object.Destroy(go);
		// Destroy is deferred: the object still tests true until the frame ends.
		Assert.True(go);
		Player.RunFrames(1);
		Assert.True(go == null);
		Assert.Equal(new[] { "OnDisable", "OnDestroy" }, Recorder.calls.GetRange(Recorder.calls.Count - 2, 2));
	}

	[Fact]
	public void InvokeShowsChildrenAfterDelayAndDisableCancelsIt()
	{
		GameObject go = new GameObject("D");
		GameObject child = new GameObject("Child");
		child.transform.SetParent(go.transform);
		Delay delay = go.AddComponent<Delay>();
		Assert.False(child.activeSelf);
		Assert.True(delay.IsInvoking("DelayFunc"));
		Player.RunFrames(46);
		Assert.True(child.activeSelf);
		go.SetActive(false);
		go.SetActive(true);
		go.SetActive(false);
		Assert.False(delay.IsInvoking());
	}

	[Fact]
	public void SendMessageReachesPrivateMethod()
	{
		GameObject go = new GameObject("D");
		new GameObject("Child").transform.SetParent(go.transform);
		go.AddComponent<Delay>();
		go.SendMessage("DelayFunc");
		Assert.True(go.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void ViewPrefabInstantiatesWithRemappedReferencesAndWiredClick()
	{
		GameObject prefab = Resources.Load<GameObject>("Test/Heart");
		GameObject clone = Object.Instantiate(prefab);
		HeartDestroy heart = clone.GetComponent<HeartDestroy>();
		// The clone's _scoreText points at the clone's own child, not at the prefab's.
		Assert.Same(clone.transform.Find("_scoreText").GetComponent<UnityEngine.UI.Text>(), heart._scoreText);
		Assert.Same(GameObject.Find("Heart(Clone)/Label"), clone.transform.GetChild(0).gameObject);
		Assert.Contains("Heart(Clone) [HeartDestroy, Button]\n  Label \"tap\"", Player.Execute("show"));
		Player.Execute("click Heart(Clone)/Label");
		Assert.False(clone.activeSelf);
		// The click deactivated only the clone.
		Assert.True(prefab.activeSelf);
	}
}
