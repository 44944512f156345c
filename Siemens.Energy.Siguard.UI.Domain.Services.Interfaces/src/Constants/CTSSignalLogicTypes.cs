namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// CTS constants for Binary/Digital logical signal types
    /// </summary>
    internal enum CTSSignalLogicTypes
    {
        /// <summary>
        /// Logical operation used to combine binary or digital signals; SIG_NOT takes a single
        /// operand.
        /// </summary>
        SIG_AND = 0,
        SIG_OR = 1,
        SIG_NOT = 2

    }
}
