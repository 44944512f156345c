/*
 * Fixed heading texts for sections of the printed output. Calculations, Measurements and
 * GroupEvents have the same values as members of TableNames, but they are separate constants, so
 * editing one leaves the other unchanged.
 */
namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    /// <summary>
    /// Contains a predefined list of not changeable Table headings and Column names. 
    /// </summary>
    public struct HeadingNames
    {
        public const string PMUDevices = "PMU Devices";
        public const string Calculations = "Calculations";
        public const string Applications = "Applications";
        public const string VoltageStabilityCurves = "Voltage Stability Curves";
        /// <summary>
        /// Both type headings include "Type: " with a colon and a space before the count.
        /// </summary>
        public const string Type1PMU = "Type: 1 PMU";
        public const string Type2PMUs = "Type: 2 PMUs";
        public const string IslandStateDetections = "Island State Detections";
        public const string PhasorSwingRecognitions = "Phasor Swing Recognitions";
        public const string Communication = "Communication";
        public const string ICCP = "ICCP";              // don't translate
        /// <summary>
        /// The member PDC holds the plural "PDC Servers", while OPC below is singular.
        /// </summary>
        public const string PDC = "PDC Servers";
        public const string OPC = "OPC Server";// don't translate
        public const string Measurements = "Measurements";
        public const string GroupEvents = "Group Events";
        public const string Graphics = "Graphics";
    }
}
