/*
 * Turns large numbers, durations, currencies, dates and ratios into display strings, and parses
 * abbreviated numbers back. A suffix table is built once and ordered from the largest power of ten
 * down. Formatting picks the largest suffix not above the value's magnitude, and parsing strips
 * the first suffix it finds. Time text uses translation formats from the game config, and currency
 * and color output use rich-text sprite and color tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NumberFormatter 
{
    private class Num
    {
        public double minValue;
        public double exponent;
        public string name;

        public Num(double exponent, string _name)
        {
            minValue = Math.Pow(10, exponent);
            this.exponent = exponent;
            name = _name;
        }
    }

    private const string ALPHABET = "abcdefghijklmnopqrstuvwxyz";
    private const int ZZ_POSITION = 26 * 26 * 3 + 12;

    private static readonly List<Num> numbers;

    /// <summary>
    /// After B, M and K, two-letter suffixes start at 10^12 with Aa, then Ab, each step adding
    /// three to the exponent, with the second letter wrapping to a after z. Inserting each at the
    /// front keeps the list descending.
    /// </summary>
    static NumberFormatter()
    {
        numbers = new List<Num>()
        {
            new Num(9, "B"),
            new Num(6, "M"),
            new Num(3, "K"),
        };

        int letterIndex = 0;
        int secondLetterIndex = 0;
        for (int i = 12; i <= ZZ_POSITION; i += 3)
        {
            var name = ALPHABET[letterIndex].ToString().ToUpper() 
                       + ALPHABET[secondLetterIndex];
            var num = new Num(i, name);

            // 10^309 exceeds the double range, so the loop ends after 10^306, which gets Du, long
            // before ZZ_POSITION (2040) is reached.
            if (double.IsInfinity(num.minValue))
            {
                break;
            }
            numbers.Insert(0, num);

            secondLetterIndex++;
            if (secondLetterIndex >= ALPHABET.Length)
            {
                secondLetterIndex = 0;
                letterIndex++;
            }
        }
    }


    public static double Parse(string input)
    {
        double prefix = 1;
        // T is accepted as an alias for Aa (10^12). The table is searched largest first and Any
        // stops at the first hit, so only one suffix is removed: 2M becomes 2 times 10^6, and
        // unparsable text yields 0.
        input = input.Replace("T", "Aa");
        numbers.Any(num =>
        {
            if (input.Contains(num.name))
            {
                prefix = num.minValue;
                input = input.Replace(num.name, "");
                return true;
            }

            return false;
        });

        double number = 0;
        double.TryParse(input, out number);
        return number * prefix;
    }
    
    public static string FormatTime(float totalSeconds, bool precise = false)
    {
        TimeSpan ts = TimeSpan.FromSeconds(totalSeconds);
        int days = ts.Days;
        int hours = ts.Hours;
        int minutes = ts.Minutes;
        int seconds = ts.Seconds;
        int milliseconds = ts.Milliseconds;

        string result;
        // Shows the largest non-zero unit with the next one below it; precise adds seconds only in
        // the hours case. Under a minute, milliseconds are rounded in, so 4.6 s gives 5.
        if (days > 0)
        {
            result = string.Format(GameService.GameConfig.translations.DaysHoursText, days, hours);
        }
        else if (hours > 0 && precise)
        {
            result = string.Format(GameService.GameConfig.translations.HoursMinutesSecondsText, hours, minutes, seconds);

        }
        else if (hours > 0)
        {
            result = string.Format(GameService.GameConfig.translations.HoursMinutesText, hours, minutes);
        }
        else if (minutes > 0)
        {
            result = string.Format(GameService.GameConfig.translations.MinutesSecondsText, minutes, seconds);
        }
        else
        {
            result = string.Format(GameService.GameConfig.translations.SecondsText, Mathf.RoundToInt(seconds + milliseconds / 1000f));
        }

        return result;
    }
    
    public static string FormatTimeSemicolonStyle(float time, bool precise = false)
    {
        TimeSpan ts = TimeSpan.FromSeconds(time);
        int minutes = ts.Minutes;
        int seconds = ts.Seconds;
        
        // Only the minute and second components are used, so 3725 s (1 h 2 min 5 s) gives 02:05.
        string result = $"{minutes:D2}:{seconds:D2}";
        return result;
    }

    public static string FormatTime(float totalSeconds, Color color, bool precise = false)
    {
        string colorHex = "<#" + ColorUtility.ToHtmlStringRGB(color) + ">";
        string colorEnd = "</color>";
        string str = FormatTime(totalSeconds, precise);
        // The inserted tags hold uppercase hex digits and </color>, which contain no d, h, m or s,
        // so later replacements never rewrap earlier tags. Every such letter in the translated
        // text gets wrapped.
        return str.Replace("d", colorHex + "d" + colorEnd)
            .Replace("h", colorHex + "h" + colorEnd)
            .Replace("m", colorHex + "m" + colorEnd)
            .Replace("s", colorHex + "s" + colorEnd);
    }

    public static string FormatNumber(double number, bool precise = true)
    {
        // Values below 10,000, negatives included, print as whole numbers with no suffix.
        if (number < 10_000)
        {
            return string.Format("{0:0}", number);
        }
        
        // Example: 25,300 has log10 of about 4.4, so the K suffix applies and it prints 25.3 K.
        var num = FindNum(Math.Log10(number));

        if (num != null)
        {
            return FormatWithName(number / num.minValue, num, precise);
        }
 
        var nfi = (System.Globalization.NumberFormatInfo) System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
        nfi.CurrencySymbol = ""; 
        return string.Format(nfi, precise ? "{0:0.##}" : "{0:0}", number);
    }

    public static string FormatNumber(double number, string icon)
    {
        return "<sprite name=" + icon + ">" + FormatNumber(number);
    }

    private static string FormatWithName(double remainder, Num num, bool precise)
    {
        var nfi = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
        nfi.CurrencySymbol = "";
        return string.Format(nfi, precise ? "{0:0.##} {1}" : "{0:0} {1}", remainder, num.name);
    }

    public static string FormatCoins(double coins, Currency currency = Currency.COINS)
    {
        return FormatCoins(
            currency == Currency.COINS ? FormatNumber(coins) : coins.ToString("f0"), 
            coins >= 0,
            currency
            );
    }
    

    private static string FormatCoins(string numberOfCoins, bool positiveNumber, Currency currency = Currency.COINS)
    {
        string currencySpriteName = GameService.CurrencyManager == null
            ? ""
            : GameService.CurrencyManager.GetCurrencySpriteName(currency);
        // The sprite leads non-negative amounts and trails negative ones; with no currency manager
        // the sprite name is empty.
        if (positiveNumber)
        {
            return string.Format("<sprite name={0}>{1}", currencySpriteName, numberOfCoins);
        }
        return string.Format("{1}<sprite name={0}>", currencySpriteName, numberOfCoins);
    }

    public static string DateToString(DateTime? time)
    {
        if (time == null)
        {
            return "";
        }
        
        // ToBinary keeps the DateTime kind for DateFromString to restore. Non-numeric text makes
        // Convert.ToInt64 throw there.
        return time.Value.ToBinary().ToString();
    }

    public static DateTime? DateFromString(string dateStr)
    {
        if (!String.IsNullOrEmpty(dateStr))
        {
            var dateBinary = Convert.ToInt64(dateStr);
            return DateTime.FromBinary(dateBinary);
        }

        return null;
    }

    public static string FormatTime(TimeSpan remainingTime, bool precise = false)
    {
        return FormatTime((float) remainingTime.TotalSeconds, precise);
    }
    
    public static string FormatTime(TimeSpan remainingTime, Color color)
    {
        return FormatTime((float) remainingTime.TotalSeconds, color);
    }

    public static string MultiplierToPercent(float value)
    {
        // A multiplier of 1.25 gives 25% and 0.8 gives -20%.
        return Mathf.RoundToInt((value - 1) * 100).ToString() + "%";
    }
    
    public static string FloatToPercent(float value, bool useDecimal = false)
    {
        if (useDecimal)
        {
            // 0.256 gives 25.6% here and 26% on the rounded path.
            return (value * 100).ToString("0.#") + "%";
        }
        
        return Mathf.RoundToInt(value * 100).ToString() + "%";
    }


    /// <summary>
    /// The table is sorted descending, so the first entry at or below the given log10 is the
    /// largest suffix that fits.
    /// </summary>
    private static Num FindNum(double exponent)
    {
        foreach (var num in numbers)
        {
            if (num.exponent <= exponent)
            {
                return num;
            }
        }

        return null;
    }
}
