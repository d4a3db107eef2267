using System;
using System.IO;
using System.Linq;
using AndroidStandIn;
using Assets.SimpleZip;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Jobs E1–E13: rewarded ads, timed and permanent bonuses, the ad shop, the wheel, quick-time events, offline production, quests.
public class BonusesAndAdsTests
{
	static string Tap(string name) => Player.Run("tap \"" + name + "\"");
	static bool Shown(string name) => Player.FindObject(name) != null;
	static int Gems => GameService.PremiumCurrencyVault.Value;
	static double Coins => GameService.Vault.Value;
	static double Dps => GameService.BattleSlotScratchVault.GetUnitsDps();

	static void Battle(string save = null)
	{
		CTAdManager.Fill = true;
		CTAdManager.Events.Clear();
		GameRun.ToBattle(save);
	}

	[Fact]
	public void RewardedAdRunsThroughTheSdkAndDoublesDpsAndWaves()
	{
		Battle();
		Player.Run("tap ChestCard.OnClick");
		Player.Wait(1);
		var dps = Dps;
		Tap("Boosts Tab");
		Tap("Timed Bonuses Shop/Ad Button");
		Assert.True(GameService.AdsManager.IsShowingAd);
		Player.Wait(1.5f);
		Assert.Equal(new[] { "rewarded 1001483 onShown", "rewarded 1001483 onReward", "rewarded 1001483 onClose" }, CTAdManager.Events.Where(e => e.StartsWith("rewarded")));
		Assert.False(GameService.AdsManager.IsShowingAd);
		Assert.Equal(1, GameService.GameStats.numberOfAdsWatched);
		Assert.InRange(GameService.DpsBonusController.GetTimedBonusSecondsRemaining(), 290, 300);
		Assert.Equal(2 * dps, Dps);
		Assert.EndsWith("x2\n", GameService.BonusPeriodsManager.GetAllBonusPeriodsString());
		Assert.InRange(Enumerable.Range(0, 30).Max(_ => { Player.Frame(); return BattleService.UnitSpawner.SpawnedEnemies.Count(e => e.IsAlive); }), 12, 16);

		CTAdManager.Fill = false;   // no ad to show: the button is not clickable and no ad starts
		Player.Wait(0.5f);
		Tap("Timed Bonuses Shop/Ad Button");
		Player.Wait(1.5f);
		Assert.Equal(1, GameService.GameStats.numberOfAdsWatched);
		Assert.DoesNotContain(CTAdManager.Events, e => e.StartsWith("rewarded") && e.EndsWith("onShowFailed"));
	}

	[Fact]
	public void GemsBuyTimedBoostUpToTheCapAndMilestonesPayOncePerCooldown()
	{
		Battle();
		var bonus = GameService.DpsBonusController;
		Player.Run("tap ChestCard.OnClick");
		Tap("Boosts Tab");
		Player.Wait(1);
		Tap("Timed Bonuses Shop/Gems Button");          // 0 gems: refused
		Assert.False(bonus.IsTimedBonusActive());
		GameService.PremiumCurrencyVault.Add(50);
		Tap("Timed Bonuses Shop/Gems Button");
		Player.Wait(0.5f);
		Assert.Equal(40, Gems);
		Assert.InRange(bonus.GetTimedBonusSecondsRemaining(), 890, 900);

		var coins = Coins;
		var reward = Dps * 60;                           // tier 0: DPS (boosted) x 60, unlocked at 3 minutes
		Tap("Rewards/Reward 0/Reward Button");
		Assert.InRange(Coins - coins, reward, reward + 50);   // + what the battle earns meanwhile
		Assert.False(Shown("Rewards/Reward 0"));
		coins = Coins;
		Tap("Rewards/Reward 2/Reward Button");           // needs 25 minutes: refused
		Assert.InRange(Coins - coins, 0, 50);

		for (int i = 0; i < 4; i++) { Tap("Timed Bonuses Shop/Gems Button"); Player.Wait(0.2f); }
		Assert.Equal(10, Gems);                          // 15+15+15+15 = the 60-minute cap; the 4th tap is refused
		Assert.InRange(bonus.GetTimedBonusSecondsRemaining(), 3590, 3600);
		Assert.Single(GameService.BonusPeriodsManager.rawBonusPeriods);

		var snap = bonus.TakeSnapshot();                 // the milestone cooldown (4 h) runs out
		snap.timedBonusRewardsTimestamp = NumberFormatter.DateToString(DateTime.Now);
		bonus.ApplySnapshot(snap);
		Player.Wait(0.5f);
		Assert.True(Shown("Rewards/Reward 0"));
		Assert.False(GameService.GameConfig.timedBonusRewards[0].wasRewardCollected);
	}

