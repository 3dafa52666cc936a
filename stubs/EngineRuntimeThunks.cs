// Stand-in for the C++/CLI runtime's start-up thunks that the engine's ATL glue calls (string
// manager set-up, the CArchive member constructor, the exit list).
using System;

internal unsafe partial class Module1
{
    /// <summary>The managed string manager needs no set-up.</summary>
    internal static void aid()
    {
    }

    /// <summary>Constructs the member at CArchive+20 empty.</summary>
    internal static void amu(ATL.cm* member)
    {
        *member = default;
    }

    /// <summary>Releases the managed class factories at exit: there are none.</summary>
    internal static void ahv()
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
