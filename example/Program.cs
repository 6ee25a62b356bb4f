using System;
using System.IO;

/// <summary>
/// The start: registers the scenes, loads the main menu and plays the script named on the command
/// line, or standard input.
/// </summary>
public static class Program {
	public static void Main (string[] args) {
		Player.start();
		Player.run(args.Length > 0 ? File.OpenText(args[0]) : Console.In);
	}
}
