using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The stand-in's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, with empty PlayerPrefs, and plays script lines, keeping what
/// they print. Points are for the 1280x800 screen.
/// </summary>
static class Play {
	public static string printed;

	public static void start (params string[] script) {
		Screen.width = 1280;
		Screen.height = 800;
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.DeleteAll();
		LevelManager.selectedVehicleIndex = 0;
		printed = "";
		capture(Player.start);
		lines(script);
	}

	public static void lines (params string[] script) {
		capture(() => Array.ForEach(script, line => Player.command(line)));
	}

	public static void capture (Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
			printed += output;
		}
	}

	// Start Game, then Accept on the bus select.
	public static void levelMenu (params string[] script) {
		start("tap 640 352", "frames 2", "tap 530 702", "frames 1");
		lines(script);
	}

	public static void level1 (params string[] script) {
		levelMenu("tap 47 130", "frames 2");
		lines(script);
	}

	public static int count (string text) {
		return printed.Split(text).Length - 1;
	}

	public static bool shows (string text) {
		return Engine.shown.Any(s => s.Contains(text));
	}

	public static T find<T> () where T : Component {
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static Transform at (string name) {
		return Engine.live().First(o => o.name == name).transform;
	}

	public static T field<T> (object o, string name) {
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// One frame with these fingers, y down.
	public static void frame (params Touch[] fingers) {
		capture(() => Engine.frame(fingers, null));
	}

	public static Touch finger (float x, float y, TouchPhase phase) {
		return new Touch { position = new Vector2(x, y), phase = phase };
	}
}
