// Stand-in for the common controls (comctl32) that the dialogs fill: the list view, the tree view and the
// header with their messages, label editing and notifications, image lists; and for the user32 calls that
// the dialogs make beside them (window text, focus) and the help system (WinHelp). 32-bit layouts.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>TVITEMA: the item, its text (a 32-bit address), whether it has children, its own value.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct tagTVITEMA { internal uint mask; internal int hItem, state, stateMask, pszText, cchTextMax, iImage, iSelectedImage, cChildren, lParam; }
/// <summary>TVINSERTSTRUCTA: the parent, where to insert (TVI_LAST), the item.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct tagTVINSERTSTRUCTA { internal int hParent, hInsertAfter; internal tagTVITEMA item; }
/// <summary>LVITEMA: the item's row and column, state, text (a 32-bit address) and value.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct tagLVITEMA { internal uint mask; internal int iItem, iSubItem, state, stateMask, pszText, cchTextMax, iImage, lParam, iIndent; }
/// <summary>NMLVDISPINFOA: a list label edit; the item (text at +32, null when the edit was cancelled).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NMLVDISPINFOA { internal tagNMHDR hdr; internal tagLVITEMA item; }
/// <summary>NMTVDISPINFOA: a tree label edit; the item (hItem at +16, text at +28).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NMTVDISPINFOA { internal tagNMHDR hdr; internal tagTVITEMA item; }
/// <summary>LVCOLUMNA: a list column, which is an item of the list's header.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct tagLVCOLUMNA { internal uint mask; internal int fmt, cx, pszText, cchTextMax, iSubItem; }
/// <summary>HDITEMA: a header item's width, text and format (HDF_OWNERDRAW 0x8000).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct HDITEMA { internal uint mask; internal int cxy, pszText, hbm, cchTextMax, fmt, lParam; }

/// <summary>One tree item of the stand-in's tree view; its handle is its place in the tree's list plus one.</summary>
internal sealed class AfxTreeItem
{
    internal string Text;
    internal int Parent;
    internal int Param;
}

internal unsafe partial class Module1
{
    private static CRuntimeClass* afxListClass, afxTreeClass, afxHeaderClass;
    private static readonly Dictionary<int, List<AfxTreeItem>> afxTrees = new Dictionary<int, List<AfxTreeItem>>();
    /// <summary>The control whose label is being edited, and its item.</summary>
    private static readonly Dictionary<int, (int Item, int Edit)> afxLabelEdits = new Dictionary<int, (int, int)>();
    internal static readonly HashSet<int> afxImageLists = new HashSet<int>();
    private static int afxNextImageList;
    internal static int afxFocus;
    /// <summary>The last help asked for: the help file and the context.</summary>
    internal static string afxHelp;

    /// <summary>CListCtrl: a member object of this class makes its window a list view.</summary>
    internal static CRuntimeClass* AfxListCtrlClass() => afxListClass != null ? afxListClass : afxListClass = AfxDeclareClass(new AfxClass
    {
        Name = "CListCtrl", BaseClass = AfxWndClass(), WindowProc = &AfxListViewProc,
    });

    internal static CRuntimeClass* AfxTreeCtrlClass() => afxTreeClass != null ? afxTreeClass : afxTreeClass = AfxDeclareClass(new AfxClass
    {
        Name = "CTreeCtrl", BaseClass = AfxWndClass(), WindowProc = &AfxTreeViewProc,
    });

    internal static CRuntimeClass* AfxHeaderCtrlClass() => afxHeaderClass != null ? afxHeaderClass : afxHeaderClass = AfxDeclareClass(new AfxClass
    {
        Name = "CHeaderCtrl", BaseClass = AfxWndClass(), WindowProc = &AfxHeaderProc,
    });

    private static string AfxText(int p) => p == 0 ? null : Marshal.PtrToStringAnsi((nint)p) ?? "";

    /// <summary>Copies text into a caller's buffer of max bytes (0 terminated); returns the characters copied.</summary>
    private static int AfxCopyText(string text, int buffer, int max)
    {
        if (buffer == 0 || max <= 0)
        {
            return 0;
        }
        int n = Math.Min(text.Length, max - 1);
        for (int i = 0; i < n; i++)
        {
            ((sbyte*)buffer)[i] = (sbyte)text[i];
        }
        ((sbyte*)buffer)[n] = 0;
        return n;
    }

