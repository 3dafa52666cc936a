/// <summary>
/// The user interface's classes (run-time class and virtual functions) and message maps: each handler
/// of UiClassMembers.cs bound to the command, control notification or message that its name and the dialog's
/// controls give it.
/// </summary>
unsafe partial class Module1
{
    // Resources of the program: menu commands and user messages.
    internal const uint ID_FILE_NEW = 0xE100;
    /// <summary>
    /// Commands 32771…32775 all lie below ID_ENG_FIRST, so none of them falls into the view's own
    /// range.
    /// </summary>
    internal const uint ID_VIEW_WARNINGS = 32771;
    internal const uint ID_ENG_DEFAULTS = 32772;
    internal const uint ID_ENG_CONVERT = 32773;
    internal const uint ID_VIEW_REFRESH = 32774;
    internal const uint ID_ENG_ACTION = 32775;
    /// <summary>The view's own command range, handled by EngModViewOnCommand.</summary>
    internal const uint ID_ENG_FIRST = 32800;
    /// <summary>
    /// Inclusive: 32899 - 32800 + 1 = 100 commands reach EngModViewHandleCommand.
    /// </summary>
    internal const uint ID_ENG_LAST = 32899;
    /// <summary>WM_USER + 100…102: a Nozzle PRO run starts or has finished; the output format (wParam) is set.</summary>
    internal const uint WM_NOZPRO_START = 0x464;
    /// <summary>
    /// 0x464 is 0x400 + 100, so the three values sit above WM_USER and clash with no system
    /// message.
    /// </summary>
    internal const uint WM_NOZPRO_FINISHED = 0x465;
    internal const uint WM_SET_FORMAT = 0x466;

    /// <summary>
    /// Each pointer starts null and is set on first use by its GetThis method. Later calls return
    /// the same object.
    /// </summary>
    private static CRuntimeClass* engModViewClass, docClass, appClass, warnPageClass;
    private static CRuntimeClass* adminFilesClass, userDataClass, editEnvClass, editPropsClass, aboutClass;
    /// <summary>
    /// The maps follow the same rule: each is built on the first call and returned from then on.
    /// </summary>
    private static AFX_MSGMAP* adminFilesMap, userDataMap, editEnvMap, editPropsMap, engModViewMap, appMap, aboutMap, docMap;

