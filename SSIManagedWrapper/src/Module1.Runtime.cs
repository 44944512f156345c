// The Module1 functions the wrapper calls, and the native client objects it holds, written against the stand-in PDP
// runtime (stubs/Siemens.Energy.Siguard.PDP.Runtime) in place of Module1.cs (left out of the build).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Siemens.Energy.Siguard.PDP.Runtime;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.SSIManagedWrapper;

internal partial class Module1
{
    // the callback object the runtime calls, for each native client
    private static readonly Dictionary<IntPtr, object> s_CallBacks = new Dictionary<IntPtr, object>();

    /// <summary>
    /// Forwards a time range and resolution to the session behind the native requester and returns
    /// its result; om through oq all resolve that session from t with CChanneldata.Session.
    /// </summary>
    internal unsafe static long om(CChanneldata* t, long TimeFrom, long TimeTo, long Resolution, uint PermanentId)
    {
        return CChanneldata.Session(t).RequestRange(TimeFrom, TimeTo, Resolution);
    }

    internal unsafe static long ok(CChanneldata* t, uint ChannelId, int ChannelOptions, long TimeFrom, long TimeTo, uint PermanentId)
    {
        // The single channel is wrapped in a one-element list, since Request takes a list of ids.
        return CChanneldata.Session(t).Request(new List<uint> { ChannelId }, TimeFrom, TimeTo);
    }

    internal unsafe static long ol(CChanneldata* t, uint ChannelId)
    {
        // Same wrapping as ok, but goes through RequestInfo.
        return CChanneldata.Session(t).RequestInfo(new List<uint> { ChannelId });
    }

    internal unsafe static void oo(CChanneldata* t)
    {
        CChanneldata.Session(t).Stop();
    }

    internal unsafe static void op(CChanneldata* t)
    {
        CChanneldata.Session(t).Clear();
    }

    internal unsafe static long oq(CChanneldata* t)
    {
        return CChanneldata.Session(t).GetTime();
    }

    internal unsafe static Function.eID pk(Function* t)
    {
        // Reads the Id field straight through the pointer, so t must point at a live Function.
        return t->Id;
    }

    internal unsafe static Repository* qk()
    {
        return Repository.GetInstance();
    }

    internal unsafe static Function* qj(Repository* t, Function.eID id)
    {
        return Repository.GetFunction(t, id);
    }

    internal static void pd()
    {
        // Releases the shared event and command instances that ManagedEventRequester and
        // ManagedSSICommand obtain with GetInstance; qi releases only the command one.
        CEventdata.ReleaseInstance();
        CCommandData.ReleaseInstance();
    }

    internal static void qi()
    {
        CCommandData.ReleaseInstance();
    }

    internal unsafe static void delete(void* t)
    {
        // The entry is removed under the same lock that NewClient and CallBack use, and before the
        // memory is freed, so no lookup can return a callback for an address already handed back
        // to the allocator.
        lock (s_CallBacks)
            s_CallBacks.Remove((IntPtr)t);
        Marshal.FreeHGlobal((IntPtr)t);
    }

    internal static void _invalid_parameter_noinfo()
    {
        throw new ArgumentException("invalid parameter");
    }

    /// <summary>
    /// A native client: 8 bytes with the GCHandle of the managed wrapper at offset 4, and the callback object the runtime
    /// calls.
    /// </summary>
    internal unsafe static T* NewClient<T>(object managed, Func<IntPtr, object> callBack) where T : unmanaged
    {
        // The two ints match the m_Reserved and m_Managed fields of UnmanagedCallBackClient,
        // NativeEventBackClient and NativeCommandClient, which is why T can be any of them.
        int* t = (int*)Marshal.AllocHGlobal(8);
        t[0] = 0;
        // GCHandle.Alloc keeps the managed wrapper alive and reachable from the native block until
        // DeleteClient frees the handle.
        t[1] = (int)GCHandle.ToIntPtr(GCHandle.Alloc(managed));
        lock (s_CallBacks)
            s_CallBacks[(IntPtr)t] = callBack((IntPtr)t);
        return (T*)t;
    }

