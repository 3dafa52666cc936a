using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// The file administration state (in CAdminFiles at +1384): the dialog's windows, the data folder,
/// the folder selected in the tree and the file selected in the list, the label being edited, the
/// file accepted with OK.
/// </summary>
internal unsafe partial struct myFileAdmin
{
    [FieldOffset(0)] internal int hDlg;
    [FieldOffset(4)] internal int hTree;
    /// <summary>A double-click on a file accepts it as OK does.</summary>
    [FieldOffset(8)] internal ushort dblClkOk;
    /// <summary>The label being edited: 1 in the list, 2 in the tree, 0 none.</summary>
    [FieldOffset(10)] internal ushort editKind;
    [FieldOffset(12)] internal int hList;
    [FieldOffset(16)] internal int hDelete;
    [FieldOffset(20)] internal int hRename;
    [FieldOffset(24)] internal int hAction;
    [FieldOffset(28)] internal int hPath;
    [FieldOffset(32)] internal int editItem;
    [FieldOffset(36)] internal fixed sbyte root[260];
    [FieldOffset(296)] internal fixed sbyte folder[260];
    [FieldOffset(556)] internal fixed sbyte file[260];
    [FieldOffset(816)] internal fixed sbyte chosen[260];
    /// <summary>The record that the rename action works on (its own address).</summary>
    [FieldOffset(1164)] internal int action;
    [FieldOffset(1168)] internal int rootItem;
    /// <summary>The tree item of the selected folder and the selected file's list index plus one; 0 for none.</summary>
    [FieldOffset(1172)] internal int treeItem;
    [FieldOffset(1176)] internal int listItem;
}

unsafe partial class Module1
{
    private static string FaText(sbyte* text) => new string(text);

    /// <summary>A 0-terminated copy of text in low memory, for a message's 32-bit text address; delete it after.</summary>
    internal static sbyte* UiLowString(string text)
    {
        sbyte* p = (sbyte*)@new((uint)text.Length + 1);
        FsStringToChar(text, p, (ushort)(text.Length + 1));
        return p;
    }

    /// <summary>Sends a message whose lParam is a record's address: the record travels in low memory and comes back.</summary>
    internal static int UiSendRecord<T>(HWND__* hWnd, uint msg, uint wParam, ref T record) where T : unmanaged
    {
        T* low = (T*)@new((uint)sizeof(T));
        *low = record;
        int result = SendMessageA(hWnd, msg, wParam, (int)low);
        record = *low;
        delete(low);
        return result;
    }

    internal static void UiSetText(int hWnd, string text)
    {
        sbyte* p = UiLowString(text);
        SendMessageA((HWND__*)hWnd, 12, 0, (int)p);
        delete(p);
    }

    /// <summary>The dialog's opening: the controls attached, the data folder as the tree's root, opened and selected.</summary>
    internal static int AdminFilesOnInitDialog(CAdminFiles* self)
    {
        AfxUpdateData((CWnd*)self, 0);
        myFileAdmin* fa = (myFileAdmin*)((nint)self + 1384);
        fa->hDlg = (int)AfxHandle((CWnd*)self);
        fa->hTree = (int)AfxHandle((CWnd*)((nint)self + 808));
        fa->hList = (int)AfxHandle((CWnd*)((nint)self + 1080));
        fa->hPath = (int)AfxHandle((CWnd*)((nint)self + 952));
        fa->hDelete = (int)AfxHandle((CWnd*)((nint)self + 552));
        fa->hRename = (int)AfxHandle((CWnd*)((nint)self + 680));
        fa->hAction = (int)AfxHandle((CWnd*)((nint)self + 168));
        fa->dblClkOk = 1;
        fa->action = (int)fa;
        string root = UiEnvText(UiEnv(), 0);
        FsStringToChar(root, fa->root, 260);
        fa->rootItem = FaInsertFolder(fa, unchecked((int)0xFFFF0000), Path.GetFileName(Path.TrimEndingDirectorySeparator(root)), 1);
        SendMessageA((HWND__*)fa->hTree, 4354, 2, fa->rootItem);
        SendMessageA((HWND__*)fa->hTree, 4363, 9, fa->rootItem);
        SetControls(fa);
        return 1;
    }

    /// <summary>A folder's item at the end of the parent's (TVI_ROOT 0xFFFF0000 for the first); children 1 gives it an open button.</summary>
    private static int FaInsertFolder(myFileAdmin* fa, int parent, string name, int children)
    {
        tagTVINSERTSTRUCTA ins = new tagTVINSERTSTRUCTA { hParent = parent, hInsertAfter = unchecked((int)0xFFFF0002) };
        ins.item = new tagTVITEMA { mask = 0x41, pszText = (int)UiLowString(name), cChildren = children };
        int hItem = UiSendRecord((HWND__*)fa->hTree, 4352, 0, ref ins);
        delete((void*)ins.item.pszText);
        return hItem;
    }

