// Stand-in for the Unity player: builds the first scene from views.txt, runs frames, and turns typed commands into touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	// Commands, one a line: show | click NAME|PATH | type NAME|PATH TEXT | drag NAME|PATH X Y | key KEY | wait SECONDS | quit.
	// Each command but wait is followed by FramesAfterCommand frames (10, about 0.2 s of game time) so its results show.
	// A frame takes at least FrameMilliseconds of real time (the setting ENGINE_FRAME_MS, default 22, as on the device),
	// so replies from servers arrive in the game time they would take.
	public static class Player
	{
		internal static bool quitRequested;
		public static int FramesAfterCommand = 10;
		public static int FrameMilliseconds = int.TryParse(Environment.GetEnvironmentVariable("ENGINE_FRAME_MS"), out int ms) ? ms : 1000 / Frames.FramesPerSecond;
		public static bool Running { get; private set; }

		public static void Run(string[] args)
		{
			Start();
			string line;
			while (!quitRequested && (line = Console.In.ReadLine()) != null)
			{
				string output = Execute(line);
				if (output.Length > 0) Console.Out.Write(output);
				Console.Out.Flush();
			}
			Stop();
		}

		// Builds the first scene (the views.txt entry "scene", or the one named) and runs the first frames.
		public static void Start(string scene = "scene")
		{
			if (Running) Stop();
			Frames.Reset();
			Application.ResetPaths();
			quitRequested = false;
			Input.keyFrame = -1;
			Running = true;
			Views.LoadScene(scene);
			RunFrames(FramesAfterCommand);
		}

		// Quits as the device does: OnApplicationQuit, then every object is destroyed.
		public static void Stop()
		{
			if (!Running) return;
			Frames.Quit();
			Resources.Forget();
			Views.Forget();
			PlayerPrefs.Forget();
			Running = false;
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !quitRequested; i++)
			{
				DateTime start = DateTime.UtcNow;
				Frames.Step();
				int left = FrameMilliseconds - (int)(DateTime.UtcNow - start).TotalMilliseconds;
				if (left > 0) Thread.Sleep(left);
			}
		}

		// Runs one command and returns what it prints (show's listing, or a line saying what went wrong).
		public static string Execute(string command)
		{
			string[] words = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			string rest = words.Length > 1 ? words[1].Trim() : "";
			string output = "";
			switch (words[0])
			{
				case "show": return Show();
				case "quit": quitRequested = true; return "";
				case "wait":
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "wait needs seconds\n";
					RunFrames((int)Math.Round(seconds * Frames.FramesPerSecond));
					return "";
				case "click":
					output = Click(rest);
					break;
				case "type":
					output = Type(rest);
					break;
				case "drag":
					output = Drag(rest);
					break;
				case "key":
					if (!Enum.TryParse(rest, out KeyCode key)) return "key needs a key: key Escape\n";
					Input.key = key;
					Input.keyFrame = Time.frameCount + 1;
					break;
				default:
					return "unknown command " + words[0] + " (show, click, type, drag, key, wait, quit)\n";
			}
			RunFrames(FramesAfterCommand);
			return output;
		}

		// An active object by path (with '/') or by name, the first found depth-first from the scene's roots;
		// NAME#N is the N-th active object of that name (as listed by show), for rows made from one prefab.
		static GameObject Target(string nameOrPath)
		{
			int mark = nameOrPath.LastIndexOf('#');
			if (mark > 0 && int.TryParse(nameOrPath.Substring(mark + 1), out int nth))
			{
				string name = nameOrPath.Substring(0, mark);
				foreach (GameObject go in Frames.AllActive()) if (go.name == name && --nth == 0) return go;
				return null;
			}
			if (nameOrPath.Contains("/")) return GameObject.Find(nameOrPath);
			foreach (GameObject go in Frames.AllActive()) if (go.name == nameOrPath) return go;
			return null;
		}

		static string Click(string nameOrPath)
		{
			GameObject go = Target(nameOrPath);
			if (go == null) return "no active object " + nameOrPath + "\n";
			PointerEventData data = new PointerEventData(EventSystem.current) { position = go.transform.position, pressPosition = go.transform.position, pointerPress = go, pointerEnter = go, rawPointerPress = go };
			Input.mousePosition = go.transform.position;
			Input.pressed = go;
			Input.downFrame = Time.frameCount + 1;
			Input.upFrame = Time.frameCount + 2;
			foreach (IPointerDownHandler h in ExecuteEvents.Handlers<IPointerDownHandler>(go)) Handle(() => h.OnPointerDown(data));
			foreach (IPointerUpHandler h in ExecuteEvents.Handlers<IPointerUpHandler>(go)) Handle(() => h.OnPointerUp(data));
			foreach (IPointerClickHandler h in ExecuteEvents.Handlers<IPointerClickHandler>(go)) Handle(() => h.OnPointerClick(data));
			return "";
		}

		// A finger put down on the object, moved by (x, y) in steps of at most 10 units (one a frame), then lifted (no click).
		static string Drag(string rest)
		{
			string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			GameObject go = words.Length == 3 ? Target(words[0]) : null;
			if (go == null || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
				return "drag needs an active object and a move: drag NAME X Y\n";
			PointerEventData data = new PointerEventData(EventSystem.current) { position = go.transform.position, pressPosition = go.transform.position, pointerPress = go, pointerEnter = go, rawPointerPress = go, pointerDrag = go };
			foreach (IPointerDownHandler h in ExecuteEvents.Handlers<IPointerDownHandler>(go)) Handle(() => h.OnPointerDown(data));
			foreach (IBeginDragHandler h in ExecuteEvents.Handlers<IBeginDragHandler>(go)) Handle(() => h.OnBeginDrag(data));
			int steps = (int)Math.Max(1, Math.Ceiling(Math.Max(Math.Abs(x), Math.Abs(y)) / 10));
			for (int i = 0; i < steps; i++)
			{
				data.delta = new Vector2(x / steps, y / steps);
				data.position += data.delta;
				foreach (IDragHandler h in ExecuteEvents.Handlers<IDragHandler>(go)) Handle(() => h.OnDrag(data));
				Frames.Step();
			}
			foreach (IEndDragHandler h in ExecuteEvents.Handlers<IEndDragHandler>(go)) Handle(() => h.OnEndDrag(data));
			foreach (IPointerUpHandler h in ExecuteEvents.Handlers<IPointerUpHandler>(go)) Handle(() => h.OnPointerUp(data));
			return "";
		}

		static void Handle(Action action)
		{
			try { action(); } catch (Exception e) { Debug.LogException(e); }
		}

		static string Type(string rest)
		{
			int space = rest.IndexOf(' ');
			string name = space < 0 ? rest : rest.Substring(0, space);
			GameObject go = Target(name);
			InputField field = go == null ? null : go.GetComponentInChildren<InputField>();
			if (field == null) return "no active input field " + name + "\n";
			EventSystem.current.SetSelectedGameObject(field.gameObject);
			Handle(() => field.Type(space < 0 ? "" : rest.Substring(space + 1)));
			return "";
		}

		// The active objects, indented by depth: name, [game scripts, Button, Toggle state], the Text's or InputField's text,
		// and the picture an Image (its sprite) or RawImage (its texture) shows.
		public static string Show()
		{
			StringBuilder s = new StringBuilder();
			foreach (GameObject root in Frames.roots.ToArray()) Show(root, 0, s);
			return s.ToString();
		}

		static void Show(GameObject go, int depth, StringBuilder s)
		{
			if (!go.activeSelfField || go.destroyed) return;
			s.Append(' ', depth * 2).Append(go.name);
			List<string> marks = new List<string>();
			foreach (Component c in go.components)
			{
				if (c is Behaviour b && !b.enabledField) continue;
				if (c.GetType().Assembly != typeof(Object).Assembly || c is Button) marks.Add(c.GetType().Name);
				else if (c is Toggle t) marks.Add(t.isOn ? "Toggle on" : "Toggle off");
			}
			if (marks.Count > 0) s.Append(" [").Append(string.Join(", ", marks)).Append(']');
			Text text = go.GetComponent<Text>();
			InputField input = go.GetComponent<InputField>();
			if (input != null) s.Append(" input \"").Append(Escape(input.text)).Append('"');
			else if (text != null && text.enabled) s.Append(" \"").Append(Escape(text.text)).Append('"');
			Image image = go.GetComponent<Image>();
			RawImage raw = go.GetComponent<RawImage>();
			if (image != null && image.enabled && image.sprite) s.Append(" sprite \"").Append(Escape(image.sprite.name)).Append('"');
			if (raw != null && raw.enabled && raw.texture) s.Append(" texture \"").Append(Escape(raw.texture.name)).Append('"');
			s.Append('\n');
			foreach (Transform child in go.transform.children.ToArray()) Show(child.gameObject, depth + 1, s);
		}

		static string Escape(string text) { return (text ?? "").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\""); }
	}
}
