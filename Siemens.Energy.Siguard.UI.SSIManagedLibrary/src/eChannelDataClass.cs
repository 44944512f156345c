namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Numeric values go over the wire; do not renumber.
    /// </summary>
    public enum eChannelDataClass
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        UNDEF = 0,
        /// <summary>
        /// Class A.
        /// </summary>
        CLASS_A = 1,
        /// <summary>
        /// Class B.
        /// </summary>
        CLASS_B = 2,
        /// <summary>
        /// Class C.
        /// </summary>
        CLASS_C = 3,
        /// <summary>
        /// Application VSTAB.
        /// </summary>
        VOLTAGE_STABILITY_APP = 4,
        /// <summary>
        /// Application PSS.
        /// </summary>
        POWER_SYSTEM_STATUS_APP = 5,
        /// <summary>
        /// Application PSR.
        /// </summary>
        POWER_SWING_RECOGNITION_APP = 6,
        Undefined = UNDEF,
        C = CLASS_C
    }
}
