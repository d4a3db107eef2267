/*
 * Turns game events into Unity Analytics custom events. Each EventDescription becomes a key made
 * from its lowercased field name, with its string value, and the event name is lowercased too. Dev
 * builds only write a Debug.Log line instead of sending. The helper methods build description
 * lists for spending, boosts and onboarding, and each onboarding event is sent once. App open,
 * purchase and ad impression only write timed log lines.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System.Linq;

public class AnalyticsManager
{
    public static void TrackEvent(EventName name, List<EventDescription> description)
    {
        var values = new Dictionary<string, string>();

        // Dictionary.Add throws on a repeated key, so a list must not name the same
        // EventDescriptionField twice. For example, AD_TYPE becomes the key ad_type.
        description.ForEach(d => values.Add(d.eventDescriptionField.ToString().ToLower(), d.description));

        if (!GameConfig.isDevBuild)
        {
            var eventName = name.ToString().ToLower();
            var dictionary = values.ToDictionary(p => p.Key, p => (object) p.Value);
            AnalyticsEvent.Custom(eventName, dictionary);

            // AD_START also records an ad impression, but only outside dev builds.
            if (name == EventName.AD_START)
            {
                TrackAdImpression();
            }
        }
        else
        {
            // Debug log
            LogTrackedEvents(name, description);
        }
    }

    public static void TrackEvent(EventName name, EventDescription description)
    {
        TrackEvent(name, new List<EventDescription> { description });
    }

    public static void TrackEvent(EventName name)
    {
        TrackEvent(name, new List<EventDescription>());
    }

    private static void LogTrackedEvents(EventName name, List<EventDescription> description)
    {
        // For example, an AD_START with only an ad type logs "ad_start: ( ad_type: Rewarded Video
        // --- )".
        string log = name.ToString().ToLower() + ": (";

        description.ForEach(d =>
            log += " " + d.eventDescriptionField.ToString().ToLower() + ": " + d.description + " --- ");

        log += ")";

        Debug.Log(log);
    }

    public static void TrackPremiumCurrencySpend(int cost, PremiumCurrencySpendPurpose purpose)
    {
        TrackEvent(EventName.PREMIUM_CURRENCY_SPENT,
            new List<EventDescription>
            {
                new EventDescription(EventDescriptionField.PREMIUM_CURRENCY_SPEND_PURPOSE, purpose.ToString()),
                new EventDescription(EventDescriptionField.AMOUNT, cost.ToString())
            });
    }

    public static void TrackTimedDpsBoost(Currency currency, int timespan)
    {
        TrackEvent(EventName.TIMED_DPS_BOOST, new List<EventDescription>()
        {
            new EventDescription(EventDescriptionField.CURRENCY, currency.ToString()),
            new EventDescription(EventDescriptionField.TIMESPAN, timespan.ToString())
        });
    }

    public static void TrackOnboarding(EventName eventName, List<EventDescription> description)
    {
        var gameStats = GameService.GameStats;
        if (gameStats.IsEventDone(eventName))
        {
            return;
        }

        // Marked done before sending, so any later call with the same event name returns early.
        gameStats.SetEventDone(eventName);

        // Appends the current spawned-unit DPS to the caller's own list, so that list is changed
        // by this call.
        description.Add(new EventDescription(EventDescriptionField.DPS, BattleService.UnitSpawner.GetSpawnedUnitsDps().ToString()));
        TrackEvent(eventName, description);
    }

    public static void TrackOnboarding(EventName eventName)
    {
        TrackOnboarding(eventName, new List<EventDescription>());
    }

    public static void TrackAppOpen()
    {
        TimedDebug.Log("TrackAppOpen");
    }

    public static void TrackPurchase(Product purchasedProduct)
    {
        var productId = purchasedProduct.definition.id;
        // Quantity is always 1, and the store id is the runtime platform name.
        var quantity = 1;
        var price = (double) purchasedProduct.metadata.localizedPrice;
        var currencyCode = purchasedProduct.metadata.isoCurrencyCode;
        var transactionId = purchasedProduct.transactionID;
        var storeId = Application.platform.ToString();
        TimedDebug.Log($"Track purchase: {productId}, {quantity}, {price}, {currencyCode}, {transactionId}, {storeId}");
    }

    private static void TrackAdImpression()
    {
        TimedDebug.Log("TrackAdImpression");
    }
}
