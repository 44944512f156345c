using System;
using System.Linq;


namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Ordered pair of ticks, where the eNow and eFuture markers count as infinitely late. Left is
    /// never later than Right in the ordering of valueForCompare, but only after the ordering
    /// constructor has run.
    /// </summary>
    public class TimeRange
    {
        public long Left;
        public long Right;

        public TimeRange()
        {
            // nothing more to do
        }

        /// <summary>
        /// Copy constructor; a null tr throws NullReferenceException.
        /// </summary>
        public TimeRange(TimeRange tr)
        {
            Left = tr.Left;
            Right = tr.Right;
        }

        /// <summary>
        /// Arguments are swapped when needed, so new TimeRange(b, a) equals new TimeRange(a, b);
        /// equal values keep the right one first.
        /// </summary>
        public TimeRange(long left, long right)
        {
            // check if the one timstamp is greater than the other
            if (valueForCompare(left) < valueForCompare(right))
            {
                Left = left;
                Right = right;
            }
            else
            {
                Left = right;
                Right = left;
            }
        }

        /// <summary>
        /// Implements the joint time range action. After the operation the own instance will
        /// extended by any "Now" border changes. The "Future" border will not being changed ever.
        /// The "Now" border will be overwritted by "Past" timestamps. If the both time ranges
        /// have no overlapping borders, the new time range will not directed engaged over the gab.
        /// </summary>
        /// <param name="tr">new time range (left side and right side defines the time range borders)</param>
        public void Add(TimeRange tr)
        {
            // Left uses the raw Math.Min, so an eNow or eFuture left (1 or 2) wins over any real
            // tick.
            Left = backToLogicalValueForDisplayOnly(Math.Min(tr.Left, this.Left));
            // Both markers compare as long.MaxValue, and the map back always gives eFuture, so a
            // right border of eNow becomes eFuture after Add.
            Right = backToLogicalValueForDisplayOnly(Math.Max(valueForCompare(tr.Right), valueForCompare(this.Right)));
        }

        public bool Intersects(TimeRange tr)
        {
            if (this.Contains(tr) || tr.Contains(this) || this.IntersectRight(tr) || this.IntersectLeft(tr)) return (true);
            return false;
        }

        public bool Contains(TimeRange tr)
        {
            // The eFuture check is redundant with valueForCompare but makes open-ended containment
            // explicit.
            if (valueForCompare(this.Left) <= valueForCompare(tr.Left) && (this.Right == SsiTimeDefinition.eFuture || valueForCompare(this.Right) >= valueForCompare(tr.Right))) return (true);
            return false;
        }

        public bool IntersectLeft(TimeRange tr)
        {
            // Both ends are inclusive: ranges that only touch at one tick count as intersecting.
            if (valueForCompare(this.Left) <= valueForCompare(tr.Left) && valueForCompare(this.Right) >= valueForCompare(tr.Left)) return (true);
            return false;
        }

        public bool IntersectRight(TimeRange tr)
        {
            if (valueForCompare(this.Right) >= valueForCompare(tr.Right) && valueForCompare(this.Left) <= valueForCompare(tr.Right)) return (true);
            return false;
        }

        public TimeRange Join(TimeRange tr)
        {
            // The overlap is the later left and the earlier right. With no overlap, left is
            // greater than right, and a range with both borders not defined (eNotDefined) is
            // returned, whose Delta is 0.
            long left = Math.Max(valueForCompare(tr.Left), valueForCompare(this.Left));
            long right = Math.Min(valueForCompare(tr.Right), valueForCompare(this.Right));
            if (left > right) return (new TimeRange());
            return (new TimeRange(backToLogicalValueForDisplayOnly(left), backToLogicalValueForDisplayOnly(right)));
        }

        public long Delta()
        {
            // With a marker border this is close to long.MaxValue, or 0 when both borders are
            // markers.
            return (Math.Abs((valueForCompare(this.Right) - valueForCompare(this.Left))));
        }

        // for correct comparision or calculations "Now" and "Future" will be mapped to "max long" otherwise
        private long valueForCompare(long input)
        {
            // Markers are 1 and 2, so without this mapping "Now" would sort before every real
            // tick.
            switch (input)
            {
                case SsiTimeDefinition.eNow:
                    return long.MaxValue;

                case SsiTimeDefinition.eFuture:
                    return long.MaxValue;

                default:
                    return input;
            }
        }

        private long backToLogicalValueForDisplayOnly(long input)
        {
            switch (input)
            {
                // Only long.MaxValue maps back, and always to eFuture, so the difference between
                // eNow and eFuture is lost.
                case long.MaxValue:
                    return (SsiTimeDefinition.eFuture);

                default:
                    return input;
            }
        }

        public string DebugString()
        {
            return ("From: " + SiguardTimeConverter.DebugStringUtc(Left) + " To: " + SiguardTimeConverter.DebugStringUtc(Right));
        }
    }
}
