// Stand-in for the Unity engine's scripting API, which can't run here: the objects, components,
// input, GUI and services the game's scripts call, plainly. No physics and no rendering; Engine.cs
// holds the part that loads scenes and calls the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object tests false, as a missing one does.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !ReferenceEquals(a, b);
		}

		public override bool Equals (object o) {
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		public static Object FindObjectOfType (Type type) {
			return Engine.live().SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// Copies a component's whole object, every component with it, and returns the copy's
		/// counterpart of the component.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Component source = (Component)original;
			GameObject copy = new GameObject(source.gameObject.name + "(Clone)") { tag = source.gameObject.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Object result = null;
			foreach (Component part in source.gameObject.components) {
				Component clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script) {
					script.awoken = script.started = false;
				}
				copy.components.Add(clone);
				if (part == source) {
					result = clone;
				}
			}
			return result;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public bool CompareTag (string tag) {
			return gameObject.tag == tag;
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent(type);
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver,
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		// A new object belongs to the loaded scene.
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return Engine.objects.Where(o => o.isBelow(this)).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		bool isBelow (GameObject ancestor) {
			return this == ancestor || (transform.parent != null && transform.parent.gameObject.isBelow(ancestor));
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.live().FirstOrDefault(o => o.tag == tag);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindWithTag(tag);
		}

		public void SendMessage (string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the named method on every component that has one, public or not.
		/// </summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component part in components.ToList()) {
				received |= Engine.call(part, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	/// <summary>
	/// Position and rotation are the object's own; a child does not follow its parent.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.live().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled && c.CompareTag("MainCamera")); }
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public Collider collider;
	}

	public class Texture2D : Object {
	}

	public class GUISkin : Object {
	}

	/// <summary>
	/// A screen overlay placed at its object's position taken as a fraction of the screen, moved by
	/// pixelInset; points count y up from the bottom.
	/// </summary>
	public class GUITexture : Behaviour {
		public Rect pixelInset;

		internal Rect screenRect {
			get { return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height); }
		}

		public bool HitTest (Vector3 screenPosition) {
			return screenRect.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 800;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode {
		Escape,
	}

	/// <summary>
	/// This frame's touches, y up, and key; Engine.frame sets them.
	/// </summary>
	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static KeyCode? key;
		public static Vector3 mousePosition;

		public static int touchCount {
			get { return touches.Count; }
		}

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		public static bool GetKeyDown (KeyCode code) {
			return key == code;
		}
	}

	/// <summary>
	/// Ints by key. Save writes them to the file named by the PLAYERPREFS variable, by default
	/// PlayerPrefs.txt in the working folder, and the first read of a run loads that file.
	/// </summary>
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> all {
			get {
				if (values == null) {
					values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue) {
			return all.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			all[key] = value;
		}

		public static void Save () {
			File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			values = new Dictionary<string, int>();
		}
	}

	public static class Application {
		public static bool isEditor;

		public static int loadedLevel {
			get { return Engine.level; }
		}

		public static string loadedLevelName {
			get { return Engine.scenes[Engine.level].name; }
		}

		public static int levelCount {
			get { return Engine.scenes.Count; }
		}

		public static void LoadLevel (int index) {
			Engine.next = index;
		}

		public static void LoadLevel (string name) {
			LoadLevel(Engine.scenes.FindIndex(s => s.name == name));
		}

		public static void OpenURL (string url) {
			Engine.print("OpenURL " + url);
		}

		public static void Quit () {
			Engine.print("Application.Quit");
			Engine.quitting = true;
		}
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get { return Environment.MachineName; }
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.print(message.ToString());
		}
	}

	/// <summary>
	/// Immediate-mode GUI: each control is recorded with its text and screen rect, and a button or
	/// slider reacts to this frame's tap when it lands inside that rect.
	/// </summary>
	public static class GUI {
		public static GUISkin skin;
		public static Color color;
		public static Matrix4x4 matrix;

		static Rect show (string kind, Rect r, string text) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			Rect screen = new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
			Engine.shown.Add(kind + " \"" + text + "\" " + screen);
			return screen;
		}

		public static void Label (Rect position, string text) {
			show("Label", position, text);
		}

		public static void Box (Rect position, string text) {
			show("Box", position, text);
		}

		public static bool Button (Rect position, string text) {
			return show("Button", position, text).Contains(Engine.click);
		}

		public static bool Button (Rect position, string text, string style) {
			return Button(position, text);
		}

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue) {
			Rect screen = show("Slider", position, value.ToString("0.#"));
			if (!screen.Contains(Engine.click)) {
				return value;
			}
			return leftValue + (Engine.click.x - screen.x) / screen.width * (rightValue - leftValue);
		}

		// The rect as given, and the turn that GUI.matrix puts on it.
		public static void DrawTexture (Rect position, Texture2D image) {
			Engine.shown.Add("Texture " + position + " angle " + matrix.angle);
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
			Vector3 one = new Vector3(1, 1, 1);
			GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.Euler(0, 0, angle), one) * Matrix4x4.TRS(new Vector3(-pivotPoint.x, -pivotPoint.y, 0), Quaternion.identity, one) * GUI.matrix;
		}
	}
}
