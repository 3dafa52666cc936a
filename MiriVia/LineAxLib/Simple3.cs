using System.Runtime.InteropServices;

namespace LineAxLib
{
    /// <summary>
    /// The coclass interface of the LineAx solver: ISimple3 under the name the caller casts to.
    /// </summary>
    [Guid("4354D1E1-9B18-411F-8A1D-A5B2C6C83DEA")]
    [ComImport]
    public interface Simple3 : ISimple3
    {
    }
}
