namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Names of the event topics shared by the modules; each value is the topic its publishers and
    /// subscribers name.
    /// </summary>
    public class EventTopicNames
    {
        public const string CallAxisDialogEvent = "CallAxisDialogEvent";
        public const string CallPhasorTrailDialogEvent = "CallPhasorTrailDialogEvent";
        public const string LocatorChanged = "LocatorChanged";
        public const string SiguardContextChanged = "SiguardContextChanged";
        public const string LoadTimeSlice = "LoadTimeSlice";
        public const string PSSModelChanged = "PSSModelChanged";
        public const string PssSimulationChanged = "PssSimulationChanged";
        public const string Tick = "Tick";
    }
}
