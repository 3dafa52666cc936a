using System;

/// <summary>
/// Routines of the user interface that its handlers call and that later work writes (the dialogs'
/// file administration, header and settings, the engineering view's own steps, Nozzle PRO); until
/// then each says so.
/// </summary>
unsafe partial class Module1
{
    internal static void ExpandMyTree(myFileAdmin* fa, int lParam) => throw new NotSupportedException();
    internal static void ClickList(myFileAdmin* fa) => throw new NotSupportedException();
    internal static void SetControls(myFileAdmin* fa) => throw new NotSupportedException();
    internal static int SetActionBtn(myFileAdmin* fa) => throw new NotSupportedException();
    internal static int FileAdminOK(myFileAdmin* fa) => throw new NotSupportedException();
    internal static void fAdminTreeChanged(myFileAdmin* fa, int hItem) => throw new NotSupportedException();
    internal static void fAdminListRightClick(myFileAdmin* fa) => throw new NotSupportedException();
    internal static void fAIndexDelete(myFileAdmin* fa) => throw new NotSupportedException();
    internal static int fAdminListEditBegin(myFileAdmin* fa, tagNMHDR* pNMHDR) => throw new NotSupportedException();
    internal static void fAdminListEditEnd(myFileAdmin* fa, tagNMHDR* pNMHDR) => throw new NotSupportedException();
    internal static int fAdminTreeEditBegin(myFileAdmin* fa) => throw new NotSupportedException();
    internal static void fAdminTreeEditEnd(myFileAdmin* fa, tagNMHDR* pNMHDR) => throw new NotSupportedException();
    internal static void ActionRename(int action) => throw new NotSupportedException();
    internal static void ActionHelp(myFileAdmin* fa) => throw new NotSupportedException();
    internal static void SetHeaderInit(HeaderData* hd, CListCtrl* list, int a, int b, int c) => throw new NotSupportedException();
    internal static void SetHeaderOwnerDraw(HeaderData* hd) => throw new NotSupportedException();
    internal static void ListCtrlImageListDel(int imageList) => throw new NotSupportedException();
    internal static int clickEnvOkBtn(StdEnvData* env) => throw new NotSupportedException();
}
