/*
 * Uses a unit's merge level and the highest unlocked level to decide whether the unit can be
 * bought and whether it costs premium currency. The thresholds are read from the game config in
 * Start.
 */
using UnityEngine;


public class UnitShopPriceManager : MonoBehaviour
{
	private int notBuyableUnitsOffset;

	private int secondLevelUnlockLevel;

	private int minLevelToBuyPremium;

	private int minLevelToBuyTwoPremiums;

	public void Start()
	{
		notBuyableUnitsOffset = GameService.GameConfig.notBuyableUnitsOffset;
		secondLevelUnlockLevel = GameService.GameConfig.secondLevelUnlockLevel;
		minLevelToBuyPremium = GameService.GameConfig.minLevelToBuyPremium;
		minLevelToBuyTwoPremiums = GameService.GameConfig.minLevelToBuyTwoPremiums;
	}

	/// <summary>
	/// Level 0 is always buyable, and level 1 waits for secondLevelUnlockLevel. Higher levels are
	/// locked above highest minus offset, so highest 8 with offset 3 allows up to level 5.
	/// </summary>
	public bool IsLockedForBuying(UnitID id)
	{
		int mergeLevel = GameService.UnitVault.GetMergeLevel(id);
		if (mergeLevel == 0)
		{
			return false;
		}
		if (mergeLevel == 1)
		{
			return GameService.BattleSlotScratchVault.HighestUnlockedLevel < secondLevelUnlockLevel;
		}
		return mergeLevel > GameService.BattleSlotScratchVault.HighestUnlockedLevel - notBuyableUnitsOffset;
	}

	/// <summary>
	/// Premium applies to the top buyable level, and from minLevelToBuyTwoPremiums onward also to
	/// the level below; with highest 8 and offset 3, those are levels 5 and 4.
	/// </summary>
	public bool IsBoughtWithPremium(UnitID id)
	{
		if (IsLockedForBuying(id))
		{
			return false;
		}
		int mergeLevel = GameService.UnitVault.GetMergeLevel(id);
		int highestUnlockedLevel = GameService.BattleSlotScratchVault.HighestUnlockedLevel;
		if (highestUnlockedLevel < minLevelToBuyPremium)
		{
			return false;
		}
		if (highestUnlockedLevel < minLevelToBuyTwoPremiums)
		{
			return mergeLevel == highestUnlockedLevel - notBuyableUnitsOffset;
		}
		return mergeLevel == highestUnlockedLevel - notBuyableUnitsOffset || mergeLevel == highestUnlockedLevel - notBuyableUnitsOffset - 1;
	}
}
