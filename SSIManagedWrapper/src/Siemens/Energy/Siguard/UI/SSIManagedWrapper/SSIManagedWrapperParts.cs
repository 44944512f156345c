// The halves of the wrapper classes that SSIManagedWrapper.cs lacks (constructors, destructors, list operations, the
// event requests, the formula evaluation and the command facade), written against the stand-in PDP runtime.
using System;
using System.Collections.Generic;
using System.Threading;

using Siemens.Energy.Siguard.PDP.Runtime;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.SSIManagedWrapper
{
    public partial class ManagedChannelDataRequester
    {
        /// <summary>
        /// Order matters. The native requester and the native client must exist before SetCallBack,
        /// which fetches the ChannelClient that NewClient registered for m_pClient. The client
        /// keeps a GCHandle to this object until qo frees it.
        /// </summary>
        public unsafe ManagedChannelDataRequester(uint ServerHandle)
        {
            m_Container = new ChannelDataContainer();
            m_EmptyChannelValue = new ChannelData();
            m_pUnmanagedChannelDataRequester = CChanneldata.Construct(ServerHandle);
            m_pClient = Module1.NewClient<UnmanagedCallBackClient>(this, t => new ChannelClient(t));
            CChanneldata.Session(m_pUnmanagedChannelDataRequester).SetCallBack((CChannelDataCallBack)Module1.CallBack(m_pClient));
        }

        public ManagedChannelDataRequester(uint ServerHandle, IxChannelDataCallback CallBack) : this(ServerHandle)
        {
            // Only this constructor sets m_ManagedCallBack, which OnReceive calls.
            m_ManagedCallBack = CallBack;
        }

        public virtual unsafe long Add(List<long> ChannelIds, List<int> ChannelOptions, long TimeFrom, long TimeTo, int PermanentId)
        {
            // Returns -2 once qo has cleared the native requester, and otherwise the session's
            // result. Convert.ToUInt32 throws OverflowException for an id below 0 or above
            // uint.MaxValue, before anything is sent.
            long result = -2;
            if (null != m_pUnmanagedChannelDataRequester)
            {
                result = CChanneldata.Session(m_pUnmanagedChannelDataRequester).Request(ChannelIds.ConvertAll(Convert.ToUInt32), TimeFrom, TimeTo);
            }
            return result;
        }

        public virtual long Add(List<long> ChannelIds, List<int> ChannelOptions)
        {
            // Passes 0 for the time range and the permanent id.
            return Add(ChannelIds, ChannelOptions, 0, 0, 0);
        }

        public virtual unsafe long Remove(List<long> ChannelIds)
        {
            // Also returns -2 after teardown; otherwise the ids go to RequestInfo.
            long result = -2;
            if (null != m_pUnmanagedChannelDataRequester)
            {
                result = CChanneldata.Session(m_pUnmanagedChannelDataRequester).RequestInfo(ChannelIds.ConvertAll(Convert.ToUInt32));
            }
            return result;
        }

        /// <summary>
        /// Passes the received channels on as a new container, each value as the channel data of its type.
        /// </summary>
        public void OnReceive(List<CChannel> channels)
        {
            // Builds a fresh container for each delivery, with one ChannelData per value of each
            // channel: two channels with three values each give six entries. m_Container is
            // replaced, not merged, before the callback sees it.
            ChannelDataContainer container = new ChannelDataContainer();
            foreach (CChannel channel in channels)
            {
                foreach (CChannel.pdpData value in channel.Values)
                {
                    container.addChannelValue(Module1.ToChannelData(channel, value));
                }
            }
            m_Container = container;
            m_ManagedCallBack.OnReceive(container);
        }

        private unsafe void qo()
        {
            // The native requester is destroyed before the client its callback refers to is freed.
            // Setting both fields to null makes a second call do nothing and makes Add and Remove
            // return -2.
            if (null != m_pUnmanagedChannelDataRequester)
            {
                CChanneldata.Destruct(m_pUnmanagedChannelDataRequester);
                m_pUnmanagedChannelDataRequester = null;
            }
            if (null != m_pClient)
            {
                Module1.DeleteClient(m_pClient);
                m_pClient = null;
            }
        }
    }

    public partial class ManagedEventRequester
    {
        public unsafe ManagedEventRequester(uint ServerHandle)
        {
            // Both native clients wrap this requester. The event client is registered for status
            // and used for event requests, and the alarm client only for Read, so answers to
            // either land in this object's OnReceiveEvent.
            m_container = new EventDataContainer();
            m_pEventRequester = CEventdata.GetInstance(ServerHandle);
            m_pNativeEventClient = Module1.NewClient<NativeEventBackClient>(this, t => new EventClient(t));
            m_pNativeAlarmClient = Module1.NewClient<NativeEventBackClient>(this, t => new EventClient(t));
            // The callback object is fetched once and captured, so the status lambda calls it
            // directly instead of looking it up in the dictionary.
            CEventDataCallBack client = EventClient;
            Server.Register(client, status => client.Status(status, 0, 0));
        }

        public ManagedEventRequester(uint ServerHandle, IxThickEventDataCallback CallBack) : this(ServerHandle)
        {
            m_EventCallBack = CallBack;
        }

        private unsafe PdpServer Server
        {
            // m_pEventRequester comes from CEventdata.GetInstance, which Module1.pd releases; the
            // server is looked up from it on every use.
            get { return CEventdata.Server(m_pEventRequester); }
        }

        private unsafe CEventDataCallBack EventClient
        {
            get { return (CEventDataCallBack)Module1.CallBack(m_pNativeEventClient); }
        }

        /// <summary>
        /// Requests the alarm list at the time; it comes with the returned handle, then Status(5, handle).
        /// </summary>
        public virtual unsafe long Read(long Time, int PermanentNumber)
        {
            // Passes the alarm client rather than EventClient, so this request is answered through
            // the second native client.
            return Server.ReadAlarms((CEventDataCallBack)Module1.CallBack(m_pNativeAlarmClient), Time);
        }

        public virtual long Start(long TimeFrom, long TimeTo, int PermanentNumber)
        {
            return Server.RequestEvents(EventClient, TimeFrom, TimeTo);
        }

        public virtual void StopOnline()
        {
            // StopOnline sets only the first Drop flag, InterruptOffline only the second, and qu
            // sets both.
            Server.Drop(EventClient, true, false);
        }

        public virtual void InterruptOffline()
        {
            Server.Drop(EventClient, false, true);
        }

        public virtual void ManagedDispose()
        {
            // The flag is set before teardown; because qu clears its pointers, repeated calls free
            // nothing twice.
            m_bFinalized = true;
            qu();
        }

        private unsafe void convertEvents(EventVector* pEventVector)
        {
            // The list behind the handle exists only during EventClient.OnReceiveEvent, so this
            // must run inside that call. The runtime's incidence key, transition and element type
            // are cast straight to the managed enums.
            List<CEvent> events = (List<CEvent>)System.Runtime.InteropServices.GCHandle.FromIntPtr(pEventVector->Events).Target;
            EventDataContainer container = new EventDataContainer();
            foreach (CEvent e in events)
            {
                EventData data = new EventData();
                data.Time = e.Time;
                data.ElementName = e.Name;
                data.Incidence = (eEventIncidence)e.IncidenceKey;
                data.Transition = (eEventTransition)e.Transition;
                data.ElementType = (eEventElement)e.ElementType;
                data.ElementId = e.Id;
                data.Message = e.Text;
                container.AddEvent(data);
            }
            // Replaces the container as a whole.
            m_container = container;
        }

        private unsafe void qu()
        {
            if (null != m_pNativeEventClient)
            {
                // Each client is dropped from the server before its block and GCHandle are freed,
                // and the null checks keep a second call from freeing them again.
                Server.Drop(EventClient, true, true);
                Module1.DeleteClient(m_pNativeEventClient);
                m_pNativeEventClient = null;
            }
            if (null != m_pNativeAlarmClient)
            {
                Server.Drop(Module1.CallBack(m_pNativeAlarmClient), true, true);
                Module1.DeleteClient(m_pNativeAlarmClient);
                m_pNativeAlarmClient = null;
            }
        }
    }

    public partial class ManagedFormula
    {
        public virtual unsafe string Name()
        {
            return null == m_Function ? string.Empty : m_Function->Name();
        }

        /// <summary>
        /// Calculates the formula at every time of the container where all measurement parameters have a value (the
        /// timestamps argument is not used). The factor parameter scales the result (1 without one).
        /// </summary>
        public virtual unsafe IDictionary<long, IxChannelData> Invoke(IEnumerable<long> timestamps, IxChannelDataContainer arguments)
        {
            // The SortedDictionary keeps results in ascending time order, and a time that
            // TimeStamps repeats overwrites its entry.
            IDictionary<long, IxChannelData> results = new SortedDictionary<long, IxChannelData>();
            if (null == m_Function)
            {
                return results;
            }
            // The last FACTOR parameter wins; without one the factor stays 1.
            float factor = 1f;
            foreach (ParamData param in _Parameter)
            {
                if (param.ParamType == ParamTypeEnum.FACTOR)
                {
                    factor = Module1.ToSingle(param.ParamFactor);
                }
            }
            // For parameters [measurement A, constant 2, factor 0.5] and times t1 (A present) and
            // t2 (A absent), only t1 is calculated, with inputs [A at t1, constant 2] and factor
            // 0.5.
            foreach (long time in arguments.TimeStamps())
            {
                List<CChannel> inputs = new List<CChannel>();
                foreach (ParamData param in _Parameter)
                {
                    if (param.ParamType == ParamTypeEnum.eMeas)
                    {
                        if (!arguments.TimeSlice(param.ParamMeasID).ContainsKey(time))
                        {
                            // One missing measurement drops the whole time; setting inputs to null
                            // marks this.
                            inputs = null;
                            break;
                        }
                        inputs.Add(Module1.ToChannel(arguments.Value(param.ParamMeasID, time)));
                    }
                    else if (param.ParamType != ParamTypeEnum.FACTOR)
                    {
                        // Constants keep their position among the inputs in parameter order, and a
                        // parameter type that Constant does not handle adds null.
                        inputs.Add(Module1.Constant(param));
                    }
                }
                if (null != inputs)
                {
                    // Only Values[0] of the result is used, and its id and time are overwritten
                    // with the formula's _id and the container time.
                    CChannel result = m_Function->Calculate(inputs, factor);
                    ChannelData data = Module1.ToChannelData(result, result.Values[0]);
                    data.Id = _id;
                    data.Time = time;
                    results[time] = data;
                }
            }
            return results;
        }
    }

    public partial class ManagedSSICommand
    {
        /// <summary>
        /// As in ManagedEventRequester, the native client (holding a GCHandle to this object) is
        /// created before Client is fetched and registered. Status reports then arrive as
        /// OnResponseMessage with request number 0.
        /// </summary>
        public unsafe ManagedSSICommand(uint ServerHandle, IxSsiCommandClient client)
        {
            m_pCallback = client;
            m_pCommandInfos = new List<CommandInfo>();
            m_pTsList = new List<IxTimeSliceInfo>();
            m_CommandData = CCommandData.GetInstance(ServerHandle);
            m_pCommandClient = Module1.NewClient<NativeCommandClient>(this, t => new CommandClient(t));
            CCommandDataCallBack commandClient = Client;
            Server.Register(commandClient, status => commandClient.OnResponseMessage(status, 0, 0));
        }

        private unsafe PdpServer Server
        {
            get { return CCommandData.Server(m_CommandData); }
        }

        private unsafe CCommandDataCallBack Client
        {
            get { return (CCommandDataCallBack)Module1.CallBack(m_pCommandClient); }
        }

        public virtual long CreateClassBChannel(ChannelInfo channelInfo, int ForumlaId, IEnumerable<ParamData> Params)
        {
            List<TOperand> operands = new List<TOperand>();
            float factor = 1f;
            // For [measurement 7, analog constant 2.5, factor 10] this gives operands {7, null}
            // and {0, analog 2.5} with factor 10; the last FACTOR wins.
            foreach (ParamData param in Params)
            {
                if (param.ParamType == ParamTypeEnum.FACTOR)
                {
                    factor = Module1.ToSingle(param.ParamFactor);
                }
                else
                {
                    // A measurement operand carries its channel id and a null constant, since
                    // Constant returns null for measurements; a constant operand carries channel
                    // id 0.
                    operands.Add(new TOperand { ChannelId = param.ParamType == ParamTypeEnum.eMeas ? Convert.ToUInt32(param.ParamMeasID) : 0, Constant = Module1.Constant(param) });
                }
            }
            Function function = new Function { Id = (Function.eID)ForumlaId };
            // send books the command and returns the handle the server gave it.
            return send("CreateClassBChannel", c => Server.CreateClassBChannel(c, Convert.ToUInt32(channelInfo.Id), channelInfo.Name, Module1.ToType(channelInfo.DataType), function, operands, factor));
        }

        public virtual long SetLimit(long ChannelId, IEnumerable<ILimitData> limitdata)
        {
            List<CLimitSettings> limits = new List<CLimitSettings>();
            foreach (ILimitData limit in limitdata)
            {
                // Level is the numeric value of the limit type, and the value is narrowed to
                // float.
                limits.Add(new CLimitSettings { Level = (int)limit.Type, Enabled = limit.Enabled, Value = Module1.ToSingle(limit.Value) });
            }
            return send("SetLimit", c => Server.SetLimit(c, Convert.ToUInt32(ChannelId), limits));
        }

        public virtual long SaveToCsv(string FileName, long TimeFrom, long TimeTo, int PermanentNumber)
        {
            return send("SaveToCsv", c => Server.SaveToCsv(c, FileName, TimeFrom, TimeTo));
        }

        public virtual long ExportTimeSlice(string TimeSliceName, long TimeFrom, long TimeTo, int PermanentNumber)
        {
            return send("ExportTimeSlice", c => Server.ExportTimeSlice(c, TimeSliceName, TimeFrom, TimeTo));
        }

        public virtual long DeleteTimeSlice(string TimeSliceId)
        {
            return send("DeleteTimeSlice", c => Server.DeleteTimeSlice(c, TimeSliceId));
        }

        public virtual long StartConnection(eEventElement elementtype, long Id)
        {
            // StartConnection and StopConnection differ only in the last flag.
            return send("StartConnection", c => Server.SetConnection(c, (int)elementtype, Convert.ToUInt32(Id), true));
        }

        public virtual long StopConnection(eEventElement elementtype, long Id)
        {
            return send("StopConnection", c => Server.SetConnection(c, (int)elementtype, Convert.ToUInt32(Id), false));
        }

        public virtual long GetUniqueId()
        {
            // Returns -1 when no answer arrived, and otherwise m_UniqueId as it stands after the
            // answer.
            return request(c => Server.GetUniqueId(c)) < 0 ? -1 : m_UniqueId;
        }

        public virtual void FreeUniqueId(long Id)
        {
            // Sent without waiting and without booking in m_pCommandInfos, as is FreeClassCName.
            Server.FreeUniqueId(Client, Convert.ToUInt32(Id));
        }

        /// <summary>
        /// 0 when the name is free (it is then reserved), else 1; -1 without an answer.
        /// </summary>
        public virtual long CheckClassCName(string p_Name)
        {
            return request(c => Server.CheckClassCName(c, p_Name));
        }

        public virtual void FreeClassCName(string p_Name)
        {
            Server.FreeClassCName(Client, p_Name);
        }

        public virtual long ServerTime()
        {
            return Server.Now;
        }

        public virtual IEnumerable<IxTimeSliceInfo> GetTimeSliceInfo()
        {
            // The answer value is ignored, so after a timeout this returns the list from the last
            // OnReceive, or the empty list from the constructor.
            request(c => Server.GetTimeSlices(c));
            return m_pTsList;
        }

        public void OnReceive(List<CTimeSlice> timeSlices)
        {
            // Builds a new list and swaps the field, so a caller holding the old list keeps seeing
            // it unchanged.
            List<IxTimeSliceInfo> list = new List<IxTimeSliceInfo>();
            foreach (CTimeSlice timeSlice in timeSlices)
            {
                TimeSliceInfo info = new TimeSliceInfo();
                info.Id = timeSlice.Id;
                info.Name = timeSlice.Name;
                info.setTime(timeSlice.From, timeSlice.To);
                list.Add(info);
            }
            m_pTsList = list;
        }

        // Sends a command and books it; OnResponseMessage(4 or 5) with its handle completes it.
        private long send(string name, Func<CCommandDataCallBack, uint> command)
        {
            // Locks m_pCommandInfos rather than this, so send does not queue behind request. The
            // command is issued inside the lock, so handles are booked in the order they were
            // sent.
            lock (m_pCommandInfos)
            {
                CommandInfo info = new CommandInfo();
                info.handle = command(Client);
                info.name = name;
                info.client = m_pCallback;
                // The start time is stored in UTC ticks.
                info.Started = DateTime.UtcNow.Ticks;
                m_pCommandInfos.Add(info);
                if (null != m_pCallback)
                {
                    // OnCommandSent runs while the lock is still held.
                    m_pCallback.OnCommandSent(info);
                }
                return info.handle;
            }
        }

        // Sends a command and waits for its answer (OnResponseMessage with m_ReqNum sets m_ReserveAnswer); -1 without one.
        private int request(Func<CCommandDataCallBack, uint> command)
        {
            lock (this)
            {
                m_bManagedLock = true;
                // Reset before sending so an earlier answer cannot count. The lock is held while
                // sending, so a response on another thread waits until Monitor.Wait releases the
                // lock, by which time m_ReqNum is set.
                m_ReserveAnswer = -1;
                m_ReqNum = (int)command(Client);
                // Each wait times out after 10 s. A pulse for another response wakes it and the
                // loop waits again, so the total can exceed 10 s; on a timeout the loop ends with
                // -1.
                while (-1 == m_ReserveAnswer && Monitor.Wait(this, 10000))
                {
                }
                m_bManagedLock = false;
                return m_ReserveAnswer;
            }
        }
    }

    public partial class SsiManagedObjectFactory
    {
        public SsiManagedObjectFactory(string ServerName, int PortNumber)
        {
            m_ServerName = ServerName;
            m_PortNumber = PortNumber;
            // The connection is opened when the factory is constructed, not on first use.
            m_ServerHandle = PdpServer.Connect(ServerName, PortNumber);
        }
    }
}
