// Stand-in for the MFC framework that the user interface runs on: run-time classes and their virtual
// functions, message maps and the window procedure that dispatches through them, CWnd/CDialog/CFormView/
// CFrameWnd/CDocument/CWinApp base behaviour, a single-document template, operator new below 4 GiB and a
// message loop that ends when nothing is left to do.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// A class known to the stand-in: what MFC's CRuntimeClass and vtable give. A null virtual is the base's.
/// An object's first 32-bit slot (the vtable slot) holds its CRuntimeClass*.
/// </summary>
internal sealed unsafe class AfxClass
{
    internal string Name;
    internal CRuntimeClass* BaseClass;
    internal CRuntimeClass* Runtime;
    internal delegate*<CObject*> CreateObject;
    internal delegate*<void*, AFX_MSGMAP*> GetMessageMap;
    internal delegate*<void*, uint, uint, int, int> WindowProc;
    internal delegate*<void*, CDataExchange*, void> DoDataExchange;
    internal delegate*<void*, int> OnInitDialog;
    internal delegate*<void*, int> OnNewDocument;
    internal delegate*<void*, void> OnInitialUpdate;
    internal delegate*<void*, int> InitInstance;
}

/// <summary>A dialog or form template: caption and controls (class, id, text, rectangle in the parent).</summary>
internal sealed class AfxTemplate
{
    internal string Caption;
    internal (string ClassName, uint Id, string Text, tagRECT Rect)[] Controls;
}

/// <summary>A single-document template and what it made: document, frame, view.</summary>
internal sealed unsafe class AfxDocTemplate
{
    internal CRuntimeClass* DocClass;
    internal CRuntimeClass* FrameClass;
    internal CRuntimeClass* ViewClass;
    internal CDocument* Document;
    internal CFrameWnd* Frame;
    internal CWnd* View;
}

internal unsafe partial class Module1
{
    internal static readonly List<AfxClass> afxClasses = new List<AfxClass>();
    internal static readonly Dictionary<uint, AfxTemplate> afxTemplates = new Dictionary<uint, AfxTemplate>();
    internal static readonly List<AfxDocTemplate> afxDocTemplates = new List<AfxDocTemplate>();
    private static readonly Queue<tagMSG> afxQueue = new Queue<tagMSG>();
    private static tagMSG afxCurrentMsg;
    internal static int afxWaitCursor;
    internal static CWnd* afxMainWnd;
    internal static string afxAppName = "";
    private static AFX_MODULE_STATE* afxModuleState;
    private static CRuntimeClass* afxWndClass, afxDialogClass, afxFormViewClass, afxFrameClass, afxDocClass, afxAppClass;
    private static AFX_MSGMAP* afxWndMap, afxDialogMap;

    /// <summary>C++ operator new: zeroed memory below 4 GiB from the heap stand-in; throws when none is left.</summary>
    internal static void* @new(uint size)
    {
        void* p = HeapAlloc(null, 8, size);
        if (p == null)
        {
            AfxThrowMemoryException();
        }
        return p;
    }

