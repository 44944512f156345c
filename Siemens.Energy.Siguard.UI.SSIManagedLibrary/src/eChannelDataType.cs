namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// The spelling Nose is part of the public enum name; renaming it breaks callers that use it.
    /// </summary>
    public enum eChannelDataType
    {
        /// <summary>
        /// Any data type, not supported in current version.
        /// </summary>
        Any = 0,
        /// <summary>
        /// Analog value, e.g. 5.0 (deg C), evaluate "Value", .Discrete or .Digital channel accessor will be zero
        /// </summary>
        Analog = 1,
        /// <summary>
        /// Digital channel value (bool), evaluate "Discrete", booleans will be zero or one, ".Discrete" accessor is available in the ChannelData interface, analog value accessor will be zero
        /// </summary>
        Digital = 2,
        /// <summary>
        /// Phasor data, real and imaginary value, evalutate "Real" and "Imag", analog value accessor will be zero
        /// </summary>
        Phasor = 3,
        /// <summary>
        /// Noise data, evaluate "Value" (analog value), digital and discrete accessor will be zero and minumum and maximum values are available
        /// </summary>
        Nose = 4,
        /// <summary>
        /// Swing value, evaluate "Value" (analog swing value), digital and discrete accessors will be zero and minimumum and maximum values are available
        /// </summary>
        Swing = 5,
        eForString = 6
    }
}
