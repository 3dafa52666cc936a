// Stand-in for the C++/CLI runtime's start-up thunks that the engine's ATL glue calls (string
// manager set-up, the CArchive member constructor, the exit list).
using System;

internal unsafe partial class Module1
{
    /// <summary>
    /// ATL's CAtlStringMgr::GetInstance, which sets the string manager up on first use; the
    /// managed one needs no set-up, and the callers drop the instance.
    /// </summary>
    internal static void CAtlStringMgr_GetInstance()
    {
    }

    /// <summary>The CString constructor: the member at CArchive+20 starts empty.</summary>
    internal static void CStringT_Construct(ATL.CStringT* member)
    {
        *member = default;
    }

    /// <summary>
    /// The destructor of ATL's CAtlReleaseManagedClassFactories object, run at exit; it releases
    /// the managed class factories: there are none.
    /// </summary>
    internal static void CAtlReleaseManagedClassFactories_Destroy()
    {
    }

    /// <summary>Runs the function when the process exits.</summary>
    internal static int _atexit_m(delegate*<void> function)
    {
        nint address = (nint)function;
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => ((delegate*<void>)address)();
        return 0;
    }
}
