/*
 * Wraps native request objects behind managed interfaces. Callers can use them to request channel
 * data, receive events, track command completion and describe formulas. SsiManagedObjectFactory
 * stores a server handle and passes it into the constructor of each requester and command facade
 * it creates; CreateFormula first resolves a native function pointer. The requesters forward calls
 * to Module1 functions only when their native pointer is non-null, and otherwise return a default
 * such as -2. Native responses come back through OnResponseMessage, OnReceiveEvent and Status,
 * which hand them to the managed callback objects supplied by constructors or setCallback.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedWrapper
{
    public partial class ManagedChannelDataRequester : Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelDataRequester, System.IDisposable
    {
        private Siemens.Energy.Siguard.UI.SSIManagedLibrary.ChannelDataContainer m_Container;
        private Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelData m_EmptyChannelValue;
        private unsafe UnmanagedCallBackClient* m_pClient;
        /// <summary>
        /// Native requester that Start, Stop, Add, Remove, Clear, ManagedDispose and ServerTime go
        /// through; each of them skips the native call when this is null.
        /// </summary>
        private unsafe Siemens.Energy.Siguard.PDP.Runtime.CChanneldata* m_pUnmanagedChannelDataRequester;
        private Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelDataCallback m_ManagedCallBack;
        /// <summary>
        /// Set to true by Start, even when the native pointer is null, and reported by Busy; Stop
        /// and Clear leave it unchanged.
        /// </summary>
        private bool _bBusy;

        /// <summary>
        /// Returns 0 when there is no native requester. PermanentId is reinterpreted unchecked as
        /// uint, so -1 reaches the native call as 4294967295.
        /// </summary>
        public virtual unsafe long Start(long TimeFrom, long TimeTo, long Resolution, int PermanentId)
        {
            long result = ((long)0);
            _bBusy = (true);
            Siemens.Energy.Siguard.PDP.Runtime.CChanneldata* pUnmanagedChannelDataRequester;
            // The pointer is copied to a local so that the null test and the call use the same
            // value.
            pUnmanagedChannelDataRequester = m_pUnmanagedChannelDataRequester;
            if (null != pUnmanagedChannelDataRequester)
            {
                result = Module1.om(pUnmanagedChannelDataRequester, TimeFrom, TimeTo, Resolution, unchecked((uint)PermanentId));
            }

            return result;
        }

        public virtual long Start(long TimeFrom, long TimeTo, long Resolution)
        {
            // Uses PermanentId 0.
            return Start(TimeFrom, TimeTo, Resolution, 0);
        }

        public virtual unsafe void Stop()
        {
            Siemens.Energy.Siguard.PDP.Runtime.CChanneldata* pUnmanagedChannelDataRequester;
            pUnmanagedChannelDataRequester = m_pUnmanagedChannelDataRequester;
            if (null != pUnmanagedChannelDataRequester)
            {
                Module1.oo(pUnmanagedChannelDataRequester);
            }

        }

        /// <summary>
        /// Returns -2 when there is no native requester. Convert.ToUInt32 is checked, so a
        /// ChannelId below 0 or above 4294967295 throws OverflowException before any native call,
        /// while PermanentId is converted unchecked.
        /// </summary>
        public virtual unsafe long Add(long ChannelId, int ChannelOptions, long TimeFrom, long TimeTo, int PermanentId)
        {
            long result = ((long)-2);
            if (null != m_pUnmanagedChannelDataRequester)
            {
                result = Module1.ok(m_pUnmanagedChannelDataRequester, System.Convert.ToUInt32(ChannelId), ChannelOptions, TimeFrom, TimeTo, unchecked((uint)PermanentId));
            }

            return result;
        }

        /// <summary>
        /// Same native call as the five-argument overload, with TimeFrom, TimeTo and PermanentId
        /// all zero.
        /// </summary>
        public virtual unsafe long Add(long ChannelId, int ChannelOptions)
        {
            long result = ((long)-2);
            if (null != m_pUnmanagedChannelDataRequester)
            {
                result = Module1.ok(m_pUnmanagedChannelDataRequester, System.Convert.ToUInt32(ChannelId), ChannelOptions, ((long)0), ((long)0), ((uint)0));
            }

            return result;
        }

        /// <summary>
        /// Returns -2 without a native requester; ChannelId obeys the same checked uint range as
        /// Add.
        /// </summary>
        public virtual unsafe long Remove(long ChannelId)
        {
            long result = ((long)-2);
            if (null != m_pUnmanagedChannelDataRequester)
            {
                result = Module1.ol(m_pUnmanagedChannelDataRequester, System.Convert.ToUInt32(ChannelId));
            }

            return result;
        }

        public virtual unsafe void Clear()
        {
            Siemens.Energy.Siguard.PDP.Runtime.CChanneldata* pUnmanagedChannelDataRequester;
            pUnmanagedChannelDataRequester = m_pUnmanagedChannelDataRequester;
            if (null != pUnmanagedChannelDataRequester)
            {
                Module1.op(pUnmanagedChannelDataRequester);
            }

        }

        /// <summary>
        /// Replaces the callback that OnResponseMessage calls. OnResponseMessage uses it with no
        /// null check, so a callback must be set before responses arrive.
        /// </summary>
        public virtual void setCallback(Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelDataCallback callback)
        {
            m_ManagedCallBack = callback;
        }

        /// <summary>
        /// Makes the same native call as Stop and leaves m_pUnmanagedChannelDataRequester
        /// unchanged.
        /// </summary>
        public virtual unsafe void ManagedDispose()
        {
            Siemens.Energy.Siguard.PDP.Runtime.CChanneldata* pUnmanagedChannelDataRequester;
            pUnmanagedChannelDataRequester = m_pUnmanagedChannelDataRequester;
            if (null != pUnmanagedChannelDataRequester)
            {
                Module1.oo(pUnmanagedChannelDataRequester);
            }

        }

        /// <summary>
        /// The bool is marshalled as a single byte (U1) for native callers.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool Busy()
        {
            return _bBusy;
        }

        public virtual unsafe long ServerTime()
        {
            // Stays -2 when there is no native requester.
            long result = -2L;
            Siemens.Energy.Siguard.PDP.Runtime.CChanneldata* pUnmanagedChannelDataRequester;
            pUnmanagedChannelDataRequester = (m_pUnmanagedChannelDataRequester);
            if (null != pUnmanagedChannelDataRequester)
            {
                result = Module1.oq(pUnmanagedChannelDataRequester);
            }

            return result;
        }

        public virtual void OnResponseMessage(long ResponseMessageType, long ResponseMessage)
        {
            // Passes the native response type and message on unchanged to the callback's
            // OnRequestMessage.
            m_ManagedCallBack.OnRequestMessage(ResponseMessageType, ResponseMessage);
        }

        /// <summary>
        /// Calls qo only on an explicit Dispose; the finalizer path (disposing false) does nothing
        /// here.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                qo();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public partial class ManagedEventRequester : Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxEventDataRequester, System.IDisposable
    {
        private long m_nFinalized;
        /// <summary>
        /// Once true, setCallback ignores new callbacks.
        /// </summary>
        private bool m_bFinalized;
        private unsafe NativeEventBackClient* m_pNativeEventClient;
        private unsafe NativeEventBackClient* m_pNativeAlarmClient;
        private Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxThickEventDataCallback m_EventCallBack;
        private unsafe Siemens.Energy.Siguard.PDP.Runtime.CEventdata* m_pEventRequester;
        /// <summary>
        /// The object in this field is what OnReceiveEvent hands to the callback after
        /// convertEvents has run.
        /// </summary>
        private Siemens.Energy.Siguard.UI.SSIManagedLibrary.EventDataContainer m_container;

        /// <summary>
        /// Has no effect after m_bFinalized is set, so the previous callback stays in place.
        /// </summary>
        public virtual void setCallback(Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxThickEventDataCallback callBack)
        {
            if (!m_bFinalized)
            {
                m_EventCallBack = callBack;
            }

        }

        /// <summary>
        /// The order is: convert the native vector, notify the callback, then check the vector.
        /// This means the callback runs before the check below.
        /// </summary>
        public virtual unsafe void OnReceiveEvent(uint Handle, EventVector* pEventVector)
        {
            convertEvents(pEventVector);
            m_EventCallBack.OnReceiveEvent(Handle, m_container);
            // Reads two 32-bit ints at byte offsets 12 and 16 of the vector and compares them as
            // unsigned. For example, with 5 and 3, 5 > 3 holds and _invalid_parameter_noinfo is
            // called.
            if (!((uint)(*(int*)((byte*)pEventVector + 12)) <= (uint)(*(int*)((byte*)pEventVector + 16))))
            {
                Module1._invalid_parameter_noinfo();
            }

        }

        /// <summary>
        /// Forwards the status and its additional info to the event callback's OnRequestMessage
        /// with no null check, so a callback must be set.
        /// </summary>
        public virtual void Status(long p_Status, long p_AddInfo)
        {
            m_EventCallBack.OnRequestMessage(p_Status, p_AddInfo);
        }

        /// <summary>
        /// Calls qu only when disposing is true.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                qu();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public partial class ManagedFormula : Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxFormula, System.IDisposable
    {
        /// <summary>
        /// A private copy of the caller's parameters, filled once in the constructor and emptied by
        /// Dispose(true).
        /// </summary>
        private System.Collections.Generic.List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.ParamData> _Parameter;
        private System.Collections.Generic.List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.FunctionTypeInfo> _TypeInfos;
        private long _id;
        private unsafe Siemens.Energy.Siguard.PDP.Runtime.Function* m_Function;

        /// <summary>
        /// Keeps the TypeInfos list from FuncData by reference but copies Parameter into a new
        /// list. A null FuncData throws NullReferenceException and a null Parameter makes AddRange
        /// throw ArgumentNullException.
        /// </summary>
        public unsafe ManagedFormula(long Id, Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxFunctionData FuncData, Siemens.Energy.Siguard.PDP.Runtime.Function* func, System.Collections.Generic.IEnumerable<Siemens.Energy.Siguard.UI.SSIManagedLibrary.ParamData> Parameter)
        {
            m_Function = func;
            _id = Id;
            _TypeInfos = FuncData.TypeInfos;
            System.Collections.Generic.List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.ParamData> parameters;
            _Parameter = parameters = new System.Collections.Generic.List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.ParamData>();
            parameters.AddRange(Parameter);
        }

        public virtual long ChannelId()
        {
            return _id;
        }

        public virtual unsafe int FunctionId()
        {
            // The native result is narrowed with unchecked, so values above int.MaxValue wrap to
            // negative numbers.
            return unchecked((int)Module1.pk(m_Function));
        }

        /// <summary>
        /// Builds a new list on every call. Only parameters of type eMeas contribute, in their
        /// stored order, and duplicates are kept: [eMeas 10, other, eMeas 10] gives [10, 10].
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<long> ParameterChannelIds()
        {
            int index;
            System.Collections.Generic.List<long> channelIds = new System.Collections.Generic.List<long>();
            index = 0;
            // The count test guards the do-while so an empty list returns an empty result instead
            // of indexing element 0.
            if (0 < _Parameter.Count)
            {
                do
                {
                    if (_Parameter[index].ParamType == Siemens.Energy.Siguard.UI.SSIManagedLibrary.ParamTypeEnum.eMeas)
                    {
                        channelIds.Add(_Parameter[index].ParamMeasID);
                    }

                    index = index + 1;
                }
                while (index < _Parameter.Count);
            }

            return channelIds;
        }

        public virtual System.Collections.Generic.IEnumerable<Siemens.Energy.Siguard.UI.SSIManagedLibrary.ParamData> Parameter()
        {
            // Returns the internal list itself, not a copy; Dispose(true) empties it.
            return _Parameter;
        }

        /// <summary>
        /// Only the first type info decides. eForOperator maps to Digital, eString to eForString,
        /// eFphasor to Phasor and every other type to Analog; for example, a first entry of
        /// eFphasor yields Phasor.
        /// </summary>
        public virtual Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType ChannelDataType()
        {
            if (_TypeInfos.Count > 0)
            {
                Siemens.Energy.Siguard.UI.SSIManagedLibrary.FunctionTypeInfo typeInfo = _TypeInfos[0];
                if (typeInfo.Type == Siemens.Energy.Siguard.UI.SSIManagedLibrary.FormulaTypeEnum.eForOperator)
                {
                    return Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Digital;
                }
                else if (typeInfo.Type == Siemens.Energy.Siguard.UI.SSIManagedLibrary.FormulaTypeEnum.eString)
                {
                    return Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.eForString;
                }
                else
                {
                    return ((typeInfo.Type != Siemens.Energy.Siguard.UI.SSIManagedLibrary.FormulaTypeEnum.eFphasor) ? Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Analog : Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Phasor);
                }
            }

            // With no type infos, the enum value 0 is returned.
            return 0;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // After this, Parameter and ParameterChannelIds return empty results.
                _Parameter.Clear();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public partial class ManagedSSICommand : Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxSsiCommandFacade, System.IDisposable
    {
        private Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxSsiCommandClient m_pCallback;
        /// <summary>
        /// Pending commands. The list also serves as the lock object for finishCommand.
        /// </summary>
        private System.Collections.Generic.List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.CommandInfo> m_pCommandInfos;
        private System.Collections.Generic.List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxTimeSliceInfo> m_pTsList;
        private unsafe Siemens.Energy.Siguard.PDP.Runtime.CCommandData* m_CommandData;
        private unsafe NativeCommandClient* m_pCommandClient;
        private bool m_bManagedLock;
        private uint m_UniqueId;
        /// <summary>
        /// A response whose request number equals this value is stored in m_ReserveAnswer instead
        /// of finishing a command.
        /// </summary>
        private int m_ReqNum;
        private int m_ReserveAnswer;

        /// <summary>
        /// Running a second time does nothing, because the field is nulled at the end.
        /// </summary>
        private unsafe void ReleaseCommandClient()
        {
            NativeCommandClient* pCommandClient;
            NativeCommandClient* commandClient;
            pCommandClient = m_pCommandClient;
            if (null != pCommandClient)
            {
                commandClient = (pCommandClient);
                {
                    CommandHandleSlot* handleSlot;
                    // Treats the 32-bit int at byte offset 4 of the native client as a GCHandle,
                    // frees it and zeroes the slot before the client itself is deleted.
                    handleSlot = (CommandHandleSlot*)((byte*)commandClient + 4);
                    System.IntPtr handlePointer = new System.IntPtr(*(int*)handleSlot);
                    System.Runtime.InteropServices.GCHandle handle =
                        ((System.Runtime.InteropServices.GCHandle)handlePointer);
                    handle.Free();
                    *(int*)handleSlot = (0);
                }

                Module1.delete((void*)commandClient);
                m_pCommandClient = null;
            }

        }

        public virtual void SetCallback(Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxSsiCommandClient client)
        {
            m_pCallback = (client);
        }

        public virtual long SetReferencePhasor(long ChannelId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool Active)
        {
            return 0L;
        }

        public virtual void ManagedDispose()
        {
            Module1.qi();
        }

        public void OnUniqueId(uint Id)
        {
            m_UniqueId = Id;
        }

        /// <summary>
        /// Branches on p_Status - 1. Status 1 reports Normal, 3 Standby, 6 Shutdown and 10
        /// Disconnected, and statuses 4 and 5 take the command path. Statuses 2, 7, 8 and 9, and
        /// any other value, are ignored. The state notifications call m_pCallback without a null
        /// check.
        /// </summary>
        public void OnResponseMessage(int p_Status, int p_ReqNum, int p_AddInfo)
        {
            int statusIndex;
            statusIndex = p_Status - 1;
            switch (statusIndex)
            {
                case 0:
                    m_pCallback.OnPdpMessage(Siemens.Energy.Siguard.UI.SSIManagedLibrary.ePdpState.ePdpIsNormal);
                    break;
                case 1:
                    break;
                case 2:
                    m_pCallback.OnPdpMessage(Siemens.Energy.Siguard.UI.SSIManagedLibrary.ePdpState.ePdpIsStandby);
                    break;
                case 3:
                case 4:
                    // Example: with p_Status 5, p_ReqNum 7 and m_ReqNum 3, the numbers differ, so
                    // finishCommand(7, current UTC ticks, 5) runs. With p_ReqNum 3, p_AddInfo
                    // would be stored instead.
                    if (p_ReqNum == m_ReqNum)
                    {
                        m_ReserveAnswer = p_AddInfo;
                    }
                    else
                    {
                        System.DateTime now;
                        // The completion time is recorded in UTC ticks at the moment the response
                        // is handled.
                        now = System.DateTime.UtcNow;
                        finishCommand(p_ReqNum, now.Ticks, p_Status);
                    }

                    break;
                case 5:
                    m_pCallback.OnPdpMessage(Siemens.Energy.Siguard.UI.SSIManagedLibrary.ePdpState.ePdpIsShutdown);
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    m_pCallback.OnPdpMessage(Siemens.Energy.Siguard.UI.SSIManagedLibrary.ePdpState.ePdpIsDisconnected);
                    break;
            }

        }

        /// <summary>
        /// Under the list lock, finds the first command whose handle matches, stamps its end time
        /// and error code, notifies the callback, then removes it. If no command has that handle,
        /// nothing changes.
        /// </summary>
        private void finishCommand(long Handle, long EndTime, long Status)
        {
            System.Threading.Monitor.Enter(m_pCommandInfos);
            try
            {
                foreach (Siemens.Energy.Siguard.UI.SSIManagedLibrary.CommandInfo commandInfo in m_pCommandInfos)
                {
                    if (commandInfo.handle == Handle)
                    {
                        Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxSsiCommandClient callback;
                        commandInfo.Returned = EndTime;
                        commandInfo.ErrorCode = Status;
                        callback = (m_pCallback);
                        if (null != callback)
                        {
                            // The callback runs while the lock on m_pCommandInfos is held.
                            callback.OnCommandFinished(commandInfo);
                        }

                        m_pCommandInfos.Remove(commandInfo);
                        // The break must follow Remove: continuing the foreach after changing the
                        // list would make the enumerator throw InvalidOperationException.
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(m_pCommandInfos);
            }

        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Releases the native command client only on an explicit Dispose.
                ReleaseCommandClient();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public partial class SsiManagedObjectFactory : Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxSsiManagedFactory, System.IDisposable
    {
        private string m_ServerName;
        private int m_PortNumber;
        /// <summary>
        /// Passed into every requester and command facade this factory creates.
        /// </summary>
        private uint m_ServerHandle;

        private void ReleaseServer()
        {
            Module1.pd();
        }

        /// <summary>
        /// Both CreateChannelRequester overloads give the new requester the same server handle;
        /// this one also supplies a callback.
        /// </summary>
        public virtual Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelDataRequester CreateChannelRequester(Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelDataCallback CallBack)
        {
            return new ManagedChannelDataRequester(m_ServerHandle, CallBack);
        }

        public virtual Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelDataRequester CreateChannelRequester()
        {
            return new ManagedChannelDataRequester(m_ServerHandle);
        }

        public virtual Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxEventDataRequester CreateEventRequester(Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxThickEventDataCallback CallBack)
        {
            return new ManagedEventRequester(m_ServerHandle, CallBack);
        }

        public virtual Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxEventDataRequester CreateEventRequester()
        {
            return new ManagedEventRequester(m_ServerHandle);
        }

        public virtual Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxSsiCommandFacade GetCommandFacade(Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxSsiCommandClient client)
        {
            return new ManagedSSICommand(m_ServerHandle, client);
        }

        public virtual unsafe Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxFormula CreateFormula(long ChannelId, Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxFunctionData FuncData, System.Collections.Generic.IEnumerable<Siemens.Energy.Siguard.UI.SSIManagedLibrary.ParamData> Parameter)
        {
            // FuncData.FunctionId is cast to Function.eID and resolved through qj on the result of
            // qk. The resulting pointer is stored by the new ManagedFormula.
            Siemens.Energy.Siguard.PDP.Runtime.Function* pFunction = Module1.qj(Module1.qk(), (Siemens.Energy.Siguard.PDP.Runtime.Function.eID)FuncData.FunctionId);
            return new ManagedFormula(ChannelId, FuncData, pFunction, Parameter);
        }

        public virtual void ManagedDispose()
        {
            Module1.pd();
        }

        /// <summary>
        /// Both branches reach Module1.pd, directly or through ReleaseServer, so the same native
        /// call is made whether disposing or finalizing.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Module1.pd();
            }
            else
            {
                ReleaseServer();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
