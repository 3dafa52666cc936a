using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// The environment settings: the dialog's window, the field refused last (1 to 8, 0 none) and the eight
/// texts: the data folder, units (0 SI, 1 US: the view's), design code, temperature scale, decimals
/// shown, user, company, project title.
/// </summary>
internal unsafe partial struct StdEnvData
{
    [FieldOffset(0)] internal int hDlg;
    [FieldOffset(4)] internal ushort bad;
    [FieldOffset(8)] internal fixed sbyte text[540];
}

/// <summary>The owner-drawn header of a list: the list, the header's window, sort column and order, style.</summary>
internal unsafe partial struct HeaderData
{
    [FieldOffset(0)] internal int list;
    [FieldOffset(4)] internal int hHeader;
    [FieldOffset(8)] internal int sortColumn;
    [FieldOffset(12)] internal int sortOrder;
    [FieldOffset(16)] internal int style;
}

/// <summary>
/// The dialogs: their templates (the program's resources), their openings, and the view's commands
/// that open them.
/// </summary>
unsafe partial class Module1
{
    internal const uint IDD_ABOUTBOX = 100;
    internal const uint IDD_ADMIN_FILES = 131;
    internal const uint IDD_USER_DATA = 132;
    internal const uint IDD_EDIT_ENV = 133;
    internal const uint IDD_EDIT_PROPS = 134;
    /// <summary>The view's commands (in its range ID_ENG_FIRST…ID_ENG_LAST) that open the dialogs.</summary>
    internal const uint ID_FILE_ADMIN = 32890;
    internal const uint ID_USER_DATA = 32891;
    internal const uint ID_EDIT_ENV = 32892;
    internal const uint ID_EDIT_PROPS = 32893;
    internal const uint ID_APP_ABOUT = 32894;

    /// <summary>The program's environment settings, kept by the settings dialog's OK.</summary>
    private static StdEnvData* stdEnv;
    private static readonly string[] envNames = { "Data folder", "Units", "Design code", "Temperature scale", "Decimals", "User", "Company", "Project" };

    /// <summary>Field i's text in the record: the data folder has 260 bytes, the others 40.</summary>
    private static sbyte* UiEnvSlot(StdEnvData* env, int i) => env->text + (i == 0 ? 0 : 260 + (i - 1) * 40);

    private static ushort UiEnvLimit(int i) => (ushort)(i == 0 ? 260 : 40);

    internal static string UiEnvText(StdEnvData* env, int i) => new string(UiEnvSlot(env, i));

    internal static void UiEnvSet(int i, string text) => FsStringToChar(text, UiEnvSlot(UiEnv(), i), UiEnvLimit(i));

    /// <summary>
    /// The settings, at first the data folder beside the program, code set 0, Celsius, 2 decimals; the
    /// units are always the view's (engUnits).
    /// </summary>
    internal static StdEnvData* UiEnv()
    {
        if (stdEnv == null)
        {
            stdEnv = (StdEnvData*)@new((uint)sizeof(StdEnvData));
            string[] defaults = { Path.Combine(AppContext.BaseDirectory, "data"), "0", "0", "1", "2", Environment.UserName, "", "" };
            for (int i = 0; i < 8; i++)
            {
                UiEnvSet(i, defaults[i]);
            }
        }
        FsStringToChar(engUnits.ToString(), UiEnvSlot(stdEnv, 1), 40);
        return stdEnv;
    }

    private static tagRECT UiRect(int x, int y, int w, int h) => new tagRECT { left = x, top = y, right = x + w, bottom = y + h };

