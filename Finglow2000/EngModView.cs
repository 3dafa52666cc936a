using System;
using System.Globalization;

/// <summary>
/// The engineering view's own steps: its grid of 24 lines (per line the text, tag 4, and the unit,
/// tag 8, as statics, and an edit cell per column, tag 2) filled from the current module's input page,
/// its commands, the unit conversion and defaults, the warnings page and the status bar, and the
/// Nozzle PRO run.
/// </summary>
unsafe partial class Module1
{
    /// <summary>The view's commands in its range: store the cells, move a line, add or drop a column.</summary>
    internal const uint ID_ENG_ENTER = 32800;
    internal const uint ID_ENG_NEXT_LINE = 32801;
    internal const uint ID_ENG_PREV_LINE = 32802;
    internal const uint ID_ENG_ADD_COLUMN = 32803;
    internal const uint ID_ENG_DROP_COLUMN = 32804;
    /// <summary>ID_ENG_MODULE + n makes module n of the module table the current one (0…15).</summary>
    internal const uint ID_ENG_MODULE = 32810;

    /// <summary>The view's first control ids: the texts, the units, the cells (line * 8 + column).</summary>
    private const uint IDC_ENG_TEXT = 1000, IDC_ENG_UNIT = 1100, IDC_ENG_CELL = 1200, IDC_WARN_LINE = 1000;

    /// <summary>The status texts: 14 a cell that holds no value, 15 the units of the values.</summary>
    private static string EngStatusText(uint what) => what switch
    {
        14 => "The cell does not hold a number",
        15 => engUnits == 0 ? "SI units" : "US units",
        _ => "",
    };

    private static CWnd* EngModViewText(CEngModView* view, int line) => (CWnd*)((nint)view + 1776 + line * 128);

    private static CWnd* EngModViewUnit(CEngModView* view, int line) => (CWnd*)((nint)view + 4848 + line * 128);

    private static CWnd* EngModViewCell(CEngModView* view, int line, int col) => (CWnd*)((nint)view + 14064 + (line * 8 + col) * 128);

    private static ushort* EngModViewLineQty(CEngModView* view) => (ushort*)((nint)view + 346);

    private static ushort* EngModViewColQty(CEngModView* view) => (ushort*)((nint)view + 344);

    private static ushort* EngModViewLine(CEngModView* view) => (ushort*)((nint)view + 340);

    /// <summary>Creates the control's window, as a hidden child of the view, unless it has one.</summary>
    private static void EngModViewMakeControl(CEngModView* view, CWnd* control, string className, uint id, int left, int line, int width)
    {
        if (AfxHandle(control) == null)
        {
            AfxCreateWindow(control, className, "", AfxHandle((CWnd*)view), id, false,
                new tagRECT { left = left, top = 8 + line * 20, right = left + width, bottom = 26 + line * 20 });
        }
    }

    private static string EngModViewGetText(CWnd* control)
    {
        sbyte* buffer = (sbyte*)@new(64);
        GetWindowTextA(AfxHandle(control), buffer, 64);
        string text = new string(buffer);
        delete(buffer);
        return text;
    }

    /// <summary>
    /// Lays the grid out for the current module's input page: the line limit (+336) is the page's
    /// lines; the shown lines (+346) and columns (+344) are counted down, then up, to the page's lines
    /// and the engine's columns in use. Shown lines and cells are visible, the others hidden.
    /// </summary>
    internal static void EngModViewLayOut(CEngModView* view)
    {
        if (engPages == null)
        {
            EngSetModule(engModule);
        }
        ushort lineQty = (ushort)engInputLines.Length;
        ushort colQty = EngPageGetInpColQty(0, engPages);
        *(ushort*)((nint)view + 336) = lineQty;
        while (*EngModViewLineQty(view) > lineQty || *EngModViewColQty(view) > colQty)
        {
            EngModViewDecrementCounts(view);
        }
        while (EngModViewIncrementCounts(view, colQty) != 0)
        {
        }
        for (int line = 0; line < 24; line++)
        {
            int shown = line < *EngModViewLineQty(view) ? 5 : 0;
            EngModViewMakeControl(view, EngModViewText(view, line), "Static", IDC_ENG_TEXT + (uint)line, 8, line, 200);
            EngModViewMakeControl(view, EngModViewUnit(view, line), "Static", IDC_ENG_UNIT + (uint)line, 212, line, 60);
            CWnd_ShowWindow(EngModViewText(view, line), shown);
            CWnd_ShowWindow(EngModViewUnit(view, line), shown);
            for (int col = 0; col < 8; col++)
            {
                EngModViewMakeControl(view, EngModViewCell(view, line, col), "Edit", IDC_ENG_CELL + (uint)(line * 8 + col), 276 + col * 84, line, 80);
                CWnd_ShowWindow(EngModViewCell(view, line, col), col < *EngModViewColQty(view) ? shown : 0);
            }
        }
        if (*EngModViewLine(view) >= *EngModViewLineQty(view))
        {
            *EngModViewLine(view) = 0;
        }
        EngModViewGetColumnRects(view);
    }

