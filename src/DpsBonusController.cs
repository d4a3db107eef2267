/*
 * Tracks the player's damage-per-second bonus: a permanent factor set from outside, plus a timed
 * boost bought with gems or earned by watching an ad. The timed boost's end time is extended and
 * capped in minutes, and it is mirrored as a bonus period in BonusPeriodsManager. Update checks
 * the clock every frame: it clears the timed boost when it ends, and it marks the timed-bonus
 * rewards unclaimed again when their cooldown ends. Reward tiers become claimable while enough
 * boost time remains, and each claim pays currency scaled by current unit DPS. Both end times and
 * the claimed reward ids are saved and restored through snapshots, after which unit stats are
 * recalculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QuickEngine.Extensions;
using UnityEngine;
using UnityEngine.Events;


public class DpsBonusController : MonoBehaviour
{

    /// <summary>
    /// Factor multiplied into GetCurrentDpsBonus; PermanentDpsBonus.Apply overwrites it rather than
    /// adding to it.
    /// </summary>
    public float permanentDpsBonus = 1f;
    /// <summary>
    /// Null means no timed boost is running; IsTimedBonusActive and GetTimedBonusSecondsRemaining
    /// both key off this.
    /// </summary>
    private DateTime? timedDpsBonusEndTime;
    /// <summary>
    /// End of the reward cooldown; null means no claim has started one.
    /// </summary>
    private DateTime? timedBonusRewardsEndTime;
    public Action OnDpsBonusChanged;
    public Action OnTimedBounsBought;
    public Action OnRewardCooldownChanged;


    public DpsBonusSnapshot TakeSnapshot()
    {
        // Collects the ids of every reward already claimed so the claimed state survives a save.
        var ids = new List<int>();
        foreach (var reward in GameService.GameConfig.timedBonusRewards)
        {
            if (reward.wasRewardCollected)
            {
                ids.Add(reward.rewardId);
            }
        }
        return new DpsBonusSnapshot(NumberFormatter.DateToString(timedDpsBonusEndTime), NumberFormatter.DateToString(timedBonusRewardsEndTime), ids.ToArray());
    }


    public void ApplySnapshot(DpsBonusSnapshot snapshot)
    {
        if (snapshot == null) return;
        timedDpsBonusEndTime = NumberFormatter.DateFromString(snapshot.dpsBonusTimestamp);
        timedBonusRewardsEndTime = NumberFormatter.DateFromString(snapshot.timedBonusRewardsTimestamp);
        if (!snapshot.rewardsCollectedIDs.IsNullOrEmpty())
        {
            snapshot.rewardsCollectedIDs.ToList().ForEach(r =>
            {
                // Each saved id is used directly as an index into timedBonusRewards, so ids must
                // match list positions.
                GameService.GameConfig.timedBonusRewards[r].SetRewardCollected(true);
            });
        }
        // Recalculates unit stats so a restored boost takes effect at once.
        ReCalculateDpsBonuses();
    }


    void Update()
    {
        if (timedBonusRewardsEndTime != null)
        {
            // Once the cooldown end is no longer later than now, it is cleared, every reward is
            // marked unclaimed again and listeners are told.
            if (!timedBonusRewardsEndTime.Value.IsLaterDate(DateTime.Now))
            {
                timedBonusRewardsEndTime = null;
                GameService.GameConfig.timedBonusRewards.ForEach(r =>
                {
                    r.SetRewardCollected(false);
                });
                OnRewardCooldownChanged?.Invoke();
            }
        }

        if (!IsTimedBonusActive())
        {
            return;
        }

        // Nothing happens while the boost is still running; on the first frame after it ends, the
        // end time is cleared and stats are recalculated.
        if (timedDpsBonusEndTime.Value.IsLaterDate(DateTime.Now))
        {
            return;
        }

        timedDpsBonusEndTime = null;
        ReCalculateDpsBonuses();
    }


    public float GetCurrentDpsBonus()
    {
        ProductionCoefficientManager productionCoefficientManager = GameService.BattleBonusesManager;
        // Example: if permanentDpsBonus is 1.2 and the manager returns 1.5 for BonusTarget.DPS,
        // the result is 1.8.
        float dpsBonus = permanentDpsBonus * (float)productionCoefficientManager.GetMultiplier(BonusTarget.DPS);
        return dpsBonus;
    }


    public void BuyTimedBonusGems()
    {
        if (CanAffordAddingTimeGems())
        {
            int gemCost = GameService.GameConfig.gemsTimedBonusCost;
            GameService.PremiumCurrencyVault.Add(-gemCost);
            AnalyticsManager.TrackPremiumCurrencySpend(gemCost, PremiumCurrencySpendPurpose.BOOST_DPS);
            // Counts whole ad-length blocks of boost time left before this purchase is added, e.g.
            // 5400 s remaining with 30-minute ads gives 3.
            int boostActivated = (int)Math.Floor(GetTimedBonusSecondsRemaining() / (GameService.GameConfig.timedDpsBonusAdMinutes * 60));
            AnalyticsManager.TrackTimedDpsBoost(Currency.PREMIUM_CURRENCY, boostActivated);
            RefreshBonusTime(GameService.GameConfig.timedDpsBonusGemsMinutes);
            // RefreshBonusTime has just set timedDpsBonusEndTime, so Value is non-null here.
            ApplyTimedBonus(GameService.GameConfig.timedDpsBonus, BonusType.AD, EffectsBundle.EffectTypes.DpsBonus, 1, timedDpsBonusEndTime.Value);
            OnTimedBounsBought?.Invoke();
            return;
        }

        InfoText.Show(GameService.GameConfig.translations.NotEnoughGemsText, InfoTextType.NEGATIVE);
    }

    public void BuyAdTimedBonus()
    {
        void OnSuccess()
        {
            ApplyTimedAdBoost();
            // Unlike the gem path, this count is taken after the ad boost has been added.
            int boostActivated = (int)Math.Floor(GetTimedBonusSecondsRemaining() / (GameService.GameConfig.timedDpsBonusAdMinutes * 60));
            AnalyticsManager.TrackTimedDpsBoost(Currency.AD, boostActivated);
        }

        void OnFailure()
        {
            InfoText.Show(GameService.GameConfig.translations.AdShowErrorText, InfoTextType.NEGATIVE);
        }

        GameService.AdsManager.ShowAd(OnSuccess, OnFailure, AdPurpose.BOOST_DPS);
    }

    /// <summary>
    /// Adds timedDpsBonusAdMinutes to the boost and syncs its bonus period; it can also be called
    /// without showing an ad.
    /// </summary>
    public void ApplyTimedAdBoost()
    {
        RefreshBonusTime(GameService.GameConfig.timedDpsBonusAdMinutes);
        ApplyTimedBonus(GameService.GameConfig.timedDpsBonus, BonusType.AD, EffectsBundle.EffectTypes.DpsBonus, 1, timedDpsBonusEndTime.Value);
        OnTimedBounsBought?.Invoke();
    }

    public bool CanAffordAddingTimeGems()
    {
        return GameService.PremiumCurrencyVault.Value >= GameService.GameConfig.gemsTimedBonusCost;
    }

    /// <summary>
    /// Extends from the current end, but never past now plus maxTimedDpsBonusMinutes. Example with
    /// a 60-minute cap: no boost and 30 added gives now+30; an end at now+50 plus 30 would be
    /// now+80, so it is clamped to now+60; an end at now+20 plus 30 becomes now+50.
    /// </summary>
    public void RefreshBonusTime(float timeToAdd)
    {
        DateTime now = DateTime.Now;
        if (timedDpsBonusEndTime == null)
        {
            timedDpsBonusEndTime = now.AddMinutes(timeToAdd);
        }
        else if (timedDpsBonusEndTime.Value.AddMinutes(timeToAdd) > now.AddMinutes(GameService.GameConfig.maxTimedDpsBonusMinutes))
        {
            timedDpsBonusEndTime = now.AddMinutes(GameService.GameConfig.maxTimedDpsBonusMinutes);
        }
        else
        {
            timedDpsBonusEndTime = timedDpsBonusEndTime.Value.AddMinutes(timeToAdd);
        }
    }

    public bool IsTimedBonusActive()
    {
        return timedDpsBonusEndTime != null;
    }

    public double GetTimedBonusSecondsRemaining()
    {
        if (timedDpsBonusEndTime == null)
        {
            return 0;
        }

        // Can be negative between the moment the boost ends and the next Update that clears it.
        return (timedDpsBonusEndTime - DateTime.Now).Value.TotalSeconds;
    }

    /// <summary>
    /// Refreshes the unit definitions in UnitVault and the units already spawned, then notifies
    /// listeners; spawned units are skipped when BattleService.UnitSpawner is null.
    /// </summary>
    public void ReCalculateDpsBonuses()
    {
        GameService.UnitVault.units.ForEach(u => u.stats.UpdateStats(true));
        if (BattleService.UnitSpawner != null)
        {
            BattleService.UnitSpawner.SpawnedUnits.ForEach(u => u.UpdateStats());
        }

        OnDpsBonusChanged?.Invoke();
    }

    /// <summary>
    /// If BonusPeriodsManager already has an active period with the same amount, type and effect,
    /// only its End moves to bonusEndTime and the periods are reapplied. Otherwise a new period
    /// starting now is started. In both cases stats are recalculated.
    /// </summary>
    public void ApplyTimedBonus(float bonusAmount, BonusType type, EffectsBundle.EffectTypes effectType, int targetId, DateTime bonusEndTime)
    {
        DateTime bonusPeriodEnd = bonusEndTime;

        BonusPeriodsManager bpManager = GameService.BonusPeriodsManager;
        BonusPeriod activeBonusPeriod = bpManager.GetActiveBonusPeriod(bonusAmount, type, effectType);

        if (activeBonusPeriod != null)
        {
            activeBonusPeriod.End = bonusPeriodEnd;
            bpManager.ReapplyBonusPeriods();
        }
        else
        {
            var bonusPeriod = new BonusPeriod(DateTime.Now, bonusPeriodEnd, bonusAmount, effectType, targetId, type);
            bpManager.StartBonusPeriod(bonusPeriod);
        }

        ReCalculateDpsBonuses();
    }

    public double GetTimedBonusTierReward(int rewardTier)
    {
        // Payout is current unit DPS times the tier's multiplier, e.g. 200 DPS with multiplier 30
        // gives 6000.
        return GameService.BattleSlotScratchVault.GetUnitsDps() * GameService.GameConfig.timedBonusRewards[rewardTier].timedBonusRewardsMultipliers;
    }

    public bool IsTimedRewardAvailable(int rewardTier)
    {
        // Claimable when the remaining boost minutes meet the tier threshold and the tier is
        // unclaimed; e.g. 125 minutes left against a 120 threshold qualifies.
        return GetTimedBonusSecondsRemaining() / 60 >= GameService.GameConfig.timedBonusRewards[rewardTier].timedBonusRewardsThresholdMinutes &&
            !GameService.GameConfig.timedBonusRewards[rewardTier].wasRewardCollected;
    }

    public bool IsTimedRewardCollected(int rewardTier)
    {
        return GameService.GameConfig.timedBonusRewards[rewardTier].wasRewardCollected;
    }

    public void TimedRewardClicked(int rewardTier)
    {
        // The cooldown starts with the first claim only; later claims during it do not extend it,
        // and all tiers reset together when Update sees it end.
        if (timedBonusRewardsEndTime == null)
        {
            timedBonusRewardsEndTime = DateTime.Now.AddHours(GameService.GameConfig.timedBonusRewardsCooldownHours);
        }
        
        GameService.GameConfig.timedBonusRewards[rewardTier].SetRewardCollected(true);
        GameService.Vault.Add(GetTimedBonusTierReward(rewardTier));
        OnRewardCooldownChanged?.Invoke();
    }
}
