using System;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineGeometryTests
    {
        const double Steel = 7.85e-6;   // kg per mm³: specific gravity 7.85 times water

        /// <summary>
        /// Checks both the message and the field list, and the list in order, since the order is
        /// part of what is reported.
        /// </summary>
        static void Fatal(int msg, int[] fields, Action run)
        {
            Module1.blinks.Clear();
            EngFatalError e = Assert.Throws<EngFatalError>(run);
            Assert.Equal(msg, e.Msg);
            Assert.Equal(fields, e.Fields);
        }

        [Fact]
        public void ShellFromPipeScheduleGetsWeightVolumeAndModulus()
        {
            F23DGeometryData v;
            Module1.F23DSetVesselData(0, 0, 0, 0, &v);
            F23DGeometryShell cyl = default;
            // Word 0 is the shell type, 1 the DN and 2 the schedule. Double 3 is the outside, 4
            // the inside, 8 the length, 9 the weight and 10 the inner volume.
            ushort* w = (ushort*)&cyl;
            double* d = (double*)&cyl;
            w[1] = 100;   // DN 100 (4 in): 4.5 in outside, schedule 40 wall 0.237 in
            w[2] = 40;
            // Ends at 250 and 1250 give the length 1000 used below.
            Assert.Equal(0, Module1.F23DGeometrySetLength(0, 250.0, 1250.0, &cyl));
            Assert.Equal(0, Module1.F23DGeometryCylinder(&v, &cyl));
            // dO = 114.3 mm and dI = 114.3 - 12.04 = 102.26 mm.
            double dO = 4.5 * 25.4, dI = dO - 2 * 0.237 * 25.4;
            Assert.Equal(dI, cyl.Di, 9);
            // The wall weight in kg is at double 9. Double 10 is the inner volume in m³, at 1e-9
            // per mm³.
            Assert.Equal(Math.PI / 4 * (dO * dO - dI * dI) * 1000 * Steel, d[9], 9);
            Assert.Equal(Math.PI / 4 * dI * dI * 1000 * 1e-9, d[10], 12);
            // The section modulus I / (dO / 2) of the ring section.
            Assert.Equal(Math.PI / 64 * (Math.Pow(dO, 4) - Math.Pow(dI, 4)) / (dO / 2), Module1.CylZmod(&cyl), 6);

            // Sizes and schedules of ASME B36.10M: DN 125 schedule 40 (5.563 in, 0.258 in) and
            // DN 300 schedule 30 (12.75 in, 0.33 in).
            w[0] = 0; w[1] = 125;   // the shell is type 1 once its schedule is read
            Assert.Equal(0, Module1.F23DGeometryCylinder(&v, &cyl));
            Assert.Equal((5.563 - 2 * 0.258) * 25.4, cyl.Di, 9);
            w[0] = 0; w[1] = 300; w[2] = 30;
            Assert.Equal(0, Module1.F23DGeometryCylinder(&v, &cyl));
            Assert.Equal((12.75 - 2 * 0.33) * 25.4, cyl.Di, 9);
        }

        [Fact]
        public void ShellInputErrorsReportTheirFields()
        {
            F23DGeometryData v;
            Module1.F23DSetVesselData(0, 0, 0, 0, &v);
            F23DGeometryShell cyl = default;
            F23DGeometryShell* p = &cyl;
            F23DGeometryData* pv = &v;
            ushort* w = (ushort*)p;
            double* d = (double*)p;
            w[4] = 11; w[5] = 12; w[6] = 21; w[7] = 22; w[8] = 23;
            w[50] = 31; w[51] = 32; w[52] = 33; w[53] = 34;
            w[1] = 150; w[2] = 30;   // the standard gives DN 150 no schedule 30
            // The missing schedule gives 2038 with no field.
            Fatal(2038, new int[0], () => Module1.E2kTrapShellErrors(Module1.F23DGeometryCylinder(pv, p), p));
            w[0] = 1; d[3] = 100.0;  // thickness not given
            // Type 1 with outside 100 and no thickness blinks handle 23 at word 8.
            Fatal(1292, new[] { 23 }, () => Module1.E2kTrapShellErrors(Module1.F23DGeometryCylinder(pv, p), p));
            w[48] = 1;
            // Word 48 switches to message 413, which adds handles 34, 33, 31 and 32 after 23.
            Fatal(413, new[] { 23, 34, 33, 31, 32 }, () => Module1.E2kTrapShellErrors(Module1.F23DGeometryCylinder(pv, p), p));
            w[0] = 3; d[3] = 90.0; d[4] = 100.0;
            // Type 3 with an outside of 90 below the inside of 100 blinks 21, 22 and 23.
            Fatal(1358, new[] { 21, 22, 23 }, () => Module1.E2kTrapShellErrors(Module1.F23DGeometryCylinder(pv, p), p));
            // Mode 0 with equal ends gives a zero length: 1292 on the end handles 11 and 12.
            Fatal(1292, new[] { 11, 12 }, () => Module1.E2kTrapShellErrors(Module1.F23DGeometrySetLength(0, 5.0, 5.0, p), p));
            // Mode 1 takes the same ends without error.
            Assert.Equal(0, Module1.F23DGeometrySetLength(1, 5.0, 5.0, p));
            Fatal(966, new int[0], () => Module1.E2kTrapShellErrors(1, p));

            Assert.Equal(0, Module1.F23DGeometryCylValid(p));   // outside below inside
            d[3] = 100.0; d[4] = 0.0; d[5] = 50.0;
            Assert.Equal(0, Module1.F23DGeometryCylValid(p));   // no bore unless solid
            w[3] = 1;
            // With word 3 set, a solid shell with no inside is accepted.
            Assert.Equal(1, Module1.F23DGeometryCylValid(p));

            // Both volumes of the shell, then the wall weight; an outside below the inside gives 23.
            double* vol = stackalloc double[2];
            double wt, inner;
            d[4] = 60.0; d[8] = 10.0;
            Assert.Equal(0, Module1.F23DGeometryCylVol(pv, vol, p));
            Assert.Equal(0, Module1.F23DConvertVols(pv, vol, 1.0, &inner, &wt));
            // pi / 4 * (100² - 60²) * 10 = 50265 mm³, times the factor 1.0 and 1e-6, is about
            // 0.0503.
            Assert.Equal(Math.PI / 4 * (100 * 100 - 60 * 60) * 10 * 1e-6, wt, 12);
            // pi / 4 * 60² * 10 = 28274 mm³, which is 2.83e-5 at 1e-9.
            Assert.Equal(Math.PI / 4 * 60 * 60 * 10 * 1e-9, inner, 15);
            (vol[0], vol[1]) = (vol[1], vol[0]);
            Assert.Equal(23, Module1.F23DConvertVols(pv, vol, 1.0, &inner, &wt));
        }

        /// <summary>
        /// A head of inside diameter 1000 and wall 10, given as inside diameter and thickness.
        /// </summary>
        static F23DGeometryHead Head(ushort type, double p1, double p2, double flangeLength)
        {
            F23DGeometryHead hd = default;
            double* d = (double*)&hd;
            ushort* w = (ushort*)&hd;
            w[0] = type; w[2] = 41; w[3] = 42; w[92] = 43; w[93] = 44; w[28] = 45;
            // Word 20 = 2 selects inside diameter and thickness. Doubles 1 and 2 are the shape
            // parameters, 9 the inside diameter, 10 the wall and 13 the flange length. Handles 41
            // to 45 sit where the errors below report them.
            w[20] = 2; d[1] = p1; d[2] = p2; d[9] = 1000.0; d[10] = 10.0; d[13] = flangeLength;
            return hd;
        }

        [Fact]
        public void HemisphericalHeadAddsDishAndFlange()
        {
            F23DGeometryData v;
            Module1.F23DSetVesselData(0, 0, 0, 0, &v);
            F23DGeometryHead hd = Head(3, 0, 0, 50.0);
            Assert.Equal(0, Module1.F23DGeometryHeads(&v, &hd));
            // The dish lies between radii 510 and 500, plus a flange 50 long with outside 1020 and
            // inside 1000.
            double metal = 2.0 / 3 * Math.PI * (510.0 * 510 * 510 - 500.0 * 500 * 500) + Math.PI / 4 * (1020.0 * 1020 - 1000 * 1000) * 50;
            double inside = 2.0 / 3 * Math.PI * 500.0 * 500 * 500 + Math.PI / 4 * 1000.0 * 1000 * 50;
            // Double 3 is the weight in kg and double 4 the inside volume in m³.
            Assert.Equal(metal * Steel, ((double*)&hd)[3], 9);
            Assert.Equal(inside * 1e-9, ((double*)&hd)[4], 12);
        }

        [Fact]
        public void DishShapesAndHeadErrors()
        {
            F23DGeometryData v;
            Module1.F23DSetVesselData(0, 0, 0, 0, &v);
            F23DGeometryData* pv = &v;
            F23DGeometryHead hd = Head(4, 2.0, 0, 0);
            Assert.Equal(0, Module1.F23DGeometryHeads(pv, &hd));
            // pi * 1000³ / 24 mm³ is about 0.1309 m³.
            Assert.Equal(Math.PI * 1e9 / 24 * 1e-9, ((double*)&hd)[4], 12);   // 2:1 ellipsoid, pi D³/24
            // Inside diameter 1200, wall 10 along the normal, flange 40: a = 600, b = 300, e = 0.866025,
            // S = 3121877.77, M = 6443.5306, dish 15933659.8 + flange 1520530.8 mm³ of steel.
            hd = Head(4, 2.0, 0, 40.0);
            ((double*)&hd)[9] = 1200.0;
            Assert.Equal(0, Module1.F23DGeometryHeads(pv, &hd));
            // (15933659.8 + 1520530.8) * 7.85e-6 = 137.0154 kg.
            Assert.Equal(137.0154, ((double*)&hd)[3], 0.0005);
            hd = Head(6, 1000.0, 100.0, 0);
            Assert.Equal(0, Module1.F23DGeometryHeads(pv, &hd));
            Assert.Equal(98965995.118 * 1e-9, ((double*)&hd)[4], 9);   // numerical integration of the profile

            F23DGeometryHead* p = &hd;
            *p = Head(9, 0, 0, 0);
            // Type 9 is unknown and gives 966.
            Fatal(966, new int[0], () => Module1.E2kTrapHeadErrors(Module1.F23DGeometryHeads(pv, p), p));
            *p = Head(7, 1000.0, 600.0, 0);   // knuckle above the inside radius
            Fatal(1292, new[] { 44 }, () => Module1.E2kTrapHeadErrors(Module1.F23DGeometryHeads(pv, p), p));
            *p = Head(7, 400.0, 100.0, 0);    // crown below the inside radius
            Fatal(1292, new[] { 43 }, () => Module1.E2kTrapHeadErrors(Module1.F23DGeometryHeads(pv, p), p));
            *p = Head(5, 0, 0, 0);            // no axis ratio, inside diameter given
            // Handle 42 is reported before 41.
            Fatal(100, new[] { 42, 41 }, () => Module1.E2kTrapHeadErrors(Module1.F23DGeometryHeads(pv, p), p));
            *p = Head(3, 0, 0, 0);
            ((double*)p)[10] = 0.0;           // the flange shell's own error
            Fatal(1292, new[] { 45 }, () => Module1.E2kTrapHeadErrors(Module1.F23DGeometryHeads(pv, p), p));
        }

        [Fact]
        public void ConeShapeRingDimensionsAndTheirErrors()
        {
            F23DGeometryCone cone = default;
            F23DGeometryCone* c = &cone;
            ushort* cw = (ushort*)c;
            cw[0] = 32 | 4;
            // Bits 32 | 4 give cone type 2 with a knuckle at the large end only.
            Assert.Equal(2, Module1.F23DGeometryGetConeType(c));
            Assert.Equal(1, Module1.F23DGeometryConeHasKnuckle_Le(cw[0]));
            Assert.Equal(0, Module1.F23DGeometryConeHasKnuckle_Se(cw[0]));
            cw[0] = 2;
            // Bit 2 alone gives type 1 with a knuckle at the small end.
            Assert.Equal(1, Module1.F23DGeometryGetConeType(c));
            Assert.Equal(1, Module1.F23DGeometryConeHasKnuckle_Se(cw[0]));
            // An apex angle of 30 is valid. 89 and 0.5 are not.
            Assert.Equal(1, Module1.F23DGeometryConeApexValid(30.0));
            Assert.Equal(0, Module1.F23DGeometryConeApexValid(89.0));
            Assert.Equal(0, Module1.F23DGeometryConeApexValid(0.5));
            cw[56] = 1; cw[256] = 2; cw[156] = 3; cw[198] = 4; cw[199] = 5; cw[200] = 6; cw[201] = 7; cw[464] = 8;
            // Code 3 blinks handles 1, 2 and 3 under 27.
            Fatal(27, new[] { 1, 2, 3 }, () => Module1.E2kTrapConeErrors(3, c));
            cw[196] = 1;
            // Word 196 switches to 413, which appends handles 7, 6, 4 and 5.
            Fatal(413, new[] { 1, 2, 3, 7, 6, 4, 5 }, () => Module1.E2kTrapConeErrors(3, c));
            // Code 8 gives 130 on handle 8.
            Fatal(130, new[] { 8 }, () => Module1.E2kTrapConeErrors(8, c));
            Fatal(966, new int[0], () => Module1.E2kTrapConeErrors(1, c));

            // The ring's handles at words 2 to 5 are Do, Di, W and T; W and T lie crossed.
            Array.Clear(Module1.engReal);
            F23DGeometryAnnulus ring = default;
            F23DGeometryAnnulus* r = &ring;
            ring.Part = 1; ring.Chapter = 2; ring.SubPart = 3; ring.EditBoxId = 4;
            Module1.engReal[1] = 300.0; Module1.engReal[2] = 200.0; Module1.engReal[3] = 50.0; Module1.engReal[4] = 12.0;
            // Part, Chapter, SubPart and EditBoxId serve as the engReal indexes 1 to 4, read into
            // Do, Di, W and T.
            Module1.E2kSetRingDiaThk(r);
            Assert.Equal((300.0, 200.0, 50.0, 12.0), (ring.Do, ring.Di, ring.W, ring.T));
            ushort* rw = (ushort*)r;
            rw[38] = 5; rw[39] = 6; rw[40] = 7; rw[41] = 8;
            Fatal(1292, new[] { 3, 5, 6 }, () => Module1.E2kTrapDiskErrors(18, r));
            Fatal(1292, new[] { 1, 2, 4 }, () => Module1.E2kTrapDiskErrors(25, r));
            Fatal(27, new[] { 3 }, () => Module1.E2kTrapDiskErrors(24, r));
            rw[36] = 1;
            // Word 36 switches code 25 to 413, which appends handles 8, 7, 5 and 6.
            Fatal(413, new[] { 1, 2, 4, 8, 7, 5, 6 }, () => Module1.E2kTrapDiskErrors(25, r));
            Fatal(966, new int[0], () => Module1.E2kTrapDiskErrors(2, r));
        }

        [Fact]
        public void AreaUnderCurveAndCornerArea()
        {
            // Element 0 of each array holds the limits, and the curve points follow it.
            var auc = (delegate*<ushort, double*, double*, double>)EngineTests.Routine("Auc_1");
            // Limits y 2, x 3 (index 0) on the curve (0,0) (2,4) (4,4) (6,4): the area under
            // min(2x, 2) up to x 3 is 1 + 4.
            double* y = stackalloc[] { 2.0, 0.0, 4.0, 4.0, 4.0 };
            double* x = stackalloc[] { 3.0, 0.0, 2.0, 4.0, 6.0 };
            Assert.Equal(5.0, auc(4, y, x), 12);

            var corner = (delegate*<ushort, double, double, double, double>)EngineTests.Routine("CornerArea");
            // The full corner of radius 2 is 4 * (1 - pi / 4), about 0.8584.
            Assert.Equal(4 * (1 - Math.PI / 4), corner(0, 2.0, 0.0, 0.0), 12);
            // The part within half the radius of one side: (1/2 + sqrt(3)/8 - pi/6) R².
            double half = 4 * (0.5 + Math.Sqrt(3) / 8 - Math.PI / 6);
            Assert.Equal(half, corner(1, 2.0, 2.0, 1.0), 12);
            Assert.Equal(half, corner(1, 2.0, 1.0, 2.0), 12);
            // This is the rest of the corner after the half-radius strip.
            Assert.Equal(4 * (1 - Math.PI / 4) - half, corner(0, 2.0, 0.0, -1.0), 12);
            // A negative offset gives 0.
            Assert.Equal(0.0, corner(1, 2.0, -1.0, 2.0));
        }
    }
}
