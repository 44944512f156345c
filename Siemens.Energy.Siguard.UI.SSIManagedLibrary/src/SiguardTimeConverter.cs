using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;


namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // This is the Fundamental public static class to convert library specific time definitions to .Net DateTime
    // and vice versa.
    // the underlying attribute data type for all time in SIGUARD DSA is UInt64, which will transferred to clients as
    // the long data type.
    // time in SIGUARD DSA starts 0001-01-01, not Unix epoch (1970-01-01), so we need a constant to define the
    // 1970-01-01 start date. In addition, SIGUARD DSA uses a tick conversion factor of 10 Million for
    // one second. To get seconds since 1970-01-01 we have to divide .Net datetimes and longs
    // by 10.000.000
    static public class SiguardTimeConverter
    {
        // calculated Sigurad 1-1-1970 timebase
        private static readonly long _StartDate = new DateTime(1970, 1, 1).Ticks;
        /// <summary>
        /// Kept beside the tick constant so DateTime arithmetic against the 1970 base needs no
        /// rebuild; its Kind is Unspecified, so no UTC or local shift is applied to it.
        /// </summary>
        private static readonly DateTime _StartDateTime = new DateTime(1970, 1, 1);

        // precalculating operation for tick conversion factor of 10 Million
        private static readonly double _Multiplier = 10000000;

        // Siguard Now time will be in UTC, therefore we have to get the delta to UTC to
        // convert it properly to local time!
        private static long _UtcDelta
        {
            get
            {
                // The local offset of one clock read. Example: UTC+1 gives 36000000000 ticks, one
                // hour.
                DateTime MyUtcTime = System.DateTime.UtcNow;
                DateTime MyDateTimeMachine = MyUtcTime.ToLocalTime();
                // The offset is recomputed on every access, so a daylight saving change moves
                // results between calls, and it uses today's offset even for ticks from another
                // season.
                return (MyDateTimeMachine.Ticks - MyUtcTime.Ticks);
            }
        }

        // Gets Siguard Now time in UTC
        static public long Now
        {
            // Returns a tick on the 0001-01-01 base, not seconds since 1970; 100000 ticks is 10
            // ms.
            get
            {
                // fix the Now time 10 ms back to avoid wrong time stamps at the Channel Data request time border
                return (System.DateTime.UtcNow.Ticks - 100000);
            }
        }

        #region Convert to C# DateTime

        // tick (SIGUARD DSA timebase) 
        static public System.DateTime UtcDateTimeFromUtcTicks(Int64 Ticks)
        {
            // Clamping keeps new DateTime from throwing ArgumentOutOfRangeException on negative or
            // oversized ticks; eNow and eFuture (1 and 2) pass through as tiny year 0001 dates.
            Ticks = Math.Max(Ticks, DateTime.MinValue.Ticks);
            Ticks = Math.Min(Ticks, DateTime.MaxValue.Ticks);
            return new DateTime(Ticks);
        }

        // note: tick is not UTC !
        static public System.DateTime UtcDateTimeFromLocalTicks(Int64 Ticks)
        {
            // The clamp runs before the delta is added, so a tick near either end can still
            // overflow the DateTime range after adding _UtcDelta.
            Ticks = Math.Max(Ticks, DateTime.MinValue.Ticks);
            Ticks = Math.Min(Ticks, DateTime.MaxValue.Ticks);
            // Adds the delta although the method is named local to UTC; callers rely on this sign
            // as it stands.
            return new DateTime(Ticks + _UtcDelta);
        }

        // seconds since 1-1-1970 timebase as double value!
        static public System.DateTime UtcDateTimeFromUtcDouble(Double date)
        {
            // There is no clamp on this path, so a very large or negative double makes
            // Convert.ToInt64 or the DateTime constructor throw.
            return new DateTime(UtcTickFromUtcDouble(date));
        }
        #endregion

        #region Convert to seconds since 1-1-1970 as floating numbers

        // UTC!
        static public Double UtcDoubleFromUtcDateTime(System.DateTime time)
        {
            return UtcDoubleFromUtcTicks(time.Ticks);
        }

        // for SIGUARD this is used in "Now" mode only and will be fixed to UTC
        static public Double UtcDoubleFromLocalDateTime(System.DateTime time)
        {
            return UtcDoubleFromLocalTicks(time.Ticks);
        }

        // already UTC tick , using this time then to calculate seconds between 1-1-1970 and 1-1-0001 !
        static public Double UtcDoubleFromUtcTicks(Int64 Ticks)
        {
            Ticks = Math.Max(Ticks, DateTime.MinValue.Ticks);
            Ticks = Math.Min(Ticks, DateTime.MaxValue.Ticks);
            // Example: the tick for 1970-01-02 minus _StartDate is 864000000000, and divided by
            // 10000000 gives 86400.0 seconds. Dates before 1970 give negative seconds.
            return (Ticks - _StartDate) / _Multiplier;
        }

        // calculating seconds since 1-1-1970 from given local seconds together with UTC time delta
        static public Double LocalDoubleFromUtcDouble(Double Date)
        {
            // The delta is converted to seconds; with UTC+1 this adds 3600.0.
            return Date + _UtcDelta / _Multiplier;
        }

        // calculating seconds since 1-1-1970 together with UTC time delta
        static public Double LocalDoubleFromUtcTicks(Int64 Ticks)
        {
            Ticks = Math.Max(Ticks, DateTime.MinValue.Ticks);
            Ticks = Math.Min(Ticks, DateTime.MaxValue.Ticks);
            // The delta is added after the clamp, so the result can fall outside the DateTime
            // range, but as a double it does not overflow.
            return (Ticks + _UtcDelta - _StartDate) / _Multiplier;
        }

        // calculating seconds since 1-1-1970 in UTC
        static public Double UtcDoubleFromLocalTicks(Int64 Ticks)
        {
            Ticks = Math.Max(Ticks, DateTime.MinValue.Ticks);
            Ticks = Math.Min(Ticks, DateTime.MaxValue.Ticks);
            // Subtracting the delta turns a local tick into UTC seconds; with UTC+1, local 01:00
            // on 1970-01-01 gives 0.0.
            return (Ticks - _UtcDelta - _StartDate) / _Multiplier;
        }

        #endregion

        #region Convert to SIGUARD DSA tick (10 Mill. factor) from seconds since 1-1-1970 value

        // double seconds 1-1-1970 to UTC tick
        static public Int64 UtcTickFromLocalDouble(Double Date)
        {
            // Convert.ToInt64 rounds to the nearest tick, with halves going to even, so sub-tick
            // fractions of the seconds are lost. Out-of-range doubles throw OverflowException.
            Int64 Ticks = _StartDate + Convert.ToInt64(Date * _Multiplier);
            return Ticks - _UtcDelta;
        }

        // double seconds 1-1-1970 to local tick
        static public Int64 LocalTickFromLocalDouble(Double Date)
        {
            // Same formula as UtcTickFromUtcDouble; the base does not depend on the zone, only the
            // label differs.
            Int64 Ticks = _StartDate + Convert.ToInt64(Date * _Multiplier);
            return Ticks;
        }

        // double seconds 1-1-1970 to UTC tick
        static public Int64 UtcTickFromUtcDouble(Double Date)
        {
            Int64 Ticks = _StartDate + Convert.ToInt64(Date * _Multiplier);
            return Ticks;
        }

        // for SIGUARD this will be never needed if the "Now" mode notation conversion will be used
        static public Double UtcDoubleFromLocalDouble(Double Date)
        {
            // The conversion runs before the clamp, so OverflowException comes from
            // Convert.ToInt64 before the clamp can take effect.
            Int64 Ticks = _StartDate + Convert.ToInt64(Date * _Multiplier);
            Ticks = Math.Max(Ticks, DateTime.MinValue.Ticks);
            Ticks = Math.Min(Ticks, DateTime.MaxValue.Ticks);
            Date = (Ticks - _UtcDelta - _StartDate) / _Multiplier;
            return Date;
        }

        #endregion

        #region Tick (SIGUARD DSA tick conversion) to String conversions

        // output UTC time
        static public string DebugStringUtc(long Tick)
        {
            // The markers are checked before conversion because ticks 1 and 2 would otherwise
            // print as year 0001 dates.
            if (Tick == SsiTimeDefinition.eFuture) return "Future";
            if (Tick == SsiTimeDefinition.eNow) return "Now";
            System.DateTime LocalTime = SiguardTimeConverter.UtcDateTimeFromUtcTicks(Tick);
            // Seconds and milliseconds are appended without zero padding, so 5 ms prints as ".5"
            // and not ".005". Date and time parts use the current culture, and only the
            // millisecond part uses the invariant culture.
            return LocalTime.ToShortDateString() + " Z " + LocalTime.ToShortTimeString() + ":" + LocalTime.Second + "." + LocalTime.Millisecond.ToString(ci);
        }

        // output local time
        static public string DebugStringLocal(long Tick)
        {
            if (Tick == SsiTimeDefinition.eFuture) return "Future";
            if (Tick == SsiTimeDefinition.eNow) return "Now";
            // on clients UTC Ticks are in local time
            System.DateTime LocalTime = SiguardTimeConverter.UtcDateTimeFromLocalTicks(Tick);
            return LocalTime.ToShortDateString() + " LOC " + LocalTime.ToShortTimeString() + ":" + LocalTime.Second + "." + LocalTime.Millisecond.ToString(ci);
        }

        // output UTC time double value
        static public string DebugStringUtc(double dTime)
        {
            string RetVal = "";
            try
            {
                // No eNow or eFuture check on this path; the double is treated as UTC seconds
                // since 1970.
                System.DateTime LocalTime = SiguardTimeConverter.UtcDateTimeFromUtcTicks(UtcTickFromUtcDouble(dTime));
                RetVal = LocalTime.ToShortDateString() + " Z " + LocalTime.ToShortTimeString() + ":" + LocalTime.Second + "." + LocalTime.Millisecond.ToString(ci);
            }
            catch (InvalidCastException ) { }
            return RetVal;
        }

        #endregion

        #region Converting to / from ticks (10 Mill. factor) and milliseconds
        // convert 10 Million factor ticks to milliseconds
        static public long TicksToMilliseconds(long Ticks)
        {
            // Ticks / 10000 is integer division, so the value is truncated toward zero before it
            // becomes a double. Example: 19999 gives 1 and not 2.
            double RetVal = Ticks / 10000;
            return Convert.ToInt64(RetVal);
        }

        // convert milliseconds to 10 Million factor ticks
        static public long MillisecondsToTicks(long Milliseconds)
        {
            // 10000 ticks make one millisecond; there is no overflow check, so values above about
            // 9.2e14 ms wrap around.
            return Milliseconds * 10000;
        }
        #endregion

        #region formating for Event List
        // format for Events List 
        // display time as local date and time
        static public string EventListLocalDateTimeString(long UtcTime)
        {
            // Uses the DateTime ToLocalTime, with the zone rules of that date, and not _UtcDelta;
            // results can differ from the Debug helpers across a daylight saving change.
            DateTime time = SiguardTimeConverter.UtcDateTimeFromUtcTicks(UtcTime).ToLocalTime();
            return time.ToString("HH:mm:ss:fff ", ci) + time.ToShortDateString();
        }

        /// format for Events List 
        /// display time as local time
        static public string EventListISOLocalTimeString(long UtcTime)
        {
            DateTime time = SiguardTimeConverter.UtcDateTimeFromUtcTicks(UtcTime).ToLocalTime();
            return time.ToString("HH:mm:ss.fff", ci);
        }

        // format for Events List 
        // display date as local date
        static public string EventListISOLocalDateString(long UtcTime)
        {
            DateTime time = SiguardTimeConverter.UtcDateTimeFromUtcTicks(UtcTime).ToLocalTime();
            return time.ToString("yyyy-MM-dd", ci);
        }
        #endregion

        /// <summary>
        /// Declared after its uses; this is fine, since static field initializers finish before any
        /// static method runs.
        /// </summary>
        private static System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;

    } // public static class SiguardTimeConverter
}// namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
