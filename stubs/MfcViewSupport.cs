// Stand-in for the MFC call of the engineering view that the MFC stand-in lacks: the main frame's status
// bar (CStatusBar::SetPaneText with the SB_SETTEXT drawing style). Nothing is drawn: the status bar keeps
// each pane's text and style.
using System;

internal unsafe partial class Module1
{
    /// <summary>
    /// The main frame's status bar (made with the first pane set): pane nIndex shows text with the
    /// drawing style (SBT_*) in the pane's item data. Returns 0 while there is no main frame.
    /// </summary>
    internal static int AfxSetPaneText(int nIndex, string text, uint style)
    {
        HWND__* frame = AfxHandle(afxMainWnd);
        if (AfxWindowOf(frame) == null)
        {
            return 0;
        }
        HWND__* bar = GetDlgItem(frame, 0xE801);
        if (bar == null)
        {
            bar = AfxCreateWindow(null, "msctls_statusbar32", "", frame, 0xE801, true, new tagRECT { top = 748, right = 1024, bottom = 768 });
        }
        AfxWindow w = AfxWindowOf(bar);
        while (w.Items.Count <= nIndex)
        {
            w.Items.Add("");
            w.ItemData.Add(0);
        }
        w.Items[nIndex] = text;
        w.ItemData[nIndex] = style;
        return 1;
    }
}
