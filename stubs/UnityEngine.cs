/*
 * Stand-in for the Unity engine: only the members that the game's scripts, the other stand-ins,
 * the example host and the tests call. No rendering, no real physics, no audio: a frame calls the
 * scripts' messages by name, colliders are boxes, GUI calls are listed, and sounds, scene loads
 * and ads go to the log. Engine is the host's handle and no part of Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		public static Action<string> Log = Console.WriteLine;
		public static Vector2? click;
		public static bool quit;
		internal static string next;
		static List<(Object target, float at)> doomed = new List<(Object target, float at)>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour owner, IEnumerator routine, float at)>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			doomed.Clear(); routines.Clear(); touching.Clear(); drawn.Clear(); PlayerPrefs.DeleteAll();
			Input.held.Clear(); Input.released.Clear(); Input.axes.Clear(); Input.touchCount = 0; Input.acceleration = new Vector3();
			Time.time = 0; Time.timeScale = 1; AudioListener.pause = false; Application.loadedLevel = 0;
			Application.platform = RuntimePlatform.LinuxPlayer; click = null; next = null; quit = false;
		}

		public static void Load(string name)
		{
			next = null;
			foreach (GameObject g in objects.ToArray()) if (!g.kept) Kill(g);
			Application.loadedLevel = scenes.FindIndex(s => s.name == name);
			Log("scene " + name);
			scenes[Application.loadedLevel].build();
		}

		public static void Frame()
		{
			// Every frame lasts a fixed 1/60 s times timeScale, where Unity measures the real
			// frame time.
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			List<Component> fresh = Live().SelectMany(g => g.components).Where(c => !c.awoken).ToList();
			// Awake and Start both run here, in the first frame the object is active. Unity
			// instead calls Awake as soon as the component is added or its active object is
			// instantiated.
			foreach (Component c in fresh) { c.awoken = true; Call(c, "Awake"); }
			foreach (Component c in fresh) Call(c, "Start");
			Sweep();
			Collide();
			Send("Update");
			foreach (var r in routines.ToArray()) if (r.at <= Time.time) { routines.Remove(r); if (r.owner) Run(r.owner, r.routine); }
			Send("LateUpdate");
			drawn.Clear();
			Send("OnGUI");
			Sweep();
			if (next != null) Load(next);
			Input.released.Clear();
			click = null;
		}

		static List<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		static void Send(string method)
		{
			foreach (GameObject g in Live())
				foreach (Component c in g.components.ToArray()) if (c.awoken && g.activeInHierarchy) Call(c, method);
		}

		internal static void Call(Component c, string method, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0.001f)));
		}

		internal static void Doom(Object target, float t) { doomed.Add((target, Time.time + t)); }

		static void Sweep()
		{
			foreach (var d in doomed.ToArray()) if (d.at <= Time.time) { doomed.Remove(d); Kill(d.target); }
		}

		static void Kill(Object target)
		{
			target.gone = true;
			if (target is Component part) { part.gameObject.components.Remove(part); return; }
			GameObject g = (GameObject)target;
			objects.Remove(g);
			foreach (Component c in g.components) c.gone = true;
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
		}

		static void Collide()
		{
			List<Collider> bodies = Live().Select(g => g.GetComponent<Collider>()).Where(c => c).ToList();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					Collider ca = bodies[i], cb = bodies[j];
					GameObject a = ca.gameObject, b = cb.gameObject;
					Vector3 d = a.transform.position - b.transform.position, s = ca.size + cb.size;
					// Boxes are axis-aligned at the objects' positions, ignoring rotation, and any
					// two colliders get messages. Unity sends collision and trigger messages only
					// when one of the two has a Rigidbody.
					if (Math.Abs(d.x) * 2 >= s.x || Math.Abs(d.y) * 2 >= s.y || Math.Abs(d.z) * 2 >= s.z) { touching.Remove((a, b)); continue; }
					if (!touching.Add((a, b))) continue;
					if (ca.isTrigger || cb.isTrigger) { a.SendMessage("OnTriggerEnter", cb); b.SendMessage("OnTriggerEnter", ca); }
					else { a.SendMessage("OnCollisionEnter", new Collision { gameObject = b }); b.SendMessage("OnCollisionEnter", new Collision { gameObject = a }); }
				}
		}
	}

	public class Object
	{
		public string name;
		internal bool gone;

		public static implicit operator bool(Object o) { return (object)o != null && !o.gone; }
		public static bool operator ==(Object a, Object b) { return a ? (object)a == b : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object target, float t = 0) { if ((object)target != null) Engine.Doom(target, t); }
		/// <summary>
		/// Marks only this object, and a component argument throws InvalidCastException. Unity
		/// accepts a component and keeps the object's whole hierarchy across loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		/// <summary>
		/// Copies only the components, shallowly and without children, ignores the rotation and
		/// always makes the copy active. Unity copies the whole hierarchy, applies the rotation and
		/// keeps the original's active state.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			foreach (Component c in original.components)
			{
				Component part = (Component)c.MemberwiseClone();
				part.gameObject = copy;
				part.awoken = false;
				copy.components.Add(part);
			}
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; Engine.objects.Add(this); }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public bool CompareTag(string tag) { return this.tag == tag; }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
		/// <summary>
		/// With no receiver nothing happens here, where Unity by default logs an error.
		/// </summary>
		public void SendMessage(string method, object value = null) { foreach (Component c in components.ToArray()) Engine.Call(c, method, value); }
		public static GameObject Find(string name) { return Engine.objects.Find(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public void StartCoroutine(string method) { StartCoroutine((IEnumerator)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null)); }
	}

	public class Transform : Component
	{
		Vector3 at;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;

		public Vector3 position { get { return at; } set { Vector3 d = value - at; at = value; foreach (Transform c in children) c.position += d; } }
		public Transform parent { get { return up; } set { up?.children.Remove(this); up = value; up?.children.Add(this); } }
		/// <summary>
		/// Moves along world axes; Unity's Translate by default moves along the object's own
		/// rotated axes.
		/// </summary>
		public void Translate(Vector3 v) { position += v; }
		/// <summary>
		/// Adds to the Euler angles without wrapping them, where Unity reports eulerAngles between
		/// 0 and 360.
		/// </summary>
		public void Rotate(Vector3 v) { eulerAngles += v; }
		public void RotateAround(Vector3 axis, float angle) { eulerAngles += axis * angle; }
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { UpArrow, Escape }

	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount;
		public static Vector3 acceleration;
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		/// <summary>
		/// An axis that was never set gives 0 here; Unity throws for an axis that is not set up in
		/// its input settings.
		/// </summary>
		public static float GetAxis(string name) { axes.TryGetValue(name, out float v); return v; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static int loadedLevel;
		public static RuntimePlatform platform;
		public static void LoadLevel(int index) { Engine.next = Engine.scenes[index].name; }
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void Quit() { Engine.Log("quit"); Engine.quit = true; }
	}

	public static class Screen { public static int width, height, sleepTimeout; }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only, where Unity stores them on disk.
		/// </summary>
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public static bool Button(Rect r, string text, GUIStyle style = null) { Draw("Button", r, text); return Engine.click.HasValue && r.Contains(Engine.click.Value); }
		public static bool Button(Rect r, Texture image, GUIStyle style = null) { return Button(r, image ? image.name : "", style); }
		public static void Box(Rect r, string text, GUIStyle style = null) { Draw("Box", r, text); }
		public static void Box(Rect r, Texture image, GUIStyle style = null) { Draw("Box", r, image ? image.name : ""); }
		public static void DrawTexture(Rect r, Texture image) { Draw("Texture", r, image ? image.name : ""); }
		static void Draw(string kind, Rect r, string text) { Engine.drawn.Add(kind + " " + r + " " + text); }
	}

	public class GUIStyle { }
	public class GUISkin : Object { }
	public class GUIText : Component { public string text; }
	public class GUITexture : Component { public Rect pixelInset; public Color color; }

	public class Camera : Component
	{
		public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }
	}

	public class AudioClip : Object { }
	public static class AudioListener { public static bool pause; }

	public class AudioSource : Component
	{
		AudioClip sound;
		public float volume = 1, pitch = 1;
		public bool mute, loop, isPlaying;
		public AudioClip clip { get { return sound; } set { sound = value; isPlaying = false; } }
		public void Play() { isPlaying = true; if (!mute && !AudioListener.pause && volume > 0) Engine.Log("sound " + (clip ? clip.name : "") + " " + pitch.ToString("0.##")); }
		public void Stop() { isPlaying = false; }
	}

	public static class Mathf
	{
		internal static float Clamp01(float t) { return Math.Max(0, Math.Min(1, t)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpAngle(float a, float b, float t) { return a + (((b - a) % 360 + 540) % 360 - 180) * Clamp01(t); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	public struct Quaternion { public static readonly Quaternion identity; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return Math.Round(x) + "," + Math.Round(y) + "," + Math.Round(width) + "," + Math.Round(height); }
	}

	public class Texture : Object { }
	public class Material : Object { public Texture mainTexture; public Vector2 mainTextureOffset; }
	public class Renderer : Component { public Material material; }
	public class Rigidbody : Component { public bool useGravity = true; }
	public class Collider : Component { public bool isTrigger; public Vector3 size = new Vector3(1, 1, 1); }
	public class Collision { public GameObject gameObject; }
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
}
