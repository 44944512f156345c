// Stand-in for the native PDP runtime: the runtime's objects as the SSI wrapper (SSIManagedWrapper) sees them. The client objects are
// handles (unmanaged memory holding a GCHandle of the managed object), so the wrapper can keep them as pointers;
// the callback classes are what the runtime calls back; the rest are the data passed both ways.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Siemens.Energy.Siguard.PDP.Runtime
{
    internal static unsafe class Native
    {
        internal static void* New(object target)
        {
            IntPtr* p = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
            *p = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return p;
        }

        internal static object Target(void* p)
        {
            return GCHandle.FromIntPtr(*(IntPtr*)p).Target;
        }

        internal static void Delete(void* p)
        {
            GCHandle.FromIntPtr(*(IntPtr*)p).Free();
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }

    /// <summary>
    /// A channel data client of a server (one per requester).
    /// </summary>
    public unsafe struct CChanneldata
    {
        private IntPtr m_Session;

        public static CChanneldata* Construct(uint server)
        {
            return (CChanneldata*)Native.New(new ChannelDataSession(PdpServer.Get(server)));
        }

        public static ChannelDataSession Session(CChanneldata* p)
        {
            return (ChannelDataSession)Native.Target(p);
        }

        public static void Destruct(CChanneldata* p)
        {
            Session(p).Stop();
            Native.Delete(p);
        }
    }

    // the singletons: one per process, holding the server they were first asked for
    internal static unsafe class Singleton<T> where T : unmanaged
    {
        private static T* s_Instance;

        internal static T* Get(uint server)
        {
            if (null == s_Instance)
                s_Instance = (T*)Native.New(PdpServer.Get(server));
            return s_Instance;
        }

        internal static void Release()
        {
            if (null != s_Instance)
                Native.Delete(s_Instance);
            s_Instance = null;
        }
    }

    /// <summary>
    /// The event data singleton.
    /// </summary>
    public unsafe struct CEventdata
    {
        private IntPtr m_Server;

        public static CEventdata* GetInstance(uint server) { return Singleton<CEventdata>.Get(server); }
        public static PdpServer Server(CEventdata* p) { return (PdpServer)Native.Target(p); }
        public static void ReleaseInstance() { Singleton<CEventdata>.Release(); }
    }

    /// <summary>
    /// The command data singleton.
    /// </summary>
    public unsafe struct CCommandData
    {
        private IntPtr m_Server;

        public static CCommandData* GetInstance(uint server) { return Singleton<CCommandData>.Get(server); }
        public static PdpServer Server(CCommandData* p) { return (PdpServer)Native.Target(p); }
        public static void ReleaseInstance() { Singleton<CCommandData>.Release(); }
    }

    public abstract class CChannelDataCallBack
    {
        public abstract void OnReceive(List<CChannel> channels);
        public abstract void OnResponseMessage(int status, uint reqNum, uint errorCode);
    }

    public abstract class CEventDataCallBack
    {
        public abstract void OnReceiveEvent(List<CEvent> events, uint reqNum);
        public abstract void Status(int status, uint reqNum, uint errorCode);
    }

    public abstract class CCommandDataCallBack
    {
        public abstract void OnUniqueId(uint id, uint reqNum);
        public abstract void OnReceive(List<CTimeSlice> timeSlices, uint reqNum);
        public abstract void OnResponseMessage(int status, uint reqNum, uint addInfo);
    }

    /// <summary>
    /// The values of one channel; times are .NET UTC ticks, angles degrees.
    /// </summary>
    public class CChannel
    {
        public enum EType { Analog, Digital, Phasor }

        public struct pdpData
        {
            public long Time;
            public float Value;
            public float Angle;
            public float Min;
            public float Max;
            public float Avg;
            public long State;
        }

        public uint Id;
        public EType Type;
        public List<pdpData> Values = new List<pdpData>();

        public CChannel(uint id, EType type)
        {
            Id = id;
            Type = type;
        }

        public CChannel(uint id, EType type, long time, float value, float angle) : this(id, type)
        {
            Values.Add(new pdpData { Time = time, Value = value, Angle = angle, Min = value, Max = value, Avg = value });
        }
    }

    public class CEvent
    {
        public long Time;
        public string Name;
        public int IncidenceKey;
        public int Transition;
        public int ElementType;
        public uint Id;
        public string Text;
    }

    public class CTimeSlice
    {
        public int Id;
        public string Name;
        public long From;
        public long To;
    }

    /// <summary>
    /// One limit of a channel: level -3..3 (LOW_3..HIGH_3).
    /// </summary>
    public class CLimitSettings
    {
        public int Level;
        public bool Enabled;
        public float Value;
    }

    /// <summary>
    /// A formula operand: a channel id, or a constant.
    /// </summary>
    public class TOperand
    {
        public uint ChannelId;
        public CChannel Constant;
    }
}
