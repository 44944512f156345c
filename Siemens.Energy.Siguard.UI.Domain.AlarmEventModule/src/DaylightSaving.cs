using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Marks the times of the hour that the local clock shows twice when daylight saving time ends:
    /// " A" for the first pass (still daylight time), " B" for the second (standard time).
    /// </summary>
    public class DaylightSaving
    {
        /// <summary>
        /// Per year: UTC ticks where the first pass starts, where the second starts, and its end.
        /// </summary>
        private List<long[]> m_RepeatedHours = new List<long[]>();

        public DaylightSaving(int[] years)
        {
            TimeSpan baseOffset = TimeZoneInfo.Local.BaseUtcOffset;
            foreach (int year in years)
            {
                DaylightTime changes = TimeZone.CurrentTimeZone.GetDaylightChanges(year);
                if (changes.Delta > TimeSpan.Zero)
                {
                    // End is the local daylight time at which the clock goes back by Delta.
                    long secondPass = (changes.End - baseOffset - changes.Delta).Ticks;
                    m_RepeatedHours.Add(new long[] { secondPass - changes.Delta.Ticks, secondPass, secondPass + changes.Delta.Ticks });
                }
            }
        }

        /// <summary>
        /// The sign appended to the local time text of the UTC ticks; empty outside the repeated hour.
        /// </summary>
        public string GetDaylightChangeSign(long ticks)
        {
            foreach (long[] hour in m_RepeatedHours)
            {
                if (ticks >= hour[0] && ticks < hour[1])
                {
                    return " A";
                }
                if (ticks >= hour[1] && ticks < hour[2])
                {
                    return " B";
                }
            }
            return string.Empty;
        }
    }
}
