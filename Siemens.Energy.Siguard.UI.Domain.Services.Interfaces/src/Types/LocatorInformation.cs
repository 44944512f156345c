using System;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// Strukur for location information
    /// all information held in ticks
    /// conversion to/from OADates is needed for PSS
    /// </summary>
    public class LocatorInformation
    {

        public bool MouseUp = false;
        public bool DoLocatorUpdate = false;

        public long Left;
        public long LeftLocator;
        public long CurrentLocator;
        public long RightLocator;
        public long Right;


        public LocatorInformation(double left, double leftlocator, double currentlocator, double rightlocator, double right)
        {
            // OA dates are days since 30 December 1899, and here they become DateTime ticks of 100
            // ns. For example, 1.5 is noon on 31 December 1899. FromOADate throws
            // ArgumentException for values outside its range.
            Left = DateTime.FromOADate(left).Ticks;
            LeftLocator = DateTime.FromOADate(leftlocator).Ticks;
            CurrentLocator = DateTime.FromOADate(currentlocator).Ticks;
            RightLocator = DateTime.FromOADate(rightlocator).Ticks;
            Right = DateTime.FromOADate(right).Ticks;
        }
        /// <summary>
        /// Values are taken as ticks without conversion, and the mouse and update flags keep their
        /// default of false.
        /// </summary>
        public LocatorInformation(long TimeLeft, long TimeLeftLocator, long TimeCurrentLocator, long TimeRightLocator, long TimeRight)
        {
            Left = TimeLeft;
            LeftLocator = TimeLeftLocator;
            CurrentLocator = TimeCurrentLocator;
            RightLocator = TimeRightLocator;
            Right = TimeRight;
        }

        /// <summary>
        /// This is a copy constructor that also carries MouseUp and DoLocatorUpdate over. A null
        /// value throws NullReferenceException.
        /// </summary>
        public LocatorInformation(LocatorInformation value)
        {
            Left = value.Left;
            Right = value.Right;
            LeftLocator = value.LeftLocator;
            RightLocator =value.RightLocator;
            CurrentLocator = value.CurrentLocator;
            MouseUp = value.MouseUp;
            DoLocatorUpdate = value.DoLocatorUpdate;
        }

        /// <summary>
        /// compare Delta of Left right locator to another object
        /// </summary>
        /// <param name="oldLocation"></param>
        /// <returns></returns>
        public bool DeltaLeftRightChanged(LocatorInformation oldLocation)
        {
            if (this.DeltaRightLeft() != oldLocation.DeltaRightLeft())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// compare locator selection to another object
        /// </summary>
        /// <param name="oldLocation"></param>
        /// <returns></returns>
        public bool DeltaLeftRightLocatorChanged(LocatorInformation oldLocation)
        {
            if (this.DeltaRightLeftLocator() != oldLocation.DeltaRightLeftLocator())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// compare current Locator to another object
        /// </summary>
        /// <param name="oldLocation"></param>
        /// <returns></returns>
        public bool CurrentLocationMoved(LocatorInformation oldLocation)
        {
            if (this.CurrentLocator != oldLocation.CurrentLocator)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The sign is old minus new, so a move to a later time gives a negative step. For example,
        /// old 100 and new 150 give -50.
        /// </summary>
        public long CurrentLocatorStep(LocatorInformation oldLocation)
        {
            return oldLocation.CurrentLocator - this.CurrentLocator;
        }
        /// <summary>
        /// ginve wheter selection had been zoomed in or out
        /// </summary>
        /// <param name="_oldLocator"></param>
        /// <returns></returns>
        public bool SelectionDeltaChanged(LocatorInformation _oldLocator)
        {
           if(DeltaLeftRightLocatorChanged(_oldLocator))
           {
               return true;
           }
            return false;
        }
        /// <summary>
        /// return whether selection had been scrolled
        /// </summary>
        /// <param name="_oldLocator"></param>
        /// <returns></returns>
        public bool SelectionMoved(LocatorInformation _oldLocator)
        {
            if (_oldLocator.LeftLocator != this.LeftLocator)
            {
                return true;
            }
            if (_oldLocator.RightLocator != this.RightLocator)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// return delta of Right and Left
        /// </summary>
        /// <returns></returns>
        public Int64 DeltaRightLeft()
        {
            return (Right - Left);
        }
        /// <summary>
        /// return Delta LocatorRight and Locator Left
        /// </summary>
        /// <returns></returns>
        public Int64 DeltaRightLeftLocator()
        {
            return (RightLocator - LeftLocator);
        }
        /// <summary>
        /// Scroll the whole range left
        /// </summary>
        /// <param name="Delta"></param>
        public void ScrollLeft(long Delta)
        {
            Left -= Delta;
            Right -= Delta;
            LeftLocator -= Delta;
            RightLocator -= Delta;
            // This condition mirrors the one in ScrollRight. A marker past the right edge of the
            // selection is clamped to that edge.
            if (CurrentLocator > RightLocator)
            {
                CurrentLocator = RightLocator;
            }
        }
        /// <summary>
        /// Scroll the whole range right
        /// </summary>
        /// <param name="Delta"></param>
        public void ScrollRight(long Delta)
        {
            Left += Delta;
            Right += Delta;
            LeftLocator += Delta;
            RightLocator += Delta;
            if (CurrentLocator < LeftLocator)
            {
                CurrentLocator = LeftLocator;
            }
        }

        public string DebugString()
        {
            // The strings come from SiguardTimeConverter and are joined with \n in the order left
            // to right.
            return "Left: " + SiguardTimeConverter.DebugStringUtc(Left)
                + "\nLeftlocator: " + SiguardTimeConverter.DebugStringUtc(LeftLocator)
                + "\nCurrentLocator: " + SiguardTimeConverter.DebugStringUtc(CurrentLocator)
                + "\nRightLocator: " + SiguardTimeConverter.DebugStringUtc(RightLocator)
                + "\nRight: " + SiguardTimeConverter.DebugStringUtc(Right)
                + "\n";
        }

    }
}
