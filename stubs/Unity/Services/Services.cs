// Stand-in for Unity Mobile Notifications (Unity.Notifications.Android), Unity IAP's Product (UnityEngine.Purchasing) and legacy Unity Analytics (UnityEngine.Analytics): they keep what they are given and print a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance { None = 0, Low = 2, Default = 3, High = 4 }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }
    }

    public class AndroidNotificationCenter
    {
        private static readonly List<AndroidNotificationChannel> Channels = new List<AndroidNotificationChannel>();
        private static readonly Dictionary<int, (AndroidNotification notification, string channelId)> Scheduled = new Dictionary<int, (AndroidNotification, string)>();
        private static int s_NextId = 1;

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            Channels.RemoveAll(c => c.Id == channel.Id);
            Channels.Add(channel);
            Debug.Log($"[Notifications] channel registered: {channel.Id} ({channel.Name}, {channel.Importance})");
        }

        public static AndroidNotificationChannel[] GetNotificationChannels() => Channels.ToArray();

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            int id = s_NextId++;
            Scheduled[id] = (notification, channelId);
            Debug.Log($"[Notifications] #{id} on {channelId} at {notification.FireTime:yyyy-MM-dd HH:mm:ss}: {notification.Title} - {notification.Text}");
            return id;
        }

        public static void CancelNotification(int id)
        {
            if (Scheduled.Remove(id)) Debug.Log($"[Notifications] #{id} cancelled");
        }

        public static void CancelAllNotifications()
        {
            Scheduled.Clear();
            Debug.Log("[Notifications] all cancelled");
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public class ProductDefinition
    {
        /// <summary>
        /// The product type is dropped in this stub, while Unity keeps it as the definition's type.
        /// </summary>
        public ProductDefinition(string id, ProductType type) { this.id = id; }
        public string id { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            // Only the currency code and price are kept; the price string, title and description,
            // which Unity exposes as localizedPriceString, localizedTitle and
            // localizedDescription, are dropped.
            isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
    }

    // No store exists here; a Product is made by whoever stands in for the store (Unity's constructor is internal).
    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata, string transactionID = null)
        {
            this.definition = definition; this.metadata = metadata; this.transactionID = transactionID;
        }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public string transactionID { get; set; }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null)
        {
            // Any non-empty name returns Ok after logging in this stub; Unity sends the event and
            // can report limits or disabled analytics.
            if (string.IsNullOrEmpty(eventName)) return AnalyticsResult.InvalidData;
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => $"{kv.Key}={kv.Value}"));
            Debug.Log($"[Analytics] {eventName} {{{data}}}");
            return AnalyticsResult.Ok;
        }
    }
}