    /// <summary>The folder of a tree item: the data folder for the root, else its parent's folder and its label.</summary>
    private static string FaItemPath(myFileAdmin* fa, int hItem)
    {
        if (hItem == fa->rootItem)
        {
            return FaText(fa->root);
        }
        sbyte* text = (sbyte*)@new(260);
        tagTVITEMA item = new tagTVITEMA { mask = 1, hItem = hItem, pszText = (int)text, cchTextMax = 260 };
        UiSendRecord((HWND__*)fa->hTree, 4364, 0, ref item);
        string name = FaText(text);
        delete(text);
        return Path.Combine(FaItemPath(fa, SendMessageA((HWND__*)fa->hTree, 4362, 3, hItem)), name);
    }

    /// <summary>
    /// Every notification of the dialog passes here; a folder of the tree about to open
    /// (TVN_ITEMEXPANDING) gets its subfolders the first time, and is marked loaded (its value 1).
    /// </summary>
    internal static void ExpandMyTree(myFileAdmin* fa, int lParam)
    {
        tagNMHDR* hdr = (tagNMHDR*)lParam;
        if (hdr->code != -405 || hdr->hwndFrom != fa->hTree || *(int*)(lParam + 92) != 0)
        {
            return;
        }
        int hItem = *(int*)(lParam + 60);
        string path = FaItemPath(fa, hItem);
        string[] folders = Directory.Exists(path) ? Directory.GetDirectories(path) : Array.Empty<string>();
        Array.Sort(folders, StringComparer.Ordinal);
        foreach (string folder in folders)
        {
            FaInsertFolder(fa, hItem, Path.GetFileName(folder), Directory.GetDirectories(folder).Length > 0 ? 1 : 0);
        }
        tagTVITEMA loaded = new tagTVITEMA { mask = 4, hItem = hItem, lParam = 1 };
        UiSendRecord((HWND__*)fa->hTree, 4365, 0, ref loaded);
    }

    /// <summary>Another folder selected in the tree: its files in the list, no file selected.</summary>
    internal static void fAdminTreeChanged(myFileAdmin* fa, int hItem)
    {
        fa->treeItem = hItem;
        fa->listItem = 0;
        fa->file[0] = 0;
        SendMessageA((HWND__*)fa->hList, 4105, 0, 0);
        if (hItem != 0)
        {
            string folder = FaItemPath(fa, hItem);
            FsStringToChar(folder, fa->folder, 260);
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>();
            Array.Sort(files, StringComparer.Ordinal);
            for (int i = 0; i < files.Length; i++)
            {
                tagLVITEMA item = new tagLVITEMA { mask = 1, iItem = i, pszText = (int)UiLowString(Path.GetFileName(files[i])) };
                UiSendRecord((HWND__*)fa->hList, 4103, 0, ref item);
                delete((void*)item.pszText);
            }
        }
        SetControls(fa);
    }

    /// <summary>The list's selected item becomes the selected file.</summary>
    internal static void ClickList(myFileAdmin* fa)
    {
        int sel = SendMessageA((HWND__*)fa->hList, 4108, unchecked((uint)-1), 2);
        fa->listItem = sel + 1;
        fa->file[0] = 0;
        if (sel >= 0)
        {
            tagLVITEMA item = new tagLVITEMA { pszText = (int)fa->file, cchTextMax = 260 };
            UiSendRecord((HWND__*)fa->hList, 4141, (uint)sel, ref item);
        }
    }

    /// <summary>
    /// Delete acts on a selected file, Rename on a file or a folder below the data folder; the path line
    /// shows the selection.
    /// </summary>
    internal static void SetControls(myFileAdmin* fa)
    {
        EnableWindow((HWND__*)fa->hDelete, fa->listItem != 0 ? 1 : 0);
        EnableWindow((HWND__*)fa->hRename, fa->listItem != 0 || fa->treeItem != 0 && fa->treeItem != fa->rootItem ? 1 : 0);
        SetActionBtn(fa);
        UiSetText(fa->hPath, fa->listItem != 0 ? Path.Combine(FaText(fa->folder), FaText(fa->file)) : FaText(fa->folder));
    }

    /// <summary>The action (OK) is possible, and its button enabled, when a file is selected; non-zero then.</summary>
    internal static int SetActionBtn(myFileAdmin* fa)
    {
        int possible = fa->listItem != 0 ? 1 : 0;
        EnableWindow((HWND__*)fa->hAction, possible);
        return possible;
    }

    /// <summary>Accepts the selected file (its path kept in chosen); 0 closes the dialog, non-zero keeps it open.</summary>
    internal static int FileAdminOK(myFileAdmin* fa)
    {
        if (SetActionBtn(fa) == 0)
        {
            return 1;
        }
        FsStringToChar(Path.Combine(FaText(fa->folder), FaText(fa->file)), fa->chosen, 260);
        return 0;
    }

    /// <summary>A right click selects the file under it, as a click does (the stand-in has no context menu).</summary>
    internal static void fAdminListRightClick(myFileAdmin* fa)
    {
        ClickList(fa);
        SetControls(fa);
    }