	[Fact]
	public void PermanentBonusTiersAreBoughtInOrderWithCoinsOrGems()
	{
		Battle();
		var perma = GameService.PermanentBonusesManager;
		Tap("Bonuses Tab");
		GameService.Vault.Add(49);
		Tap("Coins Button");                             // tier 0 costs 50: refused
		Assert.Equal(-1, perma.GetCurrentBonusTier());
		GameService.Vault.Add(1 + 150 + 400 + 1000 + 2500 + 5000);
		GameService.PremiumCurrencyVault.Add(10);
		for (int i = 0; i < 7; i++) { Tap(i == 3 ? "Gems Button" : "Coins Button"); Player.Wait(0.6f); }
		Assert.Equal(6, perma.GetCurrentBonusTier());
		Assert.InRange(Coins, 0, 100);                   // all paid (+ what the battle earns meanwhile)
		Assert.Equal(0, Gems);
		Assert.Equal(1.5f, GameService.DpsBonusController.GetCurrentDpsBonus());   // the last DPS tier replaces the first
		Assert.Equal(5f, perma.chestTimerReduction);
		Assert.Equal(1.25f, GameService.UnitVault.unitCostReductionMultiplier);
		Assert.Equal(0.2f, perma.offlineProductionBonus);
		Assert.Equal(1.5f, GameService.AoeManager.aoeBonusDamage);
		Assert.Equal(30 - 10, GameService.AoeManager.GetAoeCooldown());
		Assert.False(Shown("Coins Button") || Shown("Gems Button"));
	}

	[Fact]
	public void ShopGivesGemsForAdsWithACooldownBetweenItemsAndADailyReset()
	{
		Battle();
		var shop = GameService.ShopManager;
		Tap("Gems Tab");
		Tap("Iap Shop/Ad Button");
		Player.Wait(1.5f);
		Assert.Equal(5, Gems);
		Assert.Equal(1, shop.CurrentIndex);
		Assert.True(Shown("Reward Popup"));
		Tap("Reward Popup/Close Button");
		Player.Wait(0.5f);
		Assert.False(Shown("Reward Popup"));
		Assert.InRange(shop.GetNextItemCooldownTimeLeft(), 55, 60);           // minutesToNextItem: 1
		Assert.InRange(shop.GetDailyCooldownTimeLeft(), 24 * 3600 - 5, 24 * 3600);
		Assert.False(Shown("Iap Shop/Ad Button"));
		Assert.Contains("Timer Button", Tap("Iap Shop/Timer Button"));
		shop.BuyWithAd(shop.shopItems[1], null);          // on cooldown: refused
		Player.Wait(1.5f);
		Assert.Equal(5, Gems);

		shop.nextItemCooldownTimeStamp = DateTime.Now;     // the minute has passed
		Player.Wait(0.5f);
		Tap("Iap Shop/Ad Button");
		Player.Wait(1.5f);
		Assert.Equal(15, Gems);
		Assert.Equal(2, shop.CurrentIndex);
		shop.dailyResetTimeStamp = DateTime.Now;           // the day has passed: back to the first item
		Player.Wait(0.5f);
		Assert.Equal(0, shop.CurrentIndex);
	}
}
