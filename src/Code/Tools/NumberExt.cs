using System;
using System.Globalization;

namespace Code.Tools
{
    /// <summary>
    /// Idle-game number formatting.
    /// </summary>
    public static class NumberExt
    {
        /// <summary>
        /// Thousands suffixes; past "T" the two-letter aa, ab, ... series follows.
        /// </summary>
        static readonly string[] SUFFIXES = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Shows about three significant digits with a thousands suffix, cut off rather than
        /// rounded so a value never shows the next step early: 0.4, 12.5, 999, 1.23K, 45.6M, 789B,
        /// 1.5aa. Decimals are only shown when they are not zero.
        /// </summary>
        public static string ToIdleNum(this double _value)
        {
            if (double.IsNaN(_value) || double.IsInfinity(_value))
            {
                return _value.ToString(CultureInfo.InvariantCulture);
            }

            string sign = _value < 0 ? "-" : string.Empty;
            double value = Math.Abs(_value);
            int group = 0;
            while (value >= 1000.0)
            {
                value /= 1000.0;
                group++;
            }

            // Two decimals below 10, one below 100, none above.
            double scale = value < 10.0 ? 100.0 : value < 100.0 ? 10.0 : 1.0;
            value = Math.Floor(value * scale + 1e-9) / scale;
            return sign + value.ToString("0.##", CultureInfo.InvariantCulture) + Suffix(group);
        }

        static string Suffix(int _group)
        {
            if (_group < SUFFIXES.Length)
            {
                return SUFFIXES[_group];
            }

            int index = _group - SUFFIXES.Length;
            return new string(new[] { (char)('a' + index / 26 % 26), (char)('a' + index % 26) });
        }
    }
}
