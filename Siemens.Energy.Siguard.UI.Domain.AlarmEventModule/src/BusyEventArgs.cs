/*
 * Event arguments carrying one bool, set only by the constructor and read back through State.
 */
using System;
namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    public class BusyEventArgs : EventArgs
    {
        private bool _state;
        public BusyEventArgs(bool state)
        {
            _state = state;
        }
        public bool State
        {
            get { return _state; }
        }
    }
}