    /// <summary>
    /// Fills the shown lines from the engine: the line's text, its unit in the current units, and its
    /// value in each column (blank while unset); with redisplay the cells are redrawn.
    /// </summary>
    internal static void EngModViewShowValues(CEngModView* view, int redisplay)
    {
        for (ushort line = 0; line < *EngModViewLineQty(view); line++)
        {
            EngInputLine input = engInputLines[line];
            UiSetText((int)AfxHandle(EngModViewText(view, line)), input.Text);
            UiSetText((int)AfxHandle(EngModViewUnit(view, line)), input.Quantity == 36 ? (engUnits == 0 ? "N/mm2" : "psi") : input.Quantity == 0 ? (engUnits == 0 ? "mm" : "in") : "");
            for (ushort col = 0; col < *EngModViewColQty(view); col++)
            {
                double value = E2kGetEngRealZeroOK(EngInputPtr(line, col));
                UiSetText((int)AfxHandle(EngModViewCell(view, line, col)), value == 0.0 ? "" : value.ToString("G10", CultureInfo.InvariantCulture));
                if (redisplay != 0)
                {
                    EngModViewRedrawCell(view, line, col, 2);
                }
            }
        }
    }

    /// <summary>
    /// Stores what the shown cells hold in the engine's value table (a blank cell is unset). At a cell
    /// that holds no number it stops, makes that line the current one, reports it (StatusFylNFG) and
    /// returns 0 (a unit conversion is then refused); a store that succeeds clears the report.
    /// </summary>
    internal static int EngModViewStoreValues(CEngModView* view)
    {
        for (ushort line = 0; line < *EngModViewLineQty(view); line++)
        {
            for (ushort col = 0; col < *EngModViewColQty(view); col++)
            {
                CWnd* cell = EngModViewCell(view, line, col);
                if (AfxHandle(cell) == null)
                {
                    continue;
                }
                string text = EngModViewGetText(cell).Trim();
                double value = 0.0;
                if (text.Length != 0 && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    *EngModViewLine(view) = line;
                    StatusFylNFG(14, 512);
                    return 0;
                }
                E2kSetEngReal(EngInputPtr(line, col), value);
            }
        }
        StatusFylNFG(0, 0);
        return 1;
    }

    /// <summary>
    /// The view's commands: a dialog's command opens it (UiOpenDialog); Enter stores the cells, closes
    /// the current line's editor and shows the values again; the next and previous line move the
    /// current line (+340); a column is added or dropped on the engine's page; a module of the table
    /// becomes the current one.
    /// </summary>
    internal static void EngModViewOnCommand(CEngModView* view, uint id)
    {
        if (UiOpenDialog(view, id) != 0)
        {
            return;
        }
        ushort line = *EngModViewLine(view);
        ushort colQty = EngPageGetInpColQty(0, engPages);
        if (EngModViewStoreValues(view) == 0)
        {
            return;
        }
        switch (id)
        {
            case ID_ENG_ENTER:
                EngModViewCloseOpenEditor(view, line);
                EngModViewRefresh(view);
                return;
            case ID_ENG_NEXT_LINE:
            case ID_ENG_PREV_LINE:
                if (id == ID_ENG_NEXT_LINE ? line + 1 < *EngModViewLineQty(view) : line > 0)
                {
                    *EngModViewLine(view) = (ushort)(id == ID_ENG_NEXT_LINE ? line + 1 : line - 1);
                    EngModViewRedrawCell(view, line, 0, 4);
                    EngModViewRedrawCell(view, line, 0, 8);
                    EngModViewRedrawCell(view, *EngModViewLine(view), 0, 4);
                    EngModViewRedrawCell(view, *EngModViewLine(view), 0, 8);
                }
                return;
            case ID_ENG_ADD_COLUMN:
            case ID_ENG_DROP_COLUMN:
                if (id == ID_ENG_ADD_COLUMN || colQty > 1)
                {
                    EngPageSetOutCol(0, (ushort)(id == ID_ENG_ADD_COLUMN ? colQty + 1 : colQty - 1), engPages);
                    EngModViewRefresh(view);
                }
                return;
        }
        if (id >= ID_ENG_MODULE && id < ID_ENG_MODULE + 16 && EngSetModule((ushort)(id - ID_ENG_MODULE)) != 0)
        {
            EngModViewReload(view);
        }
    }

    /// <summary>Reloads the view from the engine: the lines' open editors are closed, the grid laid out and filled.</summary>
    internal static void EngModViewReload(CEngModView* view)
    {
        for (ushort line = 0; line < *EngModViewLineQty(view); line++)
        {
            EngModViewCloseOpenEditor(view, line);
        }
        EngModViewLayOut(view);
        EngModViewShowValues(view, 1);
    }

