using System;

/// <summary>
/// Routines of the user interface that its handlers call and that later work writes (the dialogs'
/// file administration, header and settings, the engineering view's own steps, Nozzle PRO); until
/// then each says so.
/// </summary>
unsafe partial class Module1
{
    internal static void StartNozPro(MyNozPro* np) => throw new NotSupportedException();
    internal static void FinishNozPro(MyNozPro* np, uint wParam) => throw new NotSupportedException();
    internal static void StatusFylNFG(int code, int flags) => throw new NotSupportedException();
    internal static void SetStatusAndMenuF2D(uint what, int state) => throw new NotSupportedException();
    internal static void SetDefaults() => throw new NotSupportedException();
    internal static int ConvertEngReals() => throw new NotSupportedException();
    internal static void cpb(CEngModView* view, int redisplay) => throw new NotSupportedException();
    internal static void cpm(CEngModView* view) => throw new NotSupportedException();
    internal static void cpn(CEngModView* view) => throw new NotSupportedException();
    internal static int cps(CEngModView* view) => throw new NotSupportedException();
    internal static void cpw(CEngModView* view) => throw new NotSupportedException();
    internal static void cql(CEngModView* view, int finished) => throw new NotSupportedException();
    internal static void erk(CWarnPage* page, int a, int b) => throw new NotSupportedException();
}