    /// <summary>The list's header (child 0), made when first needed.</summary>
    private static HWND__* AfxListHeader(HWND__* list)
    {
        HWND__* header = GetDlgItem(list, 0);
        if (header == null)
        {
            AfxWindow l = AfxWindowOf(list);
            header = AfxCreateWindow(null, "SysHeader32", "", list, 0, true, new tagRECT { right = l.Rect.right - l.Rect.left, bottom = 20 });
        }
        return header;
    }

    /// <summary>
    /// The list view: items (Items, their columns tab-separated; their values ItemData), one selected item (CurSel), columns in its
    /// header, label editing that asks the parent first (LVN_BEGINLABELEDIT).
    /// </summary>
    private static int AfxListViewProc(void* self, uint msg, uint wParam, int lParam)
    {
        HWND__* h = AfxHandle((CWnd*)self);
        AfxWindow w = AfxWindowOf(h);
        tagLVITEMA* item = (tagLVITEMA*)lParam;
        switch (msg)
        {
            case 4099: // LVM_SETIMAGELIST
                return 0;
            case 4100: // LVM_GETITEMCOUNT
                return w.Items.Count;
            case 4103: // LVM_INSERTITEMA
                int at = Math.Clamp(item->iItem, 0, w.Items.Count);
                w.Items.Insert(at, AfxText(item->pszText) ?? "");
                w.ItemData.Insert(at, (uint)item->lParam);
                if (w.CurSel >= at)
                {
                    w.CurSel++;
                }
                return at;
            case 4104: // LVM_DELETEITEM
                if (wParam >= (uint)w.Items.Count)
                {
                    return 0;
                }
                w.Items.RemoveAt((int)wParam);
                w.ItemData.RemoveAt((int)wParam);
                w.CurSel = w.CurSel == (int)wParam ? -1 : w.CurSel > (int)wParam ? w.CurSel - 1 : w.CurSel;
                return 1;
            case 4105: // LVM_DELETEALLITEMS
                w.Items.Clear();
                w.ItemData.Clear();
                w.CurSel = -1;
                return 1;
            case 4108: // LVM_GETNEXTITEM with LVNI_SELECTED: the selected item after wParam (-1: from the start)
                return (lParam & 2) != 0 && w.CurSel > (int)wParam ? w.CurSel : -1;
            case 4119: // LVM_EDITLABELA
                if (wParam >= (uint)w.Items.Count)
                {
                    return 0;
                }
                NMLVDISPINFOA* begin = (NMLVDISPINFOA*)@new((uint)sizeof(NMLVDISPINFOA));
                begin->hdr.code = -105;
                begin->item.iItem = (int)wParam;
                int refused = AfxNotify(h, &begin->hdr);
                delete(begin);
                return refused != 0 ? 0 : AfxBeginLabelEdit(h, (int)wParam, w.Items[(int)wParam]);
            case 4123: // LVM_INSERTCOLUMNA
                tagLVCOLUMNA* column = (tagLVCOLUMNA*)lParam;
                AfxWindow header = AfxWindowOf(AfxListHeader(h));
                int col = Math.Clamp((int)wParam, 0, header.Items.Count);
                header.Items.Insert(col, AfxText(column->pszText) ?? "");
                header.ItemData.Insert(col, (uint)column->fmt);
                return col;
            case 4127: // LVM_GETHEADER
                return (int)GetDlgItem(h, 0);
            case 4141: // LVM_GETITEMTEXTA: an item's text in column iSubItem (an item keeps its columns tab-separated)
                if (wParam >= (uint)w.Items.Count)
                {
                    return 0;
                }
                string[] got = w.Items[(int)wParam].Split('\t');
                return AfxCopyText(item->iSubItem < got.Length ? got[item->iSubItem] : "", item->pszText, item->cchTextMax);
            case 4142: // LVM_SETITEMTEXTA
                if (wParam >= (uint)w.Items.Count)
                {
                    return 0;
                }
                var set = new List<string>(w.Items[(int)wParam].Split('\t'));
                while (set.Count <= item->iSubItem)
                {
                    set.Add("");
                }
                set[item->iSubItem] = AfxText(item->pszText) ?? "";
                w.Items[(int)wParam] = string.Join("\t", set);
                return 1;
        }
        return CWnd_WindowProc((CWnd*)self, msg, wParam, lParam);
    }

    /// <summary>
    /// A click on item i of a list (NM_CLICK -2, NM_DBLCLK -3, NM_RCLICK -5): the list selects the item, then
    /// tells its parent.
    /// </summary>
    internal static int AfxClickItem(HWND__* list, int i, int code)
    {
        AfxWindowOf(list).CurSel = i;
        return AfxNotify(list, code);
    }

