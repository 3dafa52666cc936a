// Stand-in for the COM and ATL calls of the user interface (OLE variants, comsupp's error, ATL's advise on a
// connection point, MFC's Active Accessibility of a window) and the C runtime's memcmp.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>A stand-in COM server's connection points, as IConnectionPointContainer and IConnectionPoint::Advise give them.</summary>
internal unsafe interface IAfxEventSource
{
    int Advise(Guid iid, IUnknown* sink, out uint cookie);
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
    internal static int cue(IUnknown* pUnkCP, IUnknown* pUnk, _GUID* iid, uint* pdw)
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

    /// <summary>The accessible children of a window: its child windows, numbered from 1; 0 is the window itself.</summary>
    private static HWND__* AfxAccChild(CWnd* self, tagVARIANT* child)
    {
        int n = *(ushort*)child == 3 ? *(int*)((byte*)child + 8) : -1;
        if (n == 0)
        {
            return AfxHandle(self);
        }
        for (int i = 0; i < afxWindows.Count && n > 0; i++)
        {
            if (afxWindows[i].Parent == (int)AfxHandle(self) && !afxWindows[i].Destroyed && --n == 0)
            {
                return (HWND__*)(i + 1);
            }
        }
        return null;
    }

    /// <summary>CWnd::get_accChildCount's count: the child windows.</summary>
    internal static int euu(CWnd* self)
    {
        int count = 0;
        foreach (AfxWindow w in afxWindows)
        {
            count += w.Parent == (int)AfxHandle(self) && !w.Destroyed ? 1 : 0;
        }
        return count;
    }

    /// <summary>CWnd::accHitTest: the child (VT_I4) at the screen point, 0 for the window itself, VT_EMPTY and S_FALSE outside.</summary>
    internal static int euq(CWnd* self, int xLeft, int yTop, tagVARIANT* pvarChild)
    {
        tagRECT r;
        tagPOINT p = new tagPOINT { x = xLeft, y = yTop };
        *(ushort*)pvarChild = 0;
        if (GetWindowRect(AfxHandle(self), &r) == 0 || PtInRect(&r, p) == 0)
        {
            return 1;
        }
        *(ushort*)pvarChild = 3;
        *(int*)((byte*)pvarChild + 8) = 0;
        for (int n = euu(self); n > 0; n--)
        {
            *(int*)((byte*)pvarChild + 8) = n;
            if (GetWindowRect(AfxAccChild(self, pvarChild), &r) != 0 && PtInRect(&r, p) != 0)
            {
                return 0;
            }
        }
        *(int*)((byte*)pvarChild + 8) = 0;
        return 0;
    }

    /// <summary>CWnd::accLocation: the screen rectangle of the window or child.</summary>
    internal static int eur(CWnd* self, tagVARIANT varChild, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight)
    {
        tagRECT r;
        if (GetWindowRect(AfxAccChild(self, &varChild), &r) == 0)
        {
            return -2147024809;
        }
        *pxLeft = r.left;
        *pyTop = r.top;
        *pcxWidth = r.right - r.left;
        *pcyHeight = r.bottom - r.top;
        return 0;
    }

    /// <summary>CWnd::get_accName: the text of the window or child, as a BSTR.</summary>
    internal static int eus(CWnd* self, tagVARIANT varChild, char** pszName)
    {
        AfxWindow w = AfxWindowOf(AfxAccChild(self, &varChild));
        if (w == null)
        {
            return -2147024809;
        }
        *pszName = SysAllocStringByteLen(null, (uint)w.Text.Length * 2);
        w.Text.AsSpan().CopyTo(new Span<char>(*pszName, w.Text.Length));
        return 0;
    }

    /// <summary>CWnd::get_accChild: the child windows are simple elements, with no object of their own (S_FALSE).</summary>
    internal static int eut(CWnd* self, tagVARIANT varChild, IDispatch** ppdispChild)
    {
        *ppdispChild = null;
        return AfxAccChild(self, &varChild) == null ? -2147024809 : 1;
    }
}