    /// <summary>The dialog templates, made once.</summary>
    private static void UiDialogTemplates()
    {
        if (afxTemplates.ContainsKey(IDD_ADMIN_FILES))
        {
            return;
        }
        AfxAddTemplate(IDD_ADMIN_FILES, "File administration",
            ("SysTreeView32", 1651, "", UiRect(8, 8, 150, 240)), ("Static", 1670, "", UiRect(166, 8, 300, 14)),
            ("SysListView32", 1652, "", UiRect(166, 26, 300, 222)), ("Button", 1752, "Open", UiRect(474, 8, 60, 20)),
            ("Button", 2, "Cancel", UiRect(474, 32, 60, 20)), ("Button", 1671, "Rename", UiRect(474, 64, 60, 20)),
            ("Button", 1679, "Delete", UiRect(474, 88, 60, 20)), ("Button", 1268, "Help", UiRect(474, 228, 60, 20)));
        AfxAddTemplate(IDD_USER_DATA, "User data",
            ("SysListView32", 1720, "", UiRect(8, 8, 300, 200)), ("Button", 1, "OK", UiRect(316, 8, 60, 20)),
            ("Static", 1727, "", UiRect(8, 216, 60, 14)), ("Static", 1728, "", UiRect(76, 216, 60, 14)),
            ("Static", 1729, "", UiRect(144, 216, 60, 14)), ("Static", 1731, "", UiRect(212, 216, 60, 14)),
            ("Static", 1732, "", UiRect(8, 236, 60, 14)), ("Static", 1734, "", UiRect(76, 236, 60, 14)),
            ("Static", 1735, "", UiRect(144, 236, 60, 14)), ("Static", 1740, "", UiRect(212, 236, 60, 14)),
            ("Static", 1742, "", UiRect(280, 236, 60, 14)));
        var env = new (string, uint, string, tagRECT)[18];
        for (int i = 0; i < 8; i++)
        {
            env[2 * i] = ("Static", 0xFFFF, envNames[i], UiRect(8, 8 + 22 * i, 100, 14));
            env[2 * i + 1] = ("Edit", (uint)(1826 + i), "", UiRect(112, 8 + 22 * i, 260, 16));
        }
        env[16] = ("Button", 1, "OK", UiRect(380, 8, 60, 20));
        env[17] = ("Button", 2, "Cancel", UiRect(380, 32, 60, 20));
        AfxAddTemplate(IDD_EDIT_ENV, "Environment settings", env);
        AfxAddTemplate(IDD_EDIT_PROPS, "Properties",
            ("Edit", 1673, "", UiRect(8, 8, 260, 16)), ("Edit", 1264, "", UiRect(8, 30, 260, 16)),
            ("Button", 1, "OK", UiRect(276, 8, 60, 20)), ("Button", 2, "Cancel", UiRect(276, 32, 60, 20)));
        AfxAddTemplate(IDD_ABOUTBOX, "About Finglow2000",
            ("Static", 1561, "", UiRect(8, 8, 260, 14)), ("Static", 1559, "", UiRect(8, 26, 260, 14)),
            ("Static", 1560, "", UiRect(8, 44, 260, 14)), ("Static", 1562, "", UiRect(8, 62, 260, 14)),
            ("Button", 1, "OK", UiRect(276, 8, 60, 20)));
    }

    /// <summary>
    /// Opens the dialog of a view command (File administration, User data, Environment settings,
    /// Properties, About), made as its class's constructor makes it; 0 when the command is not one of them.
    /// </summary>
    internal static int UiOpenDialog(CEngModView* view, uint id)
    {
        CRuntimeClass* cls;
        uint size, idd;
        switch (id)
        {
            case ID_FILE_ADMIN: cls = AdminFilesGetThisClass(); size = (uint)sizeof(CAdminFiles); idd = IDD_ADMIN_FILES; break;
            case ID_USER_DATA: cls = UserDataGetThisClass(); size = (uint)sizeof(CDlgUserData); idd = IDD_USER_DATA; break;
            case ID_EDIT_ENV: cls = EditEnvGetThisClass(); size = (uint)sizeof(CEditEnvDlg); idd = IDD_EDIT_ENV; break;
            case ID_EDIT_PROPS: cls = EditPropsGetThisClass(); size = (uint)sizeof(CEditProps); idd = IDD_EDIT_PROPS; break;
            case ID_APP_ABOUT: cls = AboutGetThisClass(); size = (uint)sizeof(CAboutDlg); idd = IDD_ABOUTBOX; break;
            default: return 0;
        }
        UiDialogTemplates();
        CDialog* dlg = (CDialog*)AfxCreateObject(cls, size);
        if (id == ID_FILE_ADMIN)
        {
            AfxSetClass((void*)((nint)dlg + 808), AfxTreeCtrlClass());
            AfxSetClass((void*)((nint)dlg + 1080), AfxListCtrlClass());
            InitFileAdmin((myFileAdmin*)((nint)dlg + 1384));
        }
        else if (id == ID_USER_DATA)
        {
            AfxSetClass((void*)((nint)dlg + 4616), AfxListCtrlClass());
            AfxSetClass((void*)((nint)dlg + 6024), AfxHeaderCtrlClass());
        }
        return CreateDialog(dlg, idd, (CWnd*)view);
    }

