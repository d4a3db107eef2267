/*
 * Serializable save record of damage-bonus state: two timestamps kept as strings and the ids of
 * collected rewards, stored as the given array.
 */
using System;

[Serializable]
public class DpsBonusSnapshot
{
	public string dpsBonusTimestamp;
	public string timedBonusRewardsTimestamp;
	public int[] rewardsCollectedIDs;

	public DpsBonusSnapshot(string dpsBonusTimestamp, string timedBonusRewardsTimestamp, int[] rewardsCollectedIDs)
    {
		this.dpsBonusTimestamp = dpsBonusTimestamp;
		this.timedBonusRewardsTimestamp = timedBonusRewardsTimestamp;
		this.rewardsCollectedIDs = rewardsCollectedIDs;
    }
}
