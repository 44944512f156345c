namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Enumerations which identifies the communication state of the PDP
    // this type will reported by the command facade implementation for command facade errors
    public enum ePdpState
    {
        /// <summary>
        /// No explicit values, so the order of the members sets their numbers.
        /// </summary>
        Up,
        Down,
        NoLicense,
        Restart,
        // The names the SSI wrapper uses, by ordinal.
        ePdpIsNormal = Up,
        ePdpIsStandby = Down,
        ePdpIsShutdown = NoLicense,
        ePdpIsDisconnected = Restart
    }
}
