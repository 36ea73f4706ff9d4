// Stand-in for the Unity engine, not the engine: objects, components, the frame loop, levels, and
// the host's controls. No rendering, physics simulation or asset loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's part beyond the engine's API: the levels, one frame at a time, and the player's
	/// input for the next frame.
	/// </summary>
	public static class Host {
		public const float FrameTime = 0.02f;
		public static List<(string name, Action build)> Levels = new List<(string name, Action build)>();
		public static List<string> Drawn = new List<string>();
		public static bool Quitted;
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static int PendingLevel = -1;
		internal static Vector2? ClickAt;

		public static void Reset() {
			PlayerPrefs.Ints.Clear();
			Input.Keys.Clear();
			Input.TouchList.Clear();
			ClickAt = null;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Quitted = false;
		}

		/// <summary>
		/// All objects go and the level is built anew; statics stay.
		/// </summary>
		public static void Load(int level) {
			Objects.Clear();
			PendingLevel = -1;
			Application.loadedLevel = level;
			Levels[level].build();
		}

		public static void Key(KeyCode key) {
			Input.Keys.Add(key);
		}

		public static void Touch(float x, float y) {
			Input.TouchList.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
		}

		public static void Release() {
			SetPhase(TouchPhase.Ended);
		}

		static void SetPhase(TouchPhase phase) {
			for (int i = 0; i < Input.TouchList.Count; i++)
				Input.TouchList[i] = new Touch { phase = phase, position = Input.TouchList[i].position };
		}

		public static void Click(float x, float y) {
			ClickAt = new Vector2(x, y);
		}

		/// <summary>
		/// The engine's order: Start for new components, Update, coroutines, OnGUI, then a pending
		/// level load.
		/// </summary>
		public static void Frame() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject o in Objects.ToArray())
				foreach (Component c in o.Components)
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in behaviours)
				if (!b.Started) {
					b.Started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in behaviours)
				Call(b, "Update", null);
			foreach (MonoBehaviour b in behaviours)
				b.RunCoroutines();
			Drawn.Clear();
			foreach (MonoBehaviour b in behaviours)
				Call(b, "OnGUI", null);
			Input.Keys.Clear();
			ClickAt = null;
			Input.TouchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			SetPhase(TouchPhase.Stationary);
			if (PendingLevel >= 0)
				Load(PendingLevel);
		}

		internal static void Call(Component c, string method, object arg) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
		}
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public Renderer renderer = new Renderer();
		internal List<Component> Components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.Objects.Add(this);
		}

		public static GameObject Find(string name) {
			return Host.Objects.Find(o => o.name == name);
		}

		public T GetComponent<T>() where T : Component {
			return (T)Components.Find(c => c is T);
		}

		/// <summary>
		/// Fills the null public fields as the engine's serializer would: arrays empty, GUIStyle new.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null) {
					if (f.FieldType.IsArray)
						f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType == typeof(GUIStyle))
						f.SetValue(c, new GUIStyle());
				}
			Components.Add(c);
			return c;
		}

		/// <summary>
		/// A message that no component handles is skipped silently in this stub, whereas Unity by
		/// default logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in Components.ToArray())
				Host.Call(c, methodName, value);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public string tag { get { return gameObject.tag; } }
		public string name { get { return gameObject.name; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		class Routine {
			public IEnumerator steps;
			public float wait;
		}

		internal bool Started;
		List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine) {
			Routine r = new Routine { steps = routine };
			routines.Add(r);
			Resume(r);
		}

		/// <summary>
		/// WaitForSeconds counts scaled time; any other yield waits one frame.
		/// </summary>
		internal void RunCoroutines() {
			foreach (Routine r in routines.ToArray())
				if ((r.wait -= Time.deltaTime) <= 0)
					Resume(r);
		}

		void Resume(Routine r) {
			if (!r.steps.MoveNext())
				routines.Remove(r);
			else
				r.wait = r.steps.Current is WaitForSeconds ? ((WaitForSeconds)r.steps.Current).seconds : 0;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		/// <summary>
		/// From the y angle alone.
		/// </summary>
		public Vector3 forward {
			get {
				double a = rotation.eulerAngles.y * Math.PI / 180;
				return new Vector3((float)Math.Sin(a), 0, (float)Math.Cos(a));
			}
		}
	}

	public class Renderer {
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>
		/// Unity gives the renderer its own copy of the shared material on first access. This stub
		/// returns the shared material itself, creating one only when none is set, so a colour set
		/// through it changes every renderer that shares it.
		/// </summary>
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } }
	}

	public class Material {
		public string name = "";
		public Color color = Color.white;
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	public struct ContactPoint {
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Camera : Component {
		public static Camera main {
			get {
				GameObject o = Host.Objects.Find(g => g.tag == "MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// A straight view: one world unit a pixel, from the screen's centre along forward.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0), transform.forward);
		}
	}

	public static class Physics {
		/// <summary>
		/// Each collider is a box at its transform's position, as large as its scale; the nearest
		/// one hit wins.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject o in Host.Objects) {
				if (o.GetComponent<Collider>() == null)
					continue;
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					float c = o.transform.position[i], h = Mathf.Abs(o.transform.localScale[i]) / 2;
					float p = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						if (Mathf.Abs(p - c) > h)
							far = -1;
						continue;
					}
					float t1 = (c - h - p) / d, t2 = (c + h - p) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < best) {
					best = near;
					hit.transform = o.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) {
			Host.PendingLevel = index;
		}

		public static void LoadLevel(string name) {
			LoadLevel(Host.Levels.FindIndex(l => l.name == name));
		}

		public static void Quit() {
			Host.Quitted = true;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s scaled by timeScale, unlike Unity, where deltaTime is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 600 and writable in this stub, while Unity reports the real window size
		/// through read-only properties.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}
}
