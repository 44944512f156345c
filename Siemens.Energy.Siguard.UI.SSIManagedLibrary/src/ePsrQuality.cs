namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public enum ePsrQuality
    {
        /// <summary>
        /// The levels rise in severity from 1 to 4.
        /// </summary>
        eNone = 0,
        eNotifiedPowerSwing     = 1,
        eDistinctPowerSwing     = 2,
        eCriticalPowerSwing     = 3,
        eUndampedCriticalPowerSwing = 4,
        // Results the map does not draw yet: analysis running, or pending.
        NSS_QUAL_ANALYSIS_IN_PROCESS = 5,
        NSS_QUAL_PENDING = 6
    }
}
