using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>This channel data interface holds the informations about an event</para>
    /// <para>Attention: Time defines the event time in Unix ticks from 1-1-1970</para>
    /// <para>Do not compare the given tick with tick from .NET or .H DateTime, those are 100 nanosec counter.</para>
    /// <para>Use GetDouble to convert the time tick form C# timepoint</para>
    /// <para>In C# divide the tick value by 10000000 fo get time from e.g. GMT time()</para>
    /// </summary>
    public interface IxEventData
    {

        /// <summary>
        /// Provides time of the event
        /// </summary>
        long Time { get; }

        /// <summary>
        /// Provides incidence on the element which causes the event
        /// If eSsiTransition is maintained then "eIncidence" describes the alarm class "eNormal alarm", "eFailure alarm", "eLicenseError alarm", "eCommFail alarm", "eStopComm alarm", "eCommStopped alarm", "eConfigError alarm", "eRestart alarm"
        /// </summary>
        eEventIncidence Incidence { get; }

        /// <summary>
        /// Provides the transition of the event phenomena
        /// </summary>
        eEventTransition Transition { get; }

        /// <summary>
        /// Provides the event source element type
        /// </summary>
        eEventElement ElementType { get; }

        /// <summary>
        /// Provides the element id
        /// </summary>
        long ElementId { get; }

        /// <summary>
        /// Provides the name of the element
        /// </summary>
        string ElementName { get; set; }

        /// <summary>
        /// Provides the message text of the event
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Provides the hostname of the computer which send the event
        /// </summary>
        string ComputerName { get; }

        /// <summary>
        /// Provides the raw message as formatted for the SIGUARD DSA event message format
        /// </summary>
        string RawMessage { get; }

        /// <summary>
        /// Checks if the sent instance is equal to the instance to compare
        /// </summary>
        /// <param name="data">the instance ot compare with the invocation instance</param>
        /// <returns>true if both instances are equal</returns>
        bool Equals(IxEventData data);
        /// <summary>
        /// These equality forms compare fewer fields than Equals; use them for deduplication by
        /// element or by element and incidence.
        /// </summary>
        bool EqualElement(IxEventData data);
        bool EqualElementIncidence(IxEventData data);
    }
}
