// Stand-in for the Win32 window manager (user32) that the user interface calls: windows are small integer
// handles into a table (class, text, parent, id, visibility, rectangle, items of a list, the
// C++ object behind it). Nothing is drawn; a window with a C++ class that is shown writes one line.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>One window of the stand-in; its handle is its place in the table plus one.</summary>
internal sealed class AfxWindow
{
    internal string ClassName;
    internal string Text;
    internal int Parent;
    internal uint Id;
    /// <summary>The C++ object (CWnd*) whose m_hWnd (+32) holds the handle; 0 for none.</summary>
    internal int Object;
    internal bool Visible;
    internal bool Enabled = true;
    internal bool Destroyed;
    /// <summary>Relative to the parent's client area; on the screen for a window without parent.</summary>
    internal tagRECT Rect;
    internal readonly List<string> Items = new List<string>();
    internal readonly List<uint> ItemData = new List<uint>();
    internal int CurSel = -1;
    /// <summary>A tree's selected item (TVGN_CARET).</summary>
    internal int Caret;
    internal int Redraws;
    internal bool Modify;
    internal bool ReadOnly;
}

internal unsafe partial class Module1
{
    internal static readonly List<AfxWindow> afxWindows = new List<AfxWindow>();

    /// <summary>The window behind a handle, or null for an unknown or destroyed handle.</summary>
    internal static AfxWindow AfxWindowOf(HWND__* hWnd)
    {
        int h = (int)hWnd;
        return h > 0 && h <= afxWindows.Count && !afxWindows[h - 1].Destroyed ? afxWindows[h - 1] : null;
    }

    internal static HWND__* AfxHandle(CWnd* wnd) => wnd == null ? null : (HWND__*)*(int*)((nint)wnd + 32);

    /// <summary>
    /// Creates a window of the given class and text, attached to the C++ object wnd (if any), as child
    /// id of parent; WM_CREATE goes to it, and it is shown if visible.
    /// </summary>
    internal static HWND__* AfxCreateWindow(CWnd* wnd, string className, string text, HWND__* parent, uint id, bool visible, tagRECT rect)
    {
        var w = new AfxWindow { ClassName = className, Text = text, Parent = (int)parent, Id = id, Rect = rect, Object = (int)wnd };
        afxWindows.Add(w);
        HWND__* h = (HWND__*)afxWindows.Count;
        if (wnd != null)
        {
            *(int*)((nint)wnd + 32) = (int)h;
        }
        SendMessageA(h, 1, 0, 0);
        if (visible)
        {
            ShowWindow(h, 5);
        }
        return h;
    }

    /// <summary>The child of parent with control id, or null.</summary>
    internal static HWND__* GetDlgItem(HWND__* parent, uint id)
    {
        for (int i = 0; i < afxWindows.Count; i++)
        {
            if (afxWindows[i].Parent == (int)parent && afxWindows[i].Id == id && !afxWindows[i].Destroyed)
            {
                return (HWND__*)(i + 1);
            }
        }
        return null;
    }

