/*
 * Event data describing an edit to one limit of a measurement. It carries the limit type, flags
 * saying whether the state and the value changed, and the new state, original state and new value.
 */
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
	public class NewLimitData : EventArgs
	{
		/// <summary>
		/// The defaults describe no change: id 0, the NOMINAL type, both change flags false, new
		/// state false and value 0.0. OrigState is not set here and keeps the bool default of
		/// false.
		/// </summary>
		public NewLimitData()
		{
            _id = 0;
            _limitType = eLimitType.NOMINAL;
            _stateChanged = false;
            _valueChanged = false;
            _newState = false;
            _newValue = 0.0;
		}

        public long MeasurementID
        {
            get { return _id; }
            set { _id = value; }
        }

        public eLimitType LimitType
        {
            get { return _limitType; }
            set { _limitType = value; }
        }

        public bool StateChanged
        {
            get { return _stateChanged; }
            set { _stateChanged = value; }
        }

        public bool ValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public bool NewState
        {
            get { return _newState; }
            set { _newState = value; }
        }

        public bool OrigState
        {
            get { return _origState; }
            set { _origState = value; }
        }

        public double NewValue
        {
            get { return _newValue; }
            set { _newValue = value; }
        }

        private long _id;
        private eLimitType _limitType;
        private bool _stateChanged;
        private bool _valueChanged;
        private bool _newState;
        private bool _origState;
        private double _newValue;
    }
}
