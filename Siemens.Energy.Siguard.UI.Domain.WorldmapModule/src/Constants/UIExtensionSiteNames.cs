/*
 * Derives the module's UI extension site names from the shared infrastructure class and adds no
 * sites of its own.
 */
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule.Constants
{
  public class UIExtensionSiteNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.UIExtensionSiteNames
  {
    public UIExtensionSiteNames()
    {
      
    }
  }
}
