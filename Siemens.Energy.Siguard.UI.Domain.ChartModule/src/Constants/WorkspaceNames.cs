/*
 * Empty subclass that gives the chart module its own WorkspaceNames type, inheriting every
 * workspace name from the shared constants.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants
{
    public class WorkspaceNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.WorkspaceNames
    {

    }
}
