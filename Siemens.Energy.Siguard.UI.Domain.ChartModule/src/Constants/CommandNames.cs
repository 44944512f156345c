/*
 * Empty subclass that gives the chart module its own CommandNames type, inheriting every command
 * name from the shared constants.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants
{
    public class CommandNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.CommandNames
    {

    }
}
