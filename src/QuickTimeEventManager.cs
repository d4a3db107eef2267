/*
 * Runs timed quick-time events from a coroutine started in Start. Once events are allowed, each
 * round waits for the previous view to be gone and for an interval, then spawns a view with a
 * randomly picked reward at a random point in the units target area. After the show time, once no
 * popup is visible, it hides the view. Clicking the view opens a reward popup whose free, gems and
 * ad choices call back here; granting a reward also fires onRewardGiven so the view plays its tap
 * animation. The view reports when its last animation ends, which destroys it and frees the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuickTimeEventManager : VelravexBehaviour
{
    /// <summary>
    /// Picked anew each time an event is shown; the popup and the reward handlers read it.
    /// </summary>
    [HideInInspector] public RewardItemModel rewardItem;

    public GameObject quickTimeEventPrefab;
    [HideInInspector] public QuickTimeEventsView currentEvent;
    public Action onRewardGiven;

    /// <summary>
    /// Covers the same four reward types that GetRewardByType builds.
    /// </summary>
    readonly Dictionary<RewardType, AdPurpose> rewardTypeToAdPurposes = new Dictionary<RewardType, AdPurpose>
    {
        {RewardType.GEMS, AdPurpose.QTE_GEMS},
        {RewardType.FAST_FORWARD, AdPurpose.QTE_FAST_FORWARD},
        {RewardType.PREMIUM_CHESTS, AdPurpose.QTE_CHESTS},
        {RewardType.PRODUCTION_MULTIPLIED, AdPurpose.QTE_DPS_MULTIPLIER}
    };
    /// <summary>
    /// Selects the clicked interval instead of the normal one before the next event; it is cleared
    /// whenever a live event is hidden.
    /// </summary>
    private bool wasClicked = false;
    /// <summary>
    /// Counts events clicked in this run against the session limit; it is only ever incremented.
    /// </summary>
    private int quickTimeEventSessionCounter;
    
    private bool IsValid()
    {
        // Events run only while units deal damage, the session limit and the cooldown allow it,
        // and the first boss fight has started.
        return GameService.BattleSlotScratchVault.GetUnitsDps() > 0
               && quickTimeEventSessionCounter < GameService.GameConfig.qteSessionLimit
               && !GameService.LimitsTimer.IsQteCooldownActive()
               && GameService.GameStats.firstBossFightStarted;
    }

    private int GetShowTimeSeconds()
    {
        return GameService.GameConfig.quickTimeEventsShowTimeSeconds;
    }

    private float GetIntervalTime()
    {
        return GameService.GameConfig.quickTimeEventsIntervalSeconds;
    }
    
    private float GetClickedIntervalTime()
    {
        return GameService.GameConfig.qteClickedIntervalSeconds;
    }

    private void GiveReward()
    {
        rewardItem.Apply();
        onRewardGiven?.Invoke();
        GameService.PopupsManager.ShowRewardPopup(rewardItem.itemSprite, rewardItem.GetItemDescription());
    }

    private void PickRandomReward()
    {
        List<RandomRewardItemModel> rewardList = GameService.GameConfig.qteRewards;

        // Weighted pick: with weights 1 and 3 the draw falls in [0, 4); a draw of 2.5 passes the
        // first cumulative bound of 1 and stops at 4, choosing the second entry. If no entry
        // matches, the previous reward stays.
        var randomValue = UnityEngine.Random.Range(0, rewardList.Sum(r => r.probability));

        var cumulativeProbability = 0d;
        foreach (var reward in rewardList)
        {
            cumulativeProbability += reward.probability;
            if (randomValue < cumulativeProbability)
            {
                rewardItem = GetRewardByType(reward);
                break;
            }
        }
    }

    private RandomRewardItemModel GetRewardByType(RandomRewardItemModel rewardSelected)
    {
        switch (rewardSelected.type)
        {
            case RewardType.GEMS:
                return new PremiumCurrencyRewardItem(rewardSelected);
            case RewardType.PREMIUM_CHESTS:
                return new ChestRewardItem(rewardSelected);
            case RewardType.PRODUCTION_MULTIPLIED:
                return new EarningsBoostRewardItem(rewardSelected, GameService.GameConfig.qteEarningMultiplierRewardSeconds);
            case RewardType.FAST_FORWARD:
                return new CoinsRewardItem(rewardSelected);
        }
        // A type with no reward class aborts the pick with an exception.
        throw  new Exception("Reward of id type: " + rewardSelected.type + "not found");
    }

    public void OnViewClicked()
    {
        // The click counts toward both limit counters before the popup opens, so the limit applies
        // even if the popup is closed without claiming.
        wasClicked = true;
        IncreaseLimitsCounters();
        GameObject popupAsset = GameService.AssetFactory.GetAsset("logic", "Qte Reward Popup");
        GameService.PopupsManager.InstantiatePopup<QteRewardPopup>(popupAsset).Init(this);
    }
    
    private void IncreaseLimitsCounters()
    {
        GameService.LimitsTimer.quickTimeEventsCounter++;
        quickTimeEventSessionCounter++;
    }

    private Vector3 GetQuickTimeEventPosition()
    {
        Bounds bounds = BattleService.BattleController.unitsTargetArea.bounds;

        return new Vector3(UnityEngine.Random.Range(bounds.min.x, bounds.max.x),
            UnityEngine.Random.Range(bounds.min.y, bounds.max.y), -1);
    }

    public void OnFreeRewardClicked()
    {
        GiveReward();
    }

    public void OnGemRewardClicked()
    {
        GameService.PremiumCurrencyVault.Add(-rewardItem.itemCost);
        GiveReward();
    }

    public void OnAdRewardClicked()
    {
        // The reward is granted only in the success callback; a failure shows an error and hides
        // the event.
        GameService.AdsManager.ShowAd(onBonusSuccess, onFailure, rewardTypeToAdPurposes[rewardItem.type]);
    }

    public void OnClosedPopup()
    {
        HideQuickTimeEvent();
    }

    private void onFailure()
    {
        InfoText.Show(GameService.GameConfig.translations.AdShowErrorText, InfoTextType.NEGATIVE); 
        HideQuickTimeEvent();
    }

    private void onBonusSuccess()
    {
        GiveReward();
    }

    public void OnHideAnimationEnd()
    {
        // The view calls this when its hide or tap animation ends, and OnDestroy calls it too;
        // clearing currentEvent releases the loop waiting in RunWhenValid.
        if (this.currentEvent != null)
        {
            Destroy(this.currentEvent.gameObject);
        }

        this.currentEvent = null;
    }

    private void OnDestroy()
    {
        OnHideAnimationEnd();
    }

    private void Start()
    {
        StartCoroutine(RunWhenValid());
    }

    private IEnumerator RunWhenValid()
    {
        // Waits once for the first valid moment; after that, invalid frames are skipped one frame
        // at a time.
        yield return new WaitUntil(IsValid);
        while (true)
        {
            if (IsValid())
            {
                yield return new WaitUntil(() => currentEvent == null);
                if (wasClicked)
                {
                    yield return new WaitForSeconds(GetClickedIntervalTime());
                }
                else
                {
                    yield return new WaitForSeconds(GetIntervalTime());
                }

                ShowQuickTimeEvent();
                yield return new WaitForSeconds(GetShowTimeSeconds());
                // The event stays up while any popup, including its own reward popup, is visible.
                yield return new WaitUntil(() => !GameService.PopupsManager.isPopupVisible);
                HideQuickTimeEvent();
            }
            else
            {
                yield return null;
            }
        }
    }
    

    private void ShowQuickTimeEvent()
    {
        PickRandomReward();
        GameObject eventToShow = quickTimeEventPrefab;
        // Parenting to this object lets the view's Awake find this manager with
        // GetComponentInParent.
        currentEvent = InstantiateSame(eventToShow, transform).GetComponent<QuickTimeEventsView>();
        currentEvent.Show();
        currentEvent.transform.position = GetQuickTimeEventPosition();
    }

    private void HideQuickTimeEvent()
    {
        if (this.currentEvent != null)
        {
            wasClicked = false;
            currentEvent.Hide();
        }
    }
}
