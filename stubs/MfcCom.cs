// Stand-in for the COM and ATL calls of the user interface (OLE variants, comsupp's error, ATL's advise on a
// connection point, MFC's Active Accessibility of a window) and the C runtime's memcmp.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>A stand-in COM server's connection points, as IConnectionPointContainer and IConnectionPoint::Advise/Unadvise give them.</summary>
internal unsafe interface IAfxEventSource
{
    int Advise(Guid iid, IUnknown* sink, out uint cookie);
    int Unadvise(Guid iid, uint cookie);
}

internal unsafe partial class Module1
{
    /// <summary>Stand-in COM objects by their IUnknown address (below 4 GiB).</summary>
    internal static readonly Dictionary<int, object> afxComObjects = new Dictionary<int, object>();

    internal static int memcmp(void* p1, void* p2, uint n) => new ReadOnlySpan<byte>(p1, (int)n).SequenceCompareTo(new ReadOnlySpan<byte>(p2, (int)n));

    internal static void VariantInit(tagVARIANT* pvarg)
    {
        *(ushort*)pvarg = 0;
    }

    /// <summary>Frees a BSTR held (type 8, its address at +8) and leaves the variant empty.</summary>
    internal static int VariantClear(tagVARIANT* pvarg)
    {
        if (*(ushort*)pvarg == 8)
        {
            SysFreeString((char*)*(uint*)((byte*)pvarg + 8));
        }
        *(ushort*)pvarg = 0;
        return 0;
    }

    /// <summary>comsupp's _com_issue_error: throws the HRESULT.</summary>
    internal static void _com_issue_error(int hr)
    {
        throw new COMException(null, hr);
    }

    /// <summary>
    /// AtlAdvise: connects the sink to the object's connection point for iid and writes the cookie.
    /// E_INVALIDARG for no object, E_NOINTERFACE for an object without connection points.
    /// </summary>
    internal static int AtlAdvise(IUnknown* pUnkCP, IUnknown* pUnk, _GUID* iid, uint* pdw)
    {
        if (pUnkCP == null)
        {
            return -2147024809;
        }
        if (!afxComObjects.TryGetValue((int)pUnkCP, out object o) || o is not IAfxEventSource source)
        {
            return -2147467262;
        }
        return source.Advise(*(Guid*)iid, pUnk, out *pdw);
    }

    // CWnd's Active Accessibility helpers (behind accHitTest, accLocation, get_accName, get_accChild,
    // get_accChildCount): reached only through the FormViewAcc* forwarders, which nothing calls.
    internal static int CWnd_GetAccessibilityHitTest(CWnd* self, int xLeft, int yTop, tagVARIANT* pvarChild) => 0;

    internal static int CWnd_GetAccessibilityLocation(CWnd* self, tagVARIANT varChild, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight) => 0;

    internal static int CWnd_GetAccessibleName(CWnd* self, tagVARIANT varChild, char** pszName) => 0;

    internal static int CWnd_GetAccessibleChild(CWnd* self, tagVARIANT varChild, IDispatch** ppdispChild) => 0;

    internal static int CWnd_GetAccessibleChildCount(CWnd* self) => 0;
}
