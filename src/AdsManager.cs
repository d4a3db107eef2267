/*
 * Base class for rewarded-video ads. ShowAd stores the caller's success and failure callbacks and
 * the purpose, logs an ad-start event, then either succeeds at once in dev builds or hands off to
 * the subclass's OnShowAd. The subclass reports the result through OnSuccess or OnFailure. These
 * defer one frame, log an ad-end event, run the matching callback, clear both callbacks and reset
 * IsShowingAd. Only one request is held at a time, since a second ShowAd overwrites the stored
 * callbacks and purpose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AdsManager : MonoBehaviour
{
    private const string REWARDED_VIDEO = "Rewarded Video";

    private Action onSuccess;
    private Action onFailure;
    private AdPurpose lastPurpose;

    /// <summary>
    /// Every AdPurpose value needs an entry here, because both analytics methods index this
    /// dictionary directly and would throw on a missing key.
    /// </summary>
    private Dictionary<AdPurpose, string> adPurposeDictionary = new Dictionary<AdPurpose, string>
        { 
            {AdPurpose.OFFLINE_PRODUCTION_DOUBLE, "Production Double"},
            {AdPurpose.BOOST_DPS, "Boost DPS"},
            {AdPurpose.PREMIUM_CRATE, "Premium Crate"},
            {AdPurpose.ROLL_FORTUNE_WHEEL, "Fortune Wheel Roll"},
            {AdPurpose.QTE_GEMS, "Qte Gems"},
            {AdPurpose.QTE_CHESTS, "Qte Chests"},
            {AdPurpose.QTE_FAST_FORWARD, "Qte Fast Forward"},
            {AdPurpose.QTE_DPS_MULTIPLIER, "Qte Production Multiplier"},
            {AdPurpose.BOSS_DOUBLE_COINS, "Boss Double Coins"},
            {AdPurpose.SHOP, "Gems Booster Shop" },
        };

    public abstract bool HasVideo();
    protected abstract void OnShowAd();

    public bool IsShowingAd { get; set; }

    protected virtual void Start()
    {
        DoAdPurposeSanityCheck();
    }

    /// <summary>
    /// Runs from Start and throws if any AdPurpose lacks a label, so a missing entry fails at
    /// startup rather than at the first ad shown.
    /// </summary>
    private void DoAdPurposeSanityCheck()
    {
        var purposes = (AdPurpose[])Enum.GetValues(typeof(AdPurpose));
        foreach (var value in purposes)
        {
            if (!adPurposeDictionary.ContainsKey(value))
            {
                throw new Exception($"Perhaps you forgot to add translation to: {value}?");
            }
        }
    }

    public void ShowAd(Action onSuccess, Action onFailure, AdPurpose purpose)
    {
        IsShowingAd = true;
        this.onSuccess = onSuccess;
        this.onFailure = onFailure;
        this.lastPurpose = purpose;
        
        SendAdStartAnalytics();

        if (GameConfig.isDevBuild)
        {
            OnSuccess();
        }
        else
        {
            OnShowAd();
        }
    }

    protected void OnFailure()
    {
        StartCoroutine(RunListener(false));
    }

    protected void OnSuccess()
    {
        StartCoroutine(RunListener(true));
    }

    private IEnumerator RunListener(bool success)
    {
        // Yielding once makes the callbacks run on the next frame, after the code that reported
        // the result has returned.
        yield return null;
        
        SendAdEndAnalytics(success);

        if (success)
        {
            // Only a successful view raises numberOfAdsWatched.
            GameService.GameStats.numberOfAdsWatched++;
            onSuccess?.Invoke();
        }
        else
        {
            onFailure?.Invoke();
        }

        // Both are cleared after one use, so a callback from this ad cannot fire again for a later
        // one.
        this.onFailure = null;
        this.onSuccess = null;

        IsShowingAd = false;
    }

    private void SendAdStartAnalytics()
    {
        AnalyticsManager.TrackEvent(EventName.AD_START, new List<EventDescription>
        {
            new EventDescription(EventDescriptionField.AD_TYPE, REWARDED_VIDEO),
            new EventDescription(EventDescriptionField.CONTEXT_OF_OFFER, adPurposeDictionary[lastPurpose])
        });
    }

    private void SendAdEndAnalytics(bool isComplete)
    {
        AnalyticsManager.TrackEvent(EventName.AD_END, new List<EventDescription>
        {
            new EventDescription(EventDescriptionField.AD_TYPE, REWARDED_VIDEO),
            new EventDescription(EventDescriptionField.CONTEXT_OF_OFFER, adPurposeDictionary[lastPurpose]),
            new EventDescription(EventDescriptionField.AD_WATCH_RESULT, isComplete.ToString())
        });
    }
}