    internal unsafe static object CallBack(void* t)
    {
        // The dictionary indexer throws KeyNotFoundException once delete has removed the address.
        lock (s_CallBacks)
            return s_CallBacks[(IntPtr)t];
    }

    internal unsafe static object Managed(void* t)
    {
        // Reads the int at offset 4 that NewClient wrote and turns it back into the GCHandle; this
        // only works between NewClient and DeleteClient.
        return GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)t + 4))).Target;
    }

    internal unsafe static void DeleteClient(void* t)
    {
        // The handle is read and freed before delete releases the block, because the block holds
        // the only copy of the handle.
        GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)t + 4))).Free();
        delete(t);
    }

    internal static float ToSingle(double Value)
    {
        // A narrowing conversion: precision beyond float is dropped, and a magnitude beyond
        // float's range becomes infinity.
        return (float)Value;
    }

    internal static ChannelData ToChannelData(CChannel channel, CChannel.pdpData value)
    {
        ChannelData data;
        // Any type other than Phasor or Digital becomes analog data. All value fields are copied
        // whatever the type, so a digital channel also gets Angle, Min, Max and Avg.
        if (channel.Type == CChannel.EType.Phasor)
            data = new PhasorChannelData();
        else if (channel.Type == CChannel.EType.Digital)
            data = new DigitalChannelData();
        else
            data = new AnalogChannelData();
        data.Id = channel.Id;
        data.Time = value.Time;
        data.State = value.State;
        data.Value = value.Value;
        data.Angle = value.Angle;
        data.MinValue = value.Min;
        data.MaxValue = value.Max;
        data.AvgValue = value.Avg;
        return data;
    }

    internal static CChannel.EType ToType(eChannelDataType type)
    {
        // Same fallback as ToChannelData: anything that is not Phasor or Digital maps to Analog.
        return type == eChannelDataType.Phasor ? CChannel.EType.Phasor : type == eChannelDataType.Digital ? CChannel.EType.Digital : CChannel.EType.Analog;
    }

    internal static CChannel ToChannel(IxChannelData data)
    {
        // Convert.ToUInt32 throws when the id does not fit a uint; value and angle are narrowed to
        // float.
        return new CChannel(Convert.ToUInt32(data.Id), ToType(data.Type), data.Time, ToSingle(data.Value), ToSingle(data.Angle));
    }

    /// <summary>
    /// The constant of an analog, digital or phasor constant parameter; null for the others.
    /// </summary>
    internal static CChannel Constant(ParamData param)
    {
        // Constants carry id 0 and time 0. A digital constant becomes 1 or 0, a phasor constant
        // keeps its magnitude and angle, and an analog constant gets angle 0. Measurement and
        // factor parameters fall through to null.
        switch (param.ParamType)
        {
            case ParamTypeEnum.ANALOG_CONSTANT:
                return new CChannel(0, CChannel.EType.Analog, 0, ToSingle(param.ParamAnalogConstant), 0f);
            case ParamTypeEnum.DIGITAL_CONSTANT:
                return new CChannel(0, CChannel.EType.Digital, 0, param.ParamDigitalConstant ? 1f : 0f, 0f);
            case ParamTypeEnum.PHASOR_CONSTANT:
                return new CChannel(0, CChannel.EType.Phasor, 0, ToSingle(param.ParamMagnitudeConstant), ToSingle(param.ParamAngleConstant));
        }
        return null;
    }
}

namespace Siemens.Energy.Siguard.UI.SSIManagedWrapper
{
    public struct UnmanagedCallBackClient
    {
        /// <summary>
        /// Mirrors the 8-byte block that NewClient allocates: a zeroed int at offset 0 and the
        /// wrapper's GCHandle at offset 4.
        /// </summary>
        private int m_Reserved;
        private int m_Managed;
    }

