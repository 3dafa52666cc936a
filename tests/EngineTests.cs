using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineTests
    {
        [Fact]
        public void RoutinesOfEachPartRunInTheLoadedEngine()
        {
            Assert.Equal(9806.65 * 2.0, Module1.ConvertAccel(0, 2.0), 9);   // 004
            Assert.Equal(40 * 3 + 8, Module1.DbRecOffset(40, 3));           // 005
            Assert.Equal(2, Module1.ConvertOdId2Noid(0));                   // 006
        }
    }
}
