// Stand-in for the MFC, Win32, ATL and COM types that the user interface (003) points at: 32-bit layouts,
// with the sizes and the offsets that its code and the stand-in read (CWnd 128 bytes with m_hWnd at +32).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CObject { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct CCmdTarget { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 208)] internal struct CFormView { }
[StructLayout(LayoutKind.Sequential, Size = 192)] internal struct CFrameWnd { }
[StructLayout(LayoutKind.Sequential, Size = 120)] internal struct CDocument { }
/// <summary>+172: the restart-manager flags.</summary>
[StructLayout(LayoutKind.Sequential, Size = 192)] internal struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CComboBox { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CEdit { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CListCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CTreeCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CHeaderCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CToolTipCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CProgressCtrl { }
/// <summary>+0: the window being exchanged; +4: non-zero when saving the controls' data.</summary>
[StructLayout(LayoutKind.Sequential)] internal struct CDataExchange { internal int m_pDlgWnd; internal int m_bSaveAndValidate; }
/// <summary>+4: m_hDC.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDC { }
/// <summary>+4: m_hObject.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGdiObject { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CRgn { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CRect { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPoint { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CSize { }
/// <summary>+4: m_pCurrentWinApp; +12: m_hCurrentResourceHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AFX_MODULE_STATE { }

internal struct HWND__ { }
internal struct HDC__ { }
internal struct HRGN__ { }
internal struct HICON__ { }
internal struct _TREEITEM { }
[StructLayout(LayoutKind.Sequential)] internal struct tagRECT { internal int left, top, right, bottom; }
[StructLayout(LayoutKind.Sequential)] internal struct tagPOINT { internal int x, y; }
[StructLayout(LayoutKind.Sequential)] internal struct tagMSG { internal int hwnd; internal uint message; internal uint wParam; internal int lParam; internal uint time; internal tagPOINT pt; }
[StructLayout(LayoutKind.Sequential)] internal struct tagNMHDR { internal int hwndFrom; internal uint idFrom; internal int code; }
/// <summary>NMTREEVIEW: the header, the action, itemOld (40 bytes), itemNew with its hItem at +60.</summary>
[StructLayout(LayoutKind.Explicit, Size = 104)] internal struct NMTREEVIEW { [FieldOffset(0)] internal tagNMHDR hdr; [FieldOffset(20)] internal int hItemOld; [FieldOffset(60)] internal int hItemNew; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _variant_t { }

internal struct IUnknown { }
internal struct IDispatch { }
internal struct ITypeInfo { }
internal struct IConnectionPointContainer { }
internal struct IConnectionPoint { }

namespace ATL
{
    /// <summary>+40: m_dwEventCookie, 0xFEFEFEFE while not advised.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct _IDispEvent { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _ATL_FUNC_INFO { }
    /// <summary>The event sink of the engineering view.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct IDispEventSimpleImpl { }
    /// <summary>CComPtrBase&lt;T&gt; (operator&amp;, operator-&gt;) and CComPtr&lt;T&gt; of the container and the connection point: the pointer at +0.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CComPtrBase_IConnectionPointContainer { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CComPtr_IConnectionPointContainer { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CComPtrBase_IConnectionPoint { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CComPtr_IConnectionPoint { }
    /// <summary>What CComPtrBase's operator-&gt; returns for the container and the connection point.</summary>
    internal struct _NoAddRefReleaseOnCComPtr_IConnectionPointContainer { }
    internal struct _NoAddRefReleaseOnCComPtr_IConnectionPoint { }
}

namespace FEMANAGERLib
{
    /// <summary>The Nozzle PRO finite-element program's interface.</summary>
    internal struct INozzlePRO { }
}

/// <summary>The smart pointer to Nozzle PRO (_com_ptr_t): the interface pointer at +0.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct INozzlePROPtr { }

/// <summary>A class's run-time information: +0 its index in the stand-in's list of classes.</summary>
[StructLayout(LayoutKind.Sequential)] internal struct CRuntimeClass { internal int m_index; }

/// <summary>The form of a message-map handler (its parameters after the object).</summary>
internal enum AfxSig : uint
{
    /// <summary>void (T*): a command, or a message without arguments.</summary>
    vv = 1,
    /// <summary>void (T*, uint id): a command range.</summary>
    vw = 2,
    /// <summary>void (T*, tagNMHDR*, int* result): a notification.</summary>
    vNotify = 3,
    /// <summary>int (T*, uint wParam, int lParam): ON_MESSAGE.</summary>
    lwl = 4,
}

/// <summary>One line of a message map: message, notification code, first and last id, handler form, handler.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct AFX_MSGMAP_ENTRY
{
    internal uint nMessage;
    internal int nCode;
    internal uint nID;
    internal uint nLastID;
    internal AfxSig nSig;
    internal void* pfn;
}

/// <summary>A message map: the base class's map and the entries, ended by a zero nSig.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct AFX_MSGMAP
{
    internal delegate*<AFX_MSGMAP*> pfnGetBaseMap;
    internal AFX_MSGMAP_ENTRY* lpEntries;
}
