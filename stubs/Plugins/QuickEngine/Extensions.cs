// Stand-in for QuickEngine's extension methods (QuickEngine.Extensions), shipped with Ez Entertainment assets: collection, string, date and Transform helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace QuickEngine.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsNullOrEmpty<T>(this ICollection<T> collection) => collection == null || collection.Count == 0;
        public static T GetRandomElement<T>(this IList<T> list) => list == null || list.Count == 0 ? default : list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string s) => string.IsNullOrEmpty(s);
        public static string ToTitleCase(this string s) => s == null ? null : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(s);
    }

    public static class DateExtensions
    {
        public static string DateToString(this DateTime? date) => date?.ToString("o", CultureInfo.InvariantCulture);
        public static DateTime? DateFromString(this string s)
            => !string.IsNullOrEmpty(s) && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : (DateTime?)null;
        public static bool IsLaterDate(this DateTime date, DateTime other) => date > other;
    }

    public static class TransformExtensions
    {
        public static void ResetLocalPosition(this Transform t) => t.localPosition = Vector3.zero;
        public static void ResetScale(this Transform t) => t.localScale = Vector3.one;
    }
}
