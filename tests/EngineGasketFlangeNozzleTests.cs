using System;
using System.Linq;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineGasketFlangeNozzleTests
    {
        static ref double D(void* p, int off) => ref *(double*)((byte*)p + off);
        static ref ushort U(void* p, int off) => ref *(ushort*)((byte*)p + off);

        static int Fatal(Action run)
        {
            Module1.blinks.Clear();
            return Assert.Throws<EngFatalError>(run).Msg;
        }

        /// <summary>A flat gasket: Do 200, W 10, T 3, outer ring T 2, pass-partition area 50.</summary>
        static F23Dgasket FlatGasket()
        {
            var g = new F23Dgasket { Type = 3 };
            g.ann.Do = 200; g.ann.W = 10; g.ann.T = 3; g.ID2.T = 2;
            D(&g, 72) = 50;
            return g;
        }

        [Fact]
        public void GasketValidInputDerivesTheAnnulusAndItsRings()
        {
            var v = new F23DGeometryData();
            var g = FlatGasket();
            Assert.Equal(0, Module1.GasketValidInput(0, &v, &g, null, null));
            Assert.Equal(180, g.ann.Di);                  // 200 - 2 * 10
            Assert.Equal(210, g.ID2.Do);                  // ID2 starts at ann.Do, half of W wide
            Assert.Equal(180, g.ID1.Di);                  // PassMode 0: no inner ring
            Assert.Equal(0, g.ID1.T);
        }

        [Fact]
        public void GasketInputRulesAndDiskCodes()
        {
            var v = new F23DGeometryData();
            var g = FlatGasket(); g.ann.W = 0;
            Assert.Equal(24, Module1.SetChkGasketInput(0, &v, &g));        // flat type needs a width
            g = FlatGasket(); g.ann.Di = 170;
            Assert.Equal(18, Module1.SetChkGasketInput(0, &v, &g));        // W is not (Do - Di) / 2
            g = FlatGasket(); g.ann.T = 0;
            Assert.Equal(25, Module1.SetChkGasketInput(0, &v, &g));
            g = FlatGasket(); g.ann.Do = 0;
            Assert.Equal(25, Module1.SetChkGasketInput(0, &v, &g));        // no diameter given
            g = FlatGasket(); g.ann.W = 120;
            Assert.Equal(25, Module1.SetChkGasketInput(0, &v, &g));        // Di would be -40
            g = FlatGasket(); g.PassMode = 2; g.ID1.T = 1;
            Assert.Equal(0, Module1.SetChkGasketInput(0, &v, &g));
            Assert.Equal(170, g.ID1.Di);                                   // ends at ann.Di: 180 - 2 * 5
            g = FlatGasket(); g.PassMode = 3;
            Assert.Equal(1, Module1.SetChkGasketInput(0, &v, &g));
            // Check mode derives nothing and only rejects thicknesses not above zero.
            g = FlatGasket(); g.ann.Di = 150;
            Assert.Equal(0, Module1.SetChkGasketInput(16, &v, &g));
            Assert.Equal(0, g.ID2.Do);
            g.ID2.T = 0;
            Assert.Equal(25, Module1.SetChkGasketInput(16, &v, &g));
            // Mean-diameter types: Do and Di from PCD and OdOff; they always have a pass partition.
            g = FlatGasket(); g.Type = 6; g.PCD = 300; g.OdOff = 10;
            Assert.Equal(0, Module1.GasketValidInput(0, &v, &g, null, null));
            Assert.Equal((310d, 290d, 10d, (ushort)1, 0d), (g.ann.Do, g.ann.Di, g.ann.W, g.PassPart, D(&g, 72)));
            g.OdOff = 0;
            Assert.Equal(24, Module1.SetChkGasketInput(0, &v, &g));
            Assert.Equal(25, Module1.SetChkGasketInput(16, &v, &g));
            g = FlatGasket(); D(&g, 72) = 0;
            Assert.Equal(15, Module1.GasketValidInput(0, &v, &g, null, null));
            g.Type = 10;
            Assert.Equal(1, Module1.GasketValidPassPart(&g));
        }

        [Fact]
        public void FacingRulesAndDeductions()
        {
            var v = new F23DGeometryData();
            // Each diameter pair is stored outer first, like the annulus (Do, Di): a facing 195/185
            // on a base 300/150 under the gasket 200/180 share the band 185 .. 195.
            var g = FlatGasket(); g.ann.Di = 180; g.MinId = 1E35;
            var f = new F23Dfacing { BaseID = 300, BaseOD = 150, FaceID = 195, FaceOD = 185 };
            Assert.Equal(0, Module1.GasketFacingValidDias(&f, &g));
            Assert.Equal((195d, 185d), (g.MinId, g.MaxOd));
            Assert.Equal(0, Module1.FacingValidDias(&g, &f, null));
            f.FaceID = 170;
            Assert.Equal(6, Module1.GasketFacingValidDias(&f, &g));        // gasket Di 180 beyond 170
            f.FaceID = 310;
            Assert.Equal(6, Module1.FacingValidDias(&g, &f, null));        // facing beyond its base
            // Heights: a female face of a flat gasket gets the default erosion allowance, a male
            // one none; other gaskets must carry one.
            Assert.Equal(0, Module1.FacingCheckSetHeights(&f, &v, &g));
            Assert.Equal(0.4, f.FaceErosnAllow);
            v.GeometryUnit = 1; f.FaceIn = 1;
            Assert.Equal(0, Module1.FacingCheckSetHeights(&f, &v, &g));
            Assert.Equal(0, f.FaceErosnAllow);
            g.Type = 4; U(&g, 8) = 0; f.FaceIn = 0;
            Assert.Equal(10, Module1.FacingCheckSetHeights(&f, &v, &g));   // confined face, no height
            // Defaults: type 6 takes the gasket annulus, a male T&G face its base diameters.
            g.Type = 6; g.LabelEditId = 77;
            Module1.FacingSetDefaultDias(&f, &g);
            Assert.Equal((200d, 180d, (ushort)77, (ushort)77), (f.FaceID, f.FaceOD, f.CwLabelEditId, f.CwEditBoxId));
            g.Type = 1; f.FaceIn = 1;
            Module1.FacingSetDefaultDias(&f, &g);
            Assert.Equal((300d, 150d), (f.FaceID, f.FaceOD));
            // Deductions of a female T&G face: total height (a face that is not the confined one has
            // no step height) and the eroded outer diameters.
            f = new F23Dfacing { EffOD = 400, FaceHt = 2, GasketWd = 3, FaceErosnAllow = 0.5 };
            Assert.Equal(0, Module1.GetFacingDeductions(1, &f, &g));
            Assert.Equal((3.5, 400.5, 400.5, 0d), (f.TtlHeight, f.PassOD, f.VolOD, f.FaceHt));
            g.Type = 9;
            Assert.Equal(0, Module1.GetFacingDeductions(1, &f, &g));
            Assert.Equal((0d, 400d), (f.TtlHeight, f.VolOD));              // not an edge-bend type
            g.Type = 1; f.FaceIn = 3;
            Assert.Equal(1, Module1.GetFacingDeductions(1, &f, &g));
        }

        [Fact]
        public void GasketAndFacingErrorsNameTheirFields()
        {
            var g = new F23Dgasket { EditBoxId = 9, Location = 2, AreaEditBoxId = 8 };
            g.ann.Part = 1; g.ann.Chapter = 2; g.ann.SubPart = 3;
            var f = new F23Dfacing { CwLabelEditId = 11 };
            F23Dgasket* pg = &g; F23Dfacing* pf = &f;
            Module1.ChkErrorGasket(0, pg);
            Assert.Equal(27, Fatal(() => Module1.ChkErrorGasket(24, pg)));
            Assert.Equal(new[] { 3, 9 }, Module1.blinks.Select(b => (int)b).OrderBy(b => b));
            Assert.Equal(1292, Fatal(() => Module1.ChkErrorGasket(25, pg)));
            Assert.Equal(966, Fatal(() => Module1.ChkErrorGasket(3, pg)));
            Assert.Equal(1292, Fatal(() => Module1.ChkErrorFacing(6, pg, pf, pf)));
            Assert.Contains((ushort)11, Module1.blinks);
            Assert.Equal(3424, Fatal(() => Module1.ChkErrorFacing(20, pg, pf, null)));
            Assert.Equal(1292, Fatal(() => Module1.ChkErrorFacing(15, pg, pf, null)));
            Assert.Equal(new[] { 2, 8 }, Module1.blinks.Select(b => (int)b).OrderBy(b => b));
        }

        /// <summary>Flange set with a bored flange 0 below a ring shell of OD 120 and ID 100.</summary>
        static F23DflangeS BoredFlange()
        {
            var s = new F23DflangeS();
            U(&s, 2) = 1; U(&s, 48) = 1; U(&s, 50) = 1;
            D(&s, 312) = 120; D(&s, 320) = 100; D(&s, 1128) = 120; D(&s, 1136) = 100;
            return s;
        }

        [Fact]
        public void SetFlangeDefaultDiaInputSetsUpTheHub()
        {
            var v = new F23DGeometryData();
            var s = BoredFlange();
            Assert.Equal(0, Module1.SetFlangeDefaultDiaInput(0, &v, &s));
            Assert.Equal((120d, 100d), (D(&s, 104), D(&s, 112)));
            Assert.Equal(10, D(&s, 472));                                  // hub shell wall (120 - 100) / 2
            Assert.Equal(100, D(&s, 424));
        }

        [Fact]
        public void FlangeRules()
        {
            var v = new F23DGeometryData();
            var s = BoredFlange(); F23DflangeS* ps = &s; var fl = (F23Dflange*)((byte*)ps + 48);
            U(ps, 50) = 0;
            Assert.Equal(23, Module1.SetDefaultHubInputR(0, ps));           // a bored flange needs the flag
            U(ps, 48) = 3; U(&v, 4) = 1;
            Assert.Equal(16, Module1.SetDefaultHubInputN(0, &v, ps));      // inch bolting: v+4 0 or 6 only
            U(&v, 4) = 6; U(ps, 50) = 1; D(ps, 456) = 90;
            Assert.Equal(0, Module1.SetDefaultHubInputN(0, &v, ps));
            Assert.Equal((100d, 90d), (D(ps, 464), D(ps, 424)));          // large end; no hub: 424 = 456
            U(ps, 48) = 4;
            Assert.Equal(1, Module1.SetFlangeDefaultDiaInput(0, &v, ps));
            // Hub slope: 1:3 or 1:1; a hub shorter than rise / slope fails.
            Assert.Equal(0, Module1.SetMaxHubSlope(fl));
            Assert.Equal(1d / 3, D(fl, 24));
            U(fl, 4) = 2;
            Assert.Equal(1, Module1.SetMaxHubSlope(fl));
            D(fl, 408) = 120; D(fl, 376) = 100; D(fl, 448) = 29;
            Assert.Equal(16, Module1.ChkHubSlope(0, fl));                  // needs 10 / (1/3) = 30
            D(fl, 448) = 30;
            Assert.Equal(0, Module1.ChkHubSlope(0, fl));
            Assert.Equal(0, Module1.SetHubLength(40, 0, (F23DGeometryHub*)((byte*)ps + 416)));
            Assert.Equal(40, D(ps, 496));                                  // hub shell length
            Assert.Equal(15, Module1.SetHubLength(0, 0, (F23DGeometryHub*)((byte*)ps + 416)));
            // Hubs, gaps and welds.
            U(ps, 48) = 3; U(ps, 50) = 1;
            Assert.Equal(0, Module1.FlangeHasHub(1, 0, ps));
            U(ps, 48) = 1; U(ps, 2) = 0; D(ps, 320) = 120; D(ps, 1128) = 130;
            Assert.Equal(1, Module1.FlangeHasHub(1, 0, ps));               // the weld counts as a hub
            double gap;
            Assert.Equal(6, Module1.FlangeCheckGap(ps, &gap));
            Assert.Equal(-5, gap);                                         // (120 - 130) / 2
            D(ps, 1128) = 100; D(ps, 1136) = 90; D(ps, 8) = 20;
            Assert.Equal(22, Module1.CheckFlangeWelds(0, ps));             // weld 20 > space 10
            D(ps, 8) = 12; D(ps, 16) = 10; D(ps, 312) = 130;              // weld 10 within 10 .. 15
            Assert.Equal(0, Module1.CheckFlangeWelds(0, ps));
            // Lap facing, lap gasket, gasket face and flange count.
            U(ps, 0) = 1; D(ps, 104) = 150; D(ps, 112) = 140; D(ps, 192) = 145;
            Assert.Equal(0, Module1.SetChkFaceLap(0, &v, ps));
            Assert.Equal(((ushort)1, 150d), (U(ps, 88), D(ps, 192)));
            D(ps, 216) = 1;
            Assert.Equal(5, Module1.SetChkFaceLap(0, &v, ps));
            U(ps, 1104) = 4;                                               // shell input mode unknown
            Assert.Equal(23, Module1.SetChkFlng2(0, &v, null, ps));
            // With the ring shell set up (outside 100, inside 90, length 10) the lap check runs: 150 > 140.
            Module1.F23DSetVesselData(0, 0, 0, 0, &v);
            F23DGeometryShell* ring = (F23DGeometryShell*)((byte*)ps + 1104);
            U(ring, 0) = 3; D(ring, 64) = 10;
            Assert.Equal(5, Module1.SetChkFlng2(0, &v, null, ps));
            Assert.Equal(Math.PI / 4 * (100 * 100 - 90 * 90) * 10 * 7.85e-6, D(ring, 72), 9);
            // The facing's total less the bore's volume.
            var face = new F23Dfacing();
            D(&face, 136) = 1.0;
            Assert.Equal(0, Module1.GetFacingWt2(&v, &face, ring));
            Assert.Equal(1.0 - Math.PI / 4 * 90 * 90 * 10 * 1e-9, D(&face, 136), 12);
            var g = new F23Dgasket { Type = 3 }; var lap = new F23Dgasket { Type = 5 };
            Assert.True(&g == Module1.SetLapGask(fl, &g, &lap));
            U(fl, 0) = 3;
            Assert.True(&lap == Module1.SetLapGask(fl, &g, &lap));
            Assert.Equal(((ushort)0, (ushort)1, (ushort)1), (lap.Type, lap.PassPart, U(&lap, 8)));
            U(ps, 48) = 3; U(ps, 2) = 0;
            Assert.Equal(((ushort)0, (ushort)1, (ushort)2, (ushort)1), (Module1.pGasketFace(ps), U(ps, 0), Module1.FlangeQty(ps), Module1.GetHubDiaPtr(ps)));
            U(ps, 2) = 1;
            Assert.Equal(((ushort)1, (ushort)0), (Module1.pGasketFace(ps), Module1.GetHubDiaPtr(ps)));
            // Bolt circle between the bored flange and the ring: 300 + 2 * 10 up to 400 - 2 * (10 + 5).
            U(ps, 48) = 1; D(ps, 320) = 300; D(ps, 1136) = 400; D(ps, 16) = 5;
            var b = new F23Dbolt { PcdMax = 1E35 }; F23Dbolt* pb = &b;
            D(pb, 176) = 10; D(pb, 80) = 350;
            Assert.Equal(0, Module1.FlangeBoltPcdHubEdge(pb, ps));
            Assert.Equal((370d, 320d), (b.PcdMax, D(pb, 96)));
            D(pb, 80) = 380;
            Assert.Equal(6, Module1.FlangeBoltPcdHubEdge(pb, ps));
        }

        [Fact]
        public void StartUpFlatCovClearsTheSidesAndReadsThePressure()
        {
            Array.Clear(Module1.engReal);
            Module1.engReal[Module1.E2kPressGetSpacePtr(1, 0, 0)] = -0.5;
            var nozl = new F23DGeometryNoz(); var comb = new CombinedDat();
            byte* nd = stackalloc byte[4080];
            new Span<byte>(nd, 4080).Fill(0xFF);
            Module1.nozlSideInitWord = 7;
            Module1.StartUpFlatCov(&nozl, (NozlDat*)nd, &comb);
            Assert.Equal((7, (ushort)1, 0d), (*(int*)nd, U(nd, 14), D(nd, 16)));
            Assert.Equal((7, (ushort)1), (*(int*)(nd + 2040), U(nd, 2054)));
            Assert.Equal(((ushort)1, (ushort)1, 0.5, (ushort)0), (U(&comb, 4), U(&comb, 6), D(&comb, 56), U(&comb, 2)));
            Module1.nozlSideInitWord = 0;
        }

        [Fact]
        public void NozzleRules()
        {
            Array.Clear(Module1.engReal);
            Module1.engReal[Module1.E2kPressGetSpacePtr(1, 0, 0)] = 2;
            var nozl = new F23DGeometryNoz(); var comb = new CombinedDat();
            F23DGeometryNoz* pn = &nozl; CombinedDat* pc = &comb;
            byte* nd = stackalloc byte[4080]; var pd = (NozlDat*)nd;
            U(pn, 1524) = 1;
            Module1.StartUpFlatCov(pn, pd, pc);
            Assert.Equal(((ushort)0, (ushort)0, 2d), (U(pc, 4), U(pc, 6), D(pc, 56)));   // internal pressure
            U(pn, 1524) = 3;
            Assert.Equal(966, Fatal(() => Module1.StartUpFlatCov(pn, pd, pc)));
            // Shell stresses: a test case takes 0.9 of the value at room temperature; types 4-7
            // also read two more values.
            Module1.engReal[10] = 250; Module1.engReal[11] = 100; Module1.engReal[12] = 150;
            U(pc, 2) = 1; U(pc, 410) = 10; U(pc, 420) = 11; U(pc, 422) = 12; U(pn, 16) = 4;
            Module1.GetShellStressA1(pn, pc);
            Assert.Equal((225d, 225d, 250d, 150d), (D(pc, 160), D(pc, 368), D(pc, 344), D(pc, 384)));
            U(pc, 2) = 0; U(pn, 16) = 8;
            Assert.Equal(966, Fatal(() => Module1.GetShellStressA1(pn, pc)));
            Assert.Equal(100, D(pc, 160));
            // Shell of diameter 200: a line 60 from a radial nozzle's axis meets it at height 80; with
            // the axis offset 60, a line 20 further out meets it at 60, 20 below the axis point (80).
            double* xy = stackalloc double[2];
            Module1.rad_dist(1, 1, 200, 60, pn, pd, xy, xy + 1);
            Assert.Equal((60d, 80d), (xy[0], xy[1]));
            D(pd, 16) = 60;
            Module1.off_dist(0, 1, 200, 20, pn, pd, xy, xy + 1);
            Assert.Equal((20d, 20d), (xy[0], xy[1]));
            Assert.Equal(966, Fatal(() => Module1.off_dist(1, 1, 200, 50, pn, pd, xy, xy + 1)));
            // Effective nozzle of case 1 << 23: limit (100 / 2 + (30 - 10)) * 2 = 140, OD capped at 130.
            *(int*)((byte*)pn + 2576) = 1 << 23;
            D(pn, 7496) = 100; D(pn, 7792) = 130; D(pn, 7808) = 30;
            D(pd, 1280) = 30; D(pd, 200) = 10; D(pd, 40) = 200; D(pd, 352) = 5;
            var n = new F23DGeometryShell(); double lim;
            Assert.Equal(1, Module1.EffectiveNozzle(1 << 23, 0, 1, pn, pn, pd, &n, &lim));
            Assert.Equal((140d, 130d, 110d, 10d), (lim, D(&n, 24), n.Di, n.T));
            Assert.Equal(0, Module1.EffectiveNozzle(1 << 24, 0, 1, pn, pn, pd, &n, &lim));
            Assert.Equal(0, lim);
            // Case 1 << 24, limit 140 below the OD 160 with f 0.75: pulled back to 140 - 20 * 0.25.
            *(int*)((byte*)pn + 2576) = 1 << 24; D(pn, 7792) = 160; D(pd, 328) = 0.75;
            Module1.EffectiveNozzle(1 << 24, 0, 1, pn, pn, pd, &n, &lim);
            Assert.Equal((135d, 135d), (lim, D(&n, 24)));
            Assert.Equal(30, Module1.GetMaxThkTx(pn, pd));                  // min((200 - 100) / 2, 30)
            // Planes: a radial nozzle has one, the others two; the last one carries the combined side.
            U(pd, 12) = 1; U(pn, 16) = 1;
            Assert.Equal(((ushort)1, (ushort)0), (Module1.amCombinedSide(2, 1, pn, pd), Module1.amCombinedSide(1, 1, pn, pd)));
            U(pn, 16) = 4;
            Assert.Equal(1, Module1.amCombinedSide(1, 1, pn, pd));
        }
    }
}
