// Stand-in for the part of the Unity engine that runs the scripts: the scene table, scene loading,
// the frame loop that calls Awake, Start, Update and OnGUI, and the delivery of input, pauses,
// quitting and contacts. The host program (the example) drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		public static int level = -1;
		public static int next = -1;
		public static List<GameObject> objects = new List<GameObject>();
		public static float step = 1 / 60f;
		public static int frameCount;
		public static bool quitting;

		/// <summary>
		/// What the GUI showed in the last frame, and where that frame's tap landed, in screen
		/// pixels with y down.
		/// </summary>
		public static List<string> shown = new List<string>();
		public static Vector2 click;

		public static void print (string line) {
			Console.WriteLine(line);
		}

		public static void addScene (string name, Action build) {
			scenes.Add((name, build));
		}

		/// <summary>
		/// Destroys the loaded scene's objects and builds the scene at index.
		/// </summary>
		public static void load (int index) {
			foreach (GameObject o in objects) {
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			next = -1;
			level = index;
			print("scene " + index + " " + scenes[index].name);
			scenes[index].build();
		}

		public static List<GameObject> live () {
			return objects.Where(o => o.activeInHierarchy).ToList();
		}

		static List<MonoBehaviour> scripts () {
			return live().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
		}

		/// <summary>
		/// Calls a method of the component by name, public or not, with the value if it takes
		/// one; false if it has no such method.
		/// </summary>
		public static bool call (Component target, string method, object value = null) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) {
				return false;
			}
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}

		/// <summary>
		/// One frame. Fingers are screen points with y down; the scripts see them as touches with
		/// y up, and the first that begins is also the GUI's tap. A LoadLevel takes effect at the
		/// end of the frame.
		/// </summary>
		public static void frame (IEnumerable<Touch> fingers, KeyCode? key) {
			frameCount++;
			Time.deltaTime = step;
			Time.time = frameCount * step;
			Input.touches = fingers.Select(f => new Touch { position = new Vector2(f.position.x, Screen.height - f.position.y), phase = f.phase }).ToList();
			Input.key = key;
			Touch[] began = fingers.Where(f => f.phase == TouchPhase.Began).ToArray();
			click = began.Length > 0 ? began[0].position : new Vector2(float.NaN, float.NaN);
			foreach (MonoBehaviour s in scripts().Where(s => !s.awoken)) {
				s.awoken = true;
				call(s, "Awake");
			}
			foreach (MonoBehaviour s in scripts().Where(s => !s.started)) {
				s.started = true;
				call(s, "Start");
			}
			scripts().ForEach(s => call(s, "Update"));
			shown.Clear();
			foreach (MonoBehaviour s in scripts()) {
				GUI.matrix = Matrix4x4.identity;
				GUI.color = new Color(1, 1, 1);
				GUI.skin = null;
				call(s, "OnGUI");
			}
			foreach (GUITexture t in live().SelectMany(o => o.components).OfType<GUITexture>().Where(t => t.enabled)) {
				Rect r = t.screenRect;
				shown.Add("GUITexture " + t.gameObject.name + " " + new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height));
			}
			if (Camera.main) {
				shown.Add("Camera " + Camera.main.gameObject.name);
			}
			if (next >= 0) {
				load(next);
			}
		}

		/// <summary>
		/// Sends a message, such as OnApplicationPause, to every running script.
		/// </summary>
		public static void message (string method, object value) {
			scripts().ForEach(s => call(s, method, value));
		}

		/// <summary>
		/// Tells both objects that they touch: OnTriggerEnter, OnTriggerExit or OnCollisionEnter,
		/// each with the other's collider.
		/// </summary>
		public static void contact (string method, GameObject a, GameObject b) {
			foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) }) {
				Collider c = other.GetComponent<Collider>();
				object value = method == "OnCollisionEnter" ? new Collision { collider = c } : c;
				self.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
