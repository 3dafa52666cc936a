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

        [Fact]
        public void RoutinesOfEachPartRunInTheLoadedEngine()
        {
            Assert.Equal(9806.65 * 2.0, Module1.ConvertAccel(0, 2.0), 9);   // 004
            Assert.Equal(40 * 3 + 8, Module1.DbRecOffset(40, 3));           // 005
            Assert.Equal(2, Module1.ConvertOdId2Noid(0));                   // 006
        }
    }
}
