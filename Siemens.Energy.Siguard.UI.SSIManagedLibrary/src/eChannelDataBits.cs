/*
 * Names bit positions from 0 to 63, the width of a long. Positions 49 to 52 have no name. The PMU
 * flags sit low, the limit flags fill 16 to 45, the validity flags follow at 46 to 48, and the
 * data and communication states come last.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public enum eChannelDataBits
    {
    Reserved1           = 0,
    Reserved2           = 1,
    Reserved3           = 2,
    Reserved4           = 3,
    PMUSyncClock1       = 4,
    PMUSyncClock2       = 5,
    Reserved5           = 6,
    Reserved6           = 7,
    Reserved7           = 8,
    Reserved8           = 9,
    PMUConfigChanged    = 10,
    PMUTrigger          = 11,
    SortByArrival       = 12,
    PMUNoSync           = 13,
    PMUError            = 14,
    PMUDataInvalid      = 15,
    /// <summary>
    /// The limit bits form five blocks of six, starting at 16, 22, 28, 34 and 40. Each block runs
    /// Low3, Low2, Low1, High1, High2, High3, so a level's bit is the block start plus its offset;
    /// for example LimitHigh2Violated is 40 + 4 = 44.
    /// </summary>
    LimitLow3Active     = 16,
    LimitLow2Active     = 17,
    LimitLow1Active     = 18,
    LimitHigh1Active    = 19,
    LimitHigh2Active    = 20,
    LimitHigh3Active    = 21,
    LimitLow3MinViolated= 22,
    LimitLow2MinViolated= 23,
    LimitLow1MinViolated= 24,
    LimitHigh1MinViolated= 25,
    LimitHigh2MinViolated= 26,
    LimitHigh3MinViolated= 27,
    LimitLow3MaxViolated= 28,
    LimitLow2MaxViolated= 29,
    LimitLow1MaxViolated= 30,
    LimitHigh1MaxViolated= 31,
    LimitHigh2MaxViolated= 32,
    LimitHigh3MaxViolated= 33,
    LimitLow3AvgViolated= 34,
    LimitLow2AvgViolated= 35,
    LimitLow1AvgViolated= 36,
    LimitHigh1AvgViolated= 37,
    LimitHigh2AvgViolated= 38,
    LimitHigh3AvgViolated= 39,
    LimitLow3Violated   = 40,
    LimitLow2Violated   = 41,
    LimitLow1Violated   = 42,
    LimitHigh1Violated  = 43,
    LimitHigh2Violated  = 44,
    LimitHigh3Violated  = 45,
    MinValid            = 46,
    MaxValid            = 47,
    AvgValid            = 48,
    PclError            = 53,
    DataFilling         = 54,
    DataSuspect         = 55,
    DataInvalid         = 56,
    DataNotFound        = 57,
    Initialized         = 58,
    OutOfService        = 59,
    PMUCommunicationError= 60,
    CollectorTimeOut    = 61,
    PMUDataMissing      = 62,
    /// <summary>
    /// Shifting 1L left by 63 sets the sign bit, so a mask built from this position is a negative
    /// long.
    /// </summary>
    ReservedForArchive  = 63
  }
}