    /// <summary>The view's action: with its cells stored, the module's run goes to Nozzle PRO.</summary>
    internal static void EngModViewStartRun(CEngModView* view)
    {
        if (EngModViewStoreValues(view) != 0)
        {
            PostMessageA(AfxHandle((CWnd*)view), WM_NOZPRO_START, 0, 0);
        }
    }

    /// <summary>After a Nozzle PRO run the warnings page and the values are shown again.</summary>
    internal static void EngModViewRunFinished(CEngModView* view, int finished)
    {
        WarnPageShowWarnings(nWarnPage, 0, 1);
        EngModViewShowValues(view, finished);
    }

    /// <summary>
    /// Lists the warnings of a condition slot (0: the current ones) on the warnings page, one static
    /// line each ("Warning n"), in place of those it listed; with redraw the page is redrawn.
    /// </summary>
    internal static void WarnPageShowWarnings(CWarnPage* page, int slot, int redraw)
    {
        HWND__* hPage = AfxHandle((CWnd*)page);
        for (HWND__* old; (old = GetDlgItem(hPage, IDC_WARN_LINE)) != null;)
        {
            DestroyWindow(old);
        }
        int n = 0;
        foreach (ushort msg in warnings[slot])
        {
            AfxCreateWindow(null, "Static", "Warning " + msg, hPage, IDC_WARN_LINE, true, new tagRECT { left = 8, top = 8 + n * 16, right = 400, bottom = 22 + n * 16 });
            n++;
        }
        if (redraw != 0)
        {
            RedrawWindow(hPage, null, null, 1025U);
        }
    }

    /// <summary>Shows a status message (pane 0) with its drawing style (512: popped out).</summary>
    internal static void StatusFylNFG(int code, int flags)
    {
        AfxSetPaneText(0, EngStatusText((uint)code), (uint)flags);
    }

    /// <summary>Shows a status item (15: the units, pane 1) with its drawing style.</summary>
    internal static void SetStatusAndMenuF2D(uint what, int state)
    {
        AfxSetPaneText(what == 15 ? 1 : 0, EngStatusText(what), (uint)state);
    }

    /// <summary>
    /// The view's Nozzle PRO run is constructed with it: its event sink (+4, unadvised) calls
    /// EngModViewNozProEvent for the finished event (dispid 1); +48 holds the view.
    /// </summary>
    internal static void NozProConstruct(MyNozPro* np, CEngModView* view)
    {
        *(int*)((nint)np + 44) = -16843010;
        *(int*)((nint)np + 48) = (int)view;
        AtlSetSinkEntry((ATL.IDispEventSimpleImpl*)((nint)np + 4), 1, &EngModViewNozProEvent);
    }

    /// <summary>Nozzle PRO's finished event: the view is told (WM_NOZPRO_FINISHED, the result in wParam).</summary>
    internal static void EngModViewNozProEvent(ATL.IDispEventSimpleImpl* sink, int result)
    {
        CEngModView* view = (CEngModView*)*(int*)((nint)sink + 44);
        PostMessageA(AfxHandle((CWnd*)view), WM_NOZPRO_FINISHED, (uint)result, 0);
    }

    /// <summary>
    /// Starts a run: Nozzle PRO is made the first time, the sink is advised on its events (a sink still
    /// advised, a run not finished, throws E_FAIL), and the run gets the units and the values of the
    /// current module's first column.
    /// </summary>
    internal static void StartNozPro(MyNozPro* np)
    {
        INozzlePROPtr* ptr = (INozzlePROPtr*)np;
        Guid clsid = FEMANAGERLib.NozzlePro.Clsid, iid = FEMANAGERLib.NozzlePro.Iid, events = FEMANAGERLib.NozzlePro.EventsIid;
        if (!NozzlePtrNotEqualsNull(ptr, 0))
        {
            CheckHResult(CoCreateInstance((_GUID*)&clsid, null, 4, (_GUID*)&iid, (void**)ptr));
        }
        CheckHResult(DispEventAdvise((ATL._IDispEvent*)((nint)np + 4), (IUnknown*)NozzlePtrGet(ptr), (_GUID*)&events));
        int count = engInputLines.Length + 1;
        double* run = stackalloc double[count];
        run[0] = engUnits;
        for (ushort line = 0; line < engInputLines.Length; line++)
        {
            run[line + 1] = E2kGetEngRealZeroOK(EngInputPtr(line, 0));
        }
        CheckHResult(NozzleProRun(NozzlePtrGet(ptr), run, count));
    }

    /// <summary>Ends a run: the sink leaves Nozzle PRO's events, and the run's result (wParam) is kept at +52.</summary>
    internal static void FinishNozPro(MyNozPro* np, uint wParam)
    {
        Guid events = FEMANAGERLib.NozzlePro.EventsIid;
        CheckHResult(DispEventUnadvise((ATL._IDispEvent*)((nint)np + 4), (IUnknown*)NozzlePtrGet((INozzlePROPtr*)np), (_GUID*)&events));
        *(uint*)((nint)np + 52) = wParam;
    }
}
