using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Puts events into display form with the tables of the PDP configuration (SetConfig): element
    /// names, message texts, and one alarm/event list row per event. One instance serves the
    /// whole program.
    /// </summary>
    public class EventMessageProcessor
    {
        private static readonly EventMessageProcessor _instance = new EventMessageProcessor();
        private EventMessageConfig _config = new EventMessageConfig();
        private CultureInfo m_Ci = CultureInfo.InvariantCulture;

        private EventMessageProcessor() { }

        public static EventMessageProcessor Instance
        {
            get { return _instance; }
        }

        public void SetConfig(EventMessageConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// The configured transition text, else the transition's name.
        /// </summary>
        public string Transition(eEventTransition transition)
        {
            string text;
            if (_config.EventTransition != null && _config.EventTransition.TryGetValue(transition, out text))
                return text;
            return transition.ToString();
        }

        public string Incidence(eEventIncidence incidence)
        {
            return displayName(incidence);
        }

        public string ElementType(eEventElement element)
        {
            return displayName(element);
        }

        /// <summary>
        /// Names each event's element from the name table of its element type, and sets its
        /// message to the configured texts for element and incidence followed by the raw message
        /// (which the event keeps as RawMessage). Events without a table entry keep name and
        /// message.
        /// </summary>
        public void ProcessEvents(IxEventDataContainer container)
        {
            foreach (KeyValuePair<long, List<IxEventData>> pair in container.Events())
            {
                foreach (IxEventData data in pair.Value)
                {
                    string name;
                    foreach (Dictionary<long, string> names in nameTables(data.ElementType))
                    {
                        if (names != null && names.TryGetValue(data.ElementId, out name))
                        {
                            data.ElementName = name;
                            break;
                        }
                    }

                    Dictionary<eEventIncidence, string[]> incidenceTexts;
                    string[] texts;
                    if (_config.EventDict != null &&
                        _config.EventDict.GetOuterDictionary().TryGetValue(data.ElementType, out incidenceTexts) &&
                        incidenceTexts.TryGetValue(data.Incidence, out texts))
                    {
                        data.Message = string.Join(" ", texts.Concat(new string[] { data.RawMessage }).Where(text => !string.IsNullOrEmpty(text)));
                    }
                }
            }
        }

        /// <summary>
        /// Fills the 9 cells of an alarm/event list row: time, date (both the time in ticks), id,
        /// name, element, incidence, transition, computer name, message. A null row is created;
        /// a given one is overwritten.
        /// </summary>
        public void Serialize(IxEventData data, ref object[] row)
        {
            if (row == null)
                row = new object[9];
            row[0] = data.Time;
            row[1] = data.Time;
            row[2] = data.ElementId.ToString(m_Ci);
            row[3] = data.ElementName;
            row[4] = ElementType(data.ElementType);
            row[5] = Incidence(data.Incidence);
            row[6] = Transition(data.Transition);
            row[7] = data.ComputerName;
            row[8] = data.Message;
        }

        // the enum name without its leading "e"
        private static string displayName(Enum value)
        {
            string name = value.ToString();
            return name.StartsWith("e", StringComparison.Ordinal) ? name.Substring(1) : name;
        }

        // PSR events carry the PSR mode id as element id
        private Dictionary<long, string>[] nameTables(eEventElement element)
        {
            switch (element)
            {
                case eEventElement.eChannel:
                    return new Dictionary<long, string>[] { _config.ChannelNames, _config.StatisticObjectNames };
                case eEventElement.eISD:
                    return new Dictionary<long, string>[] { _config.IsdNames };
                case eEventElement.ePSR:
                    return new Dictionary<long, string>[] { _config.PsrModeNames };
                case eEventElement.eICCP:
                    return new Dictionary<long, string>[] { _config.IccpServerNames };
                case eEventElement.eOPC:
                    return new Dictionary<long, string>[] { _config.OpcdaServerNames };
                case eEventElement.ePMU:
                    return new Dictionary<long, string>[] { _config.PmuNames };
                case eEventElement.ePMUdevice:
                    return new Dictionary<long, string>[] { _config.PmuDeviceNames };
                case eEventElement.ePDC:
                    return new Dictionary<long, string>[] { _config.PdcServerNames };
            }
            return new Dictionary<long, string>[0];
        }
    }
}
