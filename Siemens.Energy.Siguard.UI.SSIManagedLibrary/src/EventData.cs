/*
 * Holds one event record: its time, element id, type and name, incidence, transition, message and
 * computer name. Incidence defaults to failure and transition to appearing. The first time a
 * non-empty message is replaced, the old text is kept as the raw message. Three comparison methods
 * match on different sets of fields, and the event container uses them for duplicate checks and
 * for pairing alarms by element and incidence. DebugString joins the fields into one text line.
 */
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class EventData : IxEventData
    {
        #region Private Fields
        private Int64 _id;
        private string _message = String.Empty;
        private string _name = String.Empty;
        private Int64 _time;
        private eEventIncidence _incidence = eEventIncidence.eFailure;
        private eEventTransition _transition = eEventTransition.Appearing;
        private eEventElement _element;
        private string _rawMessage = null;
        private string _computerName = String.Empty;
        #endregion Private Fields

        #region Public Constructors
        public EventData() { }
        #endregion Public Constructors

        #region Public Properties

        public long Time
        {
            get { return _time; }
            set
            {
                // Zero or negative values are ignored and the previous time is kept, so a new
                // instance stays at 0 until a positive time is set.
                if (value > 0)
                    _time = value;
            }
        }

        public eEventIncidence Incidence
        {
            get { return _incidence; }
            set { _incidence = value; }
        }

        public eEventTransition Transition
        {
            get { return _transition; }
            set { _transition = value; }
        }

        public eEventElement ElementType
        {
            get { return (_element); }
            set { _element = value; }
        }

        public string ElementName
        {
            get { return (_name); }
            set { _name = value; }
        }

        public string Message
        {
            get { return (_message); }
            set
            {
                // Example: setting "A", then "B", then "C" leaves RawMessage as "A". Setting "A"
                // over the empty default keeps nothing, because the old text is empty, so
                // RawMessage still follows Message until the next change.
                if (_rawMessage == null && _message != string.Empty)
                    _rawMessage = _message;
                _message = value;
            }
        }

        public string ComputerName
        {
            get { return (_computerName); }
            set { _computerName = value; }
        }

        public string RawMessage
        {
            get
            {
                if (_rawMessage != null)
                    return _rawMessage;
                else
                    return _message;
            }
        }

        public long ElementId
        {
            get { return (_id); }
            set { _id = value; }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Matches time, element type, id and name, incidence and transition. Message, raw message
        /// and computer name are not compared. This is an overload taking IxEventData, not an
        /// override of object.Equals.
        /// </summary>
        public bool Equals(IxEventData data)
        {
            if (data.Time != _time)
                return (false);

            if (data.ElementType != _element)
                return (false);

            if (data.ElementId != _id)
                return (false);

            if (data.Incidence != _incidence)
                return (false);

            if (data.ElementName != _name)
                return (false);

            if (data.Transition != _transition)
                return (false);

            return (true);
        }

        /// <summary>
        /// Matches only the element's id, type and name, ignoring time, incidence and transition.
        /// </summary>
        public bool EqualElement(IxEventData data)
        {
            if (data.ElementId != _id)
                return (false);

            if (data.ElementType != _element)
                return (false);

            if (data.ElementName != _name)
                return (false);
            return (true);
        }

        /// <summary>
        /// Element match plus incidence. EventDataContainer.AddEventsToAlarmList uses it to find
        /// the stored alarms that a disappearing event clears.
        /// </summary>
        public bool EqualElementIncidence(IxEventData data)
        {
            if (data.ElementId != _id)
                return (false);

            if (data.ElementType != _element)
                return (false);

            if (data.Incidence != _incidence)
                return (false);

            if (data.ElementName != _name)
                return (false);
            return (true);
        }

        /// <summary>
        /// The time and enum texts come from SiguardTimeConverter and EventMessageProcessor.
        /// Message, ComputerName and RawMessage are called with ToString, so a null Message or
        /// ComputerName throws here.
        /// </summary>
        public string DebugString()
        {
            string msg = "";
            msg += SiguardTimeConverter.EventListLocalDateTimeString(_time) + "; ";
            msg += _name + "; ";
            msg += EventMessageProcessor.Instance.Transition(_transition) + "; ";
            msg += EventMessageProcessor.Instance.Incidence(_incidence) + "; ";
            msg += EventMessageProcessor.Instance.ElementType(_element) + "; ";
            msg += _message.ToString() + "; ";
            msg += _computerName.ToString();
            msg += RawMessage.ToString() + "; ";
            return msg;
        }

        #endregion Public Methods
    }
}
