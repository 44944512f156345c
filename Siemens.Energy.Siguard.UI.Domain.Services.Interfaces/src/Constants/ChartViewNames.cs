/*
 * Holds the names of the chart view and its workspaces as string constants, read through the class
 * name because the private constructor blocks instances.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// Constants for chart view names
    /// </summary>
    public class ChartViewNames
    {
        public const string ChartView = "ChartView";
        public const string DetailedChartWorkspace = "DetailedChartWorkspace";
        public const string PropertyListWorkspace = "PropertyListWorkspace";

        private ChartViewNames() 
        {
            //nothing
        }
    }
}
