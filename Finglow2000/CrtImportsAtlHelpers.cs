internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps this static at one address for the life of the app domain, so
    /// native code may hold a pointer to it. The same reason applies to every field below that
    /// carries the attribute.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* atExitLock;

    /// <summary>
    /// This is a count of current holders of atExitLock, not a flag. Every increment needs a
    /// matching decrement.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int atExitLockRefCount;

    /// <summary>
    /// The begin and end pointers bound a list of exit callbacks for this app domain. Change them
    /// together with __exit_list_size_app_domain so the bounds and the size never disagree.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressA;

    /// <summary>
    /// progressAGuard is declared beside progressA. Keep each tracker and its guard or flag
    /// together when moving or renaming them.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int progressAGuard;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressB;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int progressBGuard;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressC;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool progressCInitialized;

    /// <summary>
    /// Unlike progressA, progressB and progressC, this tracker has no guard or flag beside it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressD;

    /// <summary>
    /// EncodePointer and DecodePointer work as a pair. A value stored in encoded form must go
    /// through DecodePointer in the same process before it is called or dereferenced.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("KERNEL32.dll", EntryPoint="DecodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical()]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Converts a Win32 error code to an HRESULT. Values that are zero or that already have the top
    /// bit set pass through unchanged. Any other value keeps only its low 16 bits, placed under the
    /// 0x8007 prefix.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x) {
        uint h;
        // The cast to int makes any code with the high bit set look negative. That code is treated
        // as an HRESULT already, so an existing failure code survives a second conversion.
        if (((int)x <= 0)) {
            h = x;
        }
        else {
            // 2147942400 is 0x80070000. Example: x = 5 gives 0x80070005, which is -2147024891 as
            // an int. Bits above 16 are lost, so 0x10005 maps to the same result as 5.
            h = ((x & 65535) | 2147942400);
        }
        // The unchecked cast only reinterprets the bits. The failure HRESULTs built here come out
        // negative.
        return unchecked((int)h);
    }

    /// <summary>
    /// Stores iLeft * iRight in *piResult and returns 0 only if the product fits in 32 bits. On
    /// overflow the output is left untouched and a negative HRESULT comes back, so callers must
    /// test the return before reading *piResult.
    /// </summary>
    internal static int MultiplyUInt32(uint* piResult, uint iLeft, uint iRight) {
        // The widening to ulong cannot overflow. The largest product, (2^32-1)^2, is below 2^64.
        ulong product = ((ulong)iLeft * iRight);
        // Example: 65535 * 65537 = 4294967295 fits exactly. 65536 * 65536 = 4294967296 fails.
        if ((product > 4294967295)) {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }

    /// <summary>
    /// This applies the same rule and the same failure code as MultiplyUInt32, to size values. The
    /// imports declare size_t as unsigned int, so 32 bits is the limit here too. Keep both methods
    /// in step.
    /// </summary>
    internal static int MultiplyUInt32Size(uint* piResult, uint iLeft, uint iRight) {
        ulong product = ((ulong)iLeft * iRight);
        if ((product > 4294967295)) {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }

    /// <summary>
    /// Turns a failing HRESULT into an MFC exception and does not return normally for either path.
    /// -2147024882 goes to the memory exception; every other code goes to the OLE exception.
    /// </summary>
    internal static void ThrowHResult(int hr) {
        if ((hr == -2147024882)) {
            // AfxThrowMemoryException throws, so the OLE path below is taken only for other codes.
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// This only zeroes the 24 bytes of the critical section; it does not make the lock usable.
    /// CriticalSectionInit must succeed before any lock or unlock. The byte count must match the
    /// size of the structure that InitCriticalSection writes.
    /// </summary>
    internal static ATL.CComCriticalSection* CriticalSectionConstruct(ATL.CComCriticalSection* a) {
        memset(a, 0, 24);
        return a;
    }

    /// <summary>
    /// Nothing is released here, by design of this pair. The lock is freed only by
    /// CriticalSectionTerm, so a caller that called Init must also call Term.
    /// </summary>
    internal static void CriticalSectionDestruct(ATL.CComCriticalSection* a) {
        return;
    }

    /// <summary>
    /// Call this only after a successful CriticalSectionInit, and at most once per Init. The return
    /// is always 0.
    /// </summary>
    internal static int CriticalSectionTerm(ATL.CComCriticalSection* a) {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
        return 0;
    }

    /// <summary>
    /// Reads the instance handle stored 4 bytes into the module object. This depends on the object
    /// layout with 32-bit pointers, and breaks if fields are added before it.
    /// </summary>
    internal static HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* a) {
        return *(HINSTANCE__**)((byte*)a + 4);
    }

    /// <summary>
    /// The heap handle sits 4 bytes into the CWin32Heap object, after a 4-byte leading field, and
    /// the same offset is used by all three heap helpers. The flags are 0, so the memory is not
    /// zeroed, and failure shows up as a null return.
    /// </summary>
    internal static void* HeapAllocate(ATL.CWin32Heap* a, uint nBytes) {
        return HeapAlloc(*(void**)((byte*)a + 4), 0, nBytes);
    }

    /// <summary>
    /// Copy constructor for the COM string wrapper. The destination gets its own BSTR, so the
    /// source and the copy are freed independently.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static ATL.CComBSTR* ComBstrCopyConstruct(ATL.CComBSTR* a, ATL.CComBSTR* src) {
        char* copy = ComBstrCopy(src);
        *(char**)a = copy;
        // A null source legitimately gives a null copy. A throw happens only when a non-null
        // source could not be duplicated, using the same code that ThrowHResult maps to a memory
        // exception.
        if ((*(char**)src != null) && (copy == null)) {
            ThrowHResult(-2147024882);
        }
        return a;
    }

    /// <summary>
    /// Returns a newly allocated duplicate of the wrapped BSTR, or null for a null one. The caller
    /// owns the result and must free it with SysFreeString.
    /// </summary>
    internal static char* ComBstrCopy(ATL.CComBSTR* a) {
        char* str = *(char**)a;
        if ((str == null)) {
            return null;
        }
        // Copying by byte length keeps the exact length and any embedded zero characters. A copy
        // that stopped at the first zero would lose them.
        return SysAllocStringByteLen((sbyte*)str, SysStringByteLen(str));
    }

    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint="InitializeCriticalSectionEx")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int InitCriticalSection(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    /// Return Type: CAtlComModule*
    ///p0: CAtlComModule*
    [System.Runtime.InteropServices.DllImportAttribute("atl.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern ATL.CAtlComModule* ComModuleConstruct(ATL.CAtlComModule* p0);


    /// Return Type: void
    ///p0: CAtlComModule*
    [System.Runtime.InteropServices.DllImportAttribute("atl.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void ComModuleDestruct(ATL.CAtlComModule* p0);


    /// Return Type: void
    ///p0: CAtlComModule*
    [System.Runtime.InteropServices.DllImportAttribute("atl.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void ComModuleTerm(ATL.CAtlComModule* p0);

    /// Return Type: CStringT*
    ///p0: CStringT*
    [System.Runtime.InteropServices.DllImportAttribute("atl.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern ATL.CStringT* CStringNativeConstruct(ATL.CStringT* p0);

    /// Return Type: size_t->unsigned int
    ///p0: void*
    ///p1: size_t->unsigned int
    ///p2: size_t->unsigned int
    ///p3: FILE*
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double sqrt(double p0);

    /// Return Type: double
    ///p0: double
    ///p1: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double pow(double p0, double p1);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double tanh(double p0);

    /// Return Type: void*
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void* GetProcessHeap();

    /// Return Type: void
    ///p0: void*
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void free(void* p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double exp(double p0);

    /// Return Type: int
    ///p0: void*
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int HeapDestroy(void* p0);

    /// Return Type: unsigned int
    ///p0: unsigned int
    ///p1: unsigned int
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint _control87(uint p0, uint p1);

    /// Return Type: errno_t->int
    ///p0: _iobuf**
    ///p1: char*
    ///p2: char*
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);

    /// Return Type: void*
    ///p0: void*
    ///p1: unsigned int
    ///p2: void*
    ///p3: unsigned int
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void* HeapReAlloc(void* p0, uint p1, void* p2, uint p3);

    /// Return Type: double
    ///p0: double
    ///p1: double
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double atan2(double p0, double p1);

    /// Return Type: size_t->unsigned int
    ///p0: void*
    ///p1: size_t->unsigned int
    ///p2: size_t->unsigned int
    ///p3: FILE*
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double log(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double tan(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double fabs(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double acos(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double asin(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double floor(double p0);

    /// Return Type: int
    ///p0: int
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int abs(int p0);

    /// Return Type: BOOL->int
    ///p0: char*
    ///p1: HINSTANCE
    [System.Runtime.InteropServices.DllImportAttribute("user32.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double cos(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double ceil(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double log10(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double sin(double p0);

    /// Return Type: double
    ///p0: double
    [System.Runtime.InteropServices.DllImportAttribute("libm.so.6", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double atan(double p0);

    /// Return Type: void
    ///p0: int
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void exit(int p0);

    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void** __current_exception_context();

    /// <summary>
    /// Ends the process without normal exit processing.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void terminate();

    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void** __current_exception();

    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void* _getFiberPtrId();

    /// <summary>
    /// _cexit runs the CRT exit processing but, unlike exit, leaves the process running.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _cexit();

    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// Like terminate, abort skips atexit handlers and the exit list above.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError=true)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void abort();

    /// <summary>
    /// This sets the stack-protection cookie. It has to run before any function that checks the
    /// cookie returns, which means early in startup.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void __security_init_cookie();

    /// Return Type: void
    ///p0: void*
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void SizedArrayDelete(void* p0, uint p1);

    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Init_thread_notify();

    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Init_thread_unlock();

    /// <summary>
    /// _Init_thread_lock, _Init_thread_wait, _Init_thread_notify and _Init_thread_unlock are the
    /// CRT's one-time static initialisation protocol. They must be used as a set. A thread that
    /// finishes initialising must notify, or waiters stay blocked.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("msvcrt.dll")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Init_thread_lock();
}
