/*
 * Plays the game through the Player driver from the title or battle screen. Each test then checks
 * GameService state, the scene's objects and text captured from Console output. Several tests quit
 * and reopen the same directory from GameRun.NewSaveDir, so the second half sees only what the
 * first half persisted. The helpers are shared by the tests: Printed captures logged text,
 * StartSaved runs a prepared save past the title, and Current turns the state in memory into a
 * JObject that can be compared with a written save.
 */
using System;
using System.IO;
using System.Linq;
using Assets.SimpleZip;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// Jobs A5, A6, F1–F12: title links, intro, settings, notifications, save and resume, back button, console, dev tools.
public class SettingsAndSaveTests
{
	/// <summary>
	/// Swaps Console.Out for a StringWriter while act runs and returns everything written. The
	/// finally puts the old writer back even when act throws, so a failed assertion inside act does
	/// not leave later output captured.
	/// </summary>
	static string Printed(Action act)
	{
		var old = Console.Out; var w = new StringWriter(); Console.SetOut(w);
		try { act(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	/// <summary>
	/// Opens the save at the title and taps Start, then steps at most 60 frames, stopping early
	/// once isGameStarted is set. It does not fail if the game has not started by then, so the
	/// caller's assertions are what catch that.
	/// </summary>
	static void StartSaved(string save)
	{
		GameRun.ToTitle(save);
		Player.Run("tap TitleScreen.StartGame");
		for (int i = 0; i < 60 && !GameService.GameState.isGameStarted; i++) Player.Frame();
	}

	/// <summary>
	/// Builds a GlobalSnapshot from memory out of the last saved snapshot's parts, then serializes
	/// it with JsonUtility and parses it. The JObject therefore has the same property names as a
	/// save written from it, and single parts can be compared with JToken.DeepEquals.
	/// </summary>
	static JObject Current() => JObject.Parse(JsonUtility.ToJson(GlobalSnapshot.CurrentFromMemory(GameService.SaveGameController.GetLastSavedGlobalSnapshot().GetSnapshots())));

	[Fact]
	public void TitleLinksThenTheIntroPlaysOnTheFirstRunOnly()
	{
		var save = GameRun.NewSaveDir();
		GameRun.ToTitle(save);
		// Both link taps run inside Printed because opening a URL shows up only as a logged line.
		var links = Printed(() => { Player.Run("tap \"Facebook Button\""); Player.Run("tap \"Twitter Button\""); });
		Assert.Contains("[Application.OpenURL] https://www.facebook.com/", links);
		Assert.Contains("[Application.OpenURL] https://twitter.com/", links);

		Player.Run("tap TitleScreen.StartGame");
		Player.Wait(5f);
		var intro = UnityEngine.Object.FindObjectOfType<Intro>();
		Player.Run("tap Intro"); // a tap speeds up the page being shown
		Player.Wait(6f);
		// After the waits and the speed-up tap, every intro image must be fully opaque.
		Assert.All(intro.images, im => Assert.Equal(1f, im.color.a));
		// A tap once all pages are shown closes the intro and removes its object.
		Player.Run("tap Intro");
		Assert.Null(UnityEngine.Object.FindObjectOfType<Intro>());
		Player.Quit();

		// The second run on the same save directory must show no intro.
		GameRun.ToBattle(save);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Intro>());
	}

	[Fact]
	public void SettingsReachTheMixerMailAndWebViewAndStayAfterARestart()
	{
		var save = GameRun.NewSaveDir();
		GameRun.ToBattle(save);
		Player.Run("tap \"Settings Button\"");
		Assert.Equal("Version 1.0.0", UnityEngine.Object.FindObjectOfType<SettingsPopup>().versionText.text);
		Player.Run("type \"Music Slider\" -25");
		Player.Run("type \"Sounds Slider\" -40"); // the lowest value mutes
		var mixer = GameService.AudioManager.masterMixer.audioMixer;
		// Music reaches the mixer unchanged at -25, while the sounds parameter reads -80 for the
		// slider's -40.
		Assert.True(mixer.GetFloat(SettingsPopup.musicVolumeKey, out var music) && music == -25);
		Assert.True(mixer.GetFloat(SettingsPopup.mainSoundsVolumeKey, out var sounds) && sounds == -80);
		// Turns notifications off, which the restart below must keep.
		Player.Run("tap Checkbox");
		Assert.False(GameService.NotificationsManager.NotificationsOn);
		// Mail and the web view are observed only through their logged lines.
		var shown = Printed(() => { Player.Run("tap \"Feedback Button\""); Player.Run("tap \"Terms Button\""); });
		Assert.Contains("[Mail] to ", shown);
		Assert.Contains("[WebView] shows http://127.0.0.1:5077/terms-of-service.html", shown);
		Player.Quit();

		// After the restart, persistence is checked three ways: the mixer level, the slider
		// position when the popup opens, and the unchecked checkbox mark.
		GameRun.ToBattle(save);
		Assert.True(GameService.AudioManager.masterMixer.audioMixer.GetFloat(SettingsPopup.musicVolumeKey, out music) && music == -25);
		Player.Run("tap \"Settings Button\"");
		Assert.Equal(-25, Player.FindObject("Music Slider").GetComponent<Slider>().value);
		Assert.False(UnityEngine.Object.FindObjectOfType<SettingsPopup>().checkboxChecked.activeSelf);
	}

	[Fact]
	public void LeavingSchedulesNotificationsComingBackCancelsThem()
	{
		GameRun.ToBattle();
		// Adds exactly the timed bonus cost so the purchase succeeds, and captures its analytics
		// line to show that gems were spent on the damage boost.
		GameService.PremiumCurrencyVault.Add(GameService.GameConfig.gemsTimedBonusCost);
		Assert.Contains("[Analytics] premium_currency_spent {premium_currency_spend_purpose=BOOST_DPS", Printed(GameService.DpsBonusController.BuyTimedBonusGems));
		// Pausing stands for leaving the app, and the scheduled notifications must come in exactly
		// this order.
		var left = Printed(() => Player.Pause(true));
		var types = GameService.NotificationsManager.TakeSnapshot().values.Select(v => v.type).ToList();
		Assert.Equal(new[] { NotificationType.MAX_OFFLINE_TIME, NotificationType.AD_BONUS_DONE, NotificationType.REMINDER, NotificationType.REMINDER_SECOND, NotificationType.REMINDER_THIRD }, types);
		// The max offline notice is due maxOfflineTime seconds ahead and a reminder 72 hours
		// ahead, both compared only to the hour.
		Assert.Contains("on max_offline_time at " + DateTime.Now.AddSeconds(GameService.GameConfig.maxOfflineTime).ToString("yyyy-MM-dd HH"), left);
		Assert.Contains("on reminder_channel at " + DateTime.Now.AddHours(72).ToString("yyyy-MM-dd HH"), left);
		// Resuming cancels every notification and empties the manager's snapshot.
		Assert.Contains("[Notifications] all cancelled", Printed(() => Player.Pause(false)));
		Assert.Empty(GameService.NotificationsManager.TakeSnapshot().values);

		GameService.NotificationsManager.NotificationsOn = false; // the settings toggle refuses them
		Player.Pause(true);
		Assert.Empty(GameService.NotificationsManager.TakeSnapshot().values);
	}

	// A save with every part of GlobalSnapshot set; version 0 is a save from before versions.
	static JObject WriteRichSave(string save, int version)
	{
		// Runs a battle once to get a snapshot of the right shape, quits, and then overwrites each
		// part with distinctive values.
		GameRun.ToBattle(save);
		var s = Current();
		Player.Quit();
		// Timestamps are stored as DateTime.ToBinary text at an offset in hours from now, so
		// At(-2) is two hours ago and At(0) is now.
		string At(double hours) => DateTime.Now.AddHours(hours).ToBinary().ToString();
		s["version"] = version;
		s["vault"]["value"] = 12345.5; s["premiumCurrencyVault"]["value"] = 77; s["experienceVault"]["value"] = 40;
		s["unitVault"]["unitAmounts"][0]["boughtNumber"] = 3;
		s["landSnapshots"] = JArray.Parse("[{\"landIndex\":0,\"timestamp\":\"" + At(-2) + "\",\"isVisited\":true},{\"landIndex\":1,\"timestamp\":\"" + At(0) + "\",\"isVisited\":true}]");
		s["battles"] = JObject.Parse("{\"hasAnyBattleLost\":true,\"unitsBeatenCounter\":3,\"bossBeatenCounter\":2,\"bossAttempts\":2}");
		// Sets every boolean stat to true, whichever stats exist, so the comparison sees any flag
		// lost on load.
		foreach (var p in ((JObject)s["gameStats"]).Properties().Where(p => p.Value.Type == JTokenType.Boolean)) p.Value = true;
		s["gameStats"]["numberOfAdsWatched"] = 4;
		var slots = s["battleSlotsScratch"];
		// Clears every slot first, then sets two of them: slot 0 unlocked with unit 4 spawned, and
		// slot 11 unlocked with chest type 1.
		foreach (var slot in slots["slots"]) { slot["unitId"] = 0; slot["chestType"] = 10000; slot["isSpawned"] = false; slot["isUnlocked"] = false; slot["isPremiumSlot"] = false; }
		slots["slots"][0]["isUnlocked"] = true; slots["slots"][0]["unitId"] = 4; slots["slots"][0]["isSpawned"] = true;
		slots["slots"][11]["isUnlocked"] = true; slots["slots"][11]["chestType"] = 1;
		slots["chestQueue"] = new JArray(0); slots["highestUnlockedLevel"] = 2; slots["numberOfPremiumSlotsUnlocked"] = 1;
		s["quests"] = JObject.Parse("{\"completedQuests\":[\"OPEN_CHEST\",\"MERGE_UNITS\"],\"claimedQuests\":[\"OPEN_CHEST\"]}");
		s["wheelSnapshot"] = new JObject { ["reloadTime"] = At(2), ["numberOfClicks"] = 2 };
		s["limitTimerSnapshot"] = new JObject { ["premiumChestAdsCounter"] = 1, ["adsResetTimestamp"] = At(3), ["quickTimeEventClickCounter"] = 2, ["quickTimeEventResetTimeStamp"] = At(4) };
		s["dpsBonusSnapshot"] = new JObject { ["dpsBonusTimestamp"] = At(0.5), ["timedBonusRewardsTimestamp"] = At(5), ["rewardsCollectedIDs"] = new JArray(0) };
		s["aoeSnapshot"]["aoeTimestamp"] = At(0.1);
		s["bonusPeriodsManagerSnapshot"] = new JObject { ["battleBonusDamageEndTime"] = At(1), ["chestLootBonusMultiplier"] = 1.5,
			["rawBonusPeriods"] = JArray.Parse("[{\"startString\":\"" + At(-1) + "\",\"endString\":\"" + At(1) + "\",\"bonus\":2.0,\"type\":0,\"effectType\":0,\"effectTarget\":2147483647}]") };
		s["shopSnapshot"] = new JObject { ["dailyResetTimestamp"] = At(6), ["nextItemCooldownTimeStamp"] = At(7), ["shopIndex"] = 2 };
		s["permanentBonusesSnapshot"]["permanentBonusTier"] = 1;
		// The write comes after Player.Quit, so nothing the first run saves on quitting can
		// replace it; the JSON is compact, zipped and encoded.
		File.WriteAllText(SaveGameController.GetPath(), Zip.Compress(s.ToString(Newtonsoft.Json.Formatting.None)).Encode());
		return s;
	}

	[Fact]
	public void EverySavedPartComesBackAfterARestartAndIsSavedOnPause()
	{
		var save = GameRun.NewSaveDir();
		var saved = WriteRichSave(save, 1);
		StartSaved(save);
		// A version 1 save loads as written, with LAND_1 active.
		Assert.Equal(Land.LAND_1, GameService.LandsManager.ActiveLand.land);
		var now = Current();
		// Every part except vault and landSnapshots must come back deep-equal, and the failure
		// message names the part. The land list is compared only at its first entry.
		foreach (var part in saved.Properties().Where(p => p.Name != "vault" && p.Name != "landSnapshots"))
			Assert.True(JToken.DeepEquals(part.Value, now[part.Name]), part.Name + ": " + now[part.Name]);
		Assert.InRange(GameService.Vault.Value, 12345.5, 12400); // plus production of the moments offline
		Assert.True(JToken.DeepEquals(saved["landSnapshots"][0], now["landSnapshots"][0]));

		// Adding coins and then pausing must leave a saved vault equal to the one in memory, so
		// pausing writes the save.
		GameService.Vault.Add(1000);
		Player.Pause(true);
		Assert.Equal(GameService.Vault.Value, SavegameParser.GetSavedGlobalSnapshot().vault.value);
		Player.Pause(false);
	}

	[Fact]
	public void OnlyASaveFromBeforeVersionsGoesThroughFixSlots()
	{
		// Loads the same rich save as version 0 and as version 1, and the slot counts show which
		// one was fixed.
		foreach (var version in new[] { 0, 1 })
		{
			var save = GameRun.NewSaveDir();
			WriteRichSave(save, version);
			StartSaved(save);
			var slots = GameService.BattleSlotScratchVault.slots;
			// For version 0 the first ten slots hold unlockedSlots plus the kingdom level
			// unlocked. Version 1 keeps only slot 0 as written, because slot 11 falls outside
			// Take(10).
			int unlocked = GameService.GameConfig.unlockedSlots + GameService.ExperienceVault.KingdomLevel;
			Assert.Equal(version == 0 ? unlocked : 1, slots.Take(10).Count(s => s.isUnlocked));
			// All premium flags were written false, so version 0 must add two premium slots and
			// version 1 none.
			Assert.Equal(version == 0 ? 2 : 0, slots.Count(s => s.isPremiumSlot));
			Assert.Equal(UnitID.ARCHER_SHORTBOW, slots[0].unitId);
			Assert.Equal(ChestType.NONE, slots[0].chestType);                   // the queued chest goes to an empty slot
			Assert.Equal(version == 0 ? ChestType.COMMON : ChestType.NONE, slots[1].chestType);
		}
	}

	[Fact]
	public void BackButtonOpensTheExitPopupWhoseButtonsCloseOrQuit()
	{
		GameRun.ToBattle();
		Player.Run("tap \"Settings Button\"");
		Player.Run("key Escape"); // closes the open popup first
		Assert.Null(UnityEngine.Object.FindObjectOfType<SettingsPopup>());
		Player.Wait(0.5f);
		// The first Escape only closed settings, so this second Escape, with no popup open, is
		// what shows the exit popup.
		Player.Run("key Escape");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<ExitGamePopup>());
		Player.Run("tap \"Exit Game Popup/Close Button\"");
		Player.Wait(0.5f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<ExitGamePopup>());
		// Escape reopens the exit popup; its Quit button logs the quit call and sets
		// QuitRequested.
		Player.Run("key Escape");
		Assert.Contains("[Application.Quit]", Printed(() => Player.Run("tap \"Quit Button\"")));
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void ConsoleCommandsAndTheDevPanelOfADevBuild()
	{
		GameRun.ToBattle();
		var coins = GameService.Vault.Value;
		// GiveMeMoney adds exactly its argument to the vault.
		Player.Run("console GiveMeMoney 500");
		Assert.Equal(coins + 500, GameService.Vault.Value);
		Player.Run("console TimeScale 2");
		Assert.Equal(2f, Time.timeScale);
		// ShowTime logs a number with a decimal part.
		Assert.Matches(@"\[DevConsole\] \d+\.\d+", Printed(() => Player.Run("console ShowTime")));
		Player.Run("console TimeScale 1");
		// The commands above work although no Dev Console object exists outside a dev build.
		Assert.Null(Player.FindObject("Dev Console"));

		// isDevBuild is a static flag, so the finally resets it together with auto play, time
		// scale and the open console for the tests that follow.
		GameConfig.isDevBuild = true;
		try
		{
			Player.Run("tap \"Settings Button\"");
			Player.Run("tap \"Dev Console\"");
			Assert.True(DevConsole.Console.isOpen);
			Player.Run("tap \"Auto Play\"");
			Assert.True(GameService.GameState.isAutoPlay);
			// The dev panel's slider sets Time.timeScale and its label to the same value.
			Player.Run("type \"Time Scale/Slider\" 3");
			Assert.Equal(3f, Time.timeScale);
			Assert.Equal("Time Scale: x3", Player.FindObject("Time Scale/Text").GetComponent<Text>().text);
		}
		finally
		{
			GameConfig.isDevBuild = false; GameService.GameState.isAutoPlay = false; Time.timeScale = 1f; DevConsole.Console.Close();
		}
	}
}
