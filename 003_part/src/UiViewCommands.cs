/// <summary>
/// The view's commands (its range ID_ENG_FIRST…ID_ENG_LAST): those that open a dialog. The view's own
/// commands join here, after the dialogs' (UiOpenDialog returns 0 for a command that is not a dialog's).
/// </summary>
unsafe partial class Module1
{
    internal static void cpj(CEngModView* view, uint id)
    {
        UiOpenDialog(view, id);
    }
}
