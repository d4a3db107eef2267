/*
 * Builds the wheel's reward items from config in Start and runs a cooldown on spins. When
 * numberOfClicks reaches maxNumberOfAdSpins, Update sets a cooldown end time. Once that time
 * passes, Update zeroes the count and clears the time. The state saves and restores through
 * WheelSnapshot, which stores the time as a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WheelOfFortuneManager : MonoBehaviour {
    public int numberOfItems = 8;
    public List<RandomRewardItemModel> rewards = new List<RandomRewardItemModel>();

    /// <summary>
    /// A null time means no cooldown is running.
    /// </summary>
    public DateTime? spinCooldownTime = null;
    public int numberOfClicks;

    private void Start() {
        foreach (var reward in GameService.GameConfig.fortuneWheelRewards) {
            rewards.Add(GetRewardByType(reward));
        }
    }

    private void StartCooldown() {
        // An end time that is already set is kept, so the per-frame calls from Update do not push
        // it forward.
        if (spinCooldownTime == null) {
            spinCooldownTime = DateTime.Now.AddSeconds(GameService.GameConfig.wheelOfFortuneResetCooldownSeconds);
        }
    }

    private void Update() {
        // Expiry is checked first, so a restored snapshot whose time has already passed resets on
        // the next frame.
        if (spinCooldownTime != null && IsTimerExpired()) {
            ResetNumberOfClicks();
            return;
        }

        // The popup's Roll increments this count for premium spins as well as ad spins.
        if (numberOfClicks >= GameService.GameConfig.maxNumberOfAdSpins) {
            StartCooldown();
        }
    }

    public WheelSnapshot TakeSnapshot() {
        return new WheelSnapshot(spinCooldownTime, numberOfClicks);
    }

    public void ApplySnapshot(WheelSnapshot wheelSnapshot) {
        // A null snapshot restores 0 clicks.
        numberOfClicks = wheelSnapshot != null ? wheelSnapshot.numberOfClicks : 0;
        spinCooldownTime = NumberFormatter.DateFromString(wheelSnapshot != null ? wheelSnapshot.reloadTime : null);
    }

    private void ResetNumberOfClicks() {
        numberOfClicks = 0;
        spinCooldownTime = null;
    }

    public bool IsTimerExpired() {
        // A null time counts as expired.
        return spinCooldownTime == null || DateTime.Now >= spinCooldownTime;
    }

    public float GetRemainingTime() {
        if (spinCooldownTime == null) {
            return 0;
        }
        // The result turns negative once the time has passed, until Update clears it.
        return (float)(((DateTime)spinCooldownTime) - DateTime.Now).TotalSeconds;
    }

    private RandomRewardItemModel GetRewardByType(RandomRewardItemModel reward) {
        // Wraps each configured reward in its concrete item type; FAST_FORWARD becomes a coins
        // reward. An unknown type throws during Start.
        switch (reward.type)
        {
            case RewardType.GEMS:
                return new PremiumCurrencyRewardItem(reward);
            case RewardType.PREMIUM_CHESTS:
                return new ChestRewardItem(reward);
            case RewardType.PRODUCTION_MULTIPLIED:
                return new EarningsBoostRewardItem(reward, GameService.GameConfig.wheelEarningMultiplierRewardSeconds);
            case RewardType.FAST_FORWARD:
                return new CoinsRewardItem(reward);
            case RewardType.TIMED_DPS_BOOST:
                return new TimedBoostRewardItem(reward);
            default:
                throw new Exception("Reward of id type: " + reward.type + "not found");
        }
    }
}