    /// <summary>An edit box over the item, child of the control, holding the label.</summary>
    private static int AfxBeginLabelEdit(HWND__* control, int item, string text)
    {
        int edit = (int)AfxCreateWindow(null, "Edit", text, control, 0, true, new tagRECT { right = 100, bottom = 16 });
        afxLabelEdits[(int)control] = (item, edit);
        return edit;
    }

    /// <summary>
    /// The user ends a label edit of a list or tree: types text into the edit box and presses Enter, or
    /// presses Escape (null); the edit box goes and the control tells its parent (LVN_/TVN_ENDLABELEDIT).
    /// </summary>
    internal static int AfxEndLabelEdit(HWND__* control, string typed)
    {
        if (!afxLabelEdits.Remove((int)control, out (int Item, int Edit) editing))
        {
            return 0;
        }
        int item = editing.Item;
        HWND__* edit = (HWND__*)editing.Edit;
        string text = typed ?? "";
        DestroyWindow(edit);
        sbyte* buffer = typed == null ? null : (sbyte*)@new((uint)text.Length + 1);
        AfxCopyText(text, (int)buffer, text.Length + 1);
        int result;
        if (AfxWindowOf(control).ClassName == "SysTreeView32")
        {
            NMTVDISPINFOA* end = (NMTVDISPINFOA*)@new((uint)sizeof(NMTVDISPINFOA));
            end->hdr.code = -411;
            end->item.hItem = item;
            end->item.pszText = (int)buffer;
            result = AfxNotify(control, &end->hdr);
            delete(end);
        }
        else
        {
            NMLVDISPINFOA* end = (NMLVDISPINFOA*)@new((uint)sizeof(NMLVDISPINFOA));
            end->hdr.code = -106;
            end->item.iItem = item;
            end->item.pszText = (int)buffer;
            result = AfxNotify(control, &end->hdr);
            delete(end);
        }
        if (buffer != null)
        {
            delete(buffer);
        }
        return result;
    }

    internal static List<AfxTreeItem> AfxTreeItems(HWND__* tree)
    {
        if (!afxTrees.TryGetValue((int)tree, out List<AfxTreeItem> items))
        {
            afxTrees[(int)tree] = items = new List<AfxTreeItem>();
        }
        return items;
    }

    private static AfxTreeItem AfxTreeItemOf(List<AfxTreeItem> items, int hItem) =>
        hItem > 0 && hItem <= items.Count ? items[hItem - 1] : null;

    /// <summary>
    /// The tree view: items with a parent, a text and a value; expanding asks the parent
    /// (TVN_ITEMEXPANDING); selection is the stand-in's own (TVGN_CARET); label editing as the list's.
    /// </summary>
    private static int AfxTreeViewProc(void* self, uint msg, uint wParam, int lParam)
    {
        HWND__* h = AfxHandle((CWnd*)self);
        List<AfxTreeItem> items = AfxTreeItems(h);
        tagTVITEMA* tv = (tagTVITEMA*)lParam;
        AfxTreeItem it;
        switch (msg)
        {
            case 4352: // TVM_INSERTITEMA: at the end of the parent's children (TVI_ROOT is 0xFFFF0000)
                tagTVINSERTSTRUCTA* ins = (tagTVINSERTSTRUCTA*)lParam;
                items.Add(new AfxTreeItem { Text = AfxText(ins->item.pszText) ?? "", Parent = ins->hParent == unchecked((int)0xFFFF0000) ? 0 : ins->hParent,
                    Param = ins->item.lParam });
                return items.Count;
            case 4354: // TVM_EXPAND: the parent hears TVN_ITEMEXPANDING first
                if ((it = AfxTreeItemOf(items, lParam)) == null)
                {
                    return 0;
                }
                NMTREEVIEW* nm = (NMTREEVIEW*)@new(104);
                nm->hdr.code = -405;
                *(int*)((nint)nm + 12) = (int)wParam;
                nm->hItemNew = lParam;
                *(int*)((nint)nm + 92) = it.Param;
                int refused = AfxNotify(h, &nm->hdr);
                delete(nm);
                return refused != 0 ? 0 : 1;
            case 4362: // TVM_GETNEXTITEM: the parent (3); the selected item (9) is the stand-in's own
                return wParam == 3 ? AfxTreeItemOf(items, lParam)?.Parent ?? 0 : AfxDefWindowProc(h, msg, wParam, lParam);
            case 4364: // TVM_GETITEMA: the text (TVIF_TEXT 1)
                if ((it = AfxTreeItemOf(items, tv->hItem)) == null)
                {
                    return 0;
                }
                AfxCopyText((tv->mask & 1) != 0 ? it.Text : "", tv->pszText, tv->cchTextMax);
                return 1;
            case 4365: // TVM_SETITEMA: the text (TVIF_TEXT 1), the value (TVIF_PARAM 4)
                if ((it = AfxTreeItemOf(items, tv->hItem)) == null)
                {
                    return 0;
                }
                it.Text = (tv->mask & 1) != 0 ? AfxText(tv->pszText) ?? "" : it.Text;
                it.Param = (tv->mask & 4) != 0 ? tv->lParam : it.Param;
                return 1;
            case 4366: // TVM_EDITLABELA
                if ((it = AfxTreeItemOf(items, lParam)) == null)
                {
                    return 0;
                }
                NMTVDISPINFOA* begin = (NMTVDISPINFOA*)@new((uint)sizeof(NMTVDISPINFOA));
                begin->hdr.code = -410;
                begin->item.hItem = lParam;
                int cancelled = AfxNotify(h, &begin->hdr);
                delete(begin);
                return cancelled != 0 ? 0 : AfxBeginLabelEdit(h, lParam, it.Text);
        }
        return CWnd_WindowProc((CWnd*)self, msg, wParam, lParam);
    }

