/*
 * Appends a compact duration to the caller's builder, with days, hours or minutes as the largest
 * unit: 1 day 3 h 5 min gives "1d 3h 5m", 90 minutes gives "1h 30m" and 45 seconds gives "0m 45s".
 */
using System;
using System.Text;

namespace Code.Lib
{
    public static class TimeSpanExtension
    {
        public static void ToNiceTimeString(this TimeSpan span, StringBuilder _builder)
        {
            if (span.TotalDays >= 1)
            {
                _builder.Append(Math.Floor(span.TotalDays));
                _builder.AppendFormat("d {0}h {1}m", span.Hours, span.Minutes);
            }
            else if (span.TotalHours >= 1)
            {
                _builder.AppendFormat("{0}h {1}m", span.Hours, span.Minutes);
            }
            else
            {
                _builder.AppendFormat("{0}m {1}s", span.Minutes, span.Seconds);
            }
        }
    }
}