    /// <summary>The user data: the list of the user's entries (name and value) under an owner-drawn header, with its image list.</summary>
    internal static int UserDataOnInitDialog(CDlgUserData* self)
    {
        AfxUpdateData((CWnd*)self, 0);
        HWND__* list = AfxHandle((CWnd*)((nint)self + 4616));
        *(int*)((nint)self + 168) = ImageList_Create(16, 16, 1, 4, 4);
        SendMessageA(list, 4099, 1, *(int*)((nint)self + 168));
        string[] columns = { "Entry", "Value" };
        for (int c = 0; c < 2; c++)
        {
            tagLVCOLUMNA column = new tagLVCOLUMNA { mask = 6, cx = 140, pszText = (int)UiLowString(columns[c]) };
            UiSendRecord(list, 4123, (uint)c, ref column);
            delete((void*)column.pszText);
        }
        for (int i = 5; i < 8; i++)
        {
            tagLVITEMA item = new tagLVITEMA { mask = 1, iItem = i - 5, pszText = (int)UiLowString(envNames[i]) };
            int row = UiSendRecord(list, 4103, 0, ref item);
            delete((void*)item.pszText);
            item = new tagLVITEMA { iSubItem = 1, pszText = (int)UiLowString(UiEnvText(UiEnv(), i)) };
            UiSendRecord(list, 4142, (uint)row, ref item);
            delete((void*)item.pszText);
        }
        UserDataInitHeader(self);
        return 1;
    }

    /// <summary>Sets up the header data of a list: the list, its header, the sort column and order, the style.</summary>
    internal static void SetHeaderInit(HeaderData* hd, CListCtrl* list, int sortColumn, int sortOrder, int style)
    {
        hd->list = (int)list;
        hd->hHeader = SendMessageA(AfxHandle((CWnd*)list), 4127, 0, 0);
        hd->sortColumn = sortColumn;
        hd->sortOrder = sortOrder;
        hd->style = style;
    }

    /// <summary>Makes every item of the header owner-drawn (HDF_OWNERDRAW).</summary>
    internal static void SetHeaderOwnerDraw(HeaderData* hd)
    {
        int count = SendMessageA((HWND__*)hd->hHeader, 4608, 0, 0);
        for (int i = 0; i < count; i++)
        {
            HDITEMA item = new HDITEMA { mask = 4 };
            UiSendRecord((HWND__*)hd->hHeader, 4611, (uint)i, ref item);
            item.fmt |= 0x8000;
            UiSendRecord((HWND__*)hd->hHeader, 4612, (uint)i, ref item);
        }
    }

    /// <summary>Frees a list's image list (none for 0).</summary>
    internal static void ListCtrlImageListDel(int imageList)
    {
        if (imageList != 0)
        {
            ImageList_Destroy(imageList);
        }
    }

    /// <summary>The settings dialog's opening: the kept settings loaded into its StdEnvData and shown in its eight fields.</summary>
    internal static int EditEnvOnInitDialog(CEditEnvDlg* self)
    {
        AfxUpdateData((CWnd*)self, 0);
        StdEnvData* env = (StdEnvData*)((nint)self + 168);
        *env = *UiEnv();
        env->hDlg = (int)AfxHandle((CWnd*)self);
        env->bad = 0;
        for (int i = 0; i < 8; i++)
        {
            SendMessageA(GetDlgItem((HWND__*)env->hDlg, (uint)(1826 + i)), 12, 0, (int)UiEnvSlot(env, i));
        }
        return 1;
    }

