namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Event topics shared by the modules. The values are the topics the publishers and the
    /// subscribers that use literals ("Print", "Exit", ...) agree on.
    /// </summary>
    public class EventTopicNames
    {
        public const string Print = "Print";
        public const string Exit = "Exit";
        public const string ProjectEventDataReady = "ProjectEventDataReady";
        public const string ProjectUpdate = "ProjectUpdate";
    }
}
