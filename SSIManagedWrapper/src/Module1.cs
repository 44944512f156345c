/*
 * Connects managed code to a native library. It declares extern entry points for native strings,
 * exceptions, channels, events, commands and limit settings, keeps the start-up and unload state
 * for the process and each app domain, and supplies helpers that work on raw native memory.
 * Start-up runs through Initialize, which puts a failure message in a GC handle held in native
 * memory, counts the domain in db and calls ik. If anything throws, Cleanup undoes the count and
 * the message is raised through ThrowModuleLoadException. Native client objects keep a GCHandle at
 * byte offset 4, and the callback methods turn it back into the managed object and forward the
 * call. The remaining helpers edit blocks whose first, last and end pointers sit at byte offsets
 * 12, 16 and 20, and they copy 4-byte elements with memmove_s.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

using Microsoft.VisualC;
using Siemens.Energy.Siguard;
using Siemens.Energy.Siguard.PDP;
using Siemens.Energy.Siguard.PDP.Runtime;
using Siemens.Energy.Siguard.UI;
using Siemens.Energy.Siguard.UI.SSIManagedWrapper;

[assembly: AssemblyVersion("2.11.0.1")]

internal partial class Module1
{
    /// <summary>
    /// DomainUnload sets this to 1 with Interlocked.Exchange, so only the first unload call in a
    /// domain runs the exit callbacks. ResetUninitialized sets it back to 0. FixedAddressValueType
    /// keeps each of these statics at one fixed address, so native code can hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static int Uninitialized;
    /// <summary>
    /// Start-up stage for the current app domain. ResetInitializedPerAppDomain puts it back to
    /// NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State InitializedPerAppDomain;
    /// <summary>
    /// Holds a yes/no fact rather than a stage. ResetIsDefaultDomain clears it to false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool IsDefaultDomain;
    /// <summary>
    /// Stage of native start-up. ResetInitializedNative puts it back to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State InitializedNative;
    /// <summary>
    /// DomainUnload acts only while this is nonzero, so an unload event that arrives while it is
    /// still 0 does nothing. ResetInitialized writes 0 here.
    /// </summary>
    [FixedAddressValueType]
    internal static int Initialized;
    /// <summary>
    /// Stage of vtable set-up. ResetInitializedVtables puts it back to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State InitializedVtables;
    /// <summary>
    /// Stage of per-process start-up. ResetInitializedPerProcess puts it back to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State InitializedPerProcess;
    /// <summary>
    /// Capacity of the per-domain exit list, counted in entries. _initatexit_app_domain sets it to
    /// 32 when it allocates the list.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Holds the value returned by _encode_pointer for the start of the per-domain exit list, not
    /// the raw address from AllocHGlobal.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Starts equal to __onexitbegin_app_domain, so a newly allocated list holds zero entries.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// A GCHandle kept as a raw pointer. GetLockHandle turns it back into a handle, and
    /// ConstructLock clears it to null before calling ji.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* LockHandle;
    /// <summary>
    /// Counts outstanding AllocateGlobalLock calls. ConstructLock adds one on every call, and
    /// DeallocateGlobalLock calls jk when the count falls back to zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int LockRefCount;

    /// <summary>
    /// Carries no DllImport. MethodImplOptions.Unmanaged marks the body as native, and PreserveSig
    /// keeps the signature exactly as declared.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// Every DllImport in this class sets SetLastError = true, so each call saves the native
    /// last-error value. SuppressUnmanagedCodeSecurity skips the run-time stack walk for
    /// unmanaged-code permission on each call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void _amsg_exit(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Uses StdCall, where the callee removes its own arguments from the stack. The plain C runtime
    /// functions here use Cdecl instead.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void Sleep(uint p0);

    /// <summary>
    /// Initialize calls this from its catch block, passing the text read back with GcRootGetString
    /// and the exception that stopped start-up.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void ThrowModuleLoadException(string p0, Exception p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void ThrowModuleLoadException(string p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void DoDllLanguageSupportValidation();

    /// <summary>
    /// Cleanup calls this when unwinding a failed start-up throws again, so the new exception and
    /// the original start-up exception are reported together.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void ThrowNestedModuleLoadException(Exception p0, Exception p1);

    /// <summary>
    /// InitializeUninitializer passes DomainUnload here as the EventHandler to run when the domain
    /// unloads.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void RegisterModuleUninitializer(EventHandler p0);

    /// <summary>
    /// UninitializeDefaultDomain calls this only while de is set, and then marks native start-up as
    /// uninitialized.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void _cexit();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void terminate();

    /// <summary>
    /// With ThisCall the first argument is the native object the call acts on. Here it is the std.j
    /// storage to build, and the second std.j supplies the value.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* StringConstruct(std.j* p0, std.j* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void StringDestruct(std.j* p0);

    /// <summary>
    /// LogicErrorWhat reads the message of a std.logic_error through this accessor.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static sbyte* StringCStr(std.j* p0);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* @new(uint p0);

    /// <summary>
    /// One-argument form that ReleaseStorage, Deallocate, AssignChannels and the Tidy helpers use
    /// to free native blocks. The two-argument delete further down is a separate overload.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void delete(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void DeleteArray(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.exception* ExceptionConstruct(std.exception* p0, std.exception* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ExceptionDestruct(std.exception* p0);

    /// <summary>
    /// _initatexit_m and _initatexit_app_domain pass each newly allocated exit list through this
    /// before storing it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* _encode_pointer(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* _decode_pointer(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* _encoded_null();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChannelDataCallBack* ChannelDataCallBackConstruct(CChannelDataCallBack* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ChannelDataCallBackDestruct(CChannelDataCallBack* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint ChannelGetId(CChannel* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static long ChannelGetStartTime(CChannel* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static long ChannelGetEndTime(CChannel* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChannel.EType ChannelGetType(CChannel* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* StringConstruct(std.j* p0, sbyte* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static int __CxxQueryExceptionSize();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int __CxxDetectRethrow(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void _invalid_parameter_noinfo();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChanneldata* ChanneldataConstruct(CChanneldata* p0, uint* p1);

    /// <summary>
    /// Overloaded by parameter list: one form takes std.ag and std.ah objects, the other a uint and
    /// an int. Both also take two long values and a uint, and both return a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint ChanneldataRequest(CChanneldata* p0, std.ag* p1, std.ah* p2, long p3, long p4, uint p5);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint ChanneldataRequest(CChanneldata* p0, uint p1, int p2, long p3, long p4, uint p5);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint ChanneldataRequestInfo(CChanneldata* p0, std.ag* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint ChanneldataRequestInfo(CChanneldata* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint ChanneldataRequestRange(CChanneldata* p0, long p1, long p2, long p3, uint p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ChanneldataDestruct(CChanneldata* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ChanneldataStop(CChanneldata* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static long ChanneldataGetTime(CChanneldata* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ChanneldataSetCallBack(CChanneldata* p0, CChannelDataCallBack* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.exception* ExceptionConstruct(std.exception* p0, sbyte** p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.exception* ExceptionConstruct(std.exception* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static sbyte* ExceptionWhat(std.exception* p0);

    /// <summary>
    /// The destination size comes before the source, as in the C runtime. The copy helpers below
    /// pass the same byte count for both sizes, so the destination-size check never rejects one of
    /// their copies.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int memmove_s(void* p0, uint p1, void* p2, uint p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static long EventGetTime(CEvent* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* EventGetName(CEvent* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static EIncidenceKey EventGetIncidenceKey(CEvent* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static ETransition EventGetTransition(CEvent* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static EElementType EventGetElementType(CEvent* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint EventGetId(CEvent* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* EventGetText(CEvent* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CEventDataCallBack* EventDataCallBackConstruct(CEventDataCallBack* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CEventdata* EventdataGetInstance(uint* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void EventdataReleaseInstance();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ChannelAnalogDestruct(CChannelAnalog* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* ChannelAnalogDeletingDestruct(CChannelAnalog* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ChannelDigitalDestruct(CChannelDigital* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* ChannelDigitalDeletingDestruct(CChannelDigital* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void ChannelPhasorDestruct(CChannelPhasor* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* ChannelPhasorDeletingDestruct(CChannelPhasor* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static Function.eID FunctionGetId(Function* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* FunctionGetName(Function* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void* AllocateMemory(uint p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void FreeMemory(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChannel* FunctionCalculate(Function* p0, std.z* p1, float p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChannelDigital* ChannelDigitalConstruct(CChannelDigital* p0, uint p1, long p2);

    /// <summary>
    /// Bool arguments marshal as one-byte U1 values, which matches a native one-byte bool rather
    /// than the four-byte Win32 BOOL used by default.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChannelDigital* ChannelDigitalConstruct(CChannelDigital* p0, uint p1, long p2, [MarshalAs(UnmanagedType.U1)] bool p3, long p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelDigitalInit(CChannelDigital* p0, long p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelDigitalAddValue(CChannelDigital* p0, long p1, [MarshalAs(UnmanagedType.U1)] bool p2, long p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelDigitalAddValue(CChannelDigital* p0, CChannel.pdpData* p1, CChannel.EValueType p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelDigitalGetValue(CChannelDigital* p0, CChannel.pdpData* p1, CChannel.EValueType p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChannelAnalog* ChannelAnalogConstruct(CChannelAnalog* p0, uint p1, long p2, float p3, long p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelAnalogInit(CChannelAnalog* p0, long p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelAnalogAddValue(CChannelAnalog* p0, long p1, float p2, long p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelAnalogAddValue(CChannelAnalog* p0, CChannel.pdpData* p1, CChannel.EValueType p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelAnalogGetValue(CChannelAnalog* p0, CChannel.pdpData* p1, CChannel.EValueType p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CChannelPhasor* ChannelPhasorConstruct(CChannelPhasor* p0, uint p1, long p2, float p3, float p4, long p5);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelPhasorInit(CChannelPhasor* p0, long p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelPhasorAddValue(CChannelPhasor* p0, long p1, float p2, float p3, long p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelPhasorAddValue(CChannelPhasor* p0, CChannel.pdpData* p1, CChannel.EValueType p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static int ChannelPhasorGetValue(CChannelPhasor* p0, CChannel.pdpData* p1, CChannel.EValueType p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CLimitSettings* LimitSettingsConstruct(CLimitSettings* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void LimitSettingsDestruct(CLimitSettings* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void LimitSettingsSetId(CLimitSettings* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static void LimitSettingsSetLimit(CLimitSettings* p0, ELimit p1, [MarshalAs(UnmanagedType.U1)] bool p2, float p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CCommandDataCallBack* CommandDataCallBackConstruct(CCommandDataCallBack* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* StringConstruct(std.j* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* StringAssign(std.j* p0, std.j* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static std.j* StringAssign(std.j* p0, sbyte* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static CCommandData* CommandDataGetInstance(uint* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public extern static void CommandDataReleaseInstance();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static Function* RepositoryGetFunction(Repository* p0, Function.eID p1);

    /// <summary>
    /// Takes no arguments. Its result is the Repository pointer that RepositoryGetFunction expects
    /// as its first argument.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static Repository* RepositoryGetInstance();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe extern static uint RegisterElement(EElementType p0, std.j* p1, std.j* p2, uint p3);
    /// <summary>
    /// Returns true as soon as __native_dllmain_reason is uint.MaxValue, or when
    /// __native_vcclrit_reason is not uint.MaxValue. Otherwise it returns true only when
    /// __native_dllmain_reason is neither 1 nor 0. Example: both reasons uint.MaxValue gives true;
    /// dllmain reason 1 with vcclrit reason uint.MaxValue gives false; dllmain reason 2 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        int num;
        // num becomes 0 only for uint.MaxValue, so the next test returns early in that case and
        // the other reason value is never read.
        if (__native_dllmain_reason == uint.MaxValue)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        if ((byte)num == 0)
        {
            return true;
        }
        int num2;
        // Any vcclrit reason other than uint.MaxValue is enough to return true, whatever the
        // dllmain reason holds.
        if (__native_vcclrit_reason == uint.MaxValue)
        {
            num2 = 0;
        }
        else
        {
            num2 = 1;
        }
        if ((byte)num2 != 0)
        {
            return true;
        }
        int num3;
        // Reached only with a set dllmain reason and an unset vcclrit reason. The values 1 and 0
        // give false, and every other value gives true.
        if (((byte)((__native_dllmain_reason == 1u) ? 1 : 0)) == 0 && ((byte)((__native_dllmain_reason == 0u) ? 1 : 0)) == 0)
        {
            num3 = 1;
        }
        else
        {
            num3 = 0;
        }
        return (byte)num3 != 0;
    }
    /// <summary>
    /// Returns 0 whatever the cookie holds. Its void* argument and int result match the shape of
    /// UninitializeDefaultDomain.
    /// </summary>
    internal static unsafe int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }
    /// <summary>
    /// True when hs() holds and cy is false, or when ht() holds, da is false and native start-up is
    /// still __uninitialized. UninitializeDefaultDomain clears cy and da, so after it runs the
    /// result depends again on hs(), ht() and the start-up state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        int num;
        if ((hs() && !cy) || (ht() && !da && __native_startup_state == __enative_startup_state.__uninitialized))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }
    /// <summary>
    /// Each Reset method writes one field back to 0, false or NotStarted and touches nothing else.
    /// This one makes DomainUnload ignore unload events until Initialized is set again.
    /// </summary>
    internal static void ResetInitialized()
    {
        Initialized = 0;
    }
    /// <summary>
    /// Clearing this lets the Interlocked.Exchange in DomainUnload succeed once more, so a later
    /// unload would run the exit callbacks again.
    /// </summary>
    internal static void ResetUninitialized()
    {
        Uninitialized = 0;
    }
    internal static void ResetIsDefaultDomain()
    {
        IsDefaultDomain = false;
    }
    internal static void ResetInitializedVtables()
    {
        InitializedVtables = b.Progress.State.NotStarted;
    }
    internal static void ResetInitializedNative()
    {
        InitializedNative = b.Progress.State.NotStarted;
    }
    internal static void ResetInitializedPerProcess()
    {
        InitializedPerProcess = b.Progress.State.NotStarted;
    }
    internal static void ResetInitializedPerAppDomain()
    {
        InitializedPerAppDomain = b.Progress.State.NotStarted;
    }
    /// <summary>
    /// Replaces the handle's text before calling hv. If hv fails, GcRootGetString on the same
    /// object then returns the default-domain message rather than an earlier one.
    /// </summary>
    internal unsafe static void InitializeDefaultAppDomain(b.LanguageSupport* t)
    {
        GcRootAssign((c*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        hv();
    }
    /// <summary>
    /// Sets the failure message for this step first, then hands DomainUnload to the native
    /// registration call.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void InitializeUninitializer(b.LanguageSupport* t)
    {
        GcRootAssign((c*)t, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }
    /// <summary>
    /// Runs only the per-domain exit callbacks. Cleanup calls it after decrementing db.
    /// </summary>
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
    }
    /// <summary>
    /// Order matters: the exit callbacks run before cy is cleared, and _cexit runs only when de was
    /// set, after which the start-up state is reset so NeedsInitialization can report true again.
    /// The method always returns 0, and da is cleared last whichever branch ran.
    /// </summary>
    internal unsafe static int UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        cy = false;
        if (de)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            de = false;
        }
        da = false;
        return 0;
    }
    /// <summary>
    /// PrePrepareMethod and the reliability contract let this handler run during unload without
    /// preparing its code at that moment.
    /// </summary>
    [PrePrepareMethod, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // Initialized must be nonzero, and Exchange returns the old value, so only the call that
        // moves Uninitialized from 0 to 1 enters. A second unload call sees 1 and does nothing.
        if (Initialized != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
        {
            // The zero test is captured before the callbacks run, so io is decided by this
            // decrement alone. Example: with db at 1, flag becomes true and io runs after the
            // callbacks; with db at 2, flag is false.
            bool flag = Interlocked.Decrement(ref db) == 0;
            _app_exit_callback();
            if (flag)
            {
                io();
            }
        }
    }
    /// <summary>
    /// Called only from Initialize's catch block, and only after db was incremented, so the
    /// decrement here balances that increment.
    /// </summary>
    [DebuggerStepThrough, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Cleanup(b.LanguageSupport* t, Exception innerException)
    {
        try
        {
            // Same pattern as DomainUnload: io runs after the per-domain callbacks, and only when
            // this decrement took db to zero.
            bool flag2 = Interlocked.Decrement(ref db) == 0;
            UninitializeAppDomain();
            if (flag2)
            {
                io();
            }
        }
        catch (Exception exception)
        {
            // A failure while unwinding is reported together with the start-up exception in
            // innerException, so neither one is lost.
            ThrowNestedModuleLoadException(innerException, exception);
        }
    }
    /// <summary>
    /// The object t must already have been built by LanguageSupportConstruct, because GcRootAssign
    /// and GcRootGetString read the GC handle stored in its first four bytes.
    /// </summary>
    [DebuggerStepThrough, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Initialize(b.LanguageSupport* t)
    {
        // Records whether db was incremented, so the catch block undoes the count only when it was
        // actually raised.
        bool flag = false;
        // Prepares the constrained region up front, so the finally block below runs without
        // waiting for code preparation.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The message is stored before any step that can fail, so the catch block always has
            // text to pass to ThrowModuleLoadException.
            GcRootAssign((c*)t, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag assignment sit in a finally block after an empty try, so
            // a thread abort cannot fall between them and leave db raised while flag is still
            // false.
            try { }
            finally
            {
                Interlocked.Increment(ref db);
                flag = true;
            }
            // Further start-up steps may replace the handle's text, and the catch block reports
            // whatever text is current when the exception arrives.
            ik(t);
        }
        catch (Exception exception)
        {
            // Skips Cleanup when the failure came before the increment, for example from
            // GcRootAssign, so db is never decremented without a matching increment.
            if (flag)
            {
                Cleanup(t, exception);
            }
            // Reads the message from t's handle after Cleanup. Cleanup frees nothing in t, so the
            // handle is still valid here.
            ThrowModuleLoadException(GcRootGetString((c*)t), exception);
        }
    }
    /// <summary>
    /// Allocates an empty GC handle in t's first four bytes and returns t. It must run before
    /// Initialize and be paired with LanguageSupportDestruct.
    /// </summary>
    internal unsafe static b.LanguageSupport* LanguageSupportConstruct(b.LanguageSupport* t)
    {
        GcRootConstruct((c*)t);
        return t;
    }
    /// <summary>
    /// Frees the handle that LanguageSupportConstruct created and zeroes the slot.
    /// </summary>
    internal unsafe static void LanguageSupportDestruct(b.LanguageSupport* t)
    {
        GcRootDestruct((c*)t);
    }
    /// <summary>
    /// GCHandle.Alloc(null) makes a normal handle with no target. Its value is stored as an int in
    /// the first four bytes of t, where GcRootAssign and GcRootGetString read it.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static c* GcRootConstruct(c* t)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)t = intPtr.ToInt32();
        return t;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot. A second call would turn the zero back into a
    /// GCHandle, and GCHandle rejects a zero value with InvalidOperationException.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void GcRootDestruct(c* t)
    {
        IntPtr intPtr = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)t = 0;
    }
    /// <summary>
    /// Replaces the handle's target with text and returns t, so a caller can assign and use the
    /// object in one expression.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static c* GcRootAssign(c* t, string text)
    {
        IntPtr intPtr = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = text;
        return t;
    }
    /// <summary>
    /// Casts the target to string. A null target gives null, and a target of another type gives
    /// InvalidCastException.
    /// </summary>
    internal unsafe static string GcRootGetString(c* t)
    {
        IntPtr intPtr = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (string)gCHandle.Target;
    }
    /// <summary>
    /// Reads the std.j stored 12 bytes into the logic_error object and returns its character
    /// pointer through StringCStr, without copying the text.
    /// </summary>
    internal unsafe static sbyte* LogicErrorWhat(std.logic_error* t)
    {
        return StringCStr((std.j*)((byte*)t + 12));
    }
    /// <summary>
    /// Returns the GCHandle boxed as a ValueType, or null while LockHandle is null, so callers must
    /// test for null before unboxing.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ValueType GetLockHandle()
    {
        if (LockHandle != null)
        {
            IntPtr intPtr = new IntPtr(LockHandle);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }
    /// <summary>
    /// Returns true exactly when jj() gives a non-null value.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockConstructed()
    {
        int num;
        if (jj() == null)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }
    /// <summary>
    /// Only the first call, while IsLockConstructed is false, creates the lock object, clears
    /// LockHandle, passes the object to ji and resets the count. Every call then adds one. Example:
    /// two calls in a row call ji once and leave LockRefCount at 2, provided jj() is non-null after
    /// the first.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void ConstructLock()
    {
        if (!IsLockConstructed())
        {
            object obj = new object();
            LockHandle = null;
            ji(obj);
            LockRefCount = 0;
        }
        LockRefCount++;
    }
    /// <summary>
    /// Returns whether the lock exists after ConstructLock has run. Both _initatexit methods
    /// allocate their exit lists only when this is true.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AllocateGlobalLock()
    {
        ConstructLock();
        return IsLockConstructed();
    }
    /// <summary>
    /// Must be paired with an earlier AllocateGlobalLock. jk runs only when this decrement brings
    /// the count to exactly zero.
    /// </summary>
    [DebuggerStepThrough]
    internal static void DeallocateGlobalLock()
    {
        LockRefCount--;
        if (LockRefCount == 0)
        {
            jk();
        }
    }
    /// <summary>
    /// Allocates 32 pointer-sized slots, 128 bytes with 4-byte pointers. It stores the encoded
    /// start in ed and ee and the capacity 32 in ec. Returns 1 only when the global lock was
    /// obtained; otherwise nothing is allocated and it returns 0.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        bool flag = true;
        int num = 0;
        if (AllocateGlobalLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(32 * sizeof(void*));
            ed = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            // ee starts equal to ed, so the new list begins with zero entries and 32 free slots.
            ee = ed;
            ec = 32u;
            num = 1;
        }
        return num;
    }
    /// <summary>
    /// Same allocation as _initatexit_m but into the per-domain fields. It returns 1 even when the
    /// lock could not be obtained, in which case the list fields are left unchanged.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        bool flag = true;
        if (AllocateGlobalLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(32 * sizeof(void*));
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }
    /// <summary>
    /// Returns the handle of the module that contains b.ThisModule, which ResolveMethod uses to
    /// resolve tokens.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(global::b.ThisModule).Module.ModuleHandle;
    }
    /// <summary>
    /// The pointer argument actually carries a metadata token. It is cast to int, resolved within
    /// this module, and the method's native entry point is returned as a function pointer.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
    {
        IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
    /// <summary>
    /// Has an empty body, so calling this two-argument overload frees nothing. The one-argument
    /// extern delete does the freeing elsewhere.
    /// </summary>
    internal unsafe static void delete(void* t, void* __formal)
    {
    }
    /// <summary>
    /// Reads the GCHandle stored four bytes into the native client, casts its target to
    /// ManagedChannelDataRequester and passes the native channel vector on unchanged. A target of
    /// another type causes an InvalidCastException, and a null target a NullReferenceException.
    /// </summary>
    internal unsafe static void ChannelClientOnReceive(UnmanagedCallBackClient* t, std.z* pChannelVector)
    {
        IntPtr intPtr = new IntPtr(*(int*)((byte*)t + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((global::Siemens.Energy.Siguard.UI.SSIManagedWrapper.ManagedChannelDataRequester)gCHandle.Target).OnReceive(pChannelVector);
    }
    /// <summary>
    /// Forwards the status and the request number. The error code argument is not passed to the
    /// managed object.
    /// </summary>
    internal unsafe static void ChannelClientOnResponseMessage(UnmanagedCallBackClient* t, int pStatus, uint p_ReqNum, uint p_ErrorCode)
    {
        IntPtr intPtr = new IntPtr(*(int*)((byte*)t + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((global::Siemens.Energy.Siguard.UI.SSIManagedWrapper.ManagedChannelDataRequester)gCHandle.Target).OnResponseMessage(pStatus, p_ReqNum);
    }
    /// <summary>
    /// Convert.ToUInt32 throws OverflowException for values outside 0 to 4294967295. Example: -1
    /// and 4294967296 both throw, while 4294967295 converts.
    /// </summary>
    internal static uint ToUInt32(long Value)
    {
        return Convert.ToUInt32(Value);
    }
    /// <summary>
    /// Same steps as the c* overload: free the handle stored in the first four bytes, then zero it
    /// so the slot no longer refers to a freed handle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void GcRootDestruct(af* t)
    {
        IntPtr intPtr = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)t = 0;
    }
    /// <summary>
    /// Frees the block whose address is in the first four bytes of t. The stored address is left in
    /// place, so t must not be released a second time.
    /// </summary>
    internal unsafe static void ReleaseStorage(std.an* t)
    {
        delete((void*)*(int*)t);
    }
    internal unsafe static void ReleaseStorage(std.ar* t)
    {
        delete((void*)*(int*)t);
    }
    /// <summary>
    /// Writes *_Val into _Count consecutive 4-byte slots and returns the address just past the last
    /// one. Example: _Count 3 returns _Ptr plus 12 bytes; _Count 0 writes nothing and returns _Ptr.
    /// </summary>
    internal unsafe static uint* UninitializedFill(std.ag* t, uint* _Ptr, uint _Count, uint* _Val)
    {
        uint* ptr2 = _Ptr;
        for (uint num = _Count; num > 0; num--)
        {
            *(int*)ptr2 = *(int*)_Val;
            ptr2 = (uint*)((byte*)ptr2 + 4);
        }
        return (uint*)((byte*)_Ptr + _Count * 4u);
    }
    /// <summary>
    /// Same fill as the uint overload but typed for int elements. The return value is _Ptr advanced
    /// by _Count * 4 bytes.
    /// </summary>
    internal unsafe static int* UninitializedFill(std.ah* t, int* _Ptr, uint _Count, int* _Val)
    {
        int* ptr2 = _Ptr;
        for (uint num = _Count; num > 0; num--)
        {
            *ptr2 = *((int*)_Val);
            ptr2++;
        }
        return (int*)((byte*)_Ptr + _Count * 4u);
    }
    /// <summary>
    /// The element count is ignored, because delete frees the whole block from its start address.
    /// </summary>
    internal unsafe static void Deallocate(std.ak* t, uint* _Ptr, uint __formal)
    {
        delete((void*)_Ptr);
    }
    internal unsafe static void Deallocate(std.ao* t, int* _Ptr, uint __formal)
    {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// The count is the byte distance divided by 4. Example: _First 0x1000 and _Last 0x100C give 3
    /// elements, 12 bytes copied, and a return of _Ptr plus 12. memmove_s copes with overlapping
    /// ranges.
    /// </summary>
    internal unsafe static uint* UninitializedCopy(std.ag* t, uint* _First, uint* _Last, uint* _Ptr)
    {
        int num2;
        uint num = (uint)(((int)_Last - (int)_First) >> 2);
        num2 = (int)num * 4;
        uint* ptr2 = (uint*)((byte*)_Ptr + num2);
        if (num > 0u)
        {
            memmove_s((void*)_Ptr, (uint)((int)num * 4), (void*)_First, (uint)num2);
        }
        return ptr2;
    }
    /// <summary>
    /// Copies the range so that it ends at _Dest and returns the start of the copied range.
    /// Example: 3 elements with _Dest at 0x2010 are written to 0x2004 through 0x200F, and 0x2004 is
    /// returned.
    /// </summary>
    internal unsafe static uint* CopyBackward(uint* _First, uint* _Last, uint* _Dest)
    {
        int num2;
        int num = (int)((int)_Last - (int)_First >> 2);
        uint* ptr = (uint*)((byte*)_Dest - (num2 = num * 4));
        if (num > 0)
        {
            memmove_s((void*)ptr, (uint)num2, (void*)_First, (uint)num2);
        }
        return ptr;
    }
    /// <summary>
    /// Same steps as the uint overload of UninitializedCopy, typed for int elements.
    /// </summary>
    internal unsafe static int* UninitializedCopy(std.ah* t, int* _First, int* _Last, int* _Ptr)
    {
        int num2;
        uint num = (uint)(((int)_Last - (int)_First) >> 2);
        num2 = (int)num * 4;
        int* ptr2 = (int*)((byte*)_Ptr + num2);
        if (num > 0u)
        {
            memmove_s((void*)_Ptr, (uint)((int)num * 4), (void*)_First, (uint)num2);
        }
        return ptr2;
    }
    /// <summary>
    /// Same as the uint CopyBackward: the copy ends at _Dest and the returned pointer is its first
    /// element.
    /// </summary>
    internal unsafe static int* CopyBackward(int* _First, int* _Last, int* _Dest)
    {
        int num2;
        int num = (int)((int)_Last - (int)_First >> 2);
        int* ptr = (int*)((byte*)_Dest - (num2 = num * 4));
        if (num > 0)
        {
            memmove_s((void*)ptr, (uint)num2, (void*)_First, (uint)num2);
        }
        return ptr;
    }
    /// <summary>
    /// Casts the target of the handle stored at byte offset 4 to ManagedEventRequester. The managed
    /// OnReceiveEvent takes the request number first and the event list second, the reverse of this
    /// method's parameters.
    /// </summary>
    internal unsafe static void EventClientOnReceiveEvent(NativeEventBackClient* t, std.bb* p_EventList, uint p_ReqNum)
    {
        IntPtr intPtr = new IntPtr(*(int*)((byte*)t + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((global::Siemens.Energy.Siguard.UI.SSIManagedWrapper.ManagedEventRequester)gCHandle.Target).OnReceiveEvent(p_ReqNum, p_EventList);
    }
    /// <summary>
    /// Forwards the status and request number to ManagedEventRequester.Status. The error code is
    /// not passed on.
    /// </summary>
    internal unsafe static void EventClientStatus(NativeEventBackClient* t, int p_Status, uint p_ReqNum, uint p_ErrorCode)
    {
        IntPtr intPtr = new IntPtr(*(int*)((byte*)t + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((global::Siemens.Energy.Siguard.UI.SSIManagedWrapper.ManagedEventRequester)gCHandle.Target).Status(p_Status, p_ReqNum);
    }
    /// <summary>
    /// Frees the handle in the first four bytes and zeroes the slot, like the other GcRootDestruct
    /// overloads.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void GcRootDestruct(bc* t)
    {
        IntPtr intPtr = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)t = 0;
    }
    /// <summary>
    /// Narrows a double to a float. Precision beyond about seven significant digits is lost, and
    /// values beyond the float range become infinity.
    /// </summary>
    internal static float ToSingle(double Value)
    {
        return (float)Value;
    }
    /// <summary>
    /// Makes t hold the same channel pointers as _Right. It reuses t's storage when that is large
    /// enough, and otherwise frees it and allocates a new block. Only pointers are copied; the
    /// CChannel objects themselves are shared, not duplicated.
    /// </summary>
    internal unsafe static std.z* AssignChannels(std.z* t, std.z* _Right)
    {
        // Assigning a container to itself returns it unchanged without touching memory.
        if (t != _Right)
        {
            CChannel** rightLast = *(CChannel***)((byte*)_Right + 16);
            CChannel** rightFirst = *(CChannel***)((byte*)_Right + 12);
            // Pointer subtraction on CChannel** gives an element count, not bytes. The first
            // pointer is at byte offset 12 and the last at offset 16.
            int num = (int)(rightLast - rightFirst);
            // An empty source goes to lk(t) instead of the copy paths below.
            if (num == 0)
            {
                lk(t);
            }
            else
            {
                CChannel** first = *(CChannel***)((byte*)t + 12);
                int num5 = (int)(*(CChannel***)((byte*)t + 16) - first);
                // When t already holds at least as many elements as _Right, the source overwrites
                // the front and the last pointer moves back to first plus num. Example: t holds 5,
                // _Right holds 3, so last becomes first plus 3.
                if ((uint)num <= (uint)num5)
                {
                    CopyForward(rightFirst, rightLast, first);
                    *(CChannel***)((byte*)t + 16) = first + num;
                }
                else
                {
                    int num6;
                    // A null first pointer means t owns no block, so its capacity counts as 0.
                    if (first == null)
                    {
                        num6 = 0;
                    }
                    else
                    {
                        num6 = (int)(*(CChannel***)((byte*)t + 20) - first);
                    }
                    // Capacity is end (offset 20) minus first. Example: t holds 2 with capacity 4
                    // and _Right holds 3, so this branch overwrites 2 elements and appends 1,
                    // leaving last at first plus 3.
                    if ((uint)num <= (uint)num6)
                    {
                        // middle splits the source at t's current size. Elements before it replace
                        // t's existing slots, and elements after it are written into unused
                        // capacity starting at t's old last pointer.
                        CChannel** middle = rightFirst + num5;
                        CopyForward(rightFirst, middle, first);
                        *(CChannel***)((byte*)t + 16) = UninitializedCopy(t, middle, rightLast, *(CChannel***)((byte*)t + 16));
                    }
                    else
                    {
                        // The source needs more room than t owns, so the old block is freed before
                        // a block of exactly num elements is bought.
                        if (first != null)
                        {
                            delete((void*)first);
                        }
                        uint capacity = (uint)num;
                        // num is positive here, so BuyChannels reaches the allocation and sets
                        // first, last and end before everything is copied from the new first
                        // pointer.
                        if (BuyChannels(t, capacity))
                        {
                            *(CChannel***)((byte*)t + 16) = UninitializedCopy(t, rightFirst, rightLast, *(CChannel***)((byte*)t + 12));
                        }
                    }
                }
            }
        }
        return (std.z*)t;
    }
    /// <summary>
    /// Frees the address stored in the first four bytes of t and leaves that stored address
    /// unchanged.
    /// </summary>
    internal unsafe static void ReleaseStorage(std.bj* t)
    {
        delete((void*)*(int*)t);
    }
    /// <summary>
    /// Fills a two-word result: word 0 gets t's first word and word 1 gets the first element
    /// pointer. If first lies above last, it calls _invalid_parameter_noinfo before filling the
    /// result.
    /// </summary>
    internal unsafe static std.aj* ChannelsBegin(std.z* t, std.aj* __retval)
    {
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr = *(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((byte*)t + 12);
        *(int*)__retval = 0;
        if (!(ptr <= *(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((byte*)t + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)__retval = *(int*)t;
        *(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((byte*)__retval + 4) = ptr;
        return (std.aj*)__retval;
    }
    /// <summary>
    /// Same as ChannelsBegin but returns the last pointer at offset 16. The same ordering check,
    /// first at or below last, comes before the result is written.
    /// </summary>
    internal unsafe static std.aj* ChannelsEnd(std.z* t, std.aj* __retval)
    {
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr = *(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((byte*)t + 16);
        *(int*)__retval = 0;
        if (!(*(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((byte*)t + 12) <= ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)__retval = *(int*)t;
        *(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((byte*)__retval + 4) = ptr;
        return (std.aj*)__retval;
    }
    /// <summary>
    /// Clears first, last and end before anything else, so even a zero capacity leaves t empty.
    /// Returns false only for zero; otherwise it allocates room for _Capacity pointers with first
    /// equal to last.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BuyChannels(std.z* t, uint _Capacity)
    {
        *((int*)t + 3) = 0;
        *((int*)t + 4) = 0;
        *((int*)t + 5) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        // 1073741823 times 4 is 4294967292, the largest multiple of 4 that fits in 32 bits, so any
        // larger capacity goes to lv() instead of reaching the byte-count arithmetic.
        if (_Capacity > 1073741823u)
        {
            lv();
        }
        // The allocation goes through lw, given the object at byte offset 8 of t. The end pointer
        // is first plus _Capacity * 4 bytes. Example: capacity 5 at 0x3000 gives an end of 0x3014.
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr = (Siemens.Energy.Siguard.PDP.Runtime.CChannel**)(lw((std.bg*)((byte*)t + 8), _Capacity));
        *(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((int*)t + 3) = ptr;
        *(Siemens.Energy.Siguard.PDP.Runtime.CChannel***)((int*)t + 4) = ptr;
        *((int*)t + 5) = (int)((int)_Capacity * 4 + (long)ptr);
        return true;
    }
    /// <summary>
    /// Frees the block if the first pointer is nonzero, then zeroes first, last and end, so a
    /// repeated call frees nothing.
    /// </summary>
    internal unsafe static void TidyChannels(std.z* t)
    {
        uint num = (uint)(*((int*)t + 3));
        if (num != 0u)
        {
            delete((void*)num);
        }
        *((int*)t + 3) = 0;
        *((int*)t + 4) = 0;
        *((int*)t + 5) = 0;
    }
    /// <summary>
    /// Fills _Count slots with the same CChannel pointer value, so every slot refers to one shared
    /// channel. Returns _Ptr plus _Count * 4 bytes.
    /// </summary>
    internal unsafe static Siemens.Energy.Siguard.PDP.Runtime.CChannel** UninitializedFill(std.z* t, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Ptr, uint _Count, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Val)
    {
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr2 = _Ptr;
        for (uint num = _Count; num > 0; num--)
        {
            *(int*)ptr2 = *(int*)_Val;
            ptr2 = (Siemens.Energy.Siguard.PDP.Runtime.CChannel**)((byte*)ptr2 + 4);
        }
        return (Siemens.Energy.Siguard.PDP.Runtime.CChannel**)((byte*)_Ptr + _Count * 4u);
    }
    /// <summary>
    /// Frees the pointer block. The channels it points to are not destroyed here.
    /// </summary>
    internal unsafe static void Deallocate(std.bg* t, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Ptr, uint __formal)
    {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Returns _Dest plus the copied byte count, one past the last element written. AssignChannels
    /// relies on this when it overwrites the front of its own storage.
    /// </summary>
    internal unsafe static Siemens.Energy.Siguard.PDP.Runtime.CChannel** CopyForward(Siemens.Energy.Siguard.PDP.Runtime.CChannel** _First, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Last, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Dest)
    {
        int num2;
        int num = (int)((int)_Last - (int)_First >> 2);
        num2 = num * 4;
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr2 = (Siemens.Energy.Siguard.PDP.Runtime.CChannel**)((byte*)_Dest + num2);
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return ptr2;
    }
    /// <summary>
    /// Copies num pointers into storage that is not yet in use and returns one past the last
    /// written slot. AssignChannels stores that value as the new last pointer.
    /// </summary>
    internal unsafe static Siemens.Energy.Siguard.PDP.Runtime.CChannel** UninitializedCopy(std.z* t, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _First, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Last, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Ptr)
    {
        int num2;
        uint num = (uint)(((int)_Last - (int)_First) >> 2);
        num2 = (int)num * 4;
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr2 = (Siemens.Energy.Siguard.PDP.Runtime.CChannel**)((byte*)_Ptr + num2);
        if (num > 0u)
        {
            memmove_s((void*)_Ptr, (uint)((int)num * 4), (void*)_First, (uint)num2);
        }
        return ptr2;
    }
    /// <summary>
    /// Same body as UninitializedCopy. Moving a raw pointer is a plain copy, so the source slots
    /// keep their values.
    /// </summary>
    internal unsafe static Siemens.Energy.Siguard.PDP.Runtime.CChannel** UninitializedMove(std.z* t, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _First, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Last, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Ptr)
    {
        int num2;
        uint num = (uint)(((int)_Last - (int)_First) >> 2);
        num2 = (int)num * 4;
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr2 = (Siemens.Energy.Siguard.PDP.Runtime.CChannel**)((byte*)_Ptr + num2);
        if (num > 0u)
        {
            memmove_s((void*)_Ptr, (uint)((int)num * 4), (void*)_First, (uint)num2);
        }
        return ptr2;
    }
    /// <summary>
    /// Copies the range so it ends at _Dest and returns the new start. Example: 2 pointers with
    /// _Dest at 0x4010 land at 0x4008.
    /// </summary>
    internal unsafe static Siemens.Energy.Siguard.PDP.Runtime.CChannel** CopyBackward(Siemens.Energy.Siguard.PDP.Runtime.CChannel** _First, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Last, Siemens.Energy.Siguard.PDP.Runtime.CChannel** _Dest)
    {
        int num2;
        int num = (int)((int)_Last - (int)_First >> 2);
        Siemens.Energy.Siguard.PDP.Runtime.CChannel** ptr = (Siemens.Energy.Siguard.PDP.Runtime.CChannel**)((byte*)_Dest - (num2 = num * 4));
        if (num > 0)
        {
            memmove_s((void*)ptr, (uint)num2, (void*)_First, (uint)num2);
        }
        return ptr;
    }
    /// <summary>
    /// Forwards only the id to ManagedSSICommand.OnUniqueId. The request number is not passed on.
    /// </summary>
    internal unsafe static void CommandClientOnUniqueId(NativeCommandClient* t, uint p_Id, uint p_ReqNum)
    {
        IntPtr intPtr = new IntPtr(*(int*)((byte*)t + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((global::Siemens.Energy.Siguard.UI.SSIManagedWrapper.ManagedSSICommand)gCHandle.Target).OnUniqueId(p_Id);
    }
    /// <summary>
    /// Passes the native list pointer on unchanged, so it stays valid only as long as the native
    /// side keeps the list.
    /// </summary>
    internal unsafe static void CommandClientOnReceive(NativeCommandClient* t, std.bm* p_PermanentList, uint p_ReqNum)
    {
        IntPtr intPtr = new IntPtr(*(int*)((byte*)t + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((global::Siemens.Energy.Siguard.UI.SSIManagedWrapper.ManagedSSICommand)gCHandle.Target).OnReceive(p_PermanentList);
    }
    /// <summary>
    /// The request number and extra info are cast from uint to int. In an unchecked context a value
    /// of 2147483648 or more turns negative, for example 4294967295 becomes -1.
    /// </summary>
    internal unsafe static void CommandClientOnResponseMessage(NativeCommandClient* t, int p_Status, uint p_ReqNum, uint p_AddInfo)
    {
        IntPtr intPtr = new IntPtr(*(int*)((byte*)t + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((global::Siemens.Energy.Siguard.UI.SSIManagedWrapper.ManagedSSICommand)gCHandle.Target).OnResponseMessage(p_Status, (int)p_ReqNum, (int)p_AddInfo);
    }
    /// <summary>
    /// Frees the handle in the first four bytes and zeroes the slot, as the other overloads do.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void GcRootDestruct(bp* t)
    {
        IntPtr intPtr = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)t = 0;
    }
    /// <summary>
    /// Frees the block whose address is in the first four bytes of t. The stored address itself is
    /// not cleared.
    /// </summary>
    internal unsafe static void ReleaseStorage(std.bw* t)
    {
        delete((void*)*(int*)t);
    }
    /// <summary>
    /// Same as the other ReleaseStorage overloads: it frees the address in the first word of t.
    /// </summary>
    internal unsafe static void ReleaseStorage(std.cb* t)
    {
        delete((void*)*(int*)t);
    }
    /// <summary>
    /// The count is ignored, because delete frees the whole TOperand block from its start.
    /// </summary>
    internal unsafe static void Deallocate(std.bt* t, TOperand* _Ptr, uint __formal)
    {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Destroys each element from first (offset 12) up to last (offset 16), stepping 36 bytes at a
    /// time, then frees the block and zeroes first, last and end. Example: first 0x5000 and last
    /// 0x506C destroy 3 elements, since 108 equals 3 times 36.
    /// </summary>
    internal unsafe static void TidyLimitSettings(std.br* t)
    {
        CLimitSettings* ptr;
        uint num = (uint)(*(int*)((byte*)t + 12));
        if (num != 0u)
        {
            CLimitSettings* ptr2 = *(CLimitSettings**)((byte*)t + 16);
            ptr = (CLimitSettings*)num;
            // The loop stops only when ptr equals last, so last must be first plus a whole
            // multiple of 36 bytes.
            if (ptr != ptr2)
            {
                do
                {
                    LimitSettingsDestruct((CLimitSettings*)ptr);
                    ptr = (CLimitSettings*)((byte*)ptr + 36);
                }
                while (ptr != ptr2);
            }
            // Reads the first pointer again from t for the free, after every element in the block
            // has been destroyed.
            delete((CLimitSettings*)*(int*)((byte*)t + 12));
        }
        *(int*)((byte*)t + 12) = 0;
        *(int*)((byte*)t + 16) = 0;
        *(int*)((byte*)t + 20) = 0;
    }
    /// <summary>
    /// Runs LimitSettingsDestruct on each 36-byte element in [_First, _Last) but frees nothing, so
    /// the block is still owned by the caller afterwards.
    /// </summary>
    internal unsafe static void DestroyLimitSettings(std.br* t, CLimitSettings* _First, CLimitSettings* _Last)
    {
        CLimitSettings* ptr = _First;
        if (ptr != _Last)
        {
            do
            {
                LimitSettingsDestruct((CLimitSettings*)ptr);
                ptr = (CLimitSettings*)((byte*)ptr + 36);
            }
            while (ptr != _Last);
        }
    }
    /// <summary>
    /// The count is ignored; delete frees the whole CLimitSettings block. Each element must already
    /// have been destroyed, for example by DestroyLimitSettings.
    /// </summary>
    internal unsafe static void Deallocate(std.bx* t, CLimitSettings* _Ptr, uint __formal)
    {
        delete((void*)_Ptr);
    }
}
