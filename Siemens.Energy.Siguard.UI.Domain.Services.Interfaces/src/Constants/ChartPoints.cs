/*
 * Holds integer limits for chart data as constants, and its private constructor stops the class
 * from being instantiated.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// Main constants for diagrams service
    /// </summary>
    public class ChartPoints
    {
        public const int NumberOfIxChannelDatasInChart = 2000;
        public const int NumberOfNoseCurvePairs = 100;
        public const int MinRepetitionForPhasorCharts = 1000000;
        public const int MaxNumberOfStoredDatapoints = 3000;
        private ChartPoints()
        {
            //nothing
        }
    }
    
    
}
