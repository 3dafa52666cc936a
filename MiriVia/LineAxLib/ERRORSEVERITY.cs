/*
 * Severity codes for LineAx messages; GetErrorMessages copies Warning and Error entries and skips
 * Unknown ones.
 */
namespace LineAxLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeIdentifier marks an embedded interop type, matched to the COM library's enum by this
    /// scope and name.
    /// </summary>
    [TypeIdentifier("e4d474aa-aa0f-43bc-8547-c84cf00e5676", "LineAxLib.ERRORSEVERITY")]
    public enum ERRORSEVERITY
    {
        ErrorSeverityError = 2,
        ErrorSeverityUnknown = 0,
        ErrorSeverityWarning = 1
    }
}
