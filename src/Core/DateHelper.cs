/*
 * DateDiff measures the span between two times in a DateTimeType unit; any unit other than DAY,
 * HOUR or MINUTE counts seconds.
 */
namespace Ralvovo.Core
{
    public enum DateTimeType
    {
        DAY,
        HOUR,
        MINUTE,
        SECOND
    }

    public static class DateHelper
    {
        /// <summary>
        /// Whole units from one time to another.
        /// </summary>
        public static long DateDiff(DateTime from, DateTime to, DateTimeType unit)
        {
            // The span is to minus from, so a from later than to gives a negative result.
            var span = to - from;
            switch (unit)
            {
                // The cast truncates toward zero: 1 day 23 hours gives 1, and minus 1.5 days gives
                // minus 1.
                case DateTimeType.DAY: return (long)span.TotalDays;
                case DateTimeType.HOUR: return (long)span.TotalHours;
                case DateTimeType.MINUTE: return (long)span.TotalMinutes;
                default: return (long)span.TotalSeconds;
            }
        }
    }
}
