using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays a script of input, one command a line, and prints what the screen shows whenever it
/// changes. Points are screen pixels with y down from the top.
/// </summary>
public static class Player {
	/// <summary>
	/// A finger from one point to another over its frames.
	/// </summary>
	class Finger {
		public Vector2 from;
		public Vector2 to;
		public int frames;
		public int age;

		public Touch touch () {
			float t = frames > 1 ? (float)age / (frames - 1) : 0;
			Vector2 at = new Vector2(Mathf.Lerp(from.x, to.x, t), Mathf.Lerp(from.y, to.y, t));
			TouchPhase phase = age == 0 ? TouchPhase.Began : age == frames - 1 ? TouchPhase.Ended : from.x == to.x && from.y == to.y ? TouchPhase.Stationary : TouchPhase.Moved;
			return new Touch { position = at, phase = phase };
		}
	}

	static List<Finger> fingers = new List<Finger>();
	static List<string> lastShown = new List<string>();

	/// <summary>
	/// Registers the scenes and loads the main menu, with no finger down.
	/// </summary>
	public static void start () {
		fingers.Clear();
		lastShown.Clear();
		Engine.quitting = false;
		Scenes.register();
		Engine.load(0);
	}

	public static void run (TextReader script) {
		string line;
		while ((line = script.ReadLine()) != null && command(line)) {
		}
	}

	/// <summary>
	/// Runs one command; false once the game has quit.
	/// </summary>
	public static bool command (string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : 0).ToArray();
		switch (w.Length == 0 ? "#" : w[0]) {
		case "screen":
			Screen.width = (int)n[0];
			Screen.height = (int)n[1];
			break;
		case "frames":
			for (int i = 0; i < n[0]; i++) {
				frame(null);
			}
			break;
		case "tap":
			press(new Vector2(n[0], n[1]), new Vector2(n[0], n[1]), 2);
			break;
		// The finger stays down for the next N frames, which the commands after it run, so it can
		// hold a pedal while another finger steers.
		case "hold":
			fingers.Add(new Finger { from = new Vector2(n[0], n[1]), to = new Vector2(n[0], n[1]), frames = (int)n[2] });
			break;
		case "drag":
			press(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), (int)n[4]);
			break;
		case "key":
			frame(Enum.Parse<KeyCode>(w[1]));
			break;
		case "enter":
			Engine.contact("OnTriggerEnter", find(w[1]), find(w[2]));
			break;
		case "exit":
			Engine.contact("OnTriggerExit", find(w[1]), find(w[2]));
			break;
		case "hit":
			Engine.contact("OnCollisionEnter", find(w[1]), find(w[2]));
			break;
		case "pause":
			Engine.message("OnApplicationPause", true);
			break;
		case "show":
			Transform t = find(w[1]).transform;
			Engine.print(w[1] + " at " + t.position + " turned " + t.rotation.eulerAngles);
			break;
		case "quit":
			Engine.quitting = true;
			break;
		}
		if (Engine.quitting) {
			Engine.message("OnApplicationQuit", null);
		}
		return !Engine.quitting;
	}

	// A live object of the loaded scene by name.
	static GameObject find (string name) {
		return Engine.live().First(o => o.name == name);
	}

	static void press (Vector2 from, Vector2 to, int frames) {
		Finger finger = new Finger { from = from, to = to, frames = frames };
		fingers.Add(finger);
		while (fingers.Contains(finger)) {
			frame(null);
		}
	}

	static void frame (KeyCode? key) {
		Engine.frame(fingers.Select(f => f.touch()).ToList(), key);
		fingers.ForEach(f => f.age++);
		fingers.RemoveAll(f => f.age >= f.frames);
		if (!Engine.shown.SequenceEqual(lastShown)) {
			Engine.print("frame " + Engine.frameCount + " at " + Time.time.ToString("0.00") + " s:");
			Engine.shown.ForEach(s => Engine.print("  " + s));
			lastShown = Engine.shown.ToList();
		}
	}
}