    /// <summary>The header: its items (Items) and their formats (ItemData).</summary>
    private static int AfxHeaderProc(void* self, uint msg, uint wParam, int lParam)
    {
        AfxWindow w = AfxWindowOf(AfxHandle((CWnd*)self));
        HDITEMA* hd = (HDITEMA*)lParam;
        switch (msg)
        {
            case 4608: // HDM_GETITEMCOUNT
                return w.Items.Count;
            case 4611: // HDM_GETITEMA: text (HDI_TEXT 2), format (HDI_FORMAT 4)
            case 4612: // HDM_SETITEMA
                if (wParam >= (uint)w.Items.Count)
                {
                    return 0;
                }
                if (msg == 4611)
                {
                    hd->fmt = (hd->mask & 4) != 0 ? (int)w.ItemData[(int)wParam] : hd->fmt;
                    if ((hd->mask & 2) != 0)
                    {
                        AfxCopyText(w.Items[(int)wParam], hd->pszText, hd->cchTextMax);
                    }
                    return 1;
                }
                w.ItemData[(int)wParam] = (hd->mask & 4) != 0 ? (uint)hd->fmt : w.ItemData[(int)wParam];
                w.Items[(int)wParam] = (hd->mask & 2) != 0 ? AfxText(hd->pszText) ?? "" : w.Items[(int)wParam];
                return 1;
        }
        return CWnd_WindowProc((CWnd*)self, msg, wParam, lParam);
    }

    /// <summary>ImageList_Create: a new image list's handle (nothing is drawn, so no images are kept).</summary>
    internal static int ImageList_Create(int cx, int cy, uint flags, int cInitial, int cGrow)
    {
        afxImageLists.Add(++afxNextImageList);
        return afxNextImageList;
    }

    /// <summary>ImageList_Destroy: non-zero when the list existed.</summary>
    internal static int ImageList_Destroy(int himl) => afxImageLists.Remove(himl) ? 1 : 0;

    /// <summary>GetWindowTextA: the window's text, cut to nMaxCount - 1 characters.</summary>
    internal static int GetWindowTextA(HWND__* hWnd, sbyte* lpString, int nMaxCount)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        return w == null ? 0 : AfxCopyText(w.Text ?? "", (int)lpString, nMaxCount);
    }

    /// <summary>SetFocus: the window that takes the keyboard; returns the one that had it.</summary>
    internal static HWND__* SetFocus(HWND__* hWnd)
    {
        int previous = afxFocus;
        afxFocus = (int)hWnd;
        return (HWND__*)previous;
    }

    /// <summary>WinHelpA: the help system is outside the program; the request is kept and written as a line.</summary>
    internal static int WinHelpA(HWND__* hWndMain, sbyte* lpszHelp, uint uCommand, uint dwData)
    {
        afxHelp = $"{new string(lpszHelp)} {dwData}";
        Console.WriteLine($"WinHelp \"{afxHelp}\"");
        return 1;
    }
}
