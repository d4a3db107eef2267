using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using Velravex.LaunchGate;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the player does (scene 0, logo, loading, title) with its own save folder.
public static class GameRun
{
	public static string NewSaveDir()
	{
		var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// `gateServer`: where the launch gate downloads its two documents (the data names the server stand-in's usual port).
	public static void ToTitle(string saveDir = null, string gateServer = null)
	{
		GameService.GameState = new GameState();
		Player.Boot(Player.FindRoot(), saveDir ?? NewSaveDir());
		if (gateServer != null)
		{
			var settings = Resources.Load<LaunchGateSettings>("Game/LaunchGateSettings");
			foreach (var (field, page) in new[] { ("_privacyPolicyLink", "/privacy-policy.html"), ("_termsOfServiceLink", "/terms-of-service.html") })
				typeof(LaunchGateSettings).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, gateServer + page);
		}
		Player.Wait(8f);
	}

	public static void ToBattle(string saveDir = null)
	{
		ToTitle(saveDir);
		Player.Run("tap TitleScreen.StartGame");
		Player.Wait(5f);
	}

	// Runs frames until `done` (an answer of the server stand-in, say) or fails after `seconds` of real time.
	public static void Until(Func<bool> done, double seconds = 20)
	{
		var end = DateTime.UtcNow.AddSeconds(seconds);
		while (!done()) { Assert.True(DateTime.UtcNow < end, "timed out"); Player.Frame(); Thread.Sleep(2); }
	}
}