    /// <summary>Deletes the selected file from the disk and its entry from the list.</summary>
    internal static void fAIndexDelete(myFileAdmin* fa)
    {
        if (fa->listItem == 0)
        {
            return;
        }
        try
        {
            File.Delete(Path.Combine(FaText(fa->folder), FaText(fa->file)));
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return;
        }
        SendMessageA((HWND__*)fa->hList, 4104, (uint)(fa->listItem - 1), 0);
        fa->listItem = 0;
        fa->file[0] = 0;
        SetControls(fa);
    }

    /// <summary>Rename: the selected file's label in the list, else the selected folder's in the tree, opens for editing.</summary>
    internal static void ActionRename(int action)
    {
        myFileAdmin* fa = (myFileAdmin*)action;
        if (fa->listItem != 0)
        {
            SendMessageA((HWND__*)fa->hList, 4119, (uint)(fa->listItem - 1), 0);
        }
        else if (fa->treeItem != 0 && fa->treeItem != fa->rootItem)
        {
            SendMessageA((HWND__*)fa->hTree, 4366, 0, fa->treeItem);
        }
    }

    /// <summary>A list label may be edited when it is a file of the list; non-zero refuses.</summary>
    internal static int fAdminListEditBegin(myFileAdmin* fa, tagNMHDR* pNMHDR)
    {
        int item = ((NMLVDISPINFOA*)pNMHDR)->item.iItem;
        if (item < 0 || item >= SendMessageA((HWND__*)fa->hList, 4100, 0, 0))
        {
            return 1;
        }
        fa->editKind = 1;
        fa->editItem = item;
        return 0;
    }

    /// <summary>
    /// Moves from to the new name in the same folder; false (nothing moved) for an empty name, one with a
    /// folder in it, the same name, or a name that exists.
    /// </summary>
    private static bool FaMove(string from, string name, bool folder)
    {
        if (name.Trim().Length == 0 || name != Path.GetFileName(name) || name == Path.GetFileName(from))
        {
            return false;
        }
        string to = Path.Combine(Path.GetDirectoryName(from), name);
        if (File.Exists(to) || Directory.Exists(to))
        {
            return false;
        }
        try
        {
            if (folder)
            {
                Directory.Move(from, to);
            }
            else
            {
                File.Move(from, to);
            }
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return false;
        }
        return true;
    }

    /// <summary>A list label edited: the file takes the new name on the disk and in the list; no text is a cancelled edit.</summary>
    internal static void fAdminListEditEnd(myFileAdmin* fa, tagNMHDR* pNMHDR)
    {
        NMLVDISPINFOA* info = (NMLVDISPINFOA*)pNMHDR;
        fa->editKind = 0;
        if (info->item.pszText == 0)
        {
            return;
        }
        sbyte* old = (sbyte*)@new(260);
        tagLVITEMA get = new tagLVITEMA { pszText = (int)old, cchTextMax = 260 };
        UiSendRecord((HWND__*)fa->hList, 4141, (uint)info->item.iItem, ref get);
        string from = Path.Combine(FaText(fa->folder), FaText(old));
        delete(old);
        string name = FaText((sbyte*)info->item.pszText);
        if (!FaMove(from, name, false))
        {
            return;
        }
        tagLVITEMA set = new tagLVITEMA { pszText = info->item.pszText };
        UiSendRecord((HWND__*)fa->hList, 4142, (uint)info->item.iItem, ref set);
        if (info->item.iItem == fa->listItem - 1)
        {
            FsStringToChar(name, fa->file, 260);
        }
        SetControls(fa);
    }

    /// <summary>The selected folder's label may be edited, but not the data folder's own; non-zero refuses.</summary>
    internal static int fAdminTreeEditBegin(myFileAdmin* fa)
    {
        int item = SendMessageA((HWND__*)fa->hTree, 4362, 9, 0);
        if (item == 0 || item == fa->rootItem)
        {
            return 1;
        }
        fa->editKind = 2;
        fa->editItem = item;
        return 0;
    }

    /// <summary>A tree label edited: the folder takes the new name on the disk and in the tree; no text is a cancelled edit.</summary>
    internal static void fAdminTreeEditEnd(myFileAdmin* fa, tagNMHDR* pNMHDR)
    {
        NMTVDISPINFOA* info = (NMTVDISPINFOA*)pNMHDR;
        fa->editKind = 0;
        if (info->item.pszText == 0 || !FaMove(FaItemPath(fa, info->item.hItem), FaText((sbyte*)info->item.pszText), true))
        {
            return;
        }
        tagTVITEMA set = new tagTVITEMA { mask = 1, hItem = info->item.hItem, pszText = info->item.pszText };
        UiSendRecord((HWND__*)fa->hTree, 4365, 0, ref set);
        if (fa->treeItem != 0)
        {
            FsStringToChar(FaItemPath(fa, fa->treeItem), fa->folder, 260);
        }
        SetControls(fa);
    }

    /// <summary>The help of file administration: the program's help file at the dialog's topic.</summary>
    internal static void ActionHelp(myFileAdmin* fa)
    {
        sbyte* file = UiLowString("Finglow2000.hlp");
        WinHelpA((HWND__*)fa->hDlg, file, 1, IDD_ADMIN_FILES);
        delete(file);
    }
}
