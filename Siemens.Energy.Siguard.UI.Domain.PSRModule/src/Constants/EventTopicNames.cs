using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Constants
{
  /// <summary>
  /// Containes the event topic definitions for PSR Module
  /// </summary>
  public class EventTopicNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.EventTopicNames
  {

  }
}
