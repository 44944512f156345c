namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// FILLING_DUMMY_DATA means placeholder samples with a value of zero.
    /// </summary>
    public enum eChannelDataQualityEnum
    {
        /// <summary>
        /// No error.
        /// </summary>
        NO_ERROR = 0,
        /// <summary>
        /// Data invalid.
        /// </summary>
        DATA_INVALID_ERROR = 1,
        /// <summary>
        /// Sync error.
        /// </summary>
        SYNC_ERROR = 2,
        /// <summary>
        /// PMU error.
        /// </summary>
        PMU_ERROR = 3,
        /// <summary>
        /// Filling with dummy data, value willl be zero.
        /// </summary>
        FILLING_DUMMY_DATA = 4,
        // The names the power system status view (UI.Domain.PSSModule) uses: good, supposed good (sync error),
        // bad (data invalid; it draws the other qualities as bad too).
        SIGUARD_GOOD_DAQ = NO_ERROR,
        SIGUARD_SUPPOSED_GOOD_DAQ = SYNC_ERROR,
        SIGUARD_BAD_DAQ = DATA_INVALID_ERROR
    }
}
