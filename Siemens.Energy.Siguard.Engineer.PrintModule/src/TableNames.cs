/*
 * Names of the printed tables, plus text fragments from which table titles are built.
 */
namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    /// <summary>
    /// Contains a predefined list of not changeable Table headings and Column names. 
    /// </summary>
    public struct TableNames
    {
        // don't translate!
        public const string Calculations = "Calculations";
        public const string OnePMUVSCs = "1 PMU VSCs";
        public const string TwoPMUVSCs = "2 PMU VSCs";

        public const string Sites = "Sites";
        public const string Thresholds = "Thresholds";
        public const string Inputs = "Inputs";

        /// <summary>
        /// SpectralDataSets opens a parenthesis that NumberOfSamples closes, so a value is placed
        /// between them and a sample count after. For example, "Spectral Data Sets(" + x + "),
        /// Number of Samples: " + n. The runs of spaces become part of the printed title.
        /// </summary>
        public const string SpectralDataSets = "Spectral Data Sets(";
        public const string NumberOfSamples = "),     Number of Samples: ";
        /// <summary>
        /// ModesRepRate and HzNumberOfSamples likewise wrap a rate, with "Hz," closing it, and the
        /// sample count follows.
        /// </summary>
        public const string ModesRepRate = "Modes     Rep. Rate: ";
        public const string HzNumberOfSamples = "Hz,     Number of Samples: ";

        public const string Outputs = "Outputs";
        public const string Measurements = "Measurements";
        public const string OPCTableName = "OPC Server Items";
        public const string GroupEvents = "Group Events";
        public const string Events = "Events";
    }
}
