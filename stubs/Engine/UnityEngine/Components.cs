// Stand-in for Unity's built-in components: animation, audio, camera, canvas, particles and renderers (no pixels or sound).
using System.Collections.Generic;

namespace UnityEngine
{
	// Plays fire the animation events views.txt wires to the object (one frame later, as at a clip's end).
	public class Animation : Behaviour
	{
		internal Events.UnityEvent events = new Events.UnityEvent();
		internal Dictionary<string, Events.UnityEvent> clipEvents = new Dictionary<string, Events.UnityEvent>();
		public bool isPlaying { get; private set; }
		public bool playAutomatically = true;
		// An enabled Animation on an active object plays its default clip when it plays automatically.
		void OnEnable() { if (playAutomatically) Play(); }
		public bool Play() { return Play(""); }
		public bool Play(string animation)
		{
			isPlaying = true;
			Views.FireAnimationEvents(this, animation, () => isPlaying = false);
			return true;
		}
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// The clip name is ignored, so this is true while any play has not finished, whereas Unity
		/// answers for the named clip only.
		/// </summary>
		public bool IsPlaying(string name) { return isPlaying; }
	}

	public class Animator : Behaviour
	{
		internal Events.UnityEvent events = new Events.UnityEvent();
		internal Dictionary<string, Events.UnityEvent> clipEvents = new Dictionary<string, Events.UnityEvent>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		// An enabled Animator on an active object plays its default state (its events fire at the state's end).
		void OnEnable() { Play(""); }
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(int stateNameHash) { Play(stateNameHash.ToString(), -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Views.FireAnimationEvents(this, stateName, null); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetTrigger(string name) { Views.FireAnimationEvents(this, name, null); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true, mute;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Pause or Stop, while Unity clears it when a non-looping clip
		/// ends. PlayOneShot plays nothing and does not set it.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Any Camera found is returned, unlike Unity, which returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float orthographicSize = 5f;
		public float depth;
		/// <summary>
		/// No projection is done here: the ray points straight along z and positions come back as
		/// given, where Unity maps them through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0, 0, 1)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public bool overrideSorting;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true, interactable = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float duration = 1f;
		public Color startColor = Color.white;
		public float startLifetime = 1f;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider : Component { }
}