    /// <summary>Whether field i's text is a good setting (the design code, temperature scale and decimals have no rule).</summary>
    private static bool UiEnvGood(int i, string text)
    {
        switch (i)
        {
            case 0:
                return text.Length > 0 && Directory.Exists(text);
            case 1:
                return text == "0" || text == "1";
            case 5:
                return text.Trim().Length > 0;
        }
        return true;
    }

    /// <summary>
    /// OK of the settings: reads the eight fields, and keeps them when all are good (non-zero: the dialog
    /// closes); else marks the first bad one (it takes the focus, its text selected) and returns 0.
    /// </summary>
    internal static int clickEnvOkBtn(StdEnvData* env) => UiEnvOk(env, new uint[] { 1826, 1827, 1828, 1829, 1830, 1831, 1832, 1833 });

    /// <summary>
    /// Reads the settings' fields that the dialog shows (field i in control ids[i], 0 for none) and keeps
    /// them when all are good (non-zero); else marks the first bad one and returns 0. Units other than
    /// the view's convert the view, as its command ID_ENG_CONVERT does.
    /// </summary>
    private static int UiEnvOk(StdEnvData* env, uint[] ids)
    {
        for (int i = 0; i < 8; i++)
        {
            if (ids[i] != 0)
            {
                GetWindowTextA(GetDlgItem((HWND__*)env->hDlg, ids[i]), UiEnvSlot(env, i), UiEnvLimit(i));
            }
        }
        for (int i = 0; i < 8; i++)
        {
            if (ids[i] != 0 && !UiEnvGood(i, UiEnvText(env, i)))
            {
                env->bad = (ushort)(i + 1);
                HWND__* field = GetDlgItem((HWND__*)env->hDlg, ids[i]);
                SetFocus(field);
                SendMessageA(field, 177, 0, -1);
                return 0;
            }
        }
        env->bad = 0;
        if (UiEnvText(env, 1) != engUnits.ToString())
        {
            SendMessageA((HWND__*)AfxWindowOf((HWND__*)env->hDlg).Parent, 273, ID_ENG_CONVERT, 0);
        }
        for (int i = 0; i < 8; i++)
        {
            UiEnvSet(i, UiEnvText(env, i));
        }
        return 1;
    }

    /// <summary>OK of the properties: the project title and the data folder are kept as the settings' OK keeps them.</summary>
    internal static void EditPropsOk(CEditProps* self)
    {
        StdEnvData* env = (StdEnvData*)@new((uint)sizeof(StdEnvData));
        *env = *UiEnv();
        env->hDlg = (int)AfxHandle((CWnd*)self);
        int kept = UiEnvOk(env, new uint[] { 1264, 0, 0, 0, 0, 0, 0, 1673 });
        delete(env);
        if (kept != 0)
        {
            CDialog_OnOK((CDialog*)self);
        }
    }

    /// <summary>The properties: the project's title and the folder its files are in.</summary>
    internal static int EditPropsOnInitDialog(CEditProps* self)
    {
        AfxUpdateData((CWnd*)self, 0);
        UiSetText((int)AfxHandle((CWnd*)((nint)self + 424)), UiEnvText(UiEnv(), 7));
        UiSetText((int)AfxHandle((CWnd*)((nint)self + 552)), UiEnvText(UiEnv(), 0));
        return 1;
    }

    /// <summary>The About box: the program, its version, the user and the company.</summary>
    internal static int AboutOnInitDialog(CAboutDlg* self)
    {
        AfxUpdateData((CWnd*)self, 0);
        UiSetText((int)AfxHandle((CWnd*)((nint)self + 168)), afxAppName);
        UiSetText((int)AfxHandle((CWnd*)((nint)self + 296)), "Version " + typeof(Module1).Assembly.GetName().Version);
        UiSetText((int)AfxHandle((CWnd*)((nint)self + 424)), UiEnvText(UiEnv(), 5));
        UiSetText((int)AfxHandle((CWnd*)((nint)self + 552)), UiEnvText(UiEnv(), 6));
        return 1;
    }
}