    /// <summary>Runs the cleanup that a throwing constructor leaves (operator delete of the memory).</summary>
    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* p)
    {
        dtor(p);
    }

    /// <summary>Makes a class known: a null virtual takes the base's. Returns its CRuntimeClass.</summary>
    internal static CRuntimeClass* AfxDeclareClass(AfxClass c)
    {
        if (c.BaseClass != null)
        {
            AfxClass b = afxClasses[c.BaseClass->m_index];
            c.CreateObject = c.CreateObject == null ? b.CreateObject : c.CreateObject;
            c.GetMessageMap = c.GetMessageMap == null ? b.GetMessageMap : c.GetMessageMap;
            c.WindowProc = c.WindowProc == null ? b.WindowProc : c.WindowProc;
            c.DoDataExchange = c.DoDataExchange == null ? b.DoDataExchange : c.DoDataExchange;
            c.OnInitDialog = c.OnInitDialog == null ? b.OnInitDialog : c.OnInitDialog;
            c.OnNewDocument = c.OnNewDocument == null ? b.OnNewDocument : c.OnNewDocument;
            c.OnInitialUpdate = c.OnInitialUpdate == null ? b.OnInitialUpdate : c.OnInitialUpdate;
            c.InitInstance = c.InitInstance == null ? b.InitInstance : c.InitInstance;
        }
        c.Runtime = (CRuntimeClass*)@new((uint)sizeof(CRuntimeClass));
        c.Runtime->m_index = afxClasses.Count;
        afxClasses.Add(c);
        return c.Runtime;
    }

    /// <summary>The class of an object (from its vtable slot), or null when it has none.</summary>
    internal static AfxClass AfxClassOf(void* obj)
    {
        if (obj == null)
        {
            return null;
        }
        int rc = *(int*)obj;
        foreach (AfxClass c in afxClasses)
        {
            if ((int)c.Runtime == rc)
            {
                return c;
            }
        }
        return null;
    }

    /// <summary>Sets the object's class, as a C++ constructor sets its vtable.</summary>
    internal static void AfxSetClass(void* obj, CRuntimeClass* cls)
    {
        *(int*)obj = (int)cls;
    }

    /// <summary>A new object of the class, through its CreateObject (or zeroed memory of size bytes with the class set).</summary>
    internal static CObject* AfxCreateObject(CRuntimeClass* cls, uint size = 0)
    {
        AfxClass c = afxClasses[cls->m_index];
        if (c.CreateObject != null)
        {
            return c.CreateObject();
        }
        CObject* obj = (CObject*)@new(size);
        AfxSetClass(obj, cls);
        return obj;
    }

    /// <summary>A message map in low memory: the base map's getter and the entries.</summary>
    internal static AFX_MSGMAP* AfxMessageMap(delegate*<AFX_MSGMAP*> baseMap, params AFX_MSGMAP_ENTRY[] entries)
    {
        AFX_MSGMAP* map = (AFX_MSGMAP*)@new((uint)sizeof(AFX_MSGMAP));
        map->pfnGetBaseMap = baseMap;
        map->lpEntries = (AFX_MSGMAP_ENTRY*)@new((uint)((entries.Length + 1) * sizeof(AFX_MSGMAP_ENTRY)));
        for (int i = 0; i < entries.Length; i++)
        {
            map->lpEntries[i] = entries[i];
        }
        return map;
    }

    /// <summary>ON_COMMAND / ON_BN_CLICKED: void handler(T*).</summary>
    internal static AFX_MSGMAP_ENTRY AfxOnCommand(uint id, void* handler) =>
        new AFX_MSGMAP_ENTRY { nMessage = 273, nID = id, nLastID = id, nSig = AfxSig.vv, pfn = handler };

    /// <summary>ON_COMMAND_RANGE: void handler(T*, uint id).</summary>
    internal static AFX_MSGMAP_ENTRY AfxOnCommandRange(uint first, uint last, void* handler) =>
        new AFX_MSGMAP_ENTRY { nMessage = 273, nID = first, nLastID = last, nSig = AfxSig.vw, pfn = handler };

    /// <summary>ON_NOTIFY: void handler(T*, tagNMHDR*, int* result).</summary>
    internal static AFX_MSGMAP_ENTRY AfxOnNotify(int code, uint id, void* handler) =>
        new AFX_MSGMAP_ENTRY { nMessage = 78, nCode = code, nID = id, nLastID = id, nSig = AfxSig.vNotify, pfn = handler };

    /// <summary>ON_MESSAGE: int handler(T*, uint wParam, int lParam).</summary>
    internal static AFX_MSGMAP_ENTRY AfxOnMessage(uint message, void* handler) =>
        new AFX_MSGMAP_ENTRY { nMessage = message, nSig = AfxSig.lwl, pfn = handler };

    /// <summary>ON_WM_xxx of a message without arguments (WM_DESTROY): void handler(T*); or void handler(T*, uint wParam) (AfxSig.vw).</summary>
    internal static AFX_MSGMAP_ENTRY AfxOnWindowMessage(uint message, void* handler, AfxSig sig = AfxSig.vv) =>
        new AFX_MSGMAP_ENTRY { nMessage = message, nSig = sig, pfn = handler };

    /// <summary>The entry of the object's map (or its bases' maps) for the message, code and id.</summary>
    private static AFX_MSGMAP_ENTRY* AfxFindEntry(void* obj, uint message, int code, uint id)
    {
        AfxClass c = AfxClassOf(obj);
        AFX_MSGMAP* map = c == null || c.GetMessageMap == null ? null : c.GetMessageMap(obj);
        for (; map != null; map = map->pfnGetBaseMap == null ? null : map->pfnGetBaseMap())
        {
            for (AFX_MSGMAP_ENTRY* e = map->lpEntries; e->nSig != 0; e++)
            {
                if (e->nMessage == message && e->nCode == code && (message != 273 && message != 78 || id >= e->nID && id <= e->nLastID))
                {
                    return e;
                }
            }
        }
        return null;
    }

    /// <summary>Runs the handler of the object's map for a command (code 0 for a menu or a button click); false if none.</summary>
    private static bool AfxOnCmdMsg(void* obj, uint id, int code)
    {
        AFX_MSGMAP_ENTRY* e = obj == null ? null : AfxFindEntry(obj, 273, code, id);
        if (e == null)
        {
            return false;
        }
        if (e->nSig == AfxSig.vw)
        {
            ((delegate*<void*, uint, void>)e->pfn)(obj, id);
        }
        else
        {
            ((delegate*<void*, void>)e->pfn)(obj);
        }
        return true;
    }

    /// <summary>
    /// A command routed as MFC routes it: a frame offers it to its view, the document, itself and the
    /// application; a view to itself and its document; any other window to itself.
    /// </summary>
    internal static bool AfxRouteCommand(CWnd* wnd, uint id, int code)
    {
        foreach (AfxDocTemplate t in afxDocTemplates)
        {
            if (wnd == (CWnd*)t.Frame)
            {
                return AfxOnCmdMsg(t.View, id, code) || AfxOnCmdMsg(t.Document, id, code) || AfxOnCmdMsg(wnd, id, code)
                    || AfxOnCmdMsg((void*)*(int*)((nint)AfxGetModuleState() + 4), id, code);
            }
            if (wnd == t.View)
            {
                return AfxOnCmdMsg(wnd, id, code) || AfxOnCmdMsg(t.Document, id, code);
            }
        }
        return AfxOnCmdMsg(wnd, id, code);
    }

    /// <summary>CWnd::WindowProc: the message map's handler, or else the window's own behaviour.</summary>
    internal static int CWnd_WindowProc(CWnd* self, uint message, uint wParam, int lParam)
    {
        if (message == 273 && AfxRouteCommand(self, wParam & 0xFFFF, (int)(wParam >> 16)))
        {
            return 1;
        }
        if (message == 78)
        {
            tagNMHDR* header = (tagNMHDR*)lParam;
            AFX_MSGMAP_ENTRY* n = AfxFindEntry(self, 78, header->code, header->idFrom);
            if (n != null)
            {
                int result = 0;
                ((delegate*<void*, tagNMHDR*, int*, void>)n->pfn)(self, header, &result);
                return result;
            }
        }
        else if (message != 273)
        {
            AFX_MSGMAP_ENTRY* e = AfxFindEntry(self, message, 0, 0);
            switch (e == null ? 0 : e->nSig)
            {
                case AfxSig.lwl:
                    return ((delegate*<void*, uint, int, int>)e->pfn)(self, wParam, lParam);
                case AfxSig.vw:
                    ((delegate*<void*, uint, void>)e->pfn)(self, wParam);
                    return 0;
                case AfxSig.vv:
                    ((delegate*<void*, void>)e->pfn)(self);
                    return 0;
            }
        }
        return AfxDefWindowProc(AfxHandle(self), message, wParam, lParam);
    }

    private static int AfxWndWindowProc(void* self, uint message, uint wParam, int lParam) => CWnd_WindowProc((CWnd*)self, message, wParam, lParam);

    /// <summary>CWnd::Default: the window's own behaviour for the message being handled.</summary>
    internal static int CWnd_Default(CWnd* self) => AfxDefWindowProc((HWND__*)afxCurrentMsg.hwnd, afxCurrentMsg.message, afxCurrentMsg.wParam, afxCurrentMsg.lParam);

    /// <summary>CWnd::OnDestroy.</summary>
    internal static void CWnd_OnDestroy(CWnd* self) => CWnd_Default(self);

    /// <summary>CWnd::ShowWindow.</summary>
    internal static int CWnd_ShowWindow(CWnd* self, int nCmdShow) => ShowWindow(AfxHandle(self), nCmdShow);

    /// <summary>CWnd::DestroyWindow (closes an in-place editor).</summary>
    internal static void CWnd_DestroyWindow(CWnd* self) => DestroyWindow(AfxHandle(self));

    /// <summary>CTreeCtrl's destructor: destroys the window if it still has one.</summary>
    internal static void CTreeCtrl_Destruct(CTreeCtrl* self) => DestroyWindow(AfxHandle((CWnd*)self));

    /// <summary>CWnd::ScreenToClient(LPRECT).</summary>
    internal static void CWnd_ScreenToClient(CWnd* self, tagRECT* lpRect)
    {
        ScreenToClient(AfxHandle(self), (tagPOINT*)lpRect);
        ScreenToClient(AfxHandle(self), (tagPOINT*)lpRect + 1);
    }

    /// <summary>CWnd::FromHandle: the object attached to the window, or a new wrapper of it.</summary>
    internal static CWnd* CWnd_FromHandle(HWND__* hWnd)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return null;
        }
        if (w.Object == 0)
        {
            w.Object = (int)@new(128);
            *(int*)((nint)w.Object + 32) = (int)hWnd;
        }
        return (CWnd*)w.Object;
    }

    /// <summary>CWnd::SubclassWindow: attaches the window to the object.</summary>
    internal static int CWnd_SubclassWindow(CWnd* self, HWND__* hWnd)
    {
        AfxWindow w = AfxWindowOf(hWnd);
        if (w == null)
        {
            return 0;
        }
        w.Object = (int)self;
        *(int*)((nint)self + 32) = (int)hWnd;
        return 1;
    }

    /// <summary>CListCtrl::GetHeaderCtrl: the list's header child (made with the list's first call), as an object.</summary>
    internal static CHeaderCtrl* CListCtrl_GetHeaderCtrl(CListCtrl* self)
    {
        HWND__* list = AfxHandle((CWnd*)self);
        return AfxWindowOf(list) == null ? null : (CHeaderCtrl*)CWnd_FromHandle(AfxListHeader(list));
    }

    /// <summary>CCmdTarget::BeginWaitCursor / EndWaitCursor: only counted, nothing is drawn.</summary>
    internal static void CCmdTarget_BeginWaitCursor(CCmdTarget* self) => afxWaitCursor++;

    internal static void CCmdTarget_EndWaitCursor(CCmdTarget* self) => afxWaitCursor--;

    /// <summary>
    /// DDX_Control: attaches the dialog's control with that id to its member object; a missing control
    /// is an error of the template, as in MFC.
    /// </summary>
    internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
    {
        if (*(int*)((nint)rControl + 32) != 0)
        {
            return;
        }
        HWND__* control = GetDlgItem(AfxHandle((CWnd*)pDX->m_pDlgWnd), (uint)nIDC);
        if (control == null)
        {
            throw new NotSupportedException($"dialog control {nIDC} not in the template");
        }
        CWnd_SubclassWindow(rControl, control);
    }

    /// <summary>CWnd::UpdateData: runs the class's DoDataExchange to load (0) or save (1) the controls.</summary>
    internal static int AfxUpdateData(CWnd* self, int bSaveAndValidate)
    {
        AfxClass c = AfxClassOf(self);
        if (c?.DoDataExchange != null)
        {
            CDataExchange* dx = (CDataExchange*)@new((uint)sizeof(CDataExchange));
            dx->m_pDlgWnd = (int)self;
            dx->m_bSaveAndValidate = bSaveAndValidate;
            c.DoDataExchange(self, dx);
            delete(dx);
        }
        return 1;
    }

    /// <summary>Registers a dialog or form template (the program's resources).</summary>
    internal static void AfxAddTemplate(uint id, string caption, params (string ClassName, uint Id, string Text, tagRECT Rect)[] controls)
    {
        afxTemplates[id] = new AfxTemplate { Caption = caption, Controls = controls };
    }

    /// <summary>Creates a window of the object's class from a template: the window, then its controls.</summary>
    internal static HWND__* AfxCreateFromTemplate(CWnd* self, uint templateId, string className, HWND__* parent, uint id, tagRECT rect)
    {
        AfxTemplate t = afxTemplates.TryGetValue(templateId, out AfxTemplate found) ? found : throw new NotSupportedException($"template {templateId} missing");
        HWND__* h = AfxCreateWindow(self, className, t.Caption, parent, id, false, rect);
        foreach (var c in t.Controls)
        {
            AfxCreateWindow(null, c.ClassName, c.Text, h, c.Id, true, c.Rect);
        }
        return h;
    }

    /// <summary>
    /// CDialog::Create (modeless): the window and its controls from the template, OnInitDialog (which
    /// exchanges the controls' data), then shown.
    /// </summary>
    internal static int CDialog_Create(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
    {
        HWND__* h = AfxCreateFromTemplate((CWnd*)self, nIDTemplate, "#32770", AfxHandle(pParentWnd), 0, new tagRECT { right = 400, bottom = 300 });
        AfxClass c = AfxClassOf(self);
        c.OnInitDialog(self);
        ShowWindow(h, 5);
        return 1;
    }

    /// <summary>CDialog::EndDialog: the dialog has kept its data; it is destroyed, as the return of DoModal destroys it.</summary>
    internal static void AfxEndDialog(CDialog* self, int nResult)
    {
        DestroyWindow(AfxHandle((CWnd*)self));
    }

    /// <summary>CDialog::OnOK: saves the controls' data, then ends the dialog with IDOK.</summary>
    internal static void CDialog_OnOK(CDialog* self)
    {
        if (AfxUpdateData((CWnd*)self, 1) != 0)
        {
            AfxEndDialog(self, 1);
        }
    }

    /// <summary>CDialog::OnCancel: ends the dialog with IDCANCEL.</summary>
    internal static void AfxDialogOnCancel(CDialog* self) => AfxEndDialog(self, 2);

    /// <summary>CDialog::OnInitDialog: loads the controls' data.</summary>
    private static int AfxDialogOnInitDialog(void* self) => AfxUpdateData((CWnd*)self, 0);

    /// <summary>CView::OnInitialUpdate of a form view: loads the controls' data.</summary>
    private static void AfxFormViewOnInitialUpdate(void* self) => AfxUpdateData((CWnd*)self, 0);

    /// <summary>CDocument::OnNewDocument: nothing held yet, so there is nothing to clear.</summary>
    internal static int CDocument_OnNewDocument(CDocument* self) => 1;

    private static int AfxDocOnNewDocument(void* self) => CDocument_OnNewDocument((CDocument*)self);

    internal static AFX_MSGMAP* AfxWndMessageMap() => afxWndMap != null ? afxWndMap : afxWndMap = AfxMessageMap(null);

    /// <summary>CDialog's map: IDOK is OnOK, IDCANCEL OnCancel.</summary>
    internal static AFX_MSGMAP* AfxDialogMessageMap() => afxDialogMap != null ? afxDialogMap : afxDialogMap = AfxMessageMap(&AfxWndMessageMap,
        AfxOnCommand(1, (delegate*<CDialog*, void>)&CDialog_OnOK), AfxOnCommand(2, (delegate*<CDialog*, void>)&AfxDialogOnCancel));

    private static AFX_MSGMAP* AfxWndGetMessageMap(void* self) => AfxWndMessageMap();

    private static AFX_MSGMAP* AfxDialogGetMessageMap(void* self) => AfxDialogMessageMap();

    /// <summary>RUNTIME_CLASS(CWnd), of CCmdTarget objects too (the application).</summary>
    internal static CRuntimeClass* AfxWndClass() => afxWndClass != null ? afxWndClass : afxWndClass = AfxDeclareClass(new AfxClass
    {
        Name = "CWnd", GetMessageMap = &AfxWndGetMessageMap, WindowProc = &AfxWndWindowProc,
        OnInitDialog = &AfxDialogOnInitDialog, OnInitialUpdate = &AfxFormViewOnInitialUpdate, OnNewDocument = &AfxDocOnNewDocument,
    });

    internal static CRuntimeClass* AfxDialogClass() => afxDialogClass != null ? afxDialogClass : afxDialogClass = AfxDeclareClass(new AfxClass
    {
        Name = "CDialog", BaseClass = AfxWndClass(), GetMessageMap = &AfxDialogGetMessageMap,
    });

    /// <summary>CFormView::GetThisClass.</summary>
    internal static CRuntimeClass* CFormView_GetThisClass() => afxFormViewClass != null ? afxFormViewClass : afxFormViewClass = AfxDeclareClass(new AfxClass
    {
        Name = "CFormView", BaseClass = AfxWndClass(),
    });

    /// <summary>CDocument::GetThisClass.</summary>
    internal static CRuntimeClass* CDocument_GetThisClass() => afxDocClass != null ? afxDocClass : afxDocClass = AfxDeclareClass(new AfxClass
    {
        Name = "CDocument", BaseClass = AfxWndClass(),
    });

    internal static CRuntimeClass* AfxWinAppClass() => afxAppClass != null ? afxAppClass : afxAppClass = AfxDeclareClass(new AfxClass
    {
        Name = "CWinApp", BaseClass = AfxWndClass(),
    });

    /// <summary>The frame window of the stand-in (CFrameWnd).</summary>
    internal static CRuntimeClass* AfxFrameClass() => afxFrameClass != null ? afxFrameClass : afxFrameClass = AfxDeclareClass(new AfxClass
    {
        Name = "CFrameWnd", BaseClass = AfxWndClass(),
    });

    /// <summary>AfxGetModuleState: +4 the application, +12 the resource handle (the module's own).</summary>
    internal static AFX_MODULE_STATE* AfxGetModuleState()
    {
        if (afxModuleState == null)
        {
            afxModuleState = (AFX_MODULE_STATE*)@new((uint)sizeof(AFX_MODULE_STATE));
            *(int*)((nint)afxModuleState + 12) = (int)afxModuleState;
        }
        return afxModuleState;
    }

    /// <summary>The one module holds every resource.</summary>
    internal static HINSTANCE__* AfxFindResourceHandle(uint lpszName, uint lpszType) => AfxGetResourceHandle();

    /// <summary>The program ships no icons or cursors, so none is found.</summary>
    internal static HICON__* LoadIconW(HINSTANCE__* hInstance, uint lpIconName) => null;

    internal static HICON__* LoadCursorW(HINSTANCE__* hInstance, uint lpCursorName) => null;

    /// <summary>The CWinApp constructor: the application of the module.</summary>
    internal static void AfxConstructApp(CWinApp* app, CRuntimeClass* cls, string appName)
    {
        AfxSetClass(app, cls);
        *(int*)((nint)AfxGetModuleState() + 4) = (int)app;
        afxAppName = appName;
    }

    internal static void AfxAddDocTemplate(AfxDocTemplate template) => afxDocTemplates.Add(template);

    /// <summary>
    /// CWinApp::OnFileNew through the single-document template: the first time the document, the frame
    /// and its view are made; then the document is new (OnNewDocument), the view updated and the frame shown.
    /// </summary>
    internal static void CWinApp_OnFileNew(CWinApp* self)
    {
        AfxDocTemplate t = afxDocTemplates[0];
        bool first = t.Document == null;
        if (first)
        {
            t.Document = (CDocument*)AfxCreateObject(t.DocClass, (uint)sizeof(CDocument));
            t.Frame = (CFrameWnd*)AfxCreateObject(t.FrameClass, (uint)sizeof(CFrameWnd));
            AfxCreateWindow((CWnd*)t.Frame, "AfxFrameOrView", afxAppName, null, 0, false, new tagRECT { right = 1024, bottom = 768 });
            t.View = (CWnd*)AfxCreateObject(t.ViewClass, (uint)sizeof(CFormView));
            AfxCreateWindow(t.View, "AfxFrameOrView", "", AfxHandle((CWnd*)t.Frame), 0xE900, false, new tagRECT { right = 1024, bottom = 768 });
            ShowWindow(AfxHandle(t.View), 5);
        }
        if (AfxClassOf(t.Document).OnNewDocument(t.Document) == 0)
        {
            if (first)
            {
                DestroyWindow(AfxHandle((CWnd*)t.Frame));
                t.Document = null;
            }
            return;
        }
        AfxWindowOf(AfxHandle((CWnd*)t.Frame)).Text = "Untitled - " + afxAppName;
        AfxClassOf(t.View).OnInitialUpdate(t.View);
        afxMainWnd = (CWnd*)t.Frame;
        ShowWindow(AfxHandle((CWnd*)t.Frame), 5);
    }

    internal static int PostMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        afxQueue.Enqueue(new tagMSG { hwnd = (int)hWnd, message = Msg, wParam = wParam, lParam = lParam });
        return 1;
    }

    /// <summary>Dispatches the next posted message; false when none is left.</summary>
    internal static bool AfxPumpMessage()
    {
        if (afxQueue.Count == 0)
        {
            return false;
        }
        tagMSG m = afxQueue.Dequeue();
        SendMessageA((HWND__*)m.hwnd, m.message, m.wParam, m.lParam);
        return true;
    }

    /// <summary>
    /// AfxWinMain: InitInstance, then the message loop until nothing is left to do (there is no
    /// display to wait on); returns the exit code.
    /// </summary>
    internal static int AfxWinMain(CWinApp* app)
    {
        AfxClass c = AfxClassOf(app);
        if (c.InitInstance(app) == 0)
        {
            return -1;
        }
        while (AfxPumpMessage())
        {
        }
        return 0;
    }
}
