using System.Runtime.InteropServices;

// The user interface's own classes and records (32-bit layouts). Each class begins with its MFC base;
// the sizes are those that the code allocates or the offsets that it reads.

/// <summary>The file administration dialog: the controls from +168, myFileAdmin at +1384.</summary>
[StructLayout(LayoutKind.Sequential, Size = 2564)] internal struct CAdminFiles { }
/// <summary>The file administration state: +8 double-click confirms, +1164 rename argument.</summary>
[StructLayout(LayoutKind.Explicit, Size = 1180)] internal partial struct myFileAdmin { }
/// <summary>The user data dialog: image list at +168, list 1720 at +4616, header wrapper +6024, HeaderData +6152.</summary>
[StructLayout(LayoutKind.Sequential, Size = 6152 + 64)] internal struct CDlgUserData { }
[StructLayout(LayoutKind.Explicit, Size = 64)] internal partial struct HeaderData { }
/// <summary>The environment settings dialog: StdEnvData at +168, the controls from +728.</summary>
[StructLayout(LayoutKind.Sequential, Size = 2008)] internal struct CEditEnvDlg { }
[StructLayout(LayoutKind.Explicit, Size = 560)] internal partial struct StdEnvData { }
[StructLayout(LayoutKind.Sequential, Size = 680)] internal struct CEditProps { }
[StructLayout(LayoutKind.Sequential, Size = 680)] internal struct CAboutDlg { }
/// <summary>The tree of the file administration dialog (at CAdminFiles+808).</summary>
[StructLayout(LayoutKind.Sequential, Size = 144)] internal struct CMyTreeCtrl { }
/// <summary>The engineering view (a form view): counters +336…+346, format +748, the grid's controls +1776…+38640, MyNozPro +39992.</summary>
[StructLayout(LayoutKind.Sequential, Size = 50928)] internal struct CEngModView { }
/// <summary>The Nozzle PRO run of the view: +0 the INozzlePROPtr, +4 the event sink (ATL.IDispEventSimpleImpl, cookie at +44), +48 the view, +52 the last run's result.</summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct MyNozPro { }
/// <summary>The warnings page (a modeless dialog; m_hWnd at +32).</summary>
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CWarnPage { }
[StructLayout(LayoutKind.Sequential, Size = 192)] internal struct CFinglow2000App { }
[StructLayout(LayoutKind.Sequential, Size = 216)] internal struct CFinglow2000Doc { }
