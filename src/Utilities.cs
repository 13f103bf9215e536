using System;
using System.Collections.Generic;
using System.Globalization;

public static class Utilities
{
    private static readonly string[] _suffixes = { "", "K", "M", "B", "T" };
    private static readonly Random _random = new Random();

    /// <summary>
    /// Like NiceFormat, but below 1000 keeps the decimals, so a rate of 0.5/sec shows "0.5".
    /// </summary>
    public static string NiceFormatCPS(double value, int decimals)
    {
        return Format(value, decimals, decimals);
    }

    /// <summary>
    /// Short text with a suffix per thousand: K, M, B, T, then aa, ab, ... e.g. 1234567 gives
    /// "1.23M". Below 1000 only whole numbers are shown.
    /// </summary>
    public static string NiceFormat(double value, int decimals)
    {
        return Format(value, decimals, 0);
    }

    private static string Format(double value, int decimals, int smallDecimals)
    {
        double scaled = Math.Abs(value);
        int group = 0;
        while (scaled >= 1000d)
        {
            scaled /= 1000d;
            group++;
        }

        // Cut, not rounded, so a total is never shown higher than it is.
        double factor = Math.Pow(10, group == 0 ? smallDecimals : decimals);
        scaled = Math.Floor(scaled * factor + 1e-9) / factor;

        string text = (value < 0 && scaled > 0 ? "-" : "") + scaled.ToString(CultureInfo.InvariantCulture);
        if (group < _suffixes.Length)
        {
            return text + _suffixes[group];
        }
        int n = group - _suffixes.Length;
        return text + (char)('a' + n / 26) + (char)('a' + n % 26);
    }

    /// <summary>
    /// Hours and minutes left, e.g. "23h 59m"; a span already past shows "0h 0m".
    /// </summary>
    public static string NiceReadableHoursMinutes(TimeSpan span)
    {
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }
        return (int)span.TotalHours + "h " + span.Minutes + "m";
    }

    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = _random.Next(i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }
}
