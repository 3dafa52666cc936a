internal partial class Module1
{
    /// <summary>
    /// Zeroes the two 32-bit fields at offsets 1172 and 1176 and leaves the rest of the block as it
    /// was. It returns the same pointer, so a caller can chain it after allocation.
    /// </summary>
    internal static unsafe myFileAdmin* InitFileAdmin(myFileAdmin* self)
    {
        *(int*)((nint)self + 1172) = 0;
        *(int*)((nint)self + 1172 + 4) = 0;
        return self;
    }
    
    /// <summary>
    /// Binds each dialog control ID to the CWnd member at the given offset. DDX_Control subclasses
    /// the control the first time it runs, so the members stay bound to live windows from then on.
    /// IDs 1 and 2 are the standard OK and Cancel identifiers. Most members sit 128 bytes apart,
    /// though not in ID order.
    /// </summary>
    internal static unsafe void AdminFilesDoDataExchange(CAdminFiles* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1651, (CWnd*)((nint)self + 808));
        DDX_Control(pDX, 1670, (CWnd*)((nint)self + 952));
        DDX_Control(pDX, 1652, (CWnd*)((nint)self + 1080));
        DDX_Control(pDX, 1679, (CWnd*)((nint)self + 552));
        DDX_Control(pDX, 1671, (CWnd*)((nint)self + 680));
        DDX_Control(pDX, 2, (CWnd*)((nint)self + 424));
        DDX_Control(pDX, 1268, (CWnd*)((nint)self + 296));
        DDX_Control(pDX, 1752, (CWnd*)((nint)self + 168));
    }
    
    internal static unsafe AFX_MSGMAP* AdminFilesGetMessageMap(CAdminFiles* self)
    {
        return AdminFilesGetThisMessageMap();
    }
    
    /// <summary>
    /// Message 78 first goes to ExpandMyTree with its lParam, and the message still reaches
    /// CWnd_WindowProc afterwards. The tree handler therefore adds to the default routing and never
    /// replaces it. All other messages go straight to the base window procedure.
    /// </summary>
    internal static unsafe int AdminFilesWindowProc(CAdminFiles* self, uint message, uint wParam, int lParam)
    {
        if (message == 78U)
        {
            ExpandMyTree((myFileAdmin*)((nint)self + 1384), lParam);
        }

        return CWnd_WindowProc((CWnd*)self, message, wParam, lParam);
    }
    
    /// <summary>
    /// Every list handler here works on the file-admin block embedded at self+1384. ClickList runs
    /// before SetControls, so the controls are set from the selection that ClickList has just
    /// recorded. A result of 0 goes back to the list control.
    /// </summary>
    internal static unsafe void AdminFilesListClick(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        myFileAdmin* admin = (myFileAdmin*)((nint)self + 1384);
        ClickList(admin);
        SetControls(admin);
        *pResult = 0;
    }
    
    /// <summary>
    /// Repeats the single-click steps, then may also confirm the dialog as if OK were pressed.
    /// </summary>
    internal static unsafe void AdminFilesListDoubleClick(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        myFileAdmin* admin = (myFileAdmin*)((nint)self + 1384);
        ClickList(admin);
        SetControls(admin);
        // The 16-bit field at self+1392 lies 8 bytes into the embedded admin block. When that
        // field is zero, SetActionBtn is never called because of the short-circuit. AdminFilesOk
        // runs only when both the field and SetActionBtn are non-zero.
        if (*(ushort*)((nint)self + 1392) != 0 && SetActionBtn(admin) != 0)
        {
            AdminFilesOk(self);
        }

        *pResult = 0;
    }
    
    /// <summary>
    /// Passes the 32-bit value found 60 bytes into the notification block to fAdminTreeChanged as
    /// the changed item.
    /// </summary>
    internal static unsafe void AdminFilesTreeSelChanged(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        fAdminTreeChanged((myFileAdmin*)((nint)self + 1384), *(int*)((nint)pNMHDR + 60));
        *pResult = 0;
    }
    
    internal static unsafe void AdminFilesListRightClick(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        fAdminListRightClick((myFileAdmin*)((nint)self + 1384));
        *pResult = 0;
    }
    
    /// <summary>
    /// BeginWaitCursor and EndWaitCursor bracket the change to the stored files. The same pair wraps both edit-end
    /// handlers, so keep them matched when adding steps.
    /// </summary>
    internal static unsafe void AdminFilesDelete(CAdminFiles* self)
    {
        CCmdTarget_BeginWaitCursor((CCmdTarget*)self);
        fAIndexDelete((myFileAdmin*)((nint)self + 1384));
        CCmdTarget_EndWaitCursor((CCmdTarget*)self);
    }
    
    /// <summary>
    /// Passes the int stored at self+2548 to ActionRename instead of the admin block, so the rename
    /// works from that stored value alone.
    /// </summary>
    internal static unsafe void AdminFilesRename(CAdminFiles* self)
    {
        ActionRename(*(int*)((nint)self + 2548));
    }
    
    /// <summary>
    /// Raises the editing flag at self+1220 before the begin-edit work runs. Whatever
    /// fAdminListEditBegin returns becomes the notification result, so its value decides whether
    /// the label edit goes ahead.
    /// </summary>
    internal static unsafe void AdminFilesListBeginEdit(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *(ushort*)((nint)self + 1220) = 1;
        *pResult = fAdminListEditBegin((myFileAdmin*)((nint)self + 1384), pNMHDR);
    }
    
    /// <summary>
    /// The editing flag at self+1220 is cleared only after fAdminListEditEnd has returned. Code
    /// running inside the edit-end work therefore still sees the flag set to 1.
    /// </summary>
    internal static unsafe void AdminFilesListEndEdit(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        CCmdTarget_BeginWaitCursor((CCmdTarget*)self);
        fAdminListEditEnd((myFileAdmin*)((nint)self + 1384), pNMHDR);
        CCmdTarget_EndWaitCursor((CCmdTarget*)self);
        *(ushort*)((nint)self + 1220) = 0;
        *pResult = 0;
    }
    
    /// <summary>
    /// Unlike the list version, this handler sets no editing flag. The result of
    /// fAdminTreeEditBegin becomes the notification result.
    /// </summary>
    internal static unsafe void AdminFilesTreeBeginEdit(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        *pResult = fAdminTreeEditBegin((myFileAdmin*)((nint)self + 1384));
    }
    
    /// <summary>
    /// Touches no editing flag and always reports 0 to the tree control.
    /// </summary>
    internal static unsafe void AdminFilesTreeEndEdit(CAdminFiles* self, tagNMHDR* pNMHDR, int* pResult)
    {
        CCmdTarget_BeginWaitCursor((CCmdTarget*)self);
        fAdminTreeEditEnd((myFileAdmin*)((nint)self + 1384), pNMHDR);
        CCmdTarget_EndWaitCursor((CCmdTarget*)self);
        *pResult = 0;
    }
    
    /// <summary>
    /// Closes the dialog only when FileAdminOK returns 0. EditEnvOk uses the opposite convention
    /// and closes on a non-zero result, so keep the two tests apart when editing either one.
    /// </summary>
    internal static unsafe void AdminFilesOk(CAdminFiles* self)
    {
        if (FileAdminOK((myFileAdmin*)((nint)self + 1384)) == 0)
        {
            CDialog_OnOK((CDialog*)self);
        }

    }
    
    internal static unsafe void AdminFilesHelp(CAdminFiles* self)
    {
        ActionHelp((myFileAdmin*)((nint)self + 1384));
    }
    
    /// <summary>
    /// The template ID is cut to its low 16 bits before CDialog_Create. For example, 0x10065
    /// becomes 0x65.
    /// </summary>
    internal static unsafe int CreateDialog(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
    {
        return CDialog_Create(self, (ushort)nIDTemplate, pParentWnd);
    }
    
    /// <summary>
    /// Ignores its arguments and hands the current message to default processing through
    /// CWnd_Default. The other handlers below that call only CWnd_Default behave the same way.
    /// </summary>
    internal static unsafe int WndOnNcHitTest(CWnd* self, CPoint point)
    {
        return CWnd_Default(self);
    }
    
    internal static unsafe int RectPtInRect(CRect* self, tagPOINT point)
    {
        return PtInRect((tagRECT*)self, point);
    }
    
    /// <summary>
    /// Like most wrappers here, this reads the window handle from offset 32 of the CWnd. A null
    /// self is not checked, unlike WndGetSafeHwnd.
    /// </summary>
    internal static unsafe void WndScreenToClient(CWnd* self, tagPOINT* lpPoint)
    {
        ScreenToClient((HWND__*)*(int*)((nint)self + 32), lpPoint);
    }
    
    internal static unsafe tagRECT* RectToTagRect(CRect* self)
    {
        return (tagRECT*)self;
    }
    
    /// <summary>
    /// Reads the device-context handle from offset 4 of the CDC and passes the rest to
    /// DrawFrameControl unchanged.
    /// </summary>
    internal static unsafe int DcDrawFrameControl(CDC* self, tagRECT* lpRect, uint nType, uint nState)
    {
        return DrawFrameControl((HDC__*)*(int*)((nint)self + 4), lpRect, nType, nState);
    }
    
    internal static unsafe int WndOnEraseBkgnd(CWnd* self, CDC* pDC)
    {
        return CWnd_Default(self);
    }
    
    internal static unsafe void WndOnSize(CWnd* self, uint nType, int cx, int cy)
    {
        CWnd_Default(self);
    }
    
    internal static unsafe void WndInvalidateRect(CWnd* self, tagRECT* lpRect, int bErase)
    {
        InvalidateRect((HWND__*)*(int*)((nint)self + 32), lpRect, bErase);
    }
    
    /// <summary>
    /// Sets left, top, right and bottom, the four ints at offsets 0, 4, 8 and 12, to zero.
    /// </summary>
    internal static unsafe CRect* RectInit(CRect* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
        return self;
    }
    
    /// <summary>
    /// Gives a null handle for a null self instead of dereferencing it. Any other self yields the
    /// handle stored at offset 32.
    /// </summary>
    internal static unsafe HWND__* WndGetSafeHwnd(CWnd* self)
    {
        int handle;
        if (self == null)
        {
            handle = 0;
        }
        else
        {
            handle = *(int*)((nint)self + 32);
        }

        return (HWND__*)handle;
    }
    
    /// <summary>
    /// Reads the application pointer from offset 4 of the current module state, so the result
    /// depends on which module state is active.
    /// </summary>
    internal static unsafe CWinApp* AfxGetApp()
    {
        return (CWinApp*)*(int*)((nint)AfxGetModuleState() + 4);
    }
    
    /// <summary>
    /// Cuts the ID to 16 bits and asks AfxFindResourceHandle for the module that holds it,
    /// searching with resource type 14. AppLoadCursor searches with type 12, so each lookup finds
    /// the module that holds its own kind of resource.
    /// </summary>
    internal static unsafe HICON__* AppLoadIcon(CWinApp* self, uint nIDResource)
    {
        ushort resourceId = (ushort)nIDResource;
        return LoadIconW(AfxFindResourceHandle(resourceId, 14), resourceId);
    }
    
    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageA(hWnd, Msg, wParam, lParam);
    }
    
    /// <summary>
    /// Sends message 128 with bBigIcon as wParam and the icon handle as lParam. The message result
    /// is returned as the icon handle the window had before.
    /// </summary>
    internal static unsafe HICON__* WndSetIcon(CWnd* self, HICON__* hIcon, int bBigIcon)
    {
        return (HICON__*)SendMessageA((HWND__*)*(int*)((nint)self + 32), 128U, (uint)bBigIcon, (int)hIcon);
    }
    
    internal static unsafe CSize* SizeInit(CSize* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    
    internal static unsafe void DeleteObjectMemory(void* p)
    {
        delete(p);
    }
    
    /// <summary>
    /// Empty body, as are AssertValid, Dump and WndDoDataExchange below, so calling these has no
    /// effect.
    /// </summary>
    internal static unsafe void ObjectSerialize(CObject* self, CArchive* ar)
    {
    }
    
    internal static unsafe void ObjectAssertValid(CObject* self)
    {
    }
    
    internal static unsafe void ObjectDump(CObject* self, CDumpContext* dc)
    {
    }
    
    internal static unsafe void WndDoDataExchange(CWnd* self, CDataExchange* pDX)
    {
    }
    
    internal static unsafe void WndDisable(CWnd* self)
    {
        EnableWindow((HWND__*)*(int*)((nint)self + 32), 0);
    }
    
    internal static unsafe void WndEnable(CWnd* self)
    {
        EnableWindow((HWND__*)*(int*)((nint)self + 32), 1);
    }
    
    /// <summary>
    /// Links the list control at self+4616 and ten more controls to their member CWnd objects,
    /// which sit 128 bytes apart. UserDataInitHeader later reads the list at the same offset, so
    /// that link has to exist first.
    /// </summary>
    internal static unsafe void UserDataDoDataExchange(CDlgUserData* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1720, (CWnd*)((nint)self + 4616));
        DDX_Control(pDX, 1734, (CWnd*)((nint)self + 5000));
        DDX_Control(pDX, 1735, (CWnd*)((nint)self + 5128));
        DDX_Control(pDX, 1740, (CWnd*)((nint)self + 5256));
        DDX_Control(pDX, 1, (CWnd*)((nint)self + 4744));
        DDX_Control(pDX, 1742, (CWnd*)((nint)self + 4872));
        DDX_Control(pDX, 1731, (CWnd*)((nint)self + 5384));
        DDX_Control(pDX, 1732, (CWnd*)((nint)self + 5512));
        DDX_Control(pDX, 1728, (CWnd*)((nint)self + 5640));
        DDX_Control(pDX, 1729, (CWnd*)((nint)self + 5768));
        DDX_Control(pDX, 1727, (CWnd*)((nint)self + 5896));
    }
    
    internal static unsafe AFX_MSGMAP* UserDataGetMessageMap(CDlgUserData* self)
    {
        return UserDataGetThisMessageMap();
    }
    
    /// <summary>
    /// Takes over the list's header window and prepares owner drawing for it. A list without a
    /// header gives a null handle, which is still passed to CWnd_SubclassWindow.
    /// </summary>
    internal static unsafe void UserDataInitHeader(CDlgUserData* self)
    {
        HeaderData* header;
        HWND__* headerHandle;
        CWnd* headerWnd;
        CListCtrl* list = (CListCtrl*)((nint)self + 4616);
        headerWnd = (CWnd*)CListCtrl_GetHeaderCtrl(list);
        if (headerWnd == null)
        {
            headerHandle = null;
        }
        else
        {
            headerHandle = (HWND__*)*(int*)((nint)headerWnd + 32);
        }

        // The header is subclassed onto the CWnd at self+6024 before SetHeaderInit and
        // SetHeaderOwnerDraw work on the header data at self+6152.
        CWnd_SubclassWindow((CWnd*)((nint)self + 6024), headerHandle);
        header = (HeaderData*)((nint)self + 6152);
        SetHeaderInit(header, list, 0, 0, 0);
        SetHeaderOwnerDraw(header);
    }
    
    /// <summary>
    /// Releases the image list identified by the int at self+168 before the base OnDestroy runs.
    /// </summary>
    internal static unsafe void UserDataOnDestroy(CDlgUserData* self)
    {
        ListCtrlImageListDel(*(int*)((nint)self + 168));
        CWnd_OnDestroy((CWnd*)self);
    }
    
    /// <summary>
    /// Links ten controls, including the standard OK (1) and Cancel (2) buttons, to members spaced
    /// 128 bytes apart from self+728.
    /// </summary>
    internal static unsafe void EditEnvDoDataExchange(CEditEnvDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1, (CWnd*)((nint)self + 728));
        DDX_Control(pDX, 2, (CWnd*)((nint)self + 856));
        DDX_Control(pDX, 1826, (CWnd*)((nint)self + 984));
        DDX_Control(pDX, 1827, (CWnd*)((nint)self + 1240));
        DDX_Control(pDX, 1828, (CWnd*)((nint)self + 1368));
        DDX_Control(pDX, 1833, (CWnd*)((nint)self + 1112));
        DDX_Control(pDX, 1829, (CWnd*)((nint)self + 1496));
        DDX_Control(pDX, 1830, (CWnd*)((nint)self + 1752));
        DDX_Control(pDX, 1831, (CWnd*)((nint)self + 1880));
        DDX_Control(pDX, 1832, (CWnd*)((nint)self + 1624));
    }
    
    internal static unsafe AFX_MSGMAP* EditEnvGetMessageMap(CEditEnvDlg* self)
    {
        return EditEnvGetThisMessageMap();
    }
    
    /// <summary>
    /// Closes the dialog only when clickEnvOkBtn on the environment data at self+168 returns
    /// non-zero. On zero the dialog stays open.
    /// </summary>
    internal static unsafe void EditEnvOk(CEditEnvDlg* self)
    {
        if (clickEnvOkBtn((StdEnvData*)((nint)self + 168)) != 0)
        {
            CDialog_OnOK((CDialog*)self);
        }

    }
    
    /// <summary>
    /// Links four controls, including OK and Cancel, to the members from self+168 to self+552.
    /// </summary>
    internal static unsafe void EditPropsDoDataExchange(CEditProps* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1673, (CWnd*)((nint)self + 424));
        DDX_Control(pDX, 1, (CWnd*)((nint)self + 296));
        DDX_Control(pDX, 2, (CWnd*)((nint)self + 168));
        DDX_Control(pDX, 1264, (CWnd*)((nint)self + 552));
    }
    
    internal static unsafe AFX_MSGMAP* EditPropsGetMessageMap(CEditProps* self)
    {
        return EditPropsGetThisMessageMap();
    }
    
    /// <summary>
    /// Each combo, edit, tree and tooltip wrapper below sends one fixed message to the handle at
    /// offset 32. The SendMessageA result is returned, or discarded when the wrapper returns void.
    /// </summary>
    internal static unsafe int ComboGetCurSel(CComboBox* self)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), 327U, 0U, 0);
    }
    
    internal static unsafe int ComboSetCurSel(CComboBox* self, int nSelect)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), 334U, (uint)nSelect, 0);
    }
    
    internal static unsafe int ComboAddString(CComboBox* self, sbyte* lpszString)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), 323U, 0U, (int)lpszString);
    }
    
    /// <summary>
    /// Frees the string whose pointer sits at offset 0 with SysFreeString, which does nothing for a
    /// null pointer.
    /// </summary>
    internal static unsafe void FreeStringDispId(ATL.CComTypeInfoHolder.stringdispid* self)
    {
        SysFreeString((char*)*(int*)self);
    }
    
    /// <summary>
    /// The cookie at offset 40 must still hold the unadvised marker 0xFEFEFEFE. Advising a second
    /// time throws E_FAIL, and nothing is connected. On success, AtlAdvise writes the real cookie there.
    /// </summary>
    internal static unsafe int DispEventAdvise(ATL._IDispEvent* self, IUnknown* pUnk, _GUID* piid)
    {
        ATL._IDispEvent* cookie = (ATL._IDispEvent*)((nint)self + 40);
        if (*(int*)cookie != -16843010)
        {
            ThrowComException(-2147467259);
        }

        return AtlAdvise(pUnk, (IUnknown*)self, piid, (uint*)cookie);
    }
    
    /// <summary>
    /// A negative HRESULT has the failure bit set, so only those reach _com_issue_error. Zero and
    /// positive success codes pass through silently.
    /// </summary>
    internal static void CheckHResult(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }

    }
    
    /// <summary>
    /// VariantInit must come first, because VariantCopy clears the destination before copying and
    /// would otherwise clear uninitialized memory. A failed copy is raised through _com_issue_error
    /// instead of being returned.
    /// </summary>
    internal static unsafe _variant_t* VariantCopyConstruct(_variant_t* self, _variant_t* varSrc)
    {
        VariantInit((tagVARIANT*)self);
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0)
        {
            _com_issue_error(hr);
        }

        return self;
    }
    
    /// <summary>
    /// Only the first int is zeroed. This and InitNozzlePtr leave any other bytes as they were.
    /// </summary>
    internal static unsafe MyNozPro* InitNozPro(MyNozPro* self)
    {
        *(int*)self = 0;
        return self;
    }
    
    internal static unsafe INozzlePROPtr* InitNozzlePtr(INozzlePROPtr* self)
    {
        *(int*)self = 0;
        return self;
    }
    
    /// <summary>
    /// Allocates a 50928-byte block and builds the view in place. When the allocation returns null,
    /// the method returns null without constructing anything.
    /// </summary>
    internal static unsafe CObject* CreateEngModView()
    {
        CEngModView* memory = (CEngModView*)@new(50928U);
        bool constructed = false;
        CEngModView* view;
        try
        {
            // Both branches set constructed, so the finally block frees memory only when
            // EngModViewConstruct throws before that flag is set.
            if (memory != null)
            {
                view = EngModViewConstruct(memory);
                constructed = true;
            }
            else
            {
                view = (CEngModView*)0;
                constructed = true;
            }
        }
        finally
        {
            // Here the constructor has thrown, so the raw block goes back through
            // DeleteObjectMemory while the exception keeps unwinding.
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&DeleteObjectMemory), memory);
            }
        }

        return (CObject*)view;
    }
    
    internal static unsafe CRuntimeClass* EngModViewGetBaseClass()
    {
        return CFormView_GetThisClass();
    }
    
    /// <summary>
    /// Nothing of its own is released; destruction is handed entirely to the base tree control.
    /// </summary>
    internal static unsafe void MyTreeCtrlDestruct(CMyTreeCtrl* self)
    {
        CTreeCtrl_Destruct((CTreeCtrl*)self);
    }
    
    internal static unsafe AFX_MSGMAP* EngModViewGetMessageMap(CEngModView* self)
    {
        return EngModViewGetThisMessageMap();
    }
    
    /// <summary>
    /// Completes the nozzle run with wParam, then calls EngModViewRunFinished with 1. Returning 0 is the message
    /// result.
    /// </summary>
    internal static unsafe int EngModViewNozProFinished(CEngModView* self, uint wParam, int lParam)
    {
        FinishNozPro((MyNozPro*)((nint)self + 39992), wParam);
        EngModViewRunFinished(self, 1);
        return 0;
    }
    
    /// <summary>
    /// Starts the nozzle run on the block at self+39992, the same block EngModViewNozProFinished
    /// completes, and returns 0 as the message result.
    /// </summary>
    internal static unsafe int EngModViewNozProStart(CEngModView* self, uint wParam, int lParam)
    {
        StartNozPro((MyNozPro*)((nint)self + 39992));
        return 0;
    }
    
    internal static unsafe void EngModViewHandleCommand(CEngModView* self, uint wParam)
    {
        EngModViewOnCommand(self, wParam);
    }
    
    /// <summary>
    /// Stores the format at self+748, then redraws the tag 4 and tag 8 cells of the line whose
    /// number is at self+340. Both redraws run after the store, so they paint with the new format.
    /// </summary>
    internal static unsafe void EngModViewSetFormat(CEngModView* self, uint wParam)
    {
        *(int*)((nint)self + 748) = (int)wParam;
        EngModViewRedrawCell(self, *(ushort*)((nint)self + 340), 0, 4);
        EngModViewRedrawCell(self, *(ushort*)((nint)self + 340), 0, 8);
    }
    
    /// <summary>
    /// Looks for at most one open editor on the line and destroys the first visible one it finds.
    /// It returns 1 when none was visible and 0 after closing one.
    /// </summary>
    internal static unsafe ushort EngModViewCloseOpenEditor(CEngModView* self, ushort nLineNo)
    {
        CEngModView* row;
        ushort noneOpen = 1;
        // The 1024-byte stride is eight 128-byte cells, so this checks column 0 of the line's
        // grid, the same handle RedrawCell uses for tag 2. For nLineNo = 2, it checks the handle
        // at self+16144 and destroys the CWnd at self+16112.
        CEngModView* line = (CEngModView*)((nint)self + nLineNo * 1024);
        if (IsWindowVisible((HWND__*)*(int*)((nint)line + 14096)) != 0)
        {
            CWnd_DestroyWindow((CWnd*)((nint)line + 14064));
            noneOpen = 0;
        }
        else
        {
            row = (CEngModView*)((nint)self + nLineNo * 128);
            if (IsWindowVisible((HWND__*)*(int*)((nint)row + 11024)) != 0)
            {
                CWnd_DestroyWindow((CWnd*)((nint)row + 10992));
                noneOpen = 0;
            }
            else if (IsWindowVisible((HWND__*)*(int*)((nint)row + 7952)) != 0)
            {
                CWnd_DestroyWindow((CWnd*)((nint)row + 7920));
                noneOpen = 0;
            }
        }

        return noneOpen;
    }
    
    /// <summary>
    /// Each tag selects one window array: tags 1, 4, 8 and 16 index by line with a 128-byte stride,
    /// and tag 2 adds mCol within the line's eight cells. All tags redraw with the same flags.
    /// </summary>
    internal static unsafe void EngModViewRedrawCell(CEngModView* self, ushort vLineNo, ushort mCol, ushort tagType)
    {
        switch (tagType)
        {
            case 1:
                RedrawWindow((HWND__*)*(int*)((nint)self + vLineNo * 128 + 11024), null, null, 1025U);
                return;
            case 2:
                RedrawWindow((HWND__*)*(int*)((nint)self + (vLineNo * 8 + mCol) * 128 + 14096), null, null, 1025U);
                return;
            case 4:
                RedrawWindow((HWND__*)*(int*)((nint)self + vLineNo * 128 + 1808), null, null, 1025U);
                return;
            case 8:
                RedrawWindow((HWND__*)*(int*)((nint)self + vLineNo * 128 + 4880), null, null, 1025U);
                return;
            case 16:
                RedrawWindow((HWND__*)*(int*)((nint)self + vLineNo * 128 + 7952), null, null, 1025U);
                return;
        }

        // Any tag other than 1, 2, 4, 8 or 16 falls through to StatusFylNFG(14, 512), and nothing
        // is redrawn.
        StatusFylNFG(14, 512);
    }
    
    /// <summary>
    /// Stores the client-area rectangles of the eight column-0 cell windows, indexed by column from
    /// 0 to 7.
    /// </summary>
    internal static unsafe void EngModViewGetColumnRects(CEngModView* self)
    {
        ushort column = 0;
        do
        {
            // Rectangles are 16 bytes each, starting at self+208. Column 7 lands at self+320, and
            // its rectangle ends at self+336.
            tagRECT* rect = (tagRECT*)((nint)self + (column + 13) * 16);
            GetWindowRect((HWND__*)*(int*)((nint)self + column * 128 + 14096), rect);
            CWnd_ScreenToClient((CWnd*)self, rect);
            column = (ushort)(column + 1U);
        }
        while (column < 8U);
    }
    
    /// <summary>
    /// Raises the count at self+346 up to the limit at self+336, and the count at self+344 up to
    /// m_MaxAcol. It returns 1 if either moved. For example, with 3 of 3 and 0 of 2, only the
    /// second count moves, to 1, and the result is 1.
    /// </summary>
    internal static unsafe ushort EngModViewIncrementCounts(CEngModView* self, ushort m_MaxAcol)
    {
        ushort changed = 0;
        ushort columnCount;
        ushort lineCount = *(ushort*)((nint)self + 346);
        if (lineCount < *(ushort*)((nint)self + 336))
        {
            *(ushort*)((nint)self + 346) = (ushort)(lineCount + 1);
            changed = 1;
        }

        columnCount = *(ushort*)((nint)self + 344);
        if (columnCount < m_MaxAcol)
        {
            *(ushort*)((nint)self + 344) = (ushort)(columnCount + 1);
            changed = 1;
        }

        return changed;
    }
    
    /// <summary>
    /// Lowers both counts by one but stops each at 0, so an unsigned count never wraps. It returns
    /// 1 if either count moved and 0 when both were already 0.
    /// </summary>
    internal static unsafe ushort EngModViewDecrementCounts(CEngModView* self)
    {
        ushort changed = 0;
        ushort columnCount;
        ushort lineCount = *(ushort*)((nint)self + 346);
        if (lineCount != 0)
        {
            *(ushort*)((nint)self + 346) = (ushort)(lineCount - 1);
            changed = 1;
        }

        columnCount = *(ushort*)((nint)self + 344);
        if (columnCount != 0)
        {
            *(ushort*)((nint)self + 344) = (ushort)(columnCount - 1);
            changed = 1;
        }

        return changed;
    }
    
    /// <summary>
    /// Layout runs before ShowValues, so the values are shown in the controls as just laid out.
    /// </summary>
    internal static unsafe void EngModViewRefresh(CEngModView* self)
    {
        EngModViewLayOut(self);
        EngModViewShowValues(self, 1);
    }
    
    /// <summary>
    /// EngModViewShowValues runs only when EngModViewStoreValues succeeds and ConvertEngReals reports a change. The &amp;&amp; order
    /// means ConvertEngReals is never reached when EngModViewStoreValues returns 0.
    /// </summary>
    internal static unsafe void EngModViewConvertReals(CEngModView* self)
    {
        if (EngModViewStoreValues(self) != 0 && ConvertEngReals() != 0)
        {
            SetStatusAndMenuF2D(15u, 0);
            EngModViewShowValues(self, 1);
        }

    }
    
    /// <summary>
    /// SetDefaults runs first, so the warning page update and EngModViewReload both see the new defaults.
    /// </summary>
    internal static unsafe void EngModViewSetDefaults(CEngModView* self)
    {
        SetDefaults();
        WarnPageShowWarnings(nWarnPage, 0, 1);
        EngModViewReload(self);
    }
    
    /// <summary>
    /// Only forwards to EngModViewStartRun.
    /// </summary>
    internal static unsafe void EngModViewInvokeAction(CEngModView* self)
    {
        EngModViewStartRun(self);
    }
    
    /// <summary>
    /// Flips the global warning page: a hidden page gets state 5 to show it, and a visible one gets
    /// 0 to hide it. The page handle comes from offset 32 of nWarnPage.
    /// </summary>
    internal static unsafe void EngModViewToggleWarnings(CEngModView* self)
    {
        int showState;
        if (IsWindowVisible((HWND__*)*(int*)((nint)nWarnPage + 32)) == 0)
        {
            showState = 5;
        }
        else
        {
            showState = 0;
        }

        CWnd_ShowWindow((CWnd*)nWarnPage, showState);
    }
    
    internal static unsafe int EngModViewWindowProc(CEngModView* self, uint message, uint wParam, int lParam)
    {
        return CWnd_WindowProc((CWnd*)self, message, wParam, lParam);
    }
    
    /// <summary>
    /// These four dispatch stubs return the HRESULT E_NOTIMPL, so no type information or name
    /// lookup is offered.
    /// </summary>
    internal static unsafe int EventGetFuncInfoFromId(ATL.IDispEventSimpleImpl* self, _GUID* iid, int dispid, uint lcid, ATL._ATL_FUNC_INFO* info)
    {
        return -2147467263;
    }
    
    internal static unsafe int EventGetIDsOfNames(ATL.IDispEventSimpleImpl* self, _GUID* riid, char** names, uint cNames, uint lcid, int* dispIds)
    {
        return -2147467263;
    }
    
    internal static unsafe int EventGetTypeInfo(ATL.IDispEventSimpleImpl* self, uint index, uint lcid, ITypeInfo** typeInfo)
    {
        return -2147467263;
    }
    
    internal static unsafe int EventGetTypeInfoCount(ATL.IDispEventSimpleImpl* self, uint* count)
    {
        return -2147467263;
    }
    
    /// <summary>
    /// AddRef and EventRelease always return 1 and change nothing, so COM reference counting never
    /// frees this object.
    /// </summary>
    internal static unsafe uint EventAddRef(ATL.IDispEventSimpleImpl* self)
    {
        return 1U;
    }
    
    internal static unsafe uint EventRelease(ATL.IDispEventSimpleImpl* self)
    {
        return 1U;
    }
    
    /// <summary>
    /// Any non-zero argument raises E_POINTER through _com_issue_error. Otherwise it reports
    /// whether the stored interface pointer at offset 0 is non-zero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NozzlePtrNotEqualsNull(INozzlePROPtr* self, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        int notNull;
        if (*(int*)self == 0)
        {
            notNull = 0;
        }
        else
        {
            notNull = 1;
        }

        return (byte)notNull != 0;
    }
    
    /// <summary>
    /// Returns the raw stored pointer without adding a reference.
    /// </summary>
    internal static unsafe FEMANAGERLib.INozzlePRO* NozzlePtrGet(INozzlePROPtr* self)
    {
        return (FEMANAGERLib.INozzlePRO*)*(int*)self;
    }
    
    internal static unsafe int FormViewAccHitTest(CFormView* self, int xLeft, int yTop, tagVARIANT* pvarChild)
    {
        return CWnd_GetAccessibilityHitTest((CWnd*)self, xLeft, yTop, pvarChild);
    }
    
    /// <summary>
    /// Passes the arguments on with varChild moved to the front, the order
    /// CWnd_GetAccessibilityLocation takes.
    /// </summary>
    internal static unsafe int FormViewAccLocation(CFormView* self, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight, tagVARIANT varChild)
    {
        return CWnd_GetAccessibilityLocation((CWnd*)self, varChild, pxLeft, pyTop, pcxWidth, pcyHeight);
    }
    
    internal static unsafe int FormViewGetAccName(CFormView* self, tagVARIANT varChild, char** pszName)
    {
        return CWnd_GetAccessibleName((CWnd*)self, varChild, pszName);
    }
    
    internal static unsafe int FormViewGetAccChild(CFormView* self, tagVARIANT varChild, IDispatch** ppdispChild)
    {
        return CWnd_GetAccessibleChild((CWnd*)self, varChild, ppdispChild);
    }
    
    /// <summary>
    /// Always returns S_OK. The count is whatever CWnd_GetAccessibleChildCount reports.
    /// </summary>
    internal static unsafe int FormViewGetAccChildCount(CFormView* self, int* pcountChildren)
    {
        *pcountChildren = CWnd_GetAccessibleChildCount((CWnd*)self);
        return 0;
    }
    
    internal static unsafe void ObjectEmptyHandler(CObject* self)
    {
    }
    
    /// <summary>
    /// Reads the resource handle from offset 12 of the current module state, unlike AfxGetApp,
    /// which reads offset 4.
    /// </summary>
    internal static unsafe HINSTANCE__* AfxGetResourceHandle()
    {
        return (HINSTANCE__*)*(int*)((nint)AfxGetModuleState() + 12);
    }
    
    internal static unsafe void WndOnMouseDefault(CWnd* self, uint nFlags, CPoint point)
    {
        CWnd_Default(self);
    }
    
    internal static unsafe int WndReleaseDC(CWnd* self, CDC* pDC)
    {
        return ReleaseDC((HWND__*)*(int*)((nint)self + 32), (HDC__*)*(int*)((nint)pDC + 4));
    }
    
    internal static unsafe void WndOnButtonDefault(CWnd* self, uint nFlags, CPoint point)
    {
        CWnd_Default(self);
    }
    
    /// <summary>
    /// Resolves the module with resource type 12, then returns the handle from LoadCursorW typed as
    /// an icon handle.
    /// </summary>
    internal static unsafe HICON__* AppLoadCursor(CWinApp* self, uint nIDResource)
    {
        ushort resourceId = (ushort)nIDResource;
        return LoadCursorW(AfxFindResourceHandle(resourceId, 12), resourceId);
    }
    
    /// <summary>
    /// SetCapture returns the window that had capture before, and that is what is wrapped as a
    /// CWnd.
    /// </summary>
    internal static unsafe CWnd* WndSetCapture(CWnd* self)
    {
        return CWnd_FromHandle(SetCapture((HWND__*)*(int*)((nint)self + 32)));
    }
    
    internal static unsafe _TREEITEM* TreeGetSelectedItem(CTreeCtrl* self)
    {
        return (_TREEITEM*)SendMessageA((HWND__*)*(int*)((nint)self + 32), 4362U, 9U, 0);
    }
    
    internal static unsafe CPoint* PointInit(CPoint* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    
    /// <summary>
    /// WndSendMessageDirect below has the same body, so both send synchronously through
    /// SendMessageA.
    /// </summary>
    internal static unsafe int WndSendMessage(CWnd* self, uint message, uint wParam, int lParam)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), message, wParam, lParam);
    }
    
    internal static unsafe int WndSendMessageDirect(CWnd* self, uint message, uint wParam, int lParam)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), message, wParam, lParam);
    }
    
    internal static unsafe uint ComboGetItemData(CComboBox* self, int nIndex)
    {
        return (uint)SendMessageA((HWND__*)*(int*)((nint)self + 32), 336U, (uint)nIndex, 0);
    }
    
    internal static unsafe void EditLimitText(CEdit* self, uint nMax)
    {
        SendMessageA((HWND__*)*(int*)((nint)self + 32), 197U, nMax, 0);
    }
    
    /// <summary>
    /// A null GDI object gives a null handle; otherwise the handle is read from offset 4.
    /// </summary>
    internal static unsafe void* GdiGetSafeHandle(CGdiObject* self)
    {
        int handle;
        if (self == null)
        {
            handle = 0;
        }
        else
        {
            handle = *(int*)((nint)self + 4);
        }

        return (void*)handle;
    }
    
    /// <summary>
    /// A null region becomes a null HRGN. Otherwise the region handle comes from offset 4 of the
    /// CRgn.
    /// </summary>
    internal static unsafe int WndRedrawWindow(CWnd* self, tagRECT* lpRectUpdate, CRgn* prgnUpdate, uint flags)
    {
        void* region;
        if (prgnUpdate == null)
        {
            region = null;
        }
        else
        {
            region = (void*)*(int*)((nint)prgnUpdate + 4);
        }

        return RedrawWindow((HWND__*)*(int*)((nint)self + 32), lpRectUpdate, (HRGN__*)region, flags);
    }
    
    internal static unsafe int WndIsVisible(CWnd* self)
    {
        return IsWindowVisible((HWND__*)*(int*)((nint)self + 32));
    }
    
    internal static unsafe int EditSetReadOnly(CEdit* self, int bReadOnly)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), 207U, (uint)bReadOnly, 0);
    }
    
    internal static unsafe int TreeSelect(CTreeCtrl* self, _TREEITEM* hItem, uint nCode)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), 4363U, nCode, (int)hItem);
    }
    
    internal static unsafe void ToolTipRelayEvent(CToolTipCtrl* self, tagMSG* lpMsg)
    {
        SendMessageA((HWND__*)*(int*)((nint)self + 32), 1031U, 0U, (int)lpMsg);
    }
    
    internal static unsafe int GetClassName(HWND__* hWnd, sbyte* lpClassName, int nMaxCount)
    {
        return GetClassNameA(hWnd, lpClassName, nMaxCount);
    }
    
    internal static unsafe void EditSetModify(CEdit* self, int bModified)
    {
        SendMessageA((HWND__*)*(int*)((nint)self + 32), 185U, (uint)bModified, 0);
    }
    
    internal static unsafe int EditGetModify(CEdit* self)
    {
        return SendMessageA((HWND__*)*(int*)((nint)self + 32), 184U, 0U, 0);
    }
    
    /// <summary>
    /// Right minus left, so left 10 and right 50 give 40. A rectangle with right below left gives a
    /// negative width.
    /// </summary>
    internal static unsafe int RectWidth(CRect* self)
    {
        return *(int*)((nint)self + 8) - *(int*)self;
    }
    
    internal static unsafe void ComboGetDroppedRect(CComboBox* self, tagRECT* lprect)
    {
        SendMessageA((HWND__*)*(int*)((nint)self + 32), 338U, 0U, (int)lprect);
    }
    
    /// <summary>
    /// The lower bound goes in the low word and the upper bound in the high word of lParam. For 0
    /// and 100 that is 6553600. The ushort casts keep a negative lower bound from sign-extending
    /// into the high word.
    /// </summary>
    internal static unsafe void ProgressSetRange(CProgressCtrl* self, short nLower, short nUpper)
    {
        SendMessageA((HWND__*)*(int*)((nint)self + 32), 1025U, 0U, (ushort)nUpper << 16 | (ushort)nLower);
    }
    
    /// <summary>
    /// Bottom minus top, read from offsets 12 and 4.
    /// </summary>
    internal static unsafe int RectHeight(CRect* self)
    {
        return *(int*)((nint)self + 12) - *(int*)((nint)self + 4);
    }
    
    internal static unsafe void WndGetWindowRect(CWnd* self, tagRECT* lpRect)
    {
        GetWindowRect((HWND__*)*(int*)((nint)self + 32), lpRect);
    }
    
    internal static unsafe void ToolTipSetMargin(CToolTipCtrl* self, tagRECT* lprc)
    {
        SendMessageA((HWND__*)*(int*)((nint)self + 32), 1050U, 0U, (int)lprc);
    }
    
    /// <summary>
    /// Stores the four edges in the order left, top, right, bottom, the layout RectWidth and
    /// RectHeight read back.
    /// </summary>
    internal static unsafe CRect* RectInit(CRect* self, int l, int t, int r, int b)
    {
        *(int*)self = l;
        *(int*)((nint)self + 4) = t;
        *(int*)((nint)self + 8) = r;
        *(int*)((nint)self + 12) = b;
        return self;
    }
    
    /// <summary>
    /// Uses the same message number 1025 as ProgressSetRange, which means something else to a
    /// tooltip control. The number alone does not show which control is being driven.
    /// </summary>
    internal static unsafe void ToolTipActivate(CToolTipCtrl* self, int bActivate)
    {
        SendMessageA((HWND__*)*(int*)((nint)self + 32), 1025U, (uint)bActivate, 0);
    }
    
    internal static unsafe void* AllocateMemory(uint nSize)
    {
        return @new(nSize);
    }
    
    /// <summary>
    /// Compares all 16 bytes and reduces the memcmp result to 1 for equal and 0 otherwise.
    /// </summary>
    internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        return memcmp(rguid1, rguid2, 16U) == 0 ? 1 : 0;
    }
    
    internal static unsafe int ComVariantClear(ATL.CComVariant* self)
    {
        return VariantClear((tagVARIANT*)self);
    }
    
    /// <summary>
    /// Clears the variant and discards the HRESULT that ComVariantClear would return.
    /// </summary>
    internal static unsafe void ComVariantDestruct(ATL.CComVariant* self)
    {
        VariantClear((tagVARIANT*)self);
    }
    
    /// <summary>
    /// The memset zeroes all 16 bytes, the reserved words included, before VariantInit marks the
    /// variant empty.
    /// </summary>
    internal static unsafe ATL.CComVariant* ComVariantInit(ATL.CComVariant* self)
    {
        memset(self, 0, 16U);
        VariantInit((tagVARIANT*)self);
        return self;
    }
    
    /// <summary>
    /// Each overload sets the stored interface pointer to null, so the wrapper starts out holding
    /// no interface.
    /// </summary>
    internal static unsafe ATL.CComPtrBase_IConnectionPointContainer* InitComPtr(ATL.CComPtrBase_IConnectionPointContainer* self)
    {
        *(int*)self = 0;
        return self;
    }
    
    internal static unsafe ATL.CComPtr_IConnectionPointContainer* InitComPtr(ATL.CComPtr_IConnectionPointContainer* self)
    {
        *(int*)self = 0;
        return self;
    }
    
    internal static unsafe ATL.CComPtrBase_IConnectionPoint* InitComPtr(ATL.CComPtrBase_IConnectionPoint* self)
    {
        *(int*)self = 0;
        return self;
    }
    
    internal static unsafe ATL.CComPtr_IConnectionPoint* InitComPtr(ATL.CComPtr_IConnectionPoint* self)
    {
        *(int*)self = 0;
        return self;
    }
    
    /// <summary>
    /// Returns the address of the pointer slot, so a call can write an interface into it directly.
    /// </summary>
    internal static unsafe IConnectionPointContainer** ContainerPtrAddress(ATL.CComPtrBase_IConnectionPointContainer* self)
    {
        return (IConnectionPointContainer**)self;
    }
    
    /// <summary>
    /// Reads the stored pointer out without adding a reference. ConnectionPointPtrGet does the same
    /// for the connection point.
    /// </summary>
    internal static unsafe ATL._NoAddRefReleaseOnCComPtr_IConnectionPointContainer* ContainerPtrGet(ATL.CComPtrBase_IConnectionPointContainer* self)
    {
        return (ATL._NoAddRefReleaseOnCComPtr_IConnectionPointContainer*)*(int*)self;
    }
    
    internal static unsafe IConnectionPoint** ConnectionPointPtrAddress(ATL.CComPtrBase_IConnectionPoint* self)
    {
        return (IConnectionPoint**)self;
    }
    
    internal static unsafe ATL._NoAddRefReleaseOnCComPtr_IConnectionPoint* ConnectionPointPtrGet(ATL.CComPtrBase_IConnectionPoint* self)
    {
        return (ATL._NoAddRefReleaseOnCComPtr_IConnectionPoint*)*(int*)self;
    }
    
    internal static unsafe void ComBstrFree(ATL.CComBSTR* self)
    {
        SysFreeString((char*)*(int*)self);
    }
    
    /// <summary>
    /// Compares the four 32-bit words of the GUID with fixed constants and returns 1 only when all
    /// four match.
    /// </summary>
    internal static unsafe int IsUnknownGuid(_GUID* rguid1)
    {
        int isUnknown;
        if (*(int*)rguid1 == 0 && *(int*)((nint)rguid1 + 4) == 0 && *(int*)((nint)rguid1 + 8) == 192 && *(int*)((nint)rguid1 + 12) == 1174405120)
        {
            isUnknown = 1;
        }
        else
        {
            isUnknown = 0;
        }

        return isUnknown;
    }
    
    /// <summary>
    /// Compares the GUIDs as four 32-bit words. It gives the same answer as IsEqualGUID without
    /// calling memcmp.
    /// </summary>
    internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        if ((*(int*)rguid1 == *(int*)rguid2) && (*(int*)((nint)rguid1 + 4) == *(int*)((nint)rguid2 + 4) && *(int*)((nint)rguid1 + 8) == *(int*)((nint)rguid2 + 8)) && *(int*)((nint)rguid1 + 12) == *(int*)((nint)rguid2 + 12))
        {
            return 1;
        }

        return 0;
    }
    
    /// <summary>
    /// The out-of-memory HRESULT becomes an MFC memory exception. Any other code becomes an OLE
    /// exception carrying hr.
    /// </summary>
    internal static void ThrowComException(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }

        AfxThrowOleException(hr);
    }
    
    internal static unsafe AFX_MSGMAP* AppGetMessageMap(CFinglow2000App* self)
    {
        return AppGetThisMessageMap();
    }
    
    internal static unsafe void AppOnFileNew(CFinglow2000App* self)
    {
        CWinApp_OnFileNew((CWinApp*)self);
    }
    
    /// <summary>
    /// Links the four about-box controls to the members from self+168 to self+552.
    /// </summary>
    internal static unsafe void AboutDoDataExchange(CAboutDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1561, (CWnd*)((nint)self + 168));
        DDX_Control(pDX, 1559, (CWnd*)((nint)self + 296));
        DDX_Control(pDX, 1560, (CWnd*)((nint)self + 424));
        DDX_Control(pDX, 1562, (CWnd*)((nint)self + 552));
    }
    
    internal static unsafe AFX_MSGMAP* AboutGetMessageMap(CAboutDlg* self)
    {
        return AboutGetThisMessageMap();
    }
    
    /// <summary>
    /// Returns the fixed value 5000. The recovery parameter below is null and the restart flags are
    /// 0.
    /// </summary>
    internal static unsafe uint AppGetApplicationRecoveryPingInterval(CWinApp* self)
    {
        return 5000U;
    }
    
    internal static unsafe void* AppGetApplicationRecoveryParameter(CWinApp* self)
    {
        return null;
    }
    
    internal static unsafe uint AppGetApplicationRestartFlags(CWinApp* self)
    {
        return 0U;
    }
    
    /// <summary>
    /// Each restart-manager test (the flags at +172) returns the masked bit value itself, not 0 or 1. For example, bit 5
    /// set returns 32. Test these results for non-zero, never against 1.
    /// </summary>
    internal static unsafe int AppRestoreAutosavedFilesAtRestart(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 32;
    }
    
    internal static unsafe int AppReopenPreviousFilesAtRestart(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 16;
    }
    
    internal static unsafe int AppSupportsAutosaveAtInterval(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 8;
    }
    
    internal static unsafe int AppSupportsAutosaveAtRestart(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 4;
    }
    
    internal static unsafe int AppSupportsApplicationRecovery(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 2;
    }
    
    internal static unsafe int AppSupportsRestartManager(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 1;
    }
    
    internal static unsafe void WndUpdateWindow(CWnd* self)
    {
        UpdateWindow((HWND__*)*(int*)((nint)self + 32));
    }
    
    /// <summary>
    /// Same allocation pattern as CreateEngModView with a 216-byte block. A null allocation returns
    /// null, and a throwing DocConstruct frees the block.
    /// </summary>
    internal static unsafe CObject* CreateDoc()
    {
        CFinglow2000Doc* memory = (CFinglow2000Doc*)@new(216U);
        bool constructed = false;
        CFinglow2000Doc* document;
        try
        {
            if (memory != null)
            {
                document = DocConstruct(memory);
                constructed = true;
            }
            else
            {
                document = (CFinglow2000Doc*)0;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&DeleteObjectMemory), memory);
            }
        }

        return (CObject*)document;
    }
    
    internal static unsafe CRuntimeClass* DocGetBaseClass()
    {
        return CDocument_GetThisClass();
    }
    
    internal static unsafe AFX_MSGMAP* DocGetMessageMap(CFinglow2000Doc* self)
    {
        return DocGetThisMessageMap();
    }
    
    /// <summary>
    /// Turns any non-zero result from the base CDocument_OnNewDocument into 1 and zero into 0.
    /// </summary>
    internal static unsafe int DocOnNewDocument(CFinglow2000Doc* self)
    {
        int created;
        if (CDocument_OnNewDocument((CDocument*)self) != 0)
        {
            created = 1;
        }
        else
        {
            created = 0;
        }

        return created;
    }
    
    /// <summary>
    /// Empty body, so serializing this document neither reads nor writes data.
    /// </summary>
    internal static unsafe void DocSerialize(CFinglow2000Doc* self, CArchive* ar)
    {
    }
    
    /// <summary>
    /// This handler and the three that follow have empty bodies, so invoking them changes nothing.
    /// </summary>
    internal static unsafe void DocHandlerA(CDocument* self)
    {
    }
    
    internal static unsafe void DocHandlerB(CDocument* self)
    {
    }
    
    internal static unsafe void DocHandlerC(CDocument* self)
    {
    }
    
    internal static unsafe void DocHandlerD(CDocument* self)
    {
    }
}
