/*
 * Event arguments carrying one long, set only by the constructor and exposed read-only, so every
 * handler given the same instance sees the same value.
 */
using System;
namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    public class MoveLocatorEventArgs : EventArgs
    {
        private long m_MoveLocatorValue;

        public MoveLocatorEventArgs(long moveLocatorValue)
        {
            m_MoveLocatorValue = moveLocatorValue;
        }

        public long MoveLocatorValue
        {
            get { return m_MoveLocatorValue; }
        }
    }
}
