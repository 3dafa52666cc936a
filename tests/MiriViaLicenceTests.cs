using System;
using MiriVia.Business_Logic_Layer;
using MiriVia.Model.Geometry;
using Xunit;

namespace Finglow.Tests
{
    public class MiriViaLicenceTests
    {
        [Fact]
        public void CalculatorsAndModelsRefuseWithoutALicence()
        {
            Assert.Throws<UnauthorizedAccessException>(() => new ASMEFlangeCalc());
            Assert.Throws<UnauthorizedAccessException>(() => new ASMETubesheetCalc());
            Assert.Throws<UnauthorizedAccessException>(() => new Geometry_Root());
        }
    }
}