    public struct NativeEventBackClient
    {
        private int m_Reserved;
        private int m_Managed;
    }

    public struct NativeCommandClient
    {
        private int m_Reserved;
        private int m_Managed;
    }

    public struct CommandHandleSlot
    {
        private int m_Handle;
    }

    /// <summary>
    /// The event list passed to ManagedEventRequester.OnReceiveEvent: the GCHandle of the runtime's list, and the first and
    /// last positions at offsets 12 and 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    public struct EventVector
    {
        /// <summary>
        /// EventClient.OnReceiveEvent fills Events with a GCHandle to a List&lt;CEvent&gt; that
        /// exists only for that call, and convertEvents turns the handle back into the list.
        /// </summary>
        [FieldOffset(0)] public IntPtr Events;
        [FieldOffset(12)] public int First;
        [FieldOffset(16)] public int Last;
    }

    // What the runtime calls: each passes the call on to the managed wrapper whose GCHandle the native client holds.
    internal unsafe class ChannelClient : CChannelDataCallBack
    {
        /// <summary>
        /// This is the native client's address; Managed(t) resolves the wrapper anew on every call,
        /// so these overrides rely on DeleteClient not having run yet.
        /// </summary>
        private readonly void* t;

        public ChannelClient(IntPtr client)
        {
            t = (void*)client;
        }

        public override void OnReceive(List<CChannel> channels)
        {
            ((ManagedChannelDataRequester)Module1.Managed(t)).OnReceive(channels);
        }

        public override void OnResponseMessage(int status, uint reqNum, uint errorCode)
        {
            ((ManagedChannelDataRequester)Module1.Managed(t)).OnResponseMessage(status, reqNum);
        }
    }

    internal unsafe class EventClient : CEventDataCallBack
    {
        private readonly void* t;

        public EventClient(IntPtr client)
        {
            t = (void*)client;
        }

        public override void OnReceiveEvent(List<CEvent> events, uint reqNum)
        {
            // A normal GCHandle lets the list travel as an IntPtr inside EventVector. Both the
            // handle and &vector, which points into this stack frame, are valid only until this
            // method returns.
            GCHandle list = GCHandle.Alloc(events);
            // First 0 and Last set to the count cover the whole list.
            EventVector vector = new EventVector { Events = GCHandle.ToIntPtr(list), First = 0, Last = events.Count };
            try
            {
                ((ManagedEventRequester)Module1.Managed(t)).OnReceiveEvent(reqNum, &vector);
            }
            finally
            {
                // This runs even when OnReceiveEvent throws, so the handle never outlives the
                // call.
                list.Free();
            }
        }

        public override void Status(int status, uint reqNum, uint errorCode)
        {
            ((ManagedEventRequester)Module1.Managed(t)).Status(status, reqNum);
        }
    }

    internal unsafe class CommandClient : CCommandDataCallBack
    {
        private readonly void* t;

        public CommandClient(IntPtr client)
        {
            t = (void*)client;
        }

        public override void OnUniqueId(uint id, uint reqNum)
        {
            ((ManagedSSICommand)Module1.Managed(t)).OnUniqueId(id);
        }

        public override void OnReceive(List<CTimeSlice> timeSlices, uint reqNum)
        {
            ((ManagedSSICommand)Module1.Managed(t)).OnReceive(timeSlices);
        }

        // under the wrapper's lock, so an answer cannot overtake the request number it is matched with
        public override void OnResponseMessage(int status, uint reqNum, uint addInfo)
        {
            ManagedSSICommand command = (ManagedSSICommand)Module1.Managed(t);
            // Locks the wrapper object itself, which is the same monitor that
            // ManagedSSICommand.request waits on.
            lock (command)
            {
                command.OnResponseMessage(status, (int)reqNum, (int)addInfo);
                // Wakes every waiter in request; each checks m_ReserveAnswer and waits again while
                // it is still -1.
                System.Threading.Monitor.PulseAll(command);
            }
        }
    }
}
