using System;
using System.IO;
using System.Threading;
using UnityEngine.StandIn;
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

	public static void ToTitle(string saveDir = null)
	{
		GameService.GameState = new GameState();
		Player.Boot(Player.FindRoot(), saveDir ?? NewSaveDir());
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
