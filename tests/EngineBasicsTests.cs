using System;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineBasicsTests
    {
        // ASME8Div1WeldData: +0 units, +2/+4 flags, +6/+8 long seam radiography/type, +10/+12 the
        // circumferential seam's, +16 D, +24 t; efficiencies out at +32 (long) and +40 (circ).
        private static ushort Weld(ASME8Div1WeldData* w, ushort units, ushort longX, ushort longT, ushort circX, ushort circT, double d, double t, ushort flag2 = 0, ushort flag4 = 0)
        {
            byte* p = (byte*)w;
            *(ushort*)p = units;
            *(ushort*)(p + 2) = flag2;
            *(ushort*)(p + 4) = flag4;
            *(ushort*)(p + 6) = longX;
            *(ushort*)(p + 8) = longT;
            *(ushort*)(p + 10) = circX;
            *(ushort*)(p + 12) = circT;
            *(double*)(p + 16) = d;
            *(double*)(p + 24) = t;
            return Module1.F23Div1WeldFactors(w);
        }

        private static double LongEff(ASME8Div1WeldData* w) => *(double*)((byte*)w + 32);
        private static double CircEff(ASME8Div1WeldData* w) => *(double*)((byte*)w + 40);

        [Fact]
        public void WeldFactorsGiveUW12EfficienciesAndWarnings()
        {
            Module1.warnings[0].Clear();
            ASME8Div1WeldData w = new();
            // SI: double butt (type 1) spot-radiographed 0.85, single butt (type 2) not examined
            // 0.65; 40 mm is over the 38 mm that needs full radiography on either seam (bits 1|8).
            ushort ret = Weld(&w, 0, 1, 1, 2, 2, 1000, 40);
            Assert.Equal((0.85, 0.65, 9), (LongEff(&w), CircEff(&w), ret));
            Module1.joint_warn(ret, 101, 102, 103);
            Assert.Equal(new ushort[] { 101 }, Module1.warnings[0]);
        }

        [Fact]
        public void WeldFactorsApplyJointLimitsFlagsAndFailures()
        {
            Module1.warnings[0].Clear();
            ASME8Div1WeldData w = new();
            Assert.Equal(0, Weld(&w, 1, 1, 0, 1, 0, 30, 0.7));               // no seam at all
            Assert.Equal((1.0, 1.0), (LongEff(&w), CircEff(&w)));
            // US: lap long seam (type 4) over 3/8 in (bit 2), type 3 circ seam over 24 in and 5/8 in (4|16).
            ushort ret = Weld(&w, 1, 2, 4, 2, 3, 30, 0.7);
            Assert.Equal((0.55, 0.6, 22), (LongEff(&w), CircEff(&w), ret));
            Module1.joint_warn(ret, 101, 102, 103);
            Assert.Equal(new ushort[] { 103, 102 }, Module1.warnings[0]);
            // A long seam with full radiography next to an unexamined circ seam counts as spot (0.85);
            // flag +2 then lowers it to the circ efficiency.
            Weld(&w, 1, 0, 1, 2, 2, 30, 0.7);
            Assert.Equal((0.85, 0.65), (LongEff(&w), CircEff(&w)));
            Weld(&w, 1, 0, 1, 2, 2, 30, 0.7, flag2: 1);
            Assert.Equal(0.65, LongEff(&w));
            // Flag +4: a circ seam within NPS 10 and 1-1/8 in is taken without radiography; the
            // seamless long seam takes the circ seam's code (none: 0.85).
            Weld(&w, 1, 0, 0, 2, 1, 8, 0.5, flag4: 1);
            Assert.Equal((0.85, 1.0), (LongEff(&w), CircEff(&w)));
            // Type 3 is not a long seam; a type 3 circ seam cannot be radiographed: both fail.
            Assert.Equal(32, Weld(&w, 1, 2, 3, 2, 1, 30, 0.5));
            Assert.Equal(32, Weld(&w, 1, 2, 1, 0, 3, 30, 0.5));
            var e = Assert.Throws<EngFatalError>(() => Module1.joint_warn(32, 101, 102, 103));
            Assert.Equal(1364, e.Msg);
        }

        [Theory]
        [InlineData(1u, 3.0, 4.0, 1, 12.0)]          // multiply
        [InlineData(1u, 1e20, 1e20, 0, 0.0)]         // product over 1E+36
        [InlineData(1u, 1e-20, 1e-20, 1, 0.0)]       // underflow gives 0
        [InlineData(2u, 1.0, 0.0, 0, 0.0)]           // zero divisor
        [InlineData(2u, 1e20, 1e-20, 0, 0.0)]        // quotient over 1E+36
        [InlineData(4u, -3.0, 0.0, 1, 9.0)]          // square
        [InlineData(8u, -1.0, 0.0, 0, 0.0)]          // sqrt of a negative
        [InlineData(64u, 1e7, 0.0, 0, 0.0)]          // tan beyond a million radians
        [InlineData(256u, 0.0, 0.0, 0, 0.0)]         // log10 of zero
        [InlineData(1024u, 1.0, -1.0, 1, 3 * Math.PI / 4)]
        [InlineData(2048u, 2.0, 0.0, 0, 0.0)]        // asin out of [-1, 1]
        [InlineData(8192u, 100.0, 0.0, 0, 0.0)]      // exp too large
        [InlineData(16384u, 2.0, 3.0, 1, 8.0)]
        [InlineData(16384u, -8.0, 1.0 / 3, 0, 0.0)]  // negative base, fractional exponent
        [InlineData(16384u, 0.0, 0.0, 0, 0.0)]       // 0^0
        [InlineData(16384u, 10.0, 40.0, 0, 0.0)]     // 1E+40
        [InlineData(1u, 1e37, 1.0, 0, 0.0)]          // operand out of range
        [InlineData(3u, 1.0, 1.0, 0, 0.0)]           // not an action
        public void MathsOkGuardsRangeAndDomain(uint action, double a, double b, int ok, double result)
        {
            byte* m = stackalloc byte[80];
            Assert.Equal(ok, Module1.F2kMathsOk(action, a, b, (F2kMathsData*)m));
            Assert.Equal(result, *(double*)(m + 24), 12);
        }

        [Fact]
        public void ComparisonsWorkWithinTolerance()
        {
            Assert.Equal((1, 2, 4), (Module1.RawCompare(1, 1 + 5e-8), Module1.RawCompare(2, 1), Module1.RawCompare(1, 2)));
            Assert.Equal((1, 0), (Module1.CompareReal(1, RelOps.GE, 1 + 5e-8), Module1.CompareReal(1, RelOps.GT, 1 + 5e-8)));
            // Limits count only when allowed; either order of limits; equal limits are no range.
            Assert.Equal((0, 1, 1, 0), (Module1.RealInRange(0, 1, 1, 89), Module1.RealInRange(1, 1, 1, 89),
                Module1.RealInRange(0, 89, 45, 1), Module1.RealInRange(0, 5, 5, 5)));
            Assert.Equal((1, 0), (Module1.RealValidInput(1e35), Module1.RealValidInput(-1e36)));
            Assert.Equal((1, 0), (Module1.RealEven(6), Module1.RealEven(7)));
            Assert.Equal((2.0, 1.0, 5.0), (Module1.EngMaxReal(1, 2), Module1.EngMinReal(1, 2), Module1.EngMaxAbsReal(-5, 3)));
            Assert.Equal(1 + 5e-8, Module1.EngMaxReal(1, 1 + 5e-8));
            Assert.Equal((2.0, 3.0), (Module1.EngNearestInt(2.5), Module1.EngNearestInt(2.6)));
        }

        [Fact]
        public void InterpolationAndTableLookups()
        {
            Assert.Equal(15.0, Module1.interpolate(0, 1.5, 1, 2, 10, 20), 12);
            Assert.Equal(100.0, Module1.interpolate(2, 1.5, 1, 2, 10, 1000), 9);   // log y: 10..1000
            Assert.Equal(1.0, Module1.interpolate(1, 10, 1, 100, 0, 2), 12);       // log x: 1..100
            Assert.Equal(1E+35, Module1.interpolate(0, 1.5, 2, 2, 10, 20));

            double* up = stackalloc double[] { 1, 2, 3, 4 };
            double* down = stackalloc double[] { 4, 3, 2, 1 };
            double* bad = stackalloc double[] { 1, 3, 2 };
            ushort warn = 0;
            double f = 2.5;
            Assert.Equal((1, 1), (Module1.tableNdx(&warn, &f, 0, 4, up), Module1.tableNdx(&warn, &f, 0, 4, down)));
            f = 0;
            Assert.Equal((0, 1, 1.0), (Module1.tableNdx(&warn, &f, 0, 4, up), warn, f));        // clamped to the start
            f = 9;
            Assert.Equal((2, 3, 9.0), (Module1.tableNdx(&warn, &f, 2, 4, up), warn, f));        // mode 2 keeps the factor
            Assert.Equal(3, Module1.tableNdx(&warn, &f, 0, 3, bad));

            double* list = stackalloc double[] { 1, 2, 3, 4, 5 };
            warn = 0;
            double v = 3.5;
            Assert.Equal(2, Module1.ptr2Index(&warn, 5, 8, 16, &v, list));
            v = 0;
            Assert.Equal((0, 8, 1.0), (Module1.ptr2Index(&warn, 5, 8, 16, &v, list), warn, v));
            v = 9;
            Assert.Equal((3, 24, 5.0), (Module1.ptr2Index(&warn, 5, 8, 16, &v, list), warn, v));

            double* s = stackalloc double[] { 50, -80, 30 };
            double tens, comp;
            Assert.Equal((80.0, 50.0, 80.0), (Module1.select_stress(3, s, &tens, &comp), tens, comp));
        }

        [Fact]
        public void StaticHeadOfLiquid()
        {
            // rho g h: 1 mm of water is 9.80665e-6 N/mm²; 100 in of water in psi.
            Assert.Equal(1.2 * 1000 * 9.80665e-6, Module1.static_head(0, 1.2, 1000), 12);
            Assert.Equal(100 * 25.4 * 9.80665e-6 / 0.006894757293168361, Module1.static_head(1, 1.0, 100), 9);
            Assert.Equal(1E+36, Module1.static_head(1, 1.0, 1E+36));
        }

        [Fact]
        public void UnitFactorsAndRangeGuard()
        {
            Assert.Equal((25.4, 267.0), (Module1.SelectVal(1, 25.4, 267), Module1.SelectVal(0, 25.4, 267)));
            Assert.Equal((9806.65, 386.088), (Module1.ConvertAccel(0, 1), Module1.ConvertAccel(1, 1)));
            Assert.Equal((3.6, 2.23694), (Module1.ConvertSpeed(0, 1), Module1.ConvertSpeed(1, 1)));
            Assert.Equal((1e-6, 0.0361273), (Module1.ConvertVolumeToMass(0, 1), Module1.ConvertVolumeToMass(1, 1)));
            Assert.Equal(1000.0, Module1.ConvertVolumeToMass2(0, 1), 9);
            Assert.Equal(62.4279744, Module1.ConvertVolumeToMass2(1, 1), 9);
            Assert.Equal((9.80665, 1.0), (Module1.ConvertMassToForce(0, 1), Module1.ConvertMassToForce(1, 1)));
            Assert.Equal((1e-9, 1.0), (Module1.ReduceVolume(0, 1), Module1.ReduceVolume(1, 1728)));
            Assert.Equal((1e-6, 1.0), (Module1.ReduceArea(0, 1), Module1.ReduceArea(1, 144)));
            Assert.Equal((1e-3, 1.0), (Module1.ReduceLength(0, 1), Module1.ReduceLength(1, 12)));
            // A product or quotient at or beyond 1E±36 is refused; zero passes, dividing by zero not.
            Assert.Equal((0, 0, 1, 0), (Module1.UnitValidNumbers(1, 1e20, 1e20), Module1.UnitValidNumbers(0, 1e-20, 1e20),
                Module1.UnitValidNumbers(0, 0, 0), Module1.UnitValidNumbers(0, 5, 0)));
            Assert.Equal(1E+36, Module1.ConvertAccel(0, 1e35));
        }

        [Fact]
        public void TextIsTrimmedCasedAndSearched()
        {
            sbyte* b = stackalloc sbyte[64], cas = stackalloc sbyte[] { 67, 65, 83, 0 };   // "CAS"
            Module1.FsStringToChar("  pUMP casing \t", b, 64);
            Module1.FsDelLead(b, 64);
            Assert.Equal(11, Module1.FsTrail(b, 64));
            Module1.FsCapsCase(b);
            Assert.Equal("Pump casing", Module1.FsCharToString(b));
            Assert.Equal(5, Module1.FsFindStr(1, cas, b, 64));
        }

        [Fact]
        public void TextHelpersCompareCopyFindAndFormat()
        {
            sbyte* a = stackalloc sbyte[16], b = stackalloc sbyte[16], c = stackalloc sbyte[16];
            static void Set(sbyte* p, string s) => Module1.FsStringToChar(s, p, 16);
            static string Text(sbyte* p) => Module1.FsCharToString(p);
            Set(a, "abc"); Set(b, "abd");
            Assert.Equal((-1, 1), (Module1.FsComp(a, b), Module1.FsComp(b, a)));
            Set(b, "ab");
            Assert.Equal(1, Module1.FsComp(a, b));
            Set(b, "ABC");
            Assert.Equal((-1, 0), (Module1.FsComp(b, a), Module1.FsCompi(a, b)));
            // FsCompW skips blanks.
            Set(a, "A b"); Set(b, "Ab "); Set(c, "AB");
            Assert.Equal((0, 1, 0), (Module1.FsCompW(0, a, b), Module1.FsCompW(0, b, c), Module1.FsCompW(1, b, c)));
            Set(c, "B");
            Assert.Equal(16, Module1.FsFindStr(0, c, a, 16));          // not found: limit
            Assert.Equal((1, 16, 2), (Module1.FsFindCh(32, a, 16), Module1.FsFindCh(90, a, 16), Module1.FsFindChRev(98, a, 16)));
            Assert.Equal((1, 2), (Module1.FsPrn(a + 1, 16), Module1.FsPrn(a + 1, 2)));   // " b"; limit 2 sees only " "

            Set(a, "abcdef");
            Assert.Equal(3, Module1.FsCopy(b, a, 4));                   // limit 4 keeps 3 bytes
            Assert.Equal("abc", Text(b));
            Assert.Equal(9, Module1.FsCat(b, a, 6));                    // cut to 5 bytes; the count tells
            Assert.Equal("abcab", Text(b));
            Module1.FsUpperCase(b);
            Assert.Equal("ABCAB", Text(b));
            Module1.FsLowerCase(b);
            Assert.Equal("abcab", Text(b));
            Module1.FsStringToChar("x#y", b, 3);                       // limit 3 keeps "x#"
            Module1.FsTextNumber(35, 7, b, 3);
            Assert.Equal("x7", Text(b));

            Assert.Equal(4, Module1.FsSprintShort(a, 16, 4, 42));
            Assert.Equal("0042", Text(a));
            Module1.FsSprintShortHex(a, 16, 4, 1, 255);
            Assert.Equal("0x00FF", Text(a));
        }
    }
}
