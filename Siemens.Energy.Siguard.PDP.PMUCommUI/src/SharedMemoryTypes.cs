using System;
using System.Runtime.InteropServices;

namespace Siemens.Energy.Siguard.PDP.PMU_Comm_UI_cs
{
    /// <summary>
    /// How a segment is reached. SegmentPMU and SegmentPDC always open an existing one.
    /// </summary>
    public enum SharedMemoryCreationFlag
    {
        Create,
        Open
    }

    /// <summary>
    /// 16-bit status word of a PMU connection; Start and Stop are written to its action word
    /// (Idle = no action).
    /// </summary>
    public enum eConnStat : short
    {
        Idle,
        Connecting,
        Connected,
        Error,
        Start,
        Stop
    }

    /// <summary>
    /// 16-bit status word of a PDC-server client; Start and Stop are written to its action word.
    /// </summary>
    public enum eConnStatPDC : short
    {
        Idle,
        Listening,
        Connected,
        Error,
        Start,
        Stop
    }

    /// <summary>
    /// Transfer counters of the base protocol, 6 x int32 after the reference time stamp.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct tTransferInfo
    {
        public fixed int Counter[6];
    }

    public class SharedMemoryException : Exception
    {
        public SharedMemoryException(string message) : base(message)
        {
        }
    }
}
