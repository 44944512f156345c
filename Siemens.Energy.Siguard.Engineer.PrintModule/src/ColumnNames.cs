/*
 * String constants naming the table columns in the print. The type's summary says they equal the
 * column names in the datasets, so each value must match its dataset column exactly. Because they
 * are const, the compiler copies each value into every assembly that uses it, so a changed value
 * only takes effect once those callers are rebuilt.
 */
namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    /// <summary>
    /// Contains a predefined list of not changeable Table headings and Column names. 
    /// These are mostly used to determine the select the depiction in the print.
    /// Therefore the Contant-Namings are also identical with the used column names in the datasets.
    /// </summary>
    public struct ColumnNames
    {
        // don't translate!
        public const string Name = "Name";
        public const string Type = "Type";
        public const string Unit = "Unit";
        public const string Archive = "Archive";
        public const string Nominal = "Nominal";
        public const string NominalCheck = " ";
        /// <summary>
        /// Each limit column pairs with a Check constant holding a short signed label. For example,
        /// LimitLow3 "Min3" goes with "-3", and LimitHigh3 "Max3" goes with "3". NominalCheck above
        /// is a single space, not a zero-length string.
        /// </summary>
        public const string LimitLow3 = "Min3";
        public const string LimitLow3Check = "-3";
        public const string LimitLow2 = "Min2";
        public const string LimitLow2Check = "-2";
        public const string LimitLow1 = "Min1";
        public const string LimitLow1Check = "-1";
        public const string LimitHigh1 = "Max1";
        public const string LimitHigh1Check = "1";
        public const string LimitHigh2 = "Max2";
        public const string LimitHigh2Check = "2";
        public const string LimitHigh3 = "Max3";
        public const string LimitHigh3Check = "3";
        /// <summary>
        /// FactorPSS and Factor are separate keys. "Factor PSS" contains a space, so it never
        /// equals "Factor".
        /// </summary>
        public const string FactorPSS = "Factor PSS"; 
        public const string Factor = "Factor"; 
        public const string FormulasName = "Formula's Name";
        public const string Formula = "Formula";
        public const string InputMeasurements = "Input Measurements";
        /// <summary>
        /// The unit text is part of the name, so any lookup must use the full string, such as "Pmax
        /// [MW]" and not "Pmax".
        /// </summary>
        public const string PMax = "Pmax [MW]";
        public const string VMax = "Vmax [kV]";
        public const string InputVoltage = "Input Voltage";
        public const string InputCurrent = "Input Current";
        public const string R = "R [Ohm]";
        public const string X = "X [Ohm]";
        /// <summary>
        /// G and B hold the µ character, and UnitDegree below holds the degree sign. The source
        /// file's encoding must keep these characters, or the strings no longer match the dataset
        /// columns.
        /// </summary>
        public const string G = "G [µS]";
        public const string B = "B [µS]";
        public const string OutputVoltage = "Output Voltage";
        public const string OutputCurrent = "Output Current"; 
        public const string Site = "Site";
        public const string f = "f";
        public const string dfdt = "df/dt";
        public const string empty = "";
        public const string Voltage = "Voltage";
        public const string Voltage1 = "Voltage 1";
        public const string Voltage2 = "Voltage 2";
        public const string Current = "Current";
        public const string UnitWatt = "W";
        public const string UnitDegree = "°";
        public const string Threshold = "Threshold";
        public const string Value = "Value";
        public const string Inputs = "Inputs";
        public const string Multiplier = "Multiplier";
        public const string UpperF = "Upper f";
        public const string LowerF = "Lower f";
        public const string MinF = "Min f";
        public const string MaxF = "Max f";
        public const string FrequencyYN = "Frequency Y/N";
        public const string Mode = "Mode";
        public const string Measurement = "Measurement"; 
        public const string ICCPServerObjects = "ICCP Server Objects";
        public const string Flags = "Flags";
        public const string Invert = "Invert";
        public const string Slope = "Slope";
        public const string Offset = "Offset";
        public const string Global = "Global";
        public const string Active = "Active";
        public const string ChannelName = "Channel Name";
        public const string MeasMode = "Meas. Mode";
        public const string SubstMagn = "Subst. Magn";
        public const string SubstAngle = "Subst. Angle";
        /// <summary>
        /// The value, not the member name, is what is used. negativeLogic yields "negative Logic
        /// Y/N", which starts with a lowercase letter.
        /// </summary>
        public const string negativeLogic = "negative Logic Y/N";
        public const string ObjectName = "Object Name";
        public const string IncidenceKey = "Incidence Key";
        public const string ElementType = "Element Type";
        public const string ID = "ID";
        public const string DisplayedName = "Displayed Name";
        public const string Description = "Description";
        public const string Channels = "Channels";
        /// <summary>
        /// Event is singular and differs from TableNames.Events, so the two cannot replace each
        /// other.
        /// </summary>
        public const string Event = "Event";
    }
}
