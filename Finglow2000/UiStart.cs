using System;

/// <summary>
/// The program's start: the application object, its InitInstance with the single-document template
/// (document, stand-in frame, engineering view), File New, and the constructors of the document and the view.
/// </summary>
unsafe partial class Module1
{
    /// <summary>The application object.</summary>
    internal static CFinglow2000App* theApp;

    /// <summary>The warnings page, beside the engineering view in the frame.</summary>
    internal static CWarnPage* nWarnPage;

    [STAThread]
    internal static int Main()
    {
        theApp = (CFinglow2000App*)@new((uint)sizeof(CFinglow2000App));
        AfxConstructApp((CWinApp*)theApp, AppGetThisClass(), "Finglow2000");
        return AfxWinMain((CWinApp*)theApp);
    }

    /// <summary>Registers the document template and runs File New; the frame it made is the main window.</summary>
    internal static int AppInitInstance(CFinglow2000App* self)
    {
        AfxAddDocTemplate(new AfxDocTemplate
        {
            DocClass = DocGetThisClass(), FrameClass = AfxFrameClass(), ViewClass = EngModViewGetThisClass(),
        });
        AfxRouteCommand((CWnd*)self, ID_FILE_NEW, 0);
        if (afxMainWnd == null)
        {
            return 0;
        }
        WndUpdateWindow(afxMainWnd);
        return 1;
    }

    /// <summary>The document's constructor.</summary>
    internal static CFinglow2000Doc* DocConstruct(CFinglow2000Doc* self)
    {
        AfxSetClass(self, DocGetThisClass());
        return self;
    }

    /// <summary>The view's constructor: a form view whose Nozzle PRO run starts empty.</summary>
    internal static CEngModView* EngModViewConstruct(CEngModView* self)
    {
        AfxSetClass(self, EngModViewGetThisClass());
        InitNozzlePtr((INozzlePROPtr*)InitNozPro((MyNozPro*)((nint)self + 39992)));
        NozProConstruct((MyNozPro*)((nint)self + 39992), self);
        return self;
    }

    /// <summary>The view's first update: the form's data, then the warnings page beside it in the frame.</summary>
    internal static void EngModViewOnInitialUpdate(CEngModView* self)
    {
        AfxUpdateData((CWnd*)self, 0);
        if (nWarnPage == null)
        {
            nWarnPage = (CWarnPage*)AfxCreateObject(WarnPageGetThisClass(), (uint)sizeof(CWarnPage));
            AfxCreateWindow((CWnd*)nWarnPage, "#32770", "Warnings", (HWND__*)AfxWindowOf(AfxHandle((CWnd*)self)).Parent, 0, true,
                new tagRECT { top = 600, right = 1024, bottom = 768 });
        }
        EngModViewRefresh(self);
    }
}
