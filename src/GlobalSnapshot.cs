/*
 * Gathers every subsystem's save record into one serializable object. CurrentFromMemory asks each
 * service for its snapshot, and Apply hands each stored record back to its service. The current
 * land is not stored: it is derived from the boss counter, and its land snapshot is found by
 * index, or an empty one is made when none matches. Land snapshots are kept as an array and
 * exposed as new lists, so callers cannot change the stored array.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GlobalSnapshot
{
    /// <summary>
    /// Set from GameConfig.SAVE_VERSION on capture; Apply does not read it.
    /// </summary>
    public int version;
    public DoubleSnapshot vault;
    public IntegerSnapshot premiumCurrencyVault;
    public IntegerSnapshot experienceVault;
    public UnitSnapshot unitVault;
    public LandSnapshot[] landSnapshots;
	public BattlesSnapshot battles;
	public GameStats gameStats;
	public BattleSlotsSnapshot battleSlotsScratch;
	public NotificationsSnapshot notificationsesSnapshot;
	public QuestsSnapshot quests;
	public WheelSnapshot wheelSnapshot;
    public LimitTimerSnapshot limitTimerSnapshot;
    public DpsBonusSnapshot dpsBonusSnapshot;
    public AoeSnapshot aoeSnapshot;
    public BonusPeriodsManagerSnapshot bonusPeriodsManagerSnapshot;
    public ShopSnapshot shopSnapshot;
    public PermanentBonusesSnapshot permanentBonusesSnapshot;

    /// <summary>
    /// The caller supplies the land snapshots; every other record is captured from its service at
    /// call time.
    /// </summary>
    public static GlobalSnapshot CurrentFromMemory(List<LandSnapshot> landSnapshots)
    {
        return new GlobalSnapshot
        {
            version = GameConfig.SAVE_VERSION,
            vault = GameService.Vault.TakeSnapshot(),
			experienceVault = GameService.ExperienceVault.TakeSnapshot(),
            unitVault = GameService.UnitVault.TakeSnapshot(),
            quests = GameService.QuestManager.TakeSnapshot(),
            premiumCurrencyVault = GameService.PremiumCurrencyVault.TakeSnapshot(),
            landSnapshots = landSnapshots.ToArray(),
			battles  = GameService.BattlesManager.TakeSnapshot(),
			battleSlotsScratch = GameService.BattleSlotScratchVault.TakeSnapshot(),
			dpsBonusSnapshot = GameService.DpsBonusController.TakeSnapshot(),
			gameStats = GameService.GameStats,
            shopSnapshot = GameService.ShopManager.TakeSnapshot(),
            limitTimerSnapshot = GameService.LimitsTimer.GetSnapshot(),
			notificationsesSnapshot = GameService.NotificationsManager.TakeSnapshot(),
            aoeSnapshot = GameService.AoeManager.TakeSnapshot(),
            bonusPeriodsManagerSnapshot = GameService.BonusPeriodsManager.TakeSnapshot(),
            permanentBonusesSnapshot = GameService.PermanentBonusesManager.TakeSnapshot(),
			wheelSnapshot = GameService.WheelOfFortuneManager.TakeSnapshot()
        };
    }

	public DateTime GetTimestamp()
	{
		// An index with no match yields an empty snapshot stamped with the current time.
		return GetLandSnapshotWithIndex(GetCurrentLandIndex()).GetTimestamp();
	}

    public void Apply()
    {
        // LandsManager receives the current index first, and the matching land snapshot is applied
        // last, after every other service.
        GameService.LandsManager.ApplySnapshot(GetCurrentLandIndex());
		GameService.Vault.ApplySnapshot(vault);
		GameService.UnitVault.ApplySnapshot(unitVault);
		GameService.ExperienceVault.ApplySnapshot(experienceVault);
		GameService.PremiumCurrencyVault.ApplySnapshot(premiumCurrencyVault);
		GameService.BattlesManager.ApplySnapshot(battles);
		GameService.GameStats.ApplySnapshot(gameStats);
		GameService.WheelOfFortuneManager.ApplySnapshot(wheelSnapshot);
		GameService.BattleSlotScratchVault.ApplySnapshot(battleSlotsScratch);
		GameService.NotificationsManager.ApplySnapshot(notificationsesSnapshot);
        GameService.AoeManager.ApplySnapshot(aoeSnapshot);
		GameService.LimitsTimer.ApplySnapshot(limitTimerSnapshot);
        GameService.BonusPeriodsManager.ApplySnapshot(bonusPeriodsManagerSnapshot);
		GameService.DpsBonusController.ApplySnapshot(dpsBonusSnapshot);
        GameService.QuestManager.ApplySnapshot(quests);
        GameService.ShopManager.ApplySnapshot(shopSnapshot);
        GameService.PermanentBonusesManager.ApplySnapshot(permanentBonusesSnapshot);

        // Sets the active land index and visited flag from the computed land's snapshot, or from
        // an unvisited empty one when none matches.
        GetLandSnapshotWithIndex(GetCurrentLandIndex()).Apply();
    }
    
    public int GetCurrentLandIndex()
    {
        // The boss count wraps at the maximum won battles, then divides by battles-per-boss plus
        // one; with 5 per boss and a maximum of 30, a count of 40 wraps to 10, and 10 / 6 gives
        // land 1. Requires battles to be non-null.
        return (battles.bossBeatenCounter % LandsManager.GetMaxNumberOfWonBattles()) / (GameService.GameConfig.numberOfBattlesPerBoss+1);
    }

	/// <summary>
	/// Skips land 0, sorts the rest by timestamp, and returns the first one's time, or a blank
	/// snapshot's time when none remain.
	/// </summary>
	private DateTime GetEarliestLandSnapshotDate()
	{
        List<LandSnapshot> landSnapshots = GetSnapshots().FindAll(snapshot => snapshot.landIndex != 0);
		landSnapshots.Sort(SortDates);

        LandSnapshot earliestLandSnapshot = landSnapshots.Count > 0 ? landSnapshots[0] : new LandSnapshot();
		return earliestLandSnapshot.GetTimestamp();
	}

	private int SortDates(LandSnapshot x, LandSnapshot y)
	{
		// Whole minutes truncated toward zero, so snapshots 90 seconds apart give 1 and those
		// under a minute apart compare as equal.
		return (int) ((x.GetTimestamp() - y.GetTimestamp()).TotalMinutes);
	}

	public List<LandSnapshot> GetSnapshots()
    {
        // A null array yields an empty list rather than null.
        if (landSnapshots == null)
        {
            return new List<LandSnapshot>();
        }
        return new List<LandSnapshot>(landSnapshots);
    }
	
	public LandSnapshot GetLandSnapshotWithIndex(int landIndex)
	{
        // If indices repeat, the first match wins.
        LandSnapshot landSnapshot = GetSnapshots().Find(s => s.landIndex == landIndex);
		return landSnapshot ?? LandSnapshot.Empty(landIndex);
	}

	public bool HasAnyLostBattle()
	{
		// Null battles data counts as no lost battle.
		return (battles != null && battles.hasAnyBattleLost);
	}
}
