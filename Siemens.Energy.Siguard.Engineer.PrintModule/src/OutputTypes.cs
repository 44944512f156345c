namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    /// <summary>
    /// OutputTypes of an DAE
    /// Needed to determine the depiction in the print.
    /// </summary>
    public struct OutputTypes
    {
        /// <summary>
        /// Text of the DAE output type, compared to pick how an output is printed.
        /// </summary>
        public const string Frequency = "Frequency";
        public const string Magnitude = "Magnitude";
        public const string Damping = "Damping Ratio";
        public const string DegreeOfExposure = "Degree of Exposure";
    }
}
