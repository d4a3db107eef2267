/*
 * A serializable reward entry holding an id, a multiplier and a minutes threshold. The collected
 * flag is a property, so Unity does not serialize it; it is set only through SetRewardCollected.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedBonusRewards
{
    [SerializeField] public int rewardId;

    [SerializeField] public float timedBonusRewardsMultipliers;

    [SerializeField] public int timedBonusRewardsThresholdMinutes;

    public bool wasRewardCollected { get; private set; }

    public void SetRewardCollected(bool isCollected)
    {
        wasRewardCollected = isCollected;
    }
}
