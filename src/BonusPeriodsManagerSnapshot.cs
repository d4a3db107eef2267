/*
 * Serializable copy of a manager's saved state: the battle bonus end time as a string, the chest
 * multiplier and an array of the raw periods, which ApplySnapshot reads back.
 */
using System;

[Serializable]
public class BonusPeriodsManagerSnapshot
{
	public string battleBonusDamageEndTime;

	public float chestLootBonusMultiplier;

	public BonusPeriod[] rawBonusPeriods;

	public BonusPeriodsManagerSnapshot(BonusPeriodsManager bonusPeriodsManager)
	{
		battleBonusDamageEndTime = NumberFormatter.DateToString(bonusPeriodsManager.timer.BattleBonusDamageEndTime);
		rawBonusPeriods = bonusPeriodsManager.rawBonusPeriods.ToArray();
		chestLootBonusMultiplier = bonusPeriodsManager.chestBonusValueMultiplier;
	}
}
