// The Unity player's part: boots scene 0, runs frames, and takes one command a line from standard input (see `help`).
using System;
using System.IO;
using UnityEngine.StandIn;

class Program
{
	static int Main(string[] args)
	{
		var root = Player.FindRoot();
		var save = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(root, ".save");
		float start = float.TryParse(Environment.GetEnvironmentVariable("PLAY_START_SECONDS"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 8f;
		System.Reflection.Assembly.Load("Game");
		Player.FrameSleepMs = int.TryParse(Environment.GetEnvironmentVariable("PLAY_FRAME_SLEEP_MS"), out var ms) ? ms : 1; // lets network replies arrive in step
		Player.Boot(root, save);
		Player.Wait(start); // the logo and the loading run before the first command
		bool piped = Console.IsInputRedirected;
		while (!Player.QuitRequested)
		{
			if (!piped) Console.Write("> ");
			var line = Console.ReadLine();
			if (line == null) break;
			if (piped && line.Trim().Length > 0) Console.WriteLine("> " + line);
			var output = Player.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		Player.Quit();
		return 0;
	}
}