    /// <summary>Sends WM_DESTROY, destroys the children, and detaches the C++ object.</summary>
    internal static int DestroyWindow(HWND__* hWnd)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        SendMessageA(hWnd, 2, 0, 0);
        for (int i = 0; i < afxWindows.Count; i++)
        {
            if (afxWindows[i].Parent == (int)hWnd && !afxWindows[i].Destroyed)
            {
                DestroyWindow((HWND__*)(i + 1));
            }
        }
        w.Destroyed = true;
        w.Visible = false;
        if (w.Object != 0 && *(int*)((nint)w.Object + 32) == (int)hWnd)
        {
            *(int*)((nint)w.Object + 32) = 0;
        }
        return 1;
    }

    /// <summary>Shows (any non-zero command) or hides (SW_HIDE, 0) a window; returns 1 if it was visible.</summary>
    internal static int ShowWindow(HWND__* hWnd, int nCmdShow)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        bool was = w.Visible;
        w.Visible = nCmdShow != 0;
        if (!was && w.Visible && IsWindowVisible(hWnd) != 0)
        {
            AfxAnnounce((int)hWnd);
        }
        return was ? 1 : 0;
    }

    /// <summary>Writes the line of a window that came into view (its C++ class and its title), then of its visible children.</summary>
    private static void AfxAnnounce(int h)
    {
        AfxWindow w = afxWindows[h - 1];
        AfxClass cls = w.Object == 0 ? null : AfxClassOf((void*)w.Object);
        if (cls != null)
        {
            Console.WriteLine($"{cls.Name} \"{w.Text}\"");
        }
        for (int i = 0; i < afxWindows.Count; i++)
        {
            if (afxWindows[i].Parent == h && afxWindows[i].Visible && !afxWindows[i].Destroyed)
            {
                AfxAnnounce(i + 1);
            }
        }
    }

    /// <summary>Non-zero when the window and all its parents are visible.</summary>
    internal static int IsWindowVisible(HWND__* hWnd)
    {
        for (AfxWindow w = AfxWindowOf(hWnd); w != null; w = AfxWindowOf((HWND__*)w.Parent))
        {
            if (!w.Visible)
            {
                return 0;
            }
            if (w.Parent == 0)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>Returns non-zero if the window was disabled before.</summary>
    internal static int EnableWindow(HWND__* hWnd, int bEnable)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        bool wasDisabled = !w.Enabled;
        w.Enabled = bEnable != 0;
        return wasDisabled ? 1 : 0;
    }

    /// <summary>Nothing is drawn: the window only counts the redraws asked of it.</summary>
    internal static int RedrawWindow(HWND__* hWnd, tagRECT* lprcUpdate, HRGN__* hrgnUpdate, uint flags)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        w.Redraws++;
        return 1;
    }

    internal static int UpdateWindow(HWND__* hWnd) => AfxWindowOf(hWnd) == null ? 0 : 1;

    /// <summary>The window's rectangle on the screen: its own moved by the origins of its parents.</summary>
    internal static int GetWindowRect(HWND__* hWnd, tagRECT* lpRect)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        *lpRect = w.Rect;
        for (AfxWindow p = AfxWindowOf((HWND__*)w.Parent); p != null; p = AfxWindowOf((HWND__*)p.Parent))
        {
            lpRect->left += p.Rect.left;
            lpRect->right += p.Rect.left;
            lpRect->top += p.Rect.top;
            lpRect->bottom += p.Rect.top;
        }
        return 1;
    }

    internal static int ScreenToClient(HWND__* hWnd, tagPOINT* lpPoint)
    {
        tagRECT r;
        if (GetWindowRect(hWnd, &r) == 0)
        {
            return 0;
        }
        lpPoint->x -= r.left;
        lpPoint->y -= r.top;
        return 1;
    }

    // Called only by the program's MFC wrappers (WndInvalidateRect, RectPtInRect, …), which nothing calls.
    internal static int InvalidateRect(HWND__* hWnd, tagRECT* lpRect, int bErase) => 0;

    internal static int PtInRect(tagRECT* lprc, tagPOINT pt) => 0;

    internal static int DrawFrameControl(HDC__* hdc, tagRECT* lprc, uint uType, uint uState) => 1;

    internal static int ReleaseDC(HWND__* hWnd, HDC__* hDC) => 1;

    internal static HWND__* SetCapture(HWND__* hWnd) => null;

    internal static int GetClassNameA(HWND__* hWnd, sbyte* lpClassName, int nMaxCount) => 0;

    /// <summary>
    /// Sends a message to a window: a window with a C++ object goes through its class's window procedure
    /// (and so through its message map), any other through the control's own behaviour.
    /// </summary>
    internal static int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        AfxClass cls = w.Object == 0 ? null : AfxClassOf((void*)w.Object);
        if (cls == null)
        {
            return AfxDefWindowProc(hWnd, Msg, wParam, lParam);
        }
        tagMSG previous = afxCurrentMsg;
        afxCurrentMsg = new tagMSG { hwnd = (int)hWnd, message = Msg, wParam = wParam, lParam = lParam };
        try
        {
            return cls.WindowProc((void*)w.Object, Msg, wParam, lParam);
        }
        finally
        {
            afxCurrentMsg = previous;
        }
    }

    /// <summary>What the window does itself with a message that no handler took: the controls' messages that the program sends.</summary>
    internal static int AfxDefWindowProc(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        switch (Msg)
        {
            case 12: // WM_SETTEXT
                w.Text = Marshal.PtrToStringAnsi((nint)lParam) ?? "";
                return 1;
            case 184: // EM_GETMODIFY
                return w.Modify ? 1 : 0;
            case 185: // EM_SETMODIFY
                w.Modify = wParam != 0;
                return 0;
            case 207: // EM_SETREADONLY
                w.ReadOnly = wParam != 0;
                return 1;
            case 4362: // TVM_GETNEXTITEM: only TVGN_CARET (9), the selected item
                return wParam == 9 ? w.Caret : 0;
            case 4363: // TVM_SELECTITEM with TVGN_CARET: selects and tells the parent (TVN_SELCHANGED)
                if (wParam != 9)
                {
                    return 0;
                }
                NMTREEVIEW* nm = (NMTREEVIEW*)@new(104);
                nm->hItemOld = w.Caret;
                nm->hItemNew = lParam;
                nm->hdr.code = -402;
                w.Caret = lParam;
                AfxNotify(hWnd, &nm->hdr);
                delete(nm);
                return 1;
        }
        return 0;
    }

    /// <summary>A control tells its parent (WM_NOTIFY) with the header filled in; returns the parent's result.</summary>
    internal static int AfxNotify(HWND__* control, tagNMHDR* header)
    {
        AfxWindow w = AfxWindowOf(control);
        header->hwndFrom = (int)control;
        header->idFrom = w.Id;
        return SendMessageA((HWND__*)w.Parent, 78, w.Id, (int)header);
    }

    /// <summary>A control tells its parent the notification code (NM_CLICK -2, NM_DBLCLK -3, NM_RCLICK -5, …).</summary>
    internal static int AfxNotify(HWND__* control, int code)
    {
        tagNMHDR* header = (tagNMHDR*)@new(104);
        header->code = code;
        int result = AfxNotify(control, header);
        delete(header);
        return result;
    }

    /// <summary>A click on a button: WM_COMMAND (BN_CLICKED) with its id to its parent.</summary>
    internal static int AfxClick(HWND__* button)
    {
        AfxWindow w = AfxWindowOf(button);
        return SendMessageA((HWND__*)w.Parent, 273, w.Id, (int)button);
    }
}
