using System.Windows.Forms;
namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Constants
{
  /// <summary>
  /// Default settings for PSR Module
  /// </summary>
  class DefaultPSRSettings
  {
    #region COnstants

    // Panel Controls

    public const string PSRTreeViewName = "PSRTreeView";

    #endregion
  }
}
