namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// The values rise with severity up to eTransitions, as the members are listed.
    /// </summary>
    public enum eIsdQuality
    {
        eNone = 0,
        eSplit = 1,
        ePotentialSplit = 2,
        ePotentialSubSplit = 3,
        eTransitions = 4,
        // The map draws the zones of an actual split, the only zones the message processor reports.
        OK = eSplit
    }
}
