using System.Reflection;
using Xunit;

// The engine keeps its values, warnings and open files in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Finglow.Tests
{
    public unsafe class EngineTests
    {
        /// <summary>
        /// The address of an engine routine that 006 declares without an access modifier, to call
        /// through a function pointer of its signature.
        /// </summary>
        internal static nint Routine(string name) =>
            typeof(Module1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).MethodHandle.GetFunctionPointer();
    }
}
