using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads the main menu and plays the script named on the command
/// line, or standard input.
/// </summary>
public static class Program {
	public static void Main (string[] args) {
		Scenes.register();
		Engine.load(0);
		Player.run(args.Length > 0 ? File.OpenText(args[0]) : Console.In);
	}
}
