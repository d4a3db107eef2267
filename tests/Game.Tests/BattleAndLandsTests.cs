/*
 * End-to-end tests that drive the game through Player.Run command strings (tap, drag, type, key,
 * screen, pause, resume) and advance it with Player.Wait and Player.Frame, then check state read
 * from GameService, BattleService and the found scene objects. Most tests start with
 * GameRun.ToBattle and tap the first chest card to get a fighting unit. Boss tests then set
 * enemiesBeatenCounter to the configured threshold, so the Boss Button can be tapped. Scenes are
 * checked by build index: the tests expect the battle at 3 and the kingdom map at 10 to be loaded
 * together while the map is open.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Jobs D1–D10 and B1–B7: battle, bosses, spell, kingdom level, lands and the kingdom map.
public class BattleAndLandsTests
{
	/// <summary>
	/// Static shortcuts are read on each access, so they follow whatever controller the current run
	/// has set up.
	/// </summary>
	static BattleController Battle => BattleService.BattleController;
	static BattlesManager Bosses => GameService.BattlesManager;
	static LandsManager Lands => GameService.LandsManager;
	/// <summary>
	/// Quotes the name so names with spaces or slashes reach the command as one argument. The
	/// returned text is used by some tests, for example to see that a hidden object was refused.
	/// </summary>
	static string Tap(string name) => Player.Run("tap \"" + name + "\"");
	static bool Shown(string name) => Player.FindObject(name) != null;
	/// <summary>
	/// Looks a scene up by build index, so tests can check isLoaded without loading anything.
	/// </summary>
	static UnityEngine.SceneManagement.Scene Scene(int index) => UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(index);

	// A fresh battle with one unit from the first chest, and enough enemies beaten for the boss.
	static void ToBossFight()
	{
		GameRun.ToBattle();
		Tap("Chest Card(Clone)");
		Bosses.enemiesBeatenCounter = GameService.GameConfig.numberOfEnemiesToFightBoss;
		Player.Wait(0.5f);
		Tap("Boss Button");
	}

	/// <summary>
	/// Reads maxHp before the kill, because the expected coin income equals the boss's full hp. The
	/// 1.5 s wait lets the victory screen come up before the caller taps its buttons.
	/// </summary>
	static double KillBoss()
	{
		var boss = BattleService.UnitSpawner.GetSpawnedBoss();
		var hp = boss.stats.maxHp;
		boss.KillInstantly();
		Player.Wait(1.5f);
		return hp;
	}

	[Fact]
	public void WavesFightEachKillPaysTheEnemysHpAndUnitsRespawn()
	{
		GameRun.ToBattle();
		Tap("Chest Card(Clone)");
		// Twenty seconds of fighting gives at least one kill, so both the beaten counter and the
		// coin vault must have risen.
		Player.Wait(20f);
		var spawner = BattleService.UnitSpawner;
		Assert.True(Bosses.enemiesBeatenCounter > 0 && GameService.Vault.Value > 0);
		// Counts distinct WaveId values among live spawns. For example, with concurrentWavesSize
		// 2, enemies from waves 4 and 5 pass, but one more wave at once would fail.
		Assert.True(spawner.SpawnedEnemies.Select(e => e.WaveId).Distinct().Count() <= GameService.GameConfig.concurrentWavesSize);

		var enemy = spawner.SpawnedEnemies.Last(e => e.IsAlive); // spawned with the unit in: hp from its dps
		double coins = GameService.Vault.Value, beaten = Bosses.enemiesBeatenCounter;
		Assert.Equal(GameService.UnitVault.CalculateEnemyHP(enemy.stats.type), enemy.stats.maxHp);
		enemy.KillInstantly();
		// A kill pays exactly the enemy's maxHp in coins and adds one to the beaten counter, which
		// is what the boss button later needs.
		Assert.Equal(coins + enemy.stats.maxHp, GameService.Vault.Value);
		Assert.Equal(beaten + 1, Bosses.enemiesBeatenCounter);

		var unit = spawner.SpawnedUnits.Single();
		// The unit may still be down from the fight, so the loop waits up to 300 frames for it to
		// be alive before killing it.
		for (int i = 0; i < 300 && !unit.IsAlive; i++) Player.Frame();
		unit.KillInstantly();
		float dead = 0;
		// Measures time down in 0.1 s steps, capped at 10 s. With a respawn delay of 3 s, a
		// reading from 3 to 4.5 passes.
		for (; !unit.IsAlive && dead < 10; dead += 0.1f) Player.Wait(0.1f);
		Assert.InRange(dead, GameService.GameConfig.battleUnitRespawnDelaySeconds, GameService.GameConfig.battleUnitRespawnDelaySeconds + 1.5f);
	}

	[Fact]
	public void AnUndeadRisesOnceBeforeDyingForGoodAndAMissileHitDealsItsDamage()
	{
		GameRun.ToBattle();
		var board = GameService.BattleSlotScratchVault;
		// Puts the unit straight into the first free slot, so no chest or merge is needed to get a
		// missile shooter.
		board.AddUnitToSlot(UnitID.MAGE_FIRE, board.GetFirstAvailableSlotIndex()); // its projectile: a coloured missile
		// Choosing the land index and then opening and closing the map moves the battle to that
		// land.
		Lands.activeLandIndex = (int)Land.LAND_5; // the undead marsh
		Tap("World Button");
		Player.Wait(3f);
		Tap("Close Ribbon");
		Player.Wait(4f);
		var spawner = BattleService.UnitSpawner;
		var before = spawner.SpawnedEnemies.ToList();
		BattleAI undead = null;
		// Only enemies spawned after the snapshot count, and the loop looks for up to 1800 frames
		// for one that reincarnates.
		for (int i = 0; i < 1800 && undead == null; i++, Player.Frame())
			undead = spawner.SpawnedEnemies.Except(before).FirstOrDefault(e => e is ReincarnatingMeleeAI || e is ReincarnatingArcherAI);
		undead.KillInstantly();
		float down = 0;
		// Counts frames at 1/30 s each until the undead stands again, capped at 6 s.
		for (; !undead.IsAlive && down < 6; down += 1 / 30f) Player.Frame();
		Assert.InRange(down, 2.5f, 4.7f); // 3 ± 1 s down, then 0.5 s rising
		Assert.Equal(undead.stats.maxHp, undead.stats.hp);
		undead.KillInstantly();
		Player.Wait(2f);
		// Unity's overloaded equality reports a destroyed object as null, so this passes only if
		// the undead was removed.
		Assert.True(undead == null); // the second death is for good

		ColoredMissileProjectile missile = null;
		for (int i = 0; i < 300 && missile == null; i++, Player.Frame())
			missile = UnityEngine.Object.FindObjectsOfType<ColoredMissileProjectile>().FirstOrDefault(m => m.Target != null && m.Target.IsAlive);
		var target = (BattleAI)missile.Target;
		var hp = target.stats.hp;
		// Up to 90 frames for the missile to hit and deactivate. The target must then have lost
		// exactly the missile's Damage.
		for (int i = 0; i < 90 && missile.isActiveAndEnabled; i++) Player.Frame();
		Assert.False(missile.isActiveAndEnabled);
		Assert.Equal(hp - missile.Damage, target.stats.hp);
	}

	[Fact]
	public void BossNeedsBeatenEnemiesWinPaysItsHpAndGemsDoubleIt()
	{
		GameRun.ToBattle();
		Tap("Chest Card(Clone)");
		// Calls the boss handler directly before enough enemies are beaten. The fight must not
		// start, and the screen shows the refusal text.
		Player.Run("tap BattleUI.OnSpawnBoss");
		Assert.False(Battle.IsBossFight);
		Assert.Contains("Beat more enemies", Player.Run("screen"));

		Bosses.enemiesBeatenCounter = GameService.GameConfig.numberOfEnemiesToFightBoss;
		Player.Wait(0.5f);
		Tap("Boss Button");
		Assert.True(Battle.IsBossFight);
		Assert.Single(BattleService.UnitSpawner.SpawnedEnemies);
		var coins = GameService.Vault.Value;
		var income = KillBoss();
		// The first boss's hp, from GetBossHp(1), is also its coin income.
		Assert.Equal(GameService.UnitVault.GetBossHp(1), income);
		Assert.Equal(coins + income, GameService.Vault.Value);
		Assert.Equal(1, Bosses.bossesBeatenCounter);
		Assert.Equal(0, Bosses.enemiesBeatenCounter);
		Assert.Contains("Victory Screen(Clone)", Player.Run("screen"));

		Tap("Buttons/Reward Button"); // no gems: refused
		Assert.Equal(coins + income, GameService.Vault.Value);
		Assert.True(Shown("Victory Screen(Clone)"));
		GameService.PremiumCurrencyVault.Add(GameService.GameConfig.doubleBossRewardCost);
		Tap("Buttons/Reward Button");
		Player.Wait(3f);
		Assert.Equal(0, GameService.PremiumCurrencyVault.Value);
		// The kill paid income once, and the reward button pays twice that more. For example, with
		// 100 coins and income 40, the kill gives 140 and the reward gives 220, which is 100 + 3 ×
		// 40.
		Assert.Equal(coins + 3 * income, GameService.Vault.Value);
		Assert.True(GameService.SceneManager.isSecondarySceneLoaded);
		Tap("Close Ribbon");
		Player.Wait(3f);
		Assert.False(GameService.SceneManager.isSecondarySceneLoaded);
		Assert.True(Battle.IsPlaying && !Battle.IsBossFight);
		// After one boss win the next boss is level 2, and the enemy counter was set back to 0 on
		// the win.
		Assert.Equal(2, Bosses.GetNextBossLevel());
	}

	[Fact]
	public void AnAdDoublesTheBossReward()
	{
		ToBossFight();
		var coins = GameService.Vault.Value;
		var income = KillBoss();
		Tap("Buttons/Ad Button");
		Assert.True(GameService.AdsManager.IsShowingAd);
		Player.Wait(3f);
		// Same sum as the gem reward: one income from the kill and two more from the watched ad.
		Assert.Equal(coins + 3 * income, GameService.Vault.Value);
		Assert.False(GameService.AdsManager.IsShowingAd);
		Assert.True(GameService.SceneManager.isSecondarySceneLoaded);
	}

	[Fact]
	public void TimeOutLosesTheBossRetryOrBuyExtraTimeAndLeavingLoses()
	{
		ToBossFight();
		var boss = BattleService.UnitSpawner.GetSpawnedBoss();
		// Waiting one second past the battle's maximum duration ends the boss fight as a loss and
		// counts one attempt.
		Player.Wait(GameService.GameConfig.battleMaxDurationSeconds + 1f);
		Assert.False(Battle.IsBossFight || Battle.IsBattleWon);
		Assert.Equal(1, Bosses.bossAttempts);
		Assert.Contains("Defeat Screen(Clone)", Player.Run("screen"));

		Tap("Buttons/Reward Button"); // no gems: refused
		Assert.False(Battle.IsBossFight);
		GameService.PremiumCurrencyVault.Add(GameService.GameConfig.extendBossTimerCost);
		Tap("Buttons/Reward Button");
		Assert.True(Battle.IsBossFight && Battle.IsPlaying && boss.IsAlive);
		Assert.Equal(0, GameService.PremiumCurrencyVault.Value);
		// The bought time is close to battleAdditionalSeconds. The lower bound allows up to one
		// second to run before the check.
		Assert.InRange(Battle.BattleTimeRemaining, GameService.GameConfig.battleAdditionalSeconds - 1, GameService.GameConfig.battleAdditionalSeconds);

		Player.Run("pause");
		// Pausing and resuming during a boss fight ends it as a lost attempt, which raises
		// bossAttempts to 2.
		Player.Run("resume");
		Assert.False(Battle.IsBossFight);
		Assert.Equal(2, Bosses.bossAttempts);
		Player.Wait(2f);
		Tap("Buttons/Close Button");
		Player.Wait(2f);
		// Uses Unity's null equality for destroyed objects: after closing the defeat screen, the
		// boss must be gone.
		Assert.False(boss != null);
		Assert.True(Battle.IsPlaying && !Battle.IsBossFight);
		Assert.Equal(0, Bosses.bossesBeatenCounter);
	}

	[Fact]
	public void AreaSpellUnlocksAtItsLevelHitsAndCoolsDown()
	{
		ToBossFight();
		var aoe = GameService.AoeManager;
		Assert.StartsWith("no active object", Tap("Spell View")); // locked: hidden below its kingdom level
		// Adds exactly the XP that the unlock level needs, which lifts the kingdom to that level.
		GameService.CurrencyManager.Add(Currency.XP, GameService.ExperienceVault.GetExpForLevel(GameService.GameConfig.minAoeSpellMinKingdomLvl));
		Player.Wait(0.5f);
		Assert.True(aoe.IsAoeSpellUnlocked());
		aoe.nextAoeTime = DateTime.Now; // the cooldown runs on the device clock
		var boss = BattleService.UnitSpawner.GetSpawnedBoss();
		var hp = boss.stats.hp;
		Tap("Spell View");
		var next = aoe.nextAoeTime;
		// The new cooldown end lies up to 2 s under GetAoeCooldown seconds from now, to allow for
		// the time the tap takes.
		Assert.InRange((next - DateTime.Now).TotalSeconds, aoe.GetAoeCooldown() - 2, aoe.GetAoeCooldown());
		Player.Wait(GameService.GameConfig.aoeSecondsToSpawn + 0.2f);
		// Spell damage is the units' DPS times aoeDpsMultiplier. For example, 20 DPS × 5 gives
		// 100, so the boss must lose 100 to 110.
		var damage = GameService.BattleSlotScratchVault.GetUnitsDps() * GameService.GameConfig.aoeDpsMultiplier;
		Assert.InRange(hp - boss.stats.hp, damage, damage + 10); // + the unit's own hits meanwhile

		Tap("Spell View"); // on cooldown: refused
		Assert.Equal(next, aoe.nextAoeTime);
		Assert.Contains("not ready", Player.Run("screen"));
	}

	[Fact]
	public void MergeXpLevelsUpTheKingdomWithASlotGemsAndThePopup()
	{
		GameRun.ToBattle();
		Tap("Chest Card(Clone)");
		Player.Wait(2f);
		Tap("Chest Card(Clone)");
		Player.Wait(2f);
		var slots = GameService.BattleSlotScratchVault.slots;
		// The number of unlocked slots is taken before the merge, because a level-up unlocks one
		// more.
		int unlocked = slots.Count(s => s.isUnlocked);
		Assert.Equal(0, GameService.ExperienceVault.KingdomLevel);
		// Drags the first unit card onto the second. The command's output reports the drop, and
		// the merge XP is enough for kingdom level 1.
		Assert.Contains("drop on", Player.Run("drag \"Item Container/Unit Card(Clone)#1\" \"Item Container/Unit Card(Clone)#2\""));
		Assert.Equal(1, GameService.ExperienceVault.KingdomLevel);
		Assert.Equal(unlocked + 1, slots.Count(s => s.isUnlocked));
		Assert.Equal(GameService.GameConfig.premiumCurrencyPerLevelUp, GameService.PremiumCurrencyVault.Value);
		Assert.True(Shown("Level Up Popup"));
		Assert.Equal(UnityEngine.Object.FindObjectOfType<XPCounterUI>().kingdomLevelText.text, UnityEngine.Object.FindObjectOfType<LevelUpPopup>().levelText.text);
	}

	[Fact]
	public void DevPanelHandlers()
	{
		// The flag is static, so the finally block sets it back for the tests that follow.
		GameConfig.isDevBuild = true;
		try
		{
			GameRun.ToBattle();
			Player.Run("type \"Level Input\" 4");
			Tap("Set Highest Level");
			// Typing 4 and setting the highest level gives HighestUnlockedLevel 3.
			Assert.Equal(3, GameService.BattleSlotScratchVault.HighestUnlockedLevel);
			Tap("Set Dot Level");
			// Setting the dot level counts 3 bosses as beaten and marks the battle won. Closing
			// the victory screen and the ribbon then returns to a running battle before Win Battle
			// adds a fourth.
			Assert.Equal(3, Bosses.bossesBeatenCounter);
			Assert.True(Battle.IsBattleWon);
			Tap("Buttons/Close Button");
			Player.Wait(3f);
			Tap("Close Ribbon");
			Player.Wait(3f);
			Tap("Win Battle");
			Assert.Equal(4, Bosses.bossesBeatenCounter);
			Tap("Add Timed Bonus");
			Assert.True(GameService.DpsBonusController.IsTimedBonusActive());
			Tap("Show Log");
			Player.Wait(1f);
			Assert.Contains("Battle won", UnityEngine.Object.FindObjectOfType<LogPopup>().infoText.text);
		}
		finally { GameConfig.isDevBuild = false; }
	}

	[Fact]
	public void KingdomMapOpensOverTheBattlePansTapsAndGoesBack()
	{
		GameRun.ToBattle();
		Tap("World Button");
		Player.Wait(3f);
		Assert.True(Scene(10).isLoaded && Scene(3).isLoaded);
		var cam = UnityEngine.Object.FindObjectOfType<KingdomCamera>();
		Assert.Equal(0f, cam.transform.position.x);
		Player.Run("drag \"Land 3\" \"Land 1\"");
		// Dragging from Land 3 to Land 1 pans the camera more than 10 units to the right of its
		// start at 0.
		Assert.True(cam.transform.position.x > 10f);
		Player.Run("drag \"Land 1\" \"Land 6\"");
		// A drag toward Land 6 goes past the edge, so the camera is clamped to minX.
		Assert.Equal(cam.minX, cam.transform.position.x);
		Lands.landToUnlock = Land.LAND_1;
		Tap("Land Tutorial");
		Assert.Equal(Land.NONE, Lands.landToUnlock);

		// Escape closes the map scene. Opening the map again and closing it with the ribbon must
		// also leave no map controller behind.
		Player.Run("key Escape");
		Player.Wait(3f);
		Assert.False(GameService.SceneManager.isSecondarySceneLoaded);
		Assert.Null(UnityEngine.Object.FindObjectOfType<KingdomMapController>());
		Tap("World Button");
		Player.Wait(3f);
		Tap("Close Ribbon");
		Player.Wait(3f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<KingdomMapController>());
		Assert.True(Battle.IsPlaying);
	}

	[Fact]
	public void ALandsFinalBossUnlocksTheNextLandAndItsBattleScene()
	{
		ToBossFight();
		// The first boss win on the tutorial land does not change the active land; the second boss
		// does, moving it to LAND_1.
		KillBoss();
		Tap("Buttons/Close Button");
		Player.Wait(3f);
		Assert.Equal(Land.LAND_TUTORIAL, Lands.ActiveLand.land);
		Tap("Close Ribbon");
		Player.Wait(3f);

		Bosses.enemiesBeatenCounter = GameService.GameConfig.numberOfEnemiesToFightBoss;
		Player.Wait(0.5f);
		Tap("Boss Button");
		Assert.Equal(GameService.UnitVault.GetBossHp(2), KillBoss());
		Assert.Equal(Land.LAND_1, Lands.ActiveLand.land);
		Tap("Buttons/Close Button");
		Player.Wait(3f);
		Assert.True(Lands.isUnlocking); // the unlock cinematic
		var cam = UnityEngine.Object.FindObjectOfType<KingdomCamera>();
		Player.Wait(3f);
		Assert.False(Lands.isUnlocking);
		// Checks with 2 decimal places of precision that the unlock cinematic leaves the camera
		// centred on the new land's first dot.
		Assert.Equal(Player.FindObject("Land 1/Dot 1").transform.position.x, cam.transform.position.x, 2);
		Tap("Close Ribbon");
		Player.Wait(4f);
		// Closing the ribbon loads the new land's battle scene, 4, and unloads both the old battle
		// and the map.
		Assert.True(Scene(4).isLoaded && !Scene(3).isLoaded && !Scene(10).isLoaded);
		Assert.Equal(EnemyUnitID.GOBLIN_ASSASIN, Battle.WaveConfig.Enemies[0].unitID);
		Assert.True(Battle.IsPlaying);
	}

	[Fact]
	public void AfterTheLastLandTheKingdomRanksUpAndStartsAgain()
	{
		GameRun.ToBattle();
		Tap("Chest Card(Clone)");
		Lands.activeLandIndex = (int)Land.LAND_6;
		// One win short of the total that all lands need, so the next boss is the last land's
		// final boss.
		Bosses.bossesBeatenCounter = LandsManager.GetMaxNumberOfWonBattles() - 1; // only Demon Keep's final boss left
		Tap("World Button");
		Player.Wait(3f);
		Tap("Close Ribbon");
		Player.Wait(4f);
		Assert.True(Scene(9).isLoaded);
		Bosses.enemiesBeatenCounter = GameService.GameConfig.numberOfEnemiesToFightBoss;
		Player.Wait(0.5f);
		Tap("Boss Button");
		KillBoss();
		Assert.Equal(Land.LAND_TUTORIAL, Lands.ActiveLand.land);
		// Winning past the last land sends the kingdom back to the tutorial land at rank 2.
		Assert.Equal(2, Lands.kingdomRank);
		Tap("Buttons/Close Button");
		Player.Wait(2f);
		var rankUp = UnityEngine.Object.FindObjectOfType<RankUpAnimation>();
		Assert.Equal(("1", "2"), (rankUp.prevRankText.text, rankUp.nextRankText.text));
		Assert.Equal("2", UnityEngine.Object.FindObjectOfType<KingdomMapController>().kingdomRankText.text);
		Player.Wait(5f);
		// Unity's null equality: after 5 s the rank-up animation object has been destroyed.
		Assert.True(rankUp == null); // played and gone
		Tap("Close Ribbon");
		Player.Wait(4f);
		Assert.True(Scene(3).isLoaded && !Scene(9).isLoaded);
	}

	[Fact]
	public void DevUnlockButtonMovesOnToItsLand()
	{
		GameRun.ToBattle();
		Tap("World Button");
		Player.Wait(3f);
		// The land is read from the button itself, so the test does not depend on which land it is
		// set to.
		var target = UnityEngine.Object.FindObjectOfType<DevUnlockLandButton>().unlockLand;
		Tap("Dev Unlock Land");
		Player.Wait(4f);
		Assert.Equal(target, Lands.ActiveLand.land);
		Tap("World Button");
		Player.Wait(3f);
		Tap("Close Ribbon");
		Player.Wait(4f);
		// Casts the land's scene value to a build index, which expects that value to match the
		// scene's build index.
		Assert.True(Scene((int)Lands.ActiveLand.landScene).isLoaded && !Scene(3).isLoaded);
	}
}
