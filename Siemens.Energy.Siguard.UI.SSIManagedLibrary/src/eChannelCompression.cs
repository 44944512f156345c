namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// ready to use bit masks for SIGUARD token reqeist of tables
    /// </summary>
    public enum eChannelCompression
    {
        /// <summary>
        /// Bit flags: combine them with OR, for example Min | Max gives 3.
        /// </summary>
        None = 0,
        Min = 1,
        Max = 2,
        Avg = 4,
        End = 8
    }
}
