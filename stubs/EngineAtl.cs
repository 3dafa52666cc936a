// Stand-in for the ATL, MFC and Win32 types the engine points at; sizes cover the raw offsets it reads (32-bit layouts).
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CComBSTR { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CComVariant { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CNilStringData { }
    internal struct IAtlStringMgr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CFileTimeSpan { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CHandle { }
    internal struct CAtlReleaseManagedClassFactories { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CRegKey { }
    internal struct CAtlTransactionManager { }
    [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct _ATL_WIN_MODULE70 { }
    internal struct CAtlStringMgr { }
    internal struct CComTypeInfoHolder { [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct stringdispid { } }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CComCriticalSection { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CAtlBaseModule { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CWin32Heap { }
    internal struct CAtlComModule { }
    internal static class ATLImplementationDetails { internal struct CAtlStringMgrStaticInitializer { } }
    /// <summary>
    /// MFC's CString (ATL::CStringT), e.g. CArchive::m_strFileName at +20. CStringT_Construct
    /// makes it empty; the atl.dll imports CStringT_NativeConstruct and CStringNativeConstruct are
    /// the same constructor.
    /// </summary>
    internal struct CStringT { }
}

[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _RTL_CRITICAL_SECTION { }
internal struct HKEY__ { }
internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct tagVARIANT { }
internal struct _EXCEPTION_POINTERS { }
internal struct CArchive { }
internal struct CDumpContext { }
