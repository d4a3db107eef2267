/*
 * Drives the battle board with taps and drags and reads the results back as short strings of
 * slots, fighters and info text, so each assertion is one comparison. Most tests start from
 * ToBoard, with the first chest opened. Coins, gems and the highest unlocked level are set
 * directly so that prices, locks and chest levels can be checked at chosen points.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Jobs C1–C15: the unit shop, buying, merging, moving and deleting units, slots and chests, played on the battle screen.
public class UnitsAndChestsTests
{
	static BattleSlotVault Board => GameService.BattleSlotScratchVault;
	/// <summary>
	/// Shows a slot's unit id when it has a unit and its chest type otherwise, which reads NONE for
	/// an empty slot.
	/// </summary>
	static string Units => string.Join(" ", Board.slots.Take(4).Select(s => s.HasUnit() ? s.unitId.ToString() : s.chestType.ToString()));
	/// <summary>
	/// Lists each spawned fighter as slotId:mergeLevel in slot order; an empty board gives an empty
	/// string.
	/// </summary>
	static string Fighters => string.Join(" ", BattleService.UnitSpawner.SpawnedUnits.OrderBy(u => u.cardSlotId).Select(u => u.cardSlotId + ":" + u.stats.mergeLevel));
	/// <summary>
	/// Strips rich-text tags so only the visible message is compared.
	/// </summary>
	static string Info => Regex.Replace(Object.FindObjectOfType<InfoText>().text.text, "<[^>]+>", "");
	/// <summary>
	/// Adds the difference so the vault ends at n; for example, going from 15 to 100 adds 85.
	/// </summary>
	static void SetCoins(double n) => GameService.Vault.Add(n - GameService.Vault.Value);

	// The battle with the first chest opened: a farmer in slot 0 and the tutorial's next chest in slot 1.
	static void ToBoard()
	{
		GameRun.ToBattle();
		Player.Run("tap \"Chest Card\"");
		Player.Wait(1);
		Assert.Equal("FARMER COMMON NONE NONE", Units);
	}

	[Fact]
	public void ShopTabAndQuickBuySpendCoinsAtARisingPriceAndRefusePoorLockedOrFull()
	{
		ToBoard();
		Player.Run("console TimeScale 0"); // no kills: the coins change only by buying
		SetCoins(35);
		// Quick Buy and the shop card each buy a farmer into the first empty slots, 2 and 3.
		Player.Run("tap \"Quick Buy\"");
		Player.Run("tap \"Shop Tab\"");
		var ui = Object.FindObjectOfType<BattleUI>();
		Assert.Equal(1f, ui.shop.canvasGroup.alpha);
		Assert.False(ui.unitsBar.gameObject.activeSelf);
		Player.Run("tap \"Unit Shop Card#1\"");
		Assert.Equal(15, GameService.Vault.Value); // 10 + 10 (10·√1.5 rounds to 10)
		Assert.Equal("FARMER COMMON FARMER FARMER", Units);
		Assert.Contains("Cost \"20\"", Player.Run("screen")); // 10·1.5 = 15 rounds to 20
		Player.Run("tap \"Unit Shop Card#1\"");
		// With 15 coins, the 20-coin farmer is refused and the message names the price.
		Assert.Equal("You need 20", Info);
		SetCoins(100);
		Player.Run("tap \"Unit Shop Card#1\"");
		// Now the player has enough coins, so the refusal comes from the full board instead of the
		// price.
		Assert.Equal("No free slot", Info);
		Player.Run("tap \"Unit Shop Card#2\"");
		Assert.Equal("Merge units to unlock this one", Info);
		// Two farmers bought: none of the refused taps added to the count.
		Assert.Equal(2, GameService.UnitVault.GetUnit(UnitID.FARMER).boughtAmount);

		// Each other tab shows its panel and hides the unit shop by setting its alpha to 0.
		foreach (var (tab, panel) in new[] { ("Boosts Tab", (Component)ui.timedBonusesShop), ("Bonuses Tab", ui.permanentBonusShop), ("Gems Tab", ui.iapShop) })
		{
			Player.Run("tap \"" + tab + "\"");
			Assert.True(panel.gameObject.activeSelf);
			Assert.Equal(0f, ui.shop.canvasGroup.alpha);
		}
		Player.Run("tap \"Battle Tab\"");
		Assert.False(ui.iapShop.gameObject.activeSelf);
		Player.Run("tap \"Quick Buy\""); // refused on a full board: the button is not clickable
		Assert.Equal(100, GameService.Vault.Value);
	}

	[Fact]
	public void ShopLocksAndPricesInGemsByTheHighestMergedLevel()
	{
		ToBoard();
		var shop = GameService.UnitShopPriceManager;
		// Sets the highest level and writes each unit in UnitVault order as L for locked, g for
		// gems or c for coins. At 3, for example, this gives two coin units, then the gem-priced
		// archer.
		string Rule(int highest)
		{
			Board.HighestUnlockedLevel = highest;
			return string.Concat(GameService.UnitVault.units.Select(u => shop.IsLockedForBuying(u.id) ? "L" : shop.IsBoughtWithPremium(u.id) ? "g" : "c"));
		}
		Assert.Equal(new[] { "cLLLLLL", "cLLLLLL", "ccLLLLL", "ccgLLLL", "ccggLLL", "cccggLL" }, Enumerable.Range(0, 6).Select(Rule));

		Board.HighestUnlockedLevel = 3; // as after merging up to the knight
		// With three gems, the 2-gem archer leaves 1, which is too few for a second one.
		GameService.PremiumCurrencyVault.Add(3);
		Player.Run("tap \"Shop Tab\"");
		Player.Run("tap \"Unit Shop Card#3\"");
		Assert.Equal(1, GameService.PremiumCurrencyVault.Value); // the archer costs its merge level, 2 gems
		Assert.Equal("FARMER COMMON ARCHER_SHORTBOW NONE", Units);
		Player.Run("tap \"Unit Shop Card#3\"");
		Assert.Equal("You need 2", Info);
		Assert.Equal(0, GameService.UnitVault.GetUnit(UnitID.ARCHER_SHORTBOW).boughtAmount);
	}

	[Fact]
	public void MergingTwoLikeUnitsUnlocksTheNextTierAndOtherDropsMoveOrSwap()
	{
		ToBoard();
		GameService.Vault.Add(1000);
		Player.Run("tap \"Quick Buy\"");
		var xp = GameService.ExperienceVault.Experience;
		// Dragging the second farmer onto the first merges them into a spearman at merge level 1
		// in slot 0. This gives one experience and raises the highest level to 1.
		Player.Run("drag \"Unit Card#2\" \"Unit Card#1\"");
		Assert.Equal("SPEARMAN COMMON NONE NONE", Units);
		Assert.Equal("0:1", Fighters);
		Assert.Equal(xp + 1, GameService.ExperienceVault.Experience);
		Assert.Equal(1, Board.HighestUnlockedLevel);
		// Closing the level-up popup lets the unit unlocked popup appear with the new tier.
		Player.Run("tap LevelUpPopup.OnCloseClick");
		Player.Wait(1);
		var popup = Object.FindObjectOfType<UnitUnlockedPopup>();
		Assert.Equal("2", popup.levelText.text);
		Assert.Equal("Spearman", popup.unitNameText.text);
		Player.Run("tap \"Close Button\"");
		Player.Wait(1);
		// Unity's overloaded == is true for a destroyed object, which shows the popup was closed.
		Assert.True(popup == null);

		Player.Run("tap \"Quick Buy\"");
		Player.Run("drag \"Unit Card#1\" \"Unit Card#2\""); // spearman onto farmer: no merge, a swap
		Assert.Equal("FARMER COMMON SPEARMAN NONE", Units);
		Assert.Equal("0:0 2:1", Fighters);
		// Dropping onto an empty slot moves the unit and its fighter's slot id follows. Dropping
		// onto the chest swaps the two.
		Player.Run("drag \"Unit Card#2\" \"Inventory Slot#4\"");
		Assert.Equal("FARMER COMMON NONE SPEARMAN", Units);
		Assert.Equal("0:0 3:1", Fighters);
		Player.Run("drag \"Unit Card#2\" \"Chest Card\"");
		Assert.Equal("FARMER SPEARMAN NONE COMMON", Units);
		Assert.Equal("0:0 1:1", Fighters);
	}

	[Fact]
	public void TrashBinDeletesOnConfirmAndAFighterMovesWhereDropped()
	{
		ToBoard();
		BattleService.UnitSpawner.DespawnUnitWithSlotId(0);                     // fallen: its card brings it back
		// A drag to board point 2,3 brings the fallen farmer back, and a drag to 3,4 moves that
		// fighter without spawning another.
		Player.Run("drag \"Unit Card\" \"2,3\"");
		Assert.Equal("0:0", Fighters);
		var before = BattleService.UnitSpawner.GetUnitBySlotId(0).transform.position;
		Player.Run("drag \"Unit Card\" \"3,4\"");
		Assert.NotEqual(before, BattleService.UnitSpawner.GetUnitBySlotId(0).transform.position);
		Assert.Equal("0:0", Fighters);

		Player.Run("drag \"Unit Card\" \"Trash Bin\"");
		// Cancel keeps the farmer; only Confirm empties slot 0 and despawns its fighter.
		Player.Run("tap \"Cancel Button\"");
		Player.Wait(1);
		Assert.Equal("FARMER COMMON NONE NONE", Units);
		Player.Run("drag \"Unit Card\" \"Trash Bin\"");
		Player.Run("tap \"Confirm Button\"");
		Assert.Equal("NONE COMMON NONE NONE", Units);
		Assert.Equal("", Fighters);
	}

	[Fact]
	public void PremiumSlotUnlocksForGemsAtARisingCost()
	{
		GameRun.ToBattle();
		Player.Run("tap \"Locked Premium#1\"");
		Assert.Contains("Cost \"15\"", Player.Run("screen"));
		Player.Run("tap \"Gems Button\"");
		Assert.Equal("Not enough gems", Info);
		Assert.False(Board.IsSlotUnlocked(10));
		GameService.PremiumCurrencyVault.Add(40);
		// With 40 gems the 15-gem unlock leaves 25, and the next premium slot is priced at 30.
		Player.Run("tap \"Gems Button\"");
		Player.Wait(1);
		Assert.True(Board.IsSlotUnlocked(10));
		Assert.Equal(25, GameService.PremiumCurrencyVault.Value);
		Assert.Equal(30, Board.CalculatePremiumSlotCost());
		Assert.Null(Object.FindObjectOfType<UnlockSlotPopup>());
	}

	[Fact]
	public void ChestsFillFreeSlotsTheTimerSpeedsUpAndALegendaryChestWaitsAndOpensInAPopup()
	{
		GameRun.ToBattle();
		Player.Run("tap \"Chest Card\"");
		Player.Wait(1);
		Assert.Equal("FARMER COMMON NONE NONE", Units); // highest level 0: a level-0 unit
		var left = GameService.BattleChestSpawner.GetTimeToNextChest();
		Player.Run("tap \"Chest Timer\"");
		// One tap on the timer takes between 3 and 3.5 seconds off the wait.
		Assert.InRange(left - GameService.BattleChestSpawner.GetTimeToNextChest(), 3f, 3.5f);
		Board.HighestUnlockedLevel = 3; // as after merging up to the knight: legendary chests come every 90 s
		Player.Wait(95);
		Assert.Equal("FARMER COMMON COMMON COMMON", Units); // full: later common chests are dropped
		// The legendary chest that found no free slot waits in the queue.
		Assert.Equal(new[] { ChestType.LEGENDARY }, Board.queuedItems);

		Player.Run("tap \"Chest Card#2\""); // slot 2's chest came at highest 3: a level of 0.3·3 to 0.6·3, rounded
		// At highest 3, 0.3·3 = 0.9 rounds to 1 and 0.6·3 = 1.8 rounds to 2.
		Assert.InRange(GameService.UnitVault.GetMergeLevel(Board.slots[2].unitId), 1, 2);

		// Three legendary chests (two more as wheel prizes give), each let into slot 0 by deleting its unit.
		GameService.BattleChestSpawner.AddChest(ChestType.LEGENDARY);
		GameService.BattleChestSpawner.AddChest(ChestType.LEGENDARY);
		// Deletes slot 0's unit so that the queued legendary chest moves in, then opens it.
		PremiumChestPopup OpenLegendary()
		{
			Player.Run("drag \"Unit Card#1\" \"Trash Bin\"");
			Player.Run("tap \"Confirm Button\"");
			Assert.Equal(ChestType.LEGENDARY, Board.slots[0].chestType);
			Player.Run("tap \"Chest Card#1\"");
			return Object.FindObjectOfType<PremiumChestPopup>();
		}
		// Merge levels count from zero while the popup shows them plus one, so this compares in
		// the popup's numbering.
		string Slot0Level() => (GameService.UnitVault.GetMergeLevel(Board.slots[0].unitId) + 1).ToString();

		var popup = OpenLegendary();
		var level = popup.unitLevelText.text;
		Assert.Contains(level, new[] { "3", "4" }); // a common chest's level plus one, at most the highest
		Player.Run("tap \"Claim Button\"");
		Assert.Equal(level, Slot0Level());

		popup = OpenLegendary();
		// While ads are left, the gem button is hidden; the ad path grants the level 4 unit after
		// the wait and counts one ad.
		Assert.Equal("4", popup.premiumUnitLevelText.text); // one level more, at most the highest
		Assert.False(popup.premiumButton.gameObject.activeSelf);
		Player.Run("tap \"Ad Button\"");
		Player.Wait(5);
		Assert.Equal("4", Slot0Level());
		Assert.Equal(1, GameService.LimitsTimer.premiumChestAdsCounter);

		GameService.LimitsTimer.premiumChestAdsCounter = GameService.GameConfig.premiumChestAdLimit; // ads used up
		popup = OpenLegendary();
		Assert.True(popup.premiumButton.gameObject.activeSelf);
		Assert.False(popup.adButton.gameObject.activeSelf);
		Player.Run("tap \"Gems Button\"");
		Assert.Equal("Not enough gems", Info);
		GameService.PremiumCurrencyVault.Add(1); // the knight's merge level 3, halved
		Player.Run("tap \"Gems Button\"");
		// A single gem was enough, so halving the knight's 3 gives 1 here, and the purchase
		// empties the gems.
		Assert.Equal(UnitID.KNIGHT, Board.slots[0].unitId);
		Assert.Equal(0, GameService.PremiumCurrencyVault.Value);
	}
}
