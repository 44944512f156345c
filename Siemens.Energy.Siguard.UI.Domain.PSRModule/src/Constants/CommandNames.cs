using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Constants
{
  /// <summary>
  /// Command names for the module
  /// </summary>
  public class CommandNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.CommandNames
  {
  }
}
