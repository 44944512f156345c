/*
 * Empty subclass that gives the chart module its own UIExtensionSiteNames type, inheriting every
 * site name from the shared constants.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        
    }
}
