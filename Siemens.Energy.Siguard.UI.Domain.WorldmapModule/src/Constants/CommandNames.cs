/*
 * Derives the module's command names from the shared infrastructure class and adds no names of its
 * own.
 */
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule.Constants
{
  public class CommandNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.CommandNames
  {
    public CommandNames()
    {
      
    }
  }
}
