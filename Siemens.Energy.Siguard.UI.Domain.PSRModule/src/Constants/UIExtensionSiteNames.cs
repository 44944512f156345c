using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Constants
{
  /// <summary>
  /// Contains the UI extension site definitions for the PSR module 
  /// The specific Name described the extension point. 
  /// It is important to use the correct UIEXtensionSite when adding an element 
  /// to one of these sites.
  /// </summary>
  public class UIExtensionSiteNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.UIExtensionSiteNames
  {
    #region constants
    #endregion constants
  }
}
