namespace Siemens.Energy.Siguard.UI.Domain.PSSModule
{
    /// <summary>
    /// Contains the event topic definitions for the PSS module (the presenter names them without a using)
    /// </summary>
    public class EventTopicNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
