// Stand-in for the Unity engine, not the engine: input, GUI drawn as text lines, sound as state,
// PlayerPrefs in memory, and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode { Escape, H }

	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Set by the host for the next frame.
	/// </summary>
	public static class Input {
		internal static List<KeyCode> Keys = new List<KeyCode>();
		internal static List<Touch> TouchList = new List<Touch>();

		public static Touch[] touches { get { return TouchList.ToArray(); } }
		public static int touchCount { get { return TouchList.Count; } }

		public static bool GetKeyDown(KeyCode key) {
			return Keys.Contains(key);
		}

		public static Touch GetTouch(int index) {
			return TouchList[index];
		}
	}

	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) {
			Host.Drawn.Add(text);
		}

		/// <summary>
		/// True in the frame after the host clicks inside its rect.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Host.Drawn.Add("[" + text + "]");
			return Host.ClickAt.HasValue && position.Contains(Host.ClickAt.Value);
		}

		/// <summary>
		/// A texture has no text to record.
		/// </summary>
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend) {
		}
	}

	public enum ScaleMode { StretchToFill }

	public class GUIStyle {
		public Font font;
	}

	public class GUISkin {
	}

	public class Font {
		public string name;

		public Font(string name) {
			this.name = name;
		}
	}

	public class Texture2D {
		public Texture2D(int width, int height) {
		}
	}

	public class AudioClip {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		/// <summary>
		/// Plays on a new object of its own, as the engine does.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject o = new GameObject("One shot audio");
			o.transform.position = position;
			AudioSource s = o.AddComponent<AudioSource>();
			s.clip = clip;
			s.Play();
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> Ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Ints[key] = value;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}
}