    /// <summary>
    /// The inner cast fixes the handler's typed signature, and the outer one turns it into the
    /// void* form that AfxClass holds for every class.
    /// </summary>
    internal static CRuntimeClass* EngModViewGetThisClass() => engModViewClass != null ? engModViewClass : engModViewClass = AfxDeclareClass(new AfxClass
    {
        Name = "CEngModView", BaseClass = EngModViewGetBaseClass(), CreateObject = &CreateEngModView,
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CEngModView*, AFX_MSGMAP*>)&EngModViewGetMessageMap,
        WindowProc = (delegate*<void*, uint, uint, int, int>)(delegate*<CEngModView*, uint, uint, int, int>)&EngModViewWindowProc,
        OnInitialUpdate = (delegate*<void*, void>)(delegate*<CEngModView*, void>)&EngModViewOnInitialUpdate,
    });

    /// <summary>
    /// Besides the map, the document sets only OnNewDocument and has no WindowProc.
    /// </summary>
    internal static CRuntimeClass* DocGetThisClass() => docClass != null ? docClass : docClass = AfxDeclareClass(new AfxClass
    {
        Name = "CFinglow2000Doc", BaseClass = DocGetBaseClass(), CreateObject = &CreateDoc,
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CFinglow2000Doc*, AFX_MSGMAP*>)&DocGetMessageMap,
        OnNewDocument = (delegate*<void*, int>)(delegate*<CFinglow2000Doc*, int>)&DocOnNewDocument,
    });

    /// <summary>
    /// The application derives directly from the MFC application class and sets no CreateObject.
    /// </summary>
    internal static CRuntimeClass* AppGetThisClass() => appClass != null ? appClass : appClass = AfxDeclareClass(new AfxClass
    {
        Name = "CFinglow2000App", BaseClass = AfxWinAppClass(),
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CFinglow2000App*, AFX_MSGMAP*>)&AppGetMessageMap,
        InitInstance = (delegate*<void*, int>)(delegate*<CFinglow2000App*, int>)&AppInitInstance,
    });

    /// <summary>
    /// CWarnPage declares only its name and base: no map and no overridden functions.
    /// </summary>
    internal static CRuntimeClass* WarnPageGetThisClass() => warnPageClass != null ? warnPageClass : warnPageClass = AfxDeclareClass(new AfxClass
    {
        Name = "CWarnPage", BaseClass = AfxDialogClass(),
    });

    /// <summary>
    /// Of the dialogs here, only CAdminFiles sets its own WindowProc next to the map.
    /// </summary>
    internal static CRuntimeClass* AdminFilesGetThisClass() => adminFilesClass != null ? adminFilesClass : adminFilesClass = AfxDeclareClass(new AfxClass
    {
        Name = "CAdminFiles", BaseClass = AfxDialogClass(),
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CAdminFiles*, AFX_MSGMAP*>)&AdminFilesGetMessageMap,
        WindowProc = (delegate*<void*, uint, uint, int, int>)(delegate*<CAdminFiles*, uint, uint, int, int>)&AdminFilesWindowProc,
        DoDataExchange = (delegate*<void*, CDataExchange*, void>)(delegate*<CAdminFiles*, CDataExchange*, void>)&AdminFilesDoDataExchange,
        OnInitDialog = (delegate*<void*, int>)(delegate*<CAdminFiles*, int>)&AdminFilesOnInitDialog,
    });

    /// <summary>
    /// The next three dialogs share one pattern: a map, data exchange and OnInitDialog, each cached
    /// after the first call.
    /// </summary>
    internal static CRuntimeClass* UserDataGetThisClass() => userDataClass != null ? userDataClass : userDataClass = AfxDeclareClass(new AfxClass
    {
        Name = "CDlgUserData", BaseClass = AfxDialogClass(),
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CDlgUserData*, AFX_MSGMAP*>)&UserDataGetMessageMap,
        DoDataExchange = (delegate*<void*, CDataExchange*, void>)(delegate*<CDlgUserData*, CDataExchange*, void>)&UserDataDoDataExchange,
        OnInitDialog = (delegate*<void*, int>)(delegate*<CDlgUserData*, int>)&UserDataOnInitDialog,
    });

    internal static CRuntimeClass* EditEnvGetThisClass() => editEnvClass != null ? editEnvClass : editEnvClass = AfxDeclareClass(new AfxClass
    {
        Name = "CEditEnvDlg", BaseClass = AfxDialogClass(),
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CEditEnvDlg*, AFX_MSGMAP*>)&EditEnvGetMessageMap,
        DoDataExchange = (delegate*<void*, CDataExchange*, void>)(delegate*<CEditEnvDlg*, CDataExchange*, void>)&EditEnvDoDataExchange,
        OnInitDialog = (delegate*<void*, int>)(delegate*<CEditEnvDlg*, int>)&EditEnvOnInitDialog,
    });

    internal static CRuntimeClass* EditPropsGetThisClass() => editPropsClass != null ? editPropsClass : editPropsClass = AfxDeclareClass(new AfxClass
    {
        Name = "CEditProps", BaseClass = AfxDialogClass(),
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CEditProps*, AFX_MSGMAP*>)&EditPropsGetMessageMap,
        DoDataExchange = (delegate*<void*, CDataExchange*, void>)(delegate*<CEditProps*, CDataExchange*, void>)&EditPropsDoDataExchange,
        OnInitDialog = (delegate*<void*, int>)(delegate*<CEditProps*, int>)&EditPropsOnInitDialog,
    });

    internal static CRuntimeClass* AboutGetThisClass() => aboutClass != null ? aboutClass : aboutClass = AfxDeclareClass(new AfxClass
    {
        Name = "CAboutDlg", BaseClass = AfxDialogClass(),
        GetMessageMap = (delegate*<void*, AFX_MSGMAP*>)(delegate*<CAboutDlg*, AFX_MSGMAP*>)&AboutGetMessageMap,
        DoDataExchange = (delegate*<void*, CDataExchange*, void>)(delegate*<CAboutDlg*, CDataExchange*, void>)&AboutDoDataExchange,
        OnInitDialog = (delegate*<void*, int>)(delegate*<CAboutDlg*, int>)&AboutOnInitDialog,
    });

    /// <summary>
    /// CAdminFiles: the tree (1651) and the list (1652) notify clicks, selection and label edits; the
    /// buttons delete (1679), rename (1671) and help (1268); OK and the action button (1752) accept.
    /// </summary>
    internal static AFX_MSGMAP* AdminFilesGetThisMessageMap() => adminFilesMap != null ? adminFilesMap : adminFilesMap = AfxMessageMap(&AfxDialogMessageMap,
        AfxOnNotify(-2, 1652, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesListClick),
        AfxOnNotify(-3, 1652, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesListDoubleClick),
        AfxOnNotify(-402, 1651, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesTreeSelChanged),
        AfxOnNotify(-5, 1652, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesListRightClick),
        AfxOnCommand(1679, (delegate*<CAdminFiles*, void>)&AdminFilesDelete),
        AfxOnCommand(1671, (delegate*<CAdminFiles*, void>)&AdminFilesRename),
        AfxOnNotify(-105, 1652, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesListBeginEdit),
        AfxOnNotify(-106, 1652, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesListEndEdit),
        AfxOnNotify(-410, 1651, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesTreeBeginEdit),
        AfxOnNotify(-411, 1651, (delegate*<CAdminFiles*, tagNMHDR*, int*, void>)&AdminFilesTreeEndEdit),
        AfxOnCommand(1, (delegate*<CAdminFiles*, void>)&AdminFilesOk),
        AfxOnCommand(1752, (delegate*<CAdminFiles*, void>)&AdminFilesOk),
        AfxOnCommand(1268, (delegate*<CAdminFiles*, void>)&AdminFilesHelp));

    /// <summary>CDlgUserData: its image list goes with the window (WM_DESTROY).</summary>
    internal static AFX_MSGMAP* UserDataGetThisMessageMap() => userDataMap != null ? userDataMap : userDataMap = AfxMessageMap(&AfxDialogMessageMap,
        AfxOnWindowMessage(2, (delegate*<CDlgUserData*, void>)&UserDataOnDestroy));

    /// <summary>CEditEnvDlg: OK applies the settings.</summary>
    internal static AFX_MSGMAP* EditEnvGetThisMessageMap() => editEnvMap != null ? editEnvMap : editEnvMap = AfxMessageMap(&AfxDialogMessageMap,
        AfxOnCommand(1, (delegate*<CEditEnvDlg*, void>)&EditEnvOk));

    /// <summary>CEditProps: OK keeps the title and the folder.</summary>
    internal static AFX_MSGMAP* EditPropsGetThisMessageMap() => editPropsMap != null ? editPropsMap : editPropsMap = AfxMessageMap(&AfxDialogMessageMap,
        AfxOnCommand(1, (delegate*<CEditProps*, void>)&EditPropsOk));

    /// <summary>
    /// An empty map, so every message goes on to the dialog's base map.
    /// </summary>
    internal static AFX_MSGMAP* AboutGetThisMessageMap() => aboutMap != null ? aboutMap : aboutMap = AfxMessageMap(&AfxDialogMessageMap);

    /// <summary>CEngModView: the Nozzle PRO messages, the output format, the view's commands and its menu commands.</summary>
    internal static AFX_MSGMAP* EngModViewGetThisMessageMap() => engModViewMap != null ? engModViewMap : engModViewMap = AfxMessageMap(&AfxWndMessageMap,
        AfxOnMessage(WM_NOZPRO_FINISHED, (delegate*<CEngModView*, uint, int, int>)&EngModViewNozProFinished),
        AfxOnMessage(WM_NOZPRO_START, (delegate*<CEngModView*, uint, int, int>)&EngModViewNozProStart),
        AfxOnCommandRange(ID_ENG_FIRST, ID_ENG_LAST, (delegate*<CEngModView*, uint, void>)&EngModViewHandleCommand),
        AfxOnWindowMessage(WM_SET_FORMAT, (delegate*<CEngModView*, uint, void>)&EngModViewSetFormat, AfxSig.vw),
        AfxOnCommand(ID_VIEW_REFRESH, (delegate*<CEngModView*, void>)&EngModViewRefresh),
        AfxOnCommand(ID_ENG_CONVERT, (delegate*<CEngModView*, void>)&EngModViewConvertReals),
        AfxOnCommand(ID_ENG_DEFAULTS, (delegate*<CEngModView*, void>)&EngModViewSetDefaults),
        AfxOnCommand(ID_ENG_ACTION, (delegate*<CEngModView*, void>)&EngModViewInvokeAction),
        AfxOnCommand(ID_VIEW_WARNINGS, (delegate*<CEngModView*, void>)&EngModViewToggleWarnings));

    /// <summary>CFinglow2000App: File New.</summary>
    internal static AFX_MSGMAP* AppGetThisMessageMap() => appMap != null ? appMap : appMap = AfxMessageMap(&AfxWndMessageMap,
        AfxOnCommand(ID_FILE_NEW, (delegate*<CFinglow2000App*, void>)&AppOnFileNew));

    /// <summary>
    /// The same for the document: nothing of its own, and everything passes to the base window map.
    /// </summary>
    internal static AFX_MSGMAP* DocGetThisMessageMap() => docMap != null ? docMap : docMap = AfxMessageMap(&AfxWndMessageMap);
}
