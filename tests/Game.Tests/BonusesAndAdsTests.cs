/*
 * End-to-end tests for ads, bonuses, the shops, the wheel, quick-time events, offline income and
 * tutorial quests. They run through Player commands and read GameService state. CTAdManager's
 * static Fill, WatchToEnd and Events control and record the ad SDK, so each test resets them
 * through the Battle helper first. Gem, coin and DPS readings come from the static shortcuts, and
 * coin checks allow a margin because the battle keeps earning while a test waits. Timers held as
 * DateTime stamps, such as cooldowns and resets, are moved to DateTime.Now to make them run out
 * without waiting.
 */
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
	/// <summary>
	/// DPS is recomputed from the slots on each read, so it already includes any active boost.
	/// </summary>
	static double Dps => GameService.BattleSlotScratchVault.GetUnitsDps();

	static void Battle(string save = null)
	{
		// Ads are available and watched to the end unless a test changes this, and the record of
		// SDK events starts empty.
		CTAdManager.Fill = CTAdManager.WatchToEnd = true;
		CTAdManager.Events.Clear();
		if (save == null) GameService.GameStats = new GameStats();   // a fresh process's (GameRun resets only GameState)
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
		// A fully watched ad fires shown, reward and close on placement 1001483, in that order.
		Assert.Equal(new[] { "rewarded 1001483 onShown", "rewarded 1001483 onReward", "rewarded 1001483 onClose" }, CTAdManager.Events.Where(e => e.StartsWith("rewarded")));
		Assert.False(GameService.AdsManager.IsShowingAd);
		Assert.Equal(1, GameService.GameStats.numberOfAdsWatched);
		Assert.InRange(GameService.DpsBonusController.GetTimedBonusSecondsRemaining(), 290, 300);
		// The timed boost doubles the DPS measured just before it.
		Assert.Equal(2 * dps, Dps);
		Assert.EndsWith("x2\n", GameService.BonusPeriodsManager.GetAllBonusPeriodsString());
		// Takes the highest live-enemy count over 30 frames. Doubled waves must put it between 12
		// and 16.
		Assert.InRange(Enumerable.Range(0, 30).Max(_ => { Player.Frame(); return BattleService.UnitSpawner.SpawnedEnemies.Count(e => e.IsAlive); }), 12, 16);

		CTAdManager.WatchToEnd = false;   // closed before its end: no reward, and the ad is over
		Player.Wait(0.5f);
		Tap("Timed Bonuses Shop/Ad Button");
		Player.Wait(1.5f);
		Assert.False(GameService.AdsManager.IsShowingAd);
		Assert.Equal(1, GameService.GameStats.numberOfAdsWatched);
		CTAdManager.WatchToEnd = true;

		CTAdManager.Fill = false;   // no ad to show: the button is not clickable and no ad starts
		Player.Wait(0.5f);
		Tap("Timed Bonuses Shop/Ad Button");
		Player.Wait(1.5f);
		Assert.Equal(1, GameService.GameStats.numberOfAdsWatched);
		// The full ad gave 3 events and the ad closed early gave 2, shown and close. The unfilled
		// one gave none, which makes 5.
		Assert.Equal(5, CTAdManager.Events.Count(e => e.StartsWith("rewarded")));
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
		// Each accepted buy costs 10 gems, so 50 gives 40, and the first buy gives 900 s of boost.
		Assert.Equal(40, Gems);
		Assert.InRange(bonus.GetTimedBonusSecondsRemaining(), 890, 900);

		var coins = Coins;
		var reward = Dps * 60;                           // tier 0: DPS (boosted) x 60, unlocked at 3 minutes
		Tap("Rewards/Reward 0/Reward Button");
		// Tier 0 pays DPS × 60 coins. For example, 40 DPS pays 2400, and the range adds up to 50
		// for kills made meanwhile.
		Assert.InRange(Coins - coins, reward, reward + 50);   // + what the battle earns meanwhile
		Assert.False(Shown("Rewards/Reward 0"));
		coins = Coins;
		Tap("Rewards/Reward 2/Reward Button");           // needs 25 minutes: refused
		Assert.InRange(Coins - coins, 0, 50);

		for (int i = 0; i < 4; i++) { Tap("Timed Bonuses Shop/Gems Button"); Player.Wait(0.2f); }
		Assert.Equal(10, Gems);                          // 15+15+15+15 = the 60-minute cap; the 4th tap is refused
		Assert.InRange(bonus.GetTimedBonusSecondsRemaining(), 3590, 3600);
		// Each accepted buy extends the one existing bonus period rather than adding a new one.
		Assert.Single(GameService.BonusPeriodsManager.rawBonusPeriods);

		var snap = bonus.TakeSnapshot();                 // the milestone cooldown (4 h) runs out
		// The snapshot stores the milestone cooldown end as a formatted string, and it must be
		// about 4 h ahead.
		Assert.InRange((NumberFormatter.DateFromString(snap.timedBonusRewardsTimestamp).Value - DateTime.Now).TotalHours, 3.99, 4);
		// Writing the current time back through ApplySnapshot ends the cooldown. Reward 0 must
		// then show again, not yet collected.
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
		// With the earlier 49 coins, this makes 9100, the sum of the six coin tiers: 50, 150, 400,
		// 1000, 2500 and 5000.
		GameService.Vault.Add(1 + 150 + 400 + 1000 + 2500 + 5000);
		GameService.PremiumCurrencyVault.Add(10);
		// Seven taps buy tiers 0 to 6 in order. The fourth, tier 3, is paid with the 10 gems and
		// the rest with coins.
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
		// After a purchase the next item waits about 60 s and the daily reset about 24 h. Each
		// bound allows up to 5 s for the time the test has run.
		Assert.InRange(shop.GetNextItemCooldownTimeLeft(), 55, 60);           // minutesToNextItem: 1
		Assert.InRange(shop.GetDailyCooldownTimeLeft(), 24 * 3600 - 5, 24 * 3600);
		Assert.False(Shown("Iap Shop/Ad Button"));
		Assert.True(Shown("Iap Shop/Timer Button"));
		// Calls the buy method directly, so the refusal is checked in the manager and not only by
		// the hidden button.
		shop.BuyWithAd(shop.shopItems[1], null);          // on cooldown: refused
		Player.Wait(1.5f);
		Assert.Equal(5, Gems);

		shop.nextItemCooldownTimeStamp = DateTime.Now;     // the minute has passed
		Player.Wait(0.5f);
		Tap("Iap Shop/Ad Button");
		Player.Wait(1.5f);
		// The second item adds 10 gems, taking 5 to 15, and moves the index to 2.
		Assert.Equal(15, Gems);
		Assert.Equal(2, shop.CurrentIndex);
		shop.dailyResetTimeStamp = DateTime.Now;           // the day has passed: back to the first item
		Player.Wait(0.5f);
		Assert.Equal(0, shop.CurrentIndex);
	}

	// Spins once (the wheel turns ~13 s) and checks the reward shown is the one applied.
	static void Spin(string button, int cost = 0)
	{
		RandomRewardItemModel won = null;
		// A new handler is added on every call. It records the item that the wheel stops on.
		UnityEngine.Object.FindObjectOfType<SpinningWheel>().onRotationEnded += item => won = item;
		double gems = Gems, coins = Coins, dps = Dps;
		Tap(button);
		// Polls once a second for up to 30 s until the wheel reports its item.
		for (int i = 0; i < 30 && won == null; i++) Player.Wait(1);
		Assert.NotNull(won);
		Assert.Equal(won.GetItemDescription(), Player.FindObject("Reward Screen/Description").GetComponent<TMPro.TMP_Text>().text);
		// Gems change only by the spin's cost and, for a gem prize, by its amount.
		Assert.Equal(gems - cost + (won.type == RewardType.GEMS ? won.amount : 0), Gems);
		if (won.type == RewardType.FAST_FORWARD) Assert.InRange(Coins - coins, dps * won.amount * 60, dps * won.amount * 60 + dps * 30 + 100); // kills go on while it spins
		if (won.type == RewardType.TIMED_DPS_BOOST) Assert.True(GameService.DpsBonusController.IsTimedBonusActive());
		if (won.type == RewardType.PRODUCTION_MULTIPLIED) Assert.Equal(2.0, GameService.BattleBonusesManager.GetMultiplier(BonusTarget.EARNINGS));
		Tap("Reward Screen/Close Button");
		Player.Wait(0.5f);
	}

	[Fact]
	public void WheelSpinsByAdUpToTheLimitThenCoolsDownAndSpinsForGems()
	{
		Battle();
		var wheel = GameService.WheelOfFortuneManager;
		Player.Run("tap ChestCard.OnClick");
		Player.Run("tap BattleUI.OnFortuneWheelClicked");
		Player.Wait(0.5f);
		Tap("Premium Button");                          // 10 gems needed: refused
		Player.Wait(0.5f);
		Assert.False(Shown("Fake Ad Button"));
		Assert.Equal(0, wheel.numberOfClicks);
		// Three ad spins each add one to numberOfClicks. After the third, the ad button is
		// replaced by a timer of about 600 s.
		for (int i = 1; i <= 3; i++) { Spin("Watch Ad Button"); Assert.Equal(i, wheel.numberOfClicks); }
		Assert.False(Shown("Watch Ad Button"));
		Assert.True(Shown("Wheel Of Fortune Popup/Timer Button"));
		Assert.InRange(wheel.GetRemainingTime(), 590, 600);
		// Moving the cooldown end to now clears the click count and brings back the ad button.
		wheel.spinCooldownTime = DateTime.Now;           // 10 minutes later
		Player.Wait(0.5f);
		Assert.Equal(0, wheel.numberOfClicks);
		Assert.True(Shown("Watch Ad Button"));
		GameService.PremiumCurrencyVault.Add(10);
		Spin("Premium Button", 10);
		Assert.Equal(1, wheel.numberOfClicks);           // a gems spin counts too
		// The gem spin counts as a click but not as a watched ad, so only the three ad spins are
		// counted.
		Assert.Equal(3, GameService.GameStats.numberOfAdsWatched);
	}

	[Fact]
	public void OverlappingEarningBoostsKeepTheLongerOnesTailAfterTheShorterEnds()
	{
		Battle();
		var now = DateTime.Now;
		// Both periods are earning boosts: ×2 for 1 s, then ×3 from 0.2 s to 60 s.
		GameService.BonusPeriodsManager.StartBonusPeriod(new BonusPeriod(now, now.AddSeconds(1), 2f, EffectsBundle.EffectTypes.EarningBoost, 2, BonusType.REWARD_ITEM));
		GameService.BonusPeriodsManager.StartBonusPeriod(new BonusPeriod(now.AddMilliseconds(200), now.AddSeconds(60), 3f, EffectsBundle.EffectTypes.EarningBoost, 2, BonusType.REWARD_ITEM));
		Player.Frame();
		System.Threading.Thread.Sleep(1300);             // the bonus clock is the real one
		Player.Frame();
		// Once the first has ended, only the longer ×3 period is left, and its multiplier must
		// still apply.
		Assert.Equal(3.0, GameService.BattleBonusesManager.GetMultiplier(BonusTarget.EARNINGS));
	}

	static float WaitFor(Func<bool> done, float max)
	{
		float t = 0;
		// Checks before each 1 s wait and returns the whole seconds waited. It returns max if the
		// condition never holds, so an event shown after 30 s gives 30.
		for (; t < max && !done(); t += 1) Player.Wait(1);
		return t;
	}

	[Fact]
	public void QuickTimeEventsComeAfterTheFirstBossFightAndStopAtTheDailyLimit()
	{
		Battle();
		var limits = GameService.LimitsTimer;
		Player.Run("tap ChestCard.OnClick");
		GameService.Vault.Add(30);
		// Two quick buys with the added coins give units that can beat enough enemies for the boss
		// within 150 s.
		Player.Run("tap UnitQuickBuy.OnBuyPressed");
		Player.Run("tap UnitQuickBuy.OnBuyPressed");
		WaitFor(() => Shown("Boss Button"), 150);
		// No quick-time event shows before the first boss fight.
		Assert.False(Shown("Quick Time Event"));
		Tap("Boss Button");
		Assert.InRange(WaitFor(() => Shown("Quick Time Event"), 40), 29, 31);   // quickTimeEventsIntervalSeconds: 30
		Tap("Quick Time Event");
		Assert.True(Shown("Qte Reward Popup"));
		Assert.Equal(1, limits.quickTimeEventsCounter);
		var reward = UnityEngine.Object.FindObjectOfType<QuickTimeEventManager>().rewardItem;
		int gems = Gems;
		// A reward priced in gems is first tried with none, and the popup must stay open.
		if (reward.itemBuyCurrency == Currency.PREMIUM_CURRENCY)
		{
			Tap("Qte Reward Popup/Gems Button");           // 0 gems: refused
			Assert.True(Shown("Qte Reward Popup"));
		}
		// A free reward uses the free button; any other is taken through the ad.
		Tap(reward.itemBuyCurrency == Currency.NONE ? "Free Button" : "Qte Reward Popup/Ad Button");
		Player.Wait(1.5f);
		Assert.True(Shown("Reward Popup"));
		Assert.Equal(gems + (reward.type == RewardType.GEMS ? reward.amount : 0), Gems);
		Tap("Reward Popup/Close Button");

		// Putting the counter at the daily limit starts the cooldown, so no event may show within
		// 70 s and WaitFor returns its full 70.
		limits.quickTimeEventsCounter = GameService.GameConfig.qteDailyLimit;
		Player.Wait(15);
		Assert.True(limits.IsQteCooldownActive());
		Assert.Equal(70, WaitFor(() => Shown("Quick Time Event"), 70));
	}

	static int Chests => GameService.BattleSlotScratchVault.slots.Count(s => s.HasChest());

	[Fact]
	public void OfflineCoinsAndChestsAfterARestartAreDoubledByAnAd()
	{
		var save = GameRun.NewSaveDir();
		Battle(save);
		Player.Run("tap ChestCard.OnClick");
		Player.Wait(1);
		double dps = Dps, coins = Coins;
		int chests = Chests;
		Player.Quit();
		var path = Path.Combine(save, "globalSaveGame.sav");    // the player was away 60 s
		var snap = SavegameParser.GetSavedGlobalSnapshot(path);
		// Moves each land's saved timestamp back 60 s, so the next load counts the player as away
		// for that long.
		foreach (var land in snap.landSnapshots) land.timestamp = NumberFormatter.DateToString(DateTime.Now.AddSeconds(-60));
		// Writes the snapshot back in the same zipped JSON form that the parser reads.
		File.WriteAllText(path, Zip.Compress(JsonUtility.ToJson(snap, false)).Encode());

		Battle(save);
		// Offline income is 10% of 60 s of DPS, rounded up. For example, 25 DPS gives 1500 × 0.1,
		// which is 150.
		var production = Math.Ceiling(dps * 60 * 0.1);           // offlineEarningPercent 0.1
		Assert.InRange(Coins - coins, production, production + 50);
		Assert.Equal(chests + 2, Chests);                          // 60 s / 30 s a common chest
		Assert.True(Shown("Offline Production Popup"));
		coins = Coins;
		Tap("Double Button");
		Player.Wait(1.5f);
		// The double button pays the offline amount once more and closes the popup.
		Assert.InRange(Coins - coins, production, production + 50);
		Assert.False(Shown("Offline Production Popup"));
	}

	[Fact]
	public void TutorialQuestsAdvanceAndTheHintPointersFollow()
	{
		Battle();
		// Null while no quest is active, which then compares unequal to any expected id.
		string Quest() => GameService.QuestManager.currentQuest?.questId;
		// Joins the names of the visible pointers, so an empty string means none shows and a
		// single name means exactly one.
		string Hints() => string.Join(",", GameService.QuestManager.tutorialPointers.Where(p => p.isVisible).Select(p => p.name));
		Assert.Equal("OPEN_CHEST", Quest());
		Assert.Equal("Open Chest Pointer", Hints());
		Assert.True(Shown("Open Chest Pointer/Spine/Hint"));
		Player.Run("tap ChestCard.OnClick");
		Player.Wait(1);
		Assert.Equal("MERGE_UNITS", Quest());
		Assert.Equal("", Hints());
		GameService.Vault.Add(10);
		Tap("Quick Buy");
		// Waits 6 s, longer than the merge-hint delay, before the merge pointer is expected.
		Player.Wait(6);                                  // timeBetweenMergeHint: 5
		Assert.Equal("Merge Units Pointer", Hints());
		var slots = GameService.BattleSlotScratchVault.slots;
		// Drops the first unit card on the last slot that holds the same unit id as slot 0; the
		// slot name is 1-based.
		Player.Run("drag \"Item Container/Unit Card(Clone)#1\" \"Slots/Inventory Slot(Clone)#" + (slots.FindLastIndex(x => x.unitId == slots[0].unitId) + 1) + "\"");
		Player.Wait(1);
		Assert.Equal("CHEST_TIMER", Quest());
		Assert.Equal("", Hints());                       // no pointer over a popup (the merge levelled the kingdom up)
		// Closes up to three popups with Escape before the chest-timer pointer can appear.
		for (int i = 0; i < 3 && GameService.PopupsManager.isPopupVisible; i++) { Player.Run("key Escape"); Player.Wait(0.5f); }
		Assert.Equal("Chest Timer Pointer", Hints());
		// Three taps on the chest timer finish that quest, and two quick buys finish the next one.
		for (int i = 0; i < 3; i++) { Tap("Chest Timer"); Player.Wait(0.5f); }
		Assert.Equal("QUICK_BUY", Quest());
		GameService.Vault.Add(100);
		for (int i = 0; i < 2; i++) { Tap("Quick Buy"); Player.Wait(0.5f); }
		Assert.Equal("FIRST_BOSS", Quest());
		WaitFor(() => Shown("Boss Button"), 150);
		Assert.Contains(Hints(), new[] { "Boss Fight Pointer", "Merge Units Pointer" });   // one at a time; a merge hint first if a pair is ready
		Tap("Boss Button");
		Player.Wait(1);
		Assert.Equal("AOE_SPELL", Quest());
	}
}
