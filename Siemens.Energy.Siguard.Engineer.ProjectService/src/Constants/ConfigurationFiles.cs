/*
 * Holds fixed string keys naming the graphic, PMU, calculation and data distribution
 * configurations.
 */
namespace Siemens.Energy.Siguard.Engineer.ProjectService.Constants
{
    public static class ConfigurationFiles
    {
        public const string GraphicConfig = "GraphicConfig";

        public const string PMUFile = "PMUConfig";

        public const string CalculationFile = "CalculationConfig";

        /// <summary>
        /// Unlike the three keys above, this value ends in "File" rather than "Config".
        /// </summary>
        public const string DataDistributionFile = "DataDistributionFile";
    }
}
