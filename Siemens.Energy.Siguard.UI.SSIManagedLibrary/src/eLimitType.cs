namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Identifiers for Limit types
    /// </summary>
    public enum eLimitType
    {
        /// <summary>
        /// Signed levels: the sign gives the direction and the magnitude gives the level, so
        /// Math.Abs gives the level 1 to 3.
        /// </summary>
        LOW_3   = -3,
        LOW_2   = -2,
        LOW_1   = -1,
        NOMINAL =  0,
        HIGH_1  =  1,
        HIGH_2  =  2,
        HIGH_3  =  3,
        // The names of the limit service.
        LowAlarm = LOW_3,
        LowLimitError = LOW_2,
        NominalLimit = NOMINAL,
        HighLimitWarning = HIGH_1,
        HighLimitError = HIGH_2,
        HighAlarm = HIGH_3,
        // The rows of the curve limit view, Max3 at the top down to Min3.
        MaxLimit3 = HIGH_3,
        MaxLimit2 = HIGH_2,
        MaxLimit1 = HIGH_1,
        MinLimit1 = LOW_1,
        MinLimit2 = LOW_2,
        MinLimit3 = LOW_3
    }
}
