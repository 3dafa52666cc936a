using System;
using System.Runtime.InteropServices;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineBoltGasketTubesheetTests
    {
        // Records are read by the engine at raw 32-bit offsets; these reach the unnamed ones.
        private static ref double D(void* p, int off) => ref *(double*)((byte*)p + off);
        private static ref ushort U(void* p, int off) => ref *(ushort*)((byte*)p + off);

        /// <summary>
        /// Module1 keeps results, warnings and blinks in static state shared by every test. Each
        /// test that asserts on them clears it first, or an earlier test's entries would break
        /// Assert.Empty.
        /// </summary>
        private static void ClearState()
        {
            Array.Clear(Module1.engReal);
            Module1.warnings[0].Clear();
            Module1.blinks.Clear();
        }

        // ---- job 8: bolts ----

        [Fact]
        public void MetricBoltSetIsSizedHoledAndItsCircleCheckedAgainstTheGasket()
        {
            F23DGeometryData v = new F23DGeometryData();          // SI
            F23Dbolt b;
            Module1.InitBolt(&b);
            U(&b, 32) = 1;                                        // metric standard
            U(&b, 40) = 20;
            Assert.Equal(0, Module1.SetStdBoltData(&v, &b));
            // SetStdBoltData fills the words at 46, 42 and 44 from the standard and size. The size
            // written at 40 comes back at 44.
            Assert.Equal((1, 6, 20), (U(&b, 46), U(&b, 42), U(&b, 44)));
            b.Clearance = 20.0;
            Module1.SetBoltHole(&v, &b);
            // The hole is the clearance plus 1/8 inch in millimetres: 20 + 3.175 = 23.175.
            Assert.Equal(20.0 + 0.125 * 25.4, b.BoltHole, 9);
            Assert.Equal(0, Module1.ChkBoltHole(&v, &b));
            F23Dgasket g = new F23Dgasket { Type = 0 };
            g.ID2.Do = 400.0;
            D(&b, 80) = 450.0;                                    // bolt circle
            Assert.Equal(0, Module1.ChkBoltPcdGasket(&v, &g, &b));
            // For a type 0 gasket the minimum circle is Do plus the bolt diameter, and the maximum
            // stays at the 1.0E+35 sentinel.
            Assert.Equal(420.0, D(&b, 96));                       // 400 + bolt dia
            Assert.Equal(1.0E+35, b.PcdMax);
        }

        [Fact]
        public void BoltStandardsHolesAndCircleLimitsFollowTheirRules()
        {
            // With GeometryUnit 1 the size is taken from offset 38, where the metric case above
            // used 40.
            F23DGeometryData v = new F23DGeometryData { GeometryUnit = 1 };
            F23Dbolt b;
            Module1.InitBolt(&b);
            U(&b, 38) = 7;
            Assert.Equal(0, Module1.SetStdBoltData(&v, &b));      // inch standard
            Assert.Equal((0, 5, 7), (U(&b, 46), U(&b, 42), U(&b, 44)));
            U(&b, 32) = 2;                                        // by units
            Assert.Equal(0, Module1.SetStdBoltData(&v, &b));
            Assert.Equal((1, 129, 8191), (U(&b, 46), U(&b, 42), U(&b, 44)));
            U(&b, 32) = 3;
            // An unknown method returns 1 and leaves the words from the previous call, here 129.
            Assert.Equal(1, Module1.SetStdBoltData(&v, &b));
            Assert.Equal(129, U(&b, 42));

            b.Clearance = 1.0;
            b.BoltHole = 9.0;
            Module1.SetBoltHole(&v, &b);                          // method 3 keeps the hole
            Assert.Equal(9.0, b.BoltHole);
            U(&b, 32) = 0;
            Module1.SetBoltHole(&v, &b);                          // 3 mm in inches
            Assert.Equal(1.0 + 3.0 / 25.4, b.BoltHole, 9);
            // Holes are checked in the current units: 1.25 passes in inches and 7.0 in
            // millimetres, while 1.3, 1.0 and 7.5 return 5.
            foreach ((ushort units, double hole, ushort ret) in new (ushort, double, ushort)[] {
                (1, 1.25, 0), (1, 1.3, 5), (1, 1.0, 5), (0, 7.0, 0), (0, 7.5, 5) })
            {
                v.GeometryUnit = units;
                b.BoltHole = hole;
                Assert.Equal(ret, Module1.ChkBoltHole(&v, &b));
            }

            // Type 8 (full face): 600 - 20 - 2 * 5 mm down to 300 + 20 + 2 * 5 mm.
            v.GeometryUnit = 0;
            Module1.InitBolt(&b);
            b.Clearance = 20.0;
            F23Dgasket g = new F23Dgasket { Type = 8 };
            g.ann.Do = 600.0;
            g.ann.Di = 300.0;
            D(&b, 80) = 330.0;                                    // on the limit
            Assert.Equal(0, Module1.ChkBoltPcdGasket(&v, &g, &b));
            Assert.Equal((570.0, 330.0), (b.PcdMax, D(&b, 96)));
            Module1.SetBoltPcdMax(&b, 900.0);                     // limits only narrow
            Module1.SetBoltPcdMin(&b, 100.0);
            Assert.Equal((570.0, 330.0), (b.PcdMax, D(&b, 96)));
            D(&b, 80) = 580.0;
            // 580 is over the 570 maximum, so the check returns 6 and BoltPcdIsValid then reports
            // 0.
            Assert.Equal(6, Module1.ChkBoltPcdGasket(&v, &g, &b));
            Assert.Equal(0, Module1.BoltPcdIsValid(&b));
        }

        [Fact]
        public void ThreadSectionsAreasPitchAndExtraLoads()
        {
            // h is the fundamental triangle height, sqrt(3) / 2 * P, about 2.1651 for a 2.5 pitch.
            double h = Math.Sqrt(3.0) / 2.0 * 2.5;               // M20 x 2.5
            Assert.Equal(h, Module1.B_prop_0(2.5), 12);
            // 20 - 1.5 * 2.1651 is about 16.752.
            Assert.Equal(20.0 - 1.5 * h, Module1.B_prop_1(20.0, 2.5), 12);
            Assert.Equal(20.0 - 1.22687 * 2.5, Module1.B_prop_2(20.0, 2.5), 12);
            // B_prop_3 is reached through a function pointer. Its result matches 20 - 1.22687 *
            // 2.5, about 16.933, only to 4 decimals.
            double d3 = ((delegate*<double, double, double>)EngineTests.Routine("B_prop_3"))(20.0, 2.5);
            Assert.Equal(20.0 - 1.22687 * 2.5, d3, 4);           // ISO root diameter
            // This is the mean of the root diameter and d - 0.75 h: (16.933 + 18.376) / 2, about
            // 17.654.
            Assert.Equal((d3 + 20.0 - 0.75 * h) / 2.0, Module1.B_prop_4(20.0, 2.5), 12);

            ClearState();
            F23Dbolt b;
            Module1.InitBolt(&b);
            b.Clearance = 20.0;
            D(&b, 120) = 16.0;                                    // number of bolts
            D(&b, 128) = 245.0;                                   // area of one
            Assert.Equal(16.0 * 245.0, Module1.BoltTotalArea(&b));
            E2kGasket eg = new E2kGasket();
            D(&eg, 584) = 3.0;                                    // gasket factor m
            // With m 3 and 50 passed in: 50 * 6 / (3 + 0.5) + 40, about 125.71.
            Assert.Equal(50.0 * 6.0 / 3.5 + 40.0, Module1.GetMaxBoltPitch(&b, &eg, 50.0), 9);

            D(&b, 144) = 100.0;                                   // preload stress
            U(&b, 66) = 77;
            Assert.Equal(0.0, Module1.GetExtraBoltPreLoadInput(901, 20000.0, &b));   // not input
            *(int*)((byte*)&b + 72) = 2;
            // Once the int at 72 is 2 the preload counts. 100 times one bolt's 245 gives 24500,
            // and less the 20000 load that leaves 4500.
            Assert.Equal(24500.0 - 20000.0, Module1.GetExtraBoltPreLoadInput(901, 20000.0, &b));
            Assert.Empty(Module1.warnings[0]);
            // A load of 30000 exceeds the 24500 from the preload, so 0 is returned, warning 901 is
            // raised and field 77, held at offset 66, blinks.
            Assert.Equal(0.0, Module1.GetExtraBoltPreLoadInput(901, 30000.0, &b));
            Assert.Equal(new ushort[] { 901 }, Module1.warnings[0]);
            Assert.Contains((ushort)77, Module1.blinks);

            Module1.blinks.Clear();
            Module1.ChkExtraBoltStress2(1, 1, 300, 150.0);
            Assert.Equal(150.0, Module1.engReal[300]);
            Assert.Empty(Module1.blinks);
            // Both calls store the value under its handle; only this one, whose first two
            // arguments differ, blinks it.
            Module1.ChkExtraBoltStress2(1, 2, 301, 250.0);
            Assert.Equal(250.0, Module1.engReal[301]);
            Assert.Contains((ushort)301, Module1.blinks);
            Module1.ChkExtraBoltStress2(2, 2, 0, 9.0);
            Assert.Equal(0.0, Module1.engReal[0]);
        }

        // ---- job 9: gasket data ----

        [Fact]
        public void GasketMethodAndScreenBytesComeFromTheDatabaseRecord()
        {
            byte* rec = stackalloc byte[32];
            fDBdef2* fld = stackalloc fDBdef2[17];
            // Fields 11 and 13 are 4-byte values at record offsets 0 and 4, and fields 15 and 16
            // are 2-byte values at 8 and 10. fcnt 17 makes 16 the last valid field index.
            fld[11] = new fDBdef2 { type = 4, foffset = 0, flength = 4 };
            fld[13] = new fDBdef2 { type = 4, foffset = 4, flength = 4 };
            fld[15] = new fDBdef2 { type = 2, foffset = 8, flength = 2 };
            fld[16] = new fDBdef2 { type = 2, foffset = 10, flength = 2 };
            fDBdef db = new fDBdef { pdata = rec, pfld = fld, fcnt = 17 };
            *(uint*)rec = Module1.GasketBit(1);
            *(uint*)(rec + 4) = Module1.GasketBit(2);
            *(ushort*)(rec + 8) = 1;
            *(ushort*)(rec + 10) = 0;
            Assert.Equal(1u | 2u, Module1.SetGasketMethodByte(&db));
            Assert.Equal(2u * 4u | 1u, Module1.SetGasketScreenByte(&db));

            *(uint*)rec = 3;                                      // two menu items
            *(ushort*)(rec + 10) = 1;
            *(uint*)(rec + 4) = 8;
            db.FIELDS[14] = 1;                                    // screening required
            Assert.Equal(2u | 4u, Module1.SetGasketMethodByte(&db));
            Assert.Equal(1u * 4u | 2u, Module1.SetGasketScreenByte(&db));
        }

        [Fact]
        public void BlankCellsOfTheEn1591TablesTakeTheNextFilledValue()
        {
            // A zero cell counts as blank, so the table starts zeroed. It is allocated natively
            // and must be freed in finally.
            GasketReadDataEN1591* g = (GasketReadDataEN1591*)NativeMemory.AllocZeroed((nuint)sizeof(GasketReadDataEN1591));
            try
            {
                g->numPlateMat = 2;
                g->numTubeOD = 3;
                g->numShellMat = 2;
                // colMulOD_EN has a row of 12 cells per plate, of which only the first numTubeOD
                // are used.
                g->colMulOD_EN[0] = 9.0;                          // plate 0: 9, -, -
                g->colMulOD_EN[12 + 2] = 4.0;                     // plate 1: -, -, 4
                // prothruThkOD_EN is indexed (tube * 4 + plate) * 8 + shell.
                g->prothruThkOD_EN[(2 * 4 + 1) * 8 + 1] = 3.0;    // tube 2, plate 1, shell 1
                g->numBoltMat = 1;
                g->numTotBoltQty = 3;
                g->colMulCHBL_EN_TS[2] = 5.0;                     // bolts: -, -, 5
                Module1.GasketModEngDataEN1591(g);
                Assert.Equal(new[] { 5.0, 5.0, 5.0 }, new[] { g->colMulCHBL_EN_TS[0], g->colMulCHBL_EN_TS[1], g->colMulCHBL_EN_TS[2] });
                // The search for the next filled value runs on into later plate rows, so plate 0's
                // blanks take plate 1's 4. Index 3, past numTubeOD, stays 0.
                Assert.Equal(new[] { 9.0, 4.0, 4.0, 0.0 }, new[] { g->colMulOD_EN[0], g->colMulOD_EN[1], g->colMulOD_EN[2], g->colMulOD_EN[3] });
                Assert.Equal(new[] { 4.0, 4.0, 4.0 }, new[] { g->colMulOD_EN[12], g->colMulOD_EN[13], g->colMulOD_EN[14] });
                for (int tub = 0; tub < 3; tub++)
                    for (int plate = 0; plate < 2; plate++)
                    {
                        // Shell 1's single value fills every tube and plate, while shell 0, blank
                        // everywhere, stays 0.
                        Assert.Equal(3.0, g->prothruThkOD_EN[(tub * 4 + plate) * 8 + 1]);
                        Assert.Equal(0.0, g->prothruThkOD_EN[(tub * 4 + plate) * 8]);
                    }
            }
            finally
            {
                NativeMemory.Free(g);
            }
        }

        [Fact]
        public void GasketMenusGuideRingsAndMenuIndex()
        {
            CommonEngData* m = (CommonEngData*)NativeMemory.AllocZeroed((nuint)sizeof(CommonEngData));
            try
            {
                // MENUTYP has 30 items per menu. Item 1 of menu 3 points at screen entry 5, whose
                // value 42 is returned.
                m->MENUTYP[3 * 30 + 1] = 5;
                m->MENUSCRN[5] = 42;
                Assert.Equal(42, Module1.GetMenuSval(1, 3, m));
                foreach ((ushort item, ushort val) in new (ushort, ushort)[] { (2, 1), (4, 0), (7, 1), (3, 600) })
                {
                    // 600 marks an item with no screen entry. Items 2 and 7 then give 1, item 4
                    // gives 0, and item 3 returns the 600 itself.
                    m->MENUTYP[3 * 30 + item] = 600;                  // no screen entry: default
                    Assert.Equal(val, Module1.GetMenuSval(item, 3, m));
                }
            }
            finally
            {
                NativeMemory.Free(m);
            }

            var guide = (delegate*<F23Dgasket*, GasketReadData*, ushort>)EngineTests.Routine("GuideRingDisplay");
            // Material 2 gets a guide ring unless sBits has 4 set, and material 7 keeps it with 4
            // set. Material 12 is not displayed and gets no ring.
            foreach ((ushort matl, int bits, ushort shown, ushort ring) in new (ushort, int, ushort, ushort)[] {
                (2, 0, 1, 1), (2, 4, 1, 0), (7, 4, 1, 1), (12, 0, 0, 0) })
            {
                F23Dgasket g = new F23Dgasket { matlId = matl };
                GasketReadData d = new GasketReadData { sBits = bits };
                Assert.Equal(shown, guide(&g, &d));
                Assert.Equal(ring, g.guideRing);
            }

            GasketMenuData* menu = stackalloc GasketMenuData[4];
            menu[0].mnuOrder = 5;
            menu[1].mnuOrder = 9;
            menu[2].mnuOrder = 2;
            menu[3].mnuOrder = 4;
            Assert.Equal(1, Module1.FindGaskNum(9, menu));
            Assert.Equal(3, Module1.FindGaskNum(4, menu));     // only three entries are searched
            // A value that is not found also returns 3, the number of entries searched.
            Assert.Equal(3, Module1.FindGaskNum(6, menu));
        }

        // ---- job 11: heat exchanger and tubesheet ----

        [Fact]
        public void TemaFactorsFollowTheirFormulas()
        {
            ClearState();
            E2kVariExchanger x = new E2kVariExchanger();
            D(&x, 32) = 1000.0;                                   // G / T = 20
            D(&x, 456) = 50.0;
            D(&x, 40) = 31.0;                                     // ts / L = 31 / (2 (1000 + 500) + 100)
            D(&x, 672) = 1000.0;
            D(&x, 208) = 500.0;
            D(&x, 64) = 100.0;
            // 8000 * 0.01 * 200 = 16000, whose fourth root is about 11.247, so Fq is about 0.25 +
            // 4.499 = 4.749.
            Assert.Equal(0.25 + 0.4 * Math.Pow(8000.0 * 0.01 * 200.0, 0.25), Module1.calc_Fq(&x, 1.5, 1.0, 2.0E5, 2.0E5), 9);
            Assert.Equal(1.0, Module1.calc_Fq(&x, 1.5, 0.6, 2.0E5, 2.0E5));     // never below 1

            Assert.Equal((2.5 + 1.5) * 0.4 / 2.0, Module1.calc_ps_d(1.0, 1.0, 1.0, 2.0, 800.0, 900.0), 12);
            Assert.Equal((4.0 * 0.2 - 3.0 * 0.25) / 2.0, Module1.calc_ps_d(0.5, 1.0, 1.0, 2.0, 1800.0, 900.0), 12);
            // 4 * 2e5 * 20 * 4e-4 = 6400, and over 980 * 2 = 1960 that is about 3.265; 980 is the
            // 1000 less the 20.
            Assert.Equal(4.0 * 2.0E5 * 20.0 * 4.0E-4 / (980.0 * 2.0), Module1.calc_pe(4.0E-4, 1000.0, 20.0, 2.0E5, 1.0, 2.0), 9);

            // Expansions from room temperature, 20.
            double exp = (120.0 - 20.0) * 1.2E-5 - (90.0 - 20.0) * 1.6E-5;
            // 0.0012 - 0.00112 = 8e-5. calc_exp also stores that times the 5000 passed in, 0.4, in
            // engReal[757].
            Assert.Equal(exp, Module1.calc_exp(2, 1.2E-5, 120.0, 1.6E-5, 90.0, 5000.0), 12);
            Assert.Equal(exp * 5000.0, Module1.engReal[757], 9);
        }

        [Fact]
        public void StationaryAndFloatingTubesheetsAreReducedByThinningAndFacingSteps()
        {
            F23Dgasket* gask = stackalloc F23Dgasket[2];
            gask[0] = new F23Dgasket { Type = 3 };
            F23DGeometryShell sh = new F23DGeometryShell { tubeSheetOD = 2.0 };
            F23DGeometryShell ch = new F23DGeometryShell { tubeSheetOD = 1.5 };

            // All welded, thinned, with material added: 50 - 2 added - (3 + 1) thinning.
            F23Dtubesheet ts = new F23Dtubesheet { Mounted = 3, Status = 3, t = 50.0, MatBelowOtl = 100.0 };
            ts.deduct.AddSupMat = 2.0;
            ts.deduct.Detube = 3.0;
            ts.deduct.bolt.corrDet = 1.0;
            ts.deduct.channel.FaceHt = 7.0;
            Assert.Equal(0, Module1.ReduceStatTS(&ts, gask, &sh, &ch));
            // With no steps given, both reduced thicknesses equal t.
            Assert.Equal((44.0, 44.0, 44.0), (ts.t, ts.reducThkEF, ts.reducThkNEF));
            // The added support material comes off MatBelowOtl twice: 100 - 4 = 96.
            Assert.Equal(100.0 - 2 * 2.0, ts.MatBelowOtl);
            // On a welded side the facing height is cleared.
            Assert.Equal(0.0, ts.deduct.channel.FaceHt);

            // Channel bolted, shell welded, not thinned: the channel steps come off.
            ts = new F23Dtubesheet { Mounted = 1, t = 50.0 };
            ts.deduct.channel.stepEF = 5.0;
            ts.deduct.channel.stepNEF = 3.0;
            ts.deduct.channel.stepBE = 2.0;
            ts.deduct.channel.FaceIn = 1;
            ts.deduct.channel.GasketWd = 3.0;
            ts.deduct.channel.FaceHt = 1.0;
            ts.deduct.shell.FaceHt = 9.0;
            Assert.Equal(0, Module1.ReduceStatTS(&ts, gask, &sh, &ch));
            // t loses only stepBE (50 - 2 = 48), while EF and NEF each lose their own step from
            // 50, giving 45 and 47. The welded shell's facing height of 9 is cleared.
            Assert.Equal((48.0, 45.0, 47.0), (ts.t, ts.reducThkEF, ts.reducThkNEF));
            // A flat gasket is not internally confined, so the facing height is dropped: 3 + 0.
            Assert.Equal((3.0, 0.0), (ts.deduct.channel.TtlHeight, ts.deduct.shell.FaceHt));
            ts = new F23Dtubesheet { Mounted = 1, t = 50.0 };
            ts.deduct.channel.stepEF = 60.0;
            // A 60 step on a 50 sheet leaves no EF thickness, so 4 is returned.
            Assert.Equal(4, Module1.ReduceStatTS(&ts, gask, &sh, &ch));   // EF side used up
            ts = new F23Dtubesheet { Mounted = 3, Status = 2, t = 3.0 };
            ts.deduct.Detube = 3.0;
            // Status 2 counts as thinned, and 3 of detubing on a 3 sheet leaves nothing, so 3 is
            // returned.
            Assert.Equal(3, Module1.ReduceStatTS(&ts, gask, &sh, &ch));   // sheet used up
            gask[0].Type = 12;
            ts = new F23Dtubesheet { Mounted = 1, t = 50.0 };
            Assert.Equal(1, Module1.ReduceStatTS(&ts, gask, &sh, &ch));   // bad gasket type

            // Floating: all steps on the channel face, thinning off both faces.
            gask[0].Type = 3;
            ts = new F23Dtubesheet { Status = 2, t = 40.0, MatBelowOtl = 10.0 };
            ts.deduct.Detube = 1.0;
            ts.deduct.bolt.corrDet = 0.5;
            ts.deduct.channel.stepEF = 2.0;
            ts.deduct.channel.stepNEF = 1.0;
            ts.deduct.channel.stepBE = 0.5;
            ts.deduct.channel.FaceIn = 1;
            ts.deduct.shell.FaceHt = 9.0;
            Assert.Equal(0, Module1.ReduceFlotTS(&ts, gask));
            Assert.Equal((38.5, 37.0, 38.0, 8.0), (ts.t, ts.reducThkEF, ts.reducThkNEF, ts.MatBelowOtl));
            Assert.Equal((1.0, 0.5, 0.0), (ts.deduct.channel.sumOfSteps, ts.deduct.channel.sidePart.postTube, ts.deduct.shell.FaceHt));
            ts = new F23Dtubesheet { Status = 1, t = 40.0 };          // bit 0 only: not thinned
            ts.deduct.AddSupMat = 5.0;
            // The added material still comes off when not thinned: 40 - 5 = 35.
            Assert.Equal(0, Module1.GetThinnedTS(&ts));
            Assert.Equal(35.0, ts.t);
        }

        [Fact]
        public void MountingDecidesBoltedOrWeldedSidesAndTheShellJunctionChecks()
        {
            F23Dtubesheet ts = new F23Dtubesheet();
            // Mounted 0 bolts both sides, 1 only the channel, 2 only the shell, and 3 neither.
            // Bolted and welded are complements on each side.
            foreach ((ushort mounted, ushort chB, ushort shB) in new (ushort, ushort, ushort)[] { (0, 1, 1), (1, 1, 0), (2, 0, 1), (3, 0, 0) })
            {
                ts.Mounted = mounted;
                Assert.Equal((chB, (ushort)(1 - chB), shB, (ushort)(1 - shB)),
                    (Module1.ChannelIsBolted(&ts), Module1.ChannelIsWelded(&ts), Module1.ShellIsBolted(&ts), Module1.ShellIsWelded(&ts)));
            }

            F23DGeometryShell adj = new F23DGeometryShell { Di = 800.0, T = 20.0, DeltaRTS = 30.0 };
            F23DGeometryShell mid = new F23DGeometryShell { Di = 820.0, T = 12.0 };
            ts = new F23Dtubesheet { Mounted = 1, DiaMax = 5.0 };         // shell welded
            // DiaMax is replaced by the middle shell's Di only when both sides are welded.
            Module1.TSsetDiaWldChWldSh(&ts, &adj, &mid);
            Assert.Equal(5.0, ts.DiaMax);
            Assert.Equal(15, Module1.TSchkLocThkShell(&ts, &adj, &mid));  // (20 - 12) * 4 > 30
            ts.Mounted = 3;
            Module1.TSsetDiaWldChWldSh(&ts, &adj, &mid);
            Assert.Equal(820.0, ts.DiaMax);
            // 40 now covers the 32 needed, so the check passes.
            adj.DeltaRTS = 40.0;
            Assert.Equal(0, Module1.TSchkLocThkShell(&ts, &adj, &mid));
            Assert.Equal(4, Module1.TSchkLocThkShell(&ts, &adj, &adj));   // no step
            ts.SkOutIn = 1;
            Assert.Equal(0, Module1.TSchkLocThkShell(&ts, &adj, &adj));
            ts.Mounted = 2;                                               // shell bolted
            ts.SkOutIn = 0;
            Assert.Equal(0, Module1.TSchkLocThkShell(&ts, &adj, &adj));
        }

        [Fact]
        public void TubeBundleDimensionsAndLengths()
        {
            F23DtubeBundle bu = new F23DtubeBundle { Ds = 6000.0, To = 50.0, Ps = 32.0, Tts = 40.0, Tl = 3000.0 };
            bu.Tadj.T = 2.0;
            D(&bu.Tadj, 24) = 25.0;                               // tube OD
            Assert.Equal(0, Module1.BundleDiaLenChk(&bu));
            // The tube Di is the OD 25 less twice the wall 2, giving 21. Offset 64 takes Ds.
            Assert.Equal((21.0, 6000.0), (bu.Tadj.Di, D(&bu.Tadj, 64)));
            bu.Ps = 20.0;
            Assert.Equal(6, Module1.BundleDiaLenChk(&bu));
            bu.To = 3000.0;
            // Two 40 sheets plus 3000 at each end overrun the 3000 length, so 15 is returned.
            Assert.Equal(15, Module1.BundleDiaLenChk(&bu));       // two sheets fill the length
            bu.TubeNumAlgo = 2;
            bu.Ps = 32.0;
            // TubeNumAlgo 2 counts one sheet, and 3000 at one end still fits.
            Assert.Equal(0, Module1.BundleDiaLenChk(&bu));        // one sheet
            Assert.Equal((1.0, 2.0, 2.0, 1.0), (Module1.TsQuantity(2), Module1.TsQuantity(0), Module1.StubQuantity(0), Module1.StubQuantity(1)));

            bu.To = 20.0;
            F23Dtubesheet ts = new F23Dtubesheet { TubewallExtRingOut = 5.0, t = 60.0 };
            F23DGeometryTolCor red = new F23DGeometryTolCor();
            double len;
            Assert.Equal(0, Module1.LengthTStoBend(&bu, &ts, &red, &len));
            // 3000 less the 20 end and the 5 ring gives 2975.
            Assert.Equal(2975.0, len);
            Assert.Equal(0, Module1.LengthInsideTS(&bu, &ts, &len));
            // Both ends and both rings come off: 3000 - 2 * 20 - 2 * 5 = 2950.
            Assert.Equal(2950.0, len);
            red.u = 4;
            red.TubewallExtPrOut = 3.0;
            Assert.Equal(0, Module1.LengthTStoBend(&bu, &ts, &red, &len));
            // With u 4 the extension of 3 also comes off: 2975 - 3.
            Assert.Equal(2972.0, len);
            Assert.Equal(0, Module1.LengthOverTS(&bu, &red, &len));
            // 3000 - 2 * 20 - 2 * 3 = 2954.
            Assert.Equal(2954.0, len);
            bu.Tl = 40.0;
            // 40 - 40 - 6 is negative, so 15 is returned.
            Assert.Equal(15, Module1.LengthOverTS(&bu, &red, &len));
            bu.Tl = 46.0;
            Assert.Equal(15, Module1.LengthInsideTS(&bu, &ts, &len));   // rings take the rest

            // Type 0 sets Y' to 0, and types 4 and 7 set it to the 60 sheet thickness, type 4 only
            // when designing (else 15). Type 9 returns 1, and on any failure Y' is left as it was.
            foreach ((ushort type, ushort designing, ushort ret, double y) in new (ushort, ushort, ushort, double)[] {
                (0, 1, 0, 0.0), (4, 1, 0, 60.0), (4, 0, 15, -1.0), (7, 0, 0, 60.0), (9, 1, 1, -1.0) })
            {
                bu.Yprime = -1.0;
                bu.@ref.type = type;
                Assert.Equal(ret, Module1.TSgetExpandLen(designing, &ts, &bu));
                Assert.Equal(y, bu.Yprime);
            }
        }

        [Fact]
        public void CommonThicknessComesFromItsFieldAndMustBeGiven()
        {
            ClearState();
            F23Dtubesheet ts = new F23Dtubesheet();
            ts.matl.TVPA = 100;
            Module1.engReal[100] = 25.0;
            // The thickness is read from engReal at the material's TVPA handle into t and both
            // reduced thicknesses.
            Module1.GetCommonTSthk(&ts);
            Assert.Equal((25.0, 25.0, 25.0), (ts.t, ts.reducThkEF, ts.reducThkNEF));
            Assert.Equal(0, Module1.GetTsPtr(&ts));
            ts.tHType = 3;
            Assert.Equal(1, Module1.GetTsPtr(&ts));
            Module1.engReal[100] = 0.0;
            try
            {
                // A zero thickness throws EngFatalError with message 27 and also blinks handle
                // 100.
                Module1.GetCommonTSthk(&ts);
                Assert.Fail("a missing thickness is fatal");
            }
            catch (EngFatalError e)
            {
                Assert.Equal(27, e.Msg);
            }
            Assert.Contains((ushort)100, Module1.blinks);
        }
    }
}
