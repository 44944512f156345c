/*
 * Derives the module's event topic names from the shared infrastructure class and adds no topics
 * of its own.
 */
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule.Constants
{
  public class EventTopicNames: Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.EventTopicNames
  {
    public EventTopicNames()
    {
       
    }
  }
}
