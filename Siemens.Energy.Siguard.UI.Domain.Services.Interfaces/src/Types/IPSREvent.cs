namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// Event class of a job; Active tells whether this class is reported.
    /// </summary>
    public interface IPSREvent
    {
        bool Active { get; }
        PSREventType EventType { get; }
    }

    /// <summary>
    /// Listed in order of rising severity, from Idle to UndampedCritical.
    /// </summary>
    public enum PSREventType 
    {  
        Idle,
        Notified,
        Distinct,
        Critical,
        UndampedCritical,
        // The names the PSR tree (UI.Domain.PSRModule) uses; its image list holds one icon per level, Idle first.
        Healthy = Idle,
        Unknown = Idle,
        Info = Notified,
        Warning = Distinct,
        Fatal = UndampedCritical
    }
}
