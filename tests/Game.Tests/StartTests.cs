/*
 * Starts a fresh save from the title into the tutorial battle and adds 123 coins. It then quits
 * and reopens the same save to check that the coin total survives the restart.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsFromLogoToBattleAndResumesTheSave()
	{
		var save = GameRun.NewSaveDir();
		GameRun.ToTitle(save);
		Assert.True(GameService.GameState.isGameCreated);
		Assert.Contains("Start Button [button]", Player.Run("screen"));

		Player.Run("tap TitleScreen.StartGame");
		Player.Wait(5f);
		Assert.True(GameService.GameState.isGameStarted);
		Assert.Equal(Land.LAND_TUTORIAL, GameService.LandsManager.ActiveLand.land);
		Assert.NotNull(Object.FindObjectOfType<BattleUI>());

		GameService.Vault.Add(123);
		var coins = GameService.Vault.Value;
		Player.Quit();

		GameRun.ToBattle(save);
		Assert.Equal(coins, GameService.Vault.Value);
	}
}
