using System;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineMaterialPressureTests
    {
        /// <summary>
        /// warnings and blinks are shared lists that are asserted in order, so each test starts
        /// them empty.
        /// </summary>
        private static void Reset()
        {
            Array.Clear(Module1.engReal);
            Module1.warnings[0].Clear();
            Module1.blinks.Clear();
        }

        private static int Fatal(Action a) => Assert.Throws<EngFatalError>(a).Msg;

        private static byte* Heap(uint size) => (byte*)Module1.HeapAlloc(null, 8, size);

        /// <summary>
        /// A material with yield and tensile values at room and design temperature, checked pair by
        /// pair (the first value of a pair must reach 0.9 of the second).
        /// </summary>
        private static void SaneMaterial(matl_data* m)
        {
            *m = default;
            *(ushort*)((byte*)m + 10) = 1;
            // Word 10 = 1 turns the pair checks on. Type 2 also checks pair 768 (Z_fac against
            // E_mod), which 1 / 7850 fails.
            m->Smt = 150; m->Sy = 120;
            m->A_temp = 250; m->Sm_temp = 400; m->Su_temp = 200; m->Smt_da = 350;
            m->Y_mod = 140; m->bolt_temp = 130;
            m->Z_fac = 1; m->E_mod = 7850;
            m->ptr.Su_temp_id = 1010;
            m->ptr.Smt_da_id = 1012;
        }

        // Job 10: a material's property pairs, checked max against min.
        [Fact]
        public void MaterialPairBelowNineTenthsIsRefused()
        {
            Reset();
            matl_data m;
            matl_data* pm = &m;
            SaneMaterial(pm);
            // With all eleven bits asked, every checked pair holds.
            Module1.myMatlMaxVersusMin(pm, 0x7FF);
            pm->Smt_da = 170;   // 170 / 200 = 0.85 < 0.9 (pair 16|32)
            Assert.Equal(1292, Fatal(() => Module1.myMatlMaxVersusMin(pm, 0x7FF)));
            // Smt_da's handle 1012 blinks before Su_temp's handle 1010.
            Assert.Equal(new ushort[] { 1012, 1010 }, Module1.blinks);
        }

        [Fact]
        public void PairsAreCheckedOnlyWhenBothBitsAskedAndTheHotTypeSet()
        {
            matl_data m;
            matl_data* pm = &m;
            SaneMaterial(pm);
            pm->Smt_da = 170;
            // Bit 16 is cleared. A pair needs both its bits, so 170 passes.
            Module1.myMatlMaxVersusMin(pm, 0x7FF & ~16u);
            *(ushort*)((byte*)pm + 10) = 0;
            // Word 10 = 0 skips all pairs.
            Module1.myMatlMaxVersusMin(pm, 0x7FF);
            SaneMaterial(pm);
            Module1.myMatlMaxVersusMin(pm, 0x7FF);   // 768 pair (1 / 7850) waits for type 2
            *(ushort*)((byte*)pm + 10) = 2;
            // Type 2 checks pair 768: Z_fac 1 against E_mod 7850 is far below 0.9.
            Assert.Equal(1292, Fatal(() => Module1.myMatlMaxVersusMin(pm, 0x7FF)));
            // A code of 5 gives 966.
            Assert.Equal(966, Fatal(() => Module1.myMatlMaxVersusMin2(5, pm, 5)));
        }

        [Fact]
        public void MaterialFamiliesFollowTheGroupCodes()
        {
            matl_data* p = stackalloc matl_data[1];
            *p = default;
            string Families(ushort code)
            {
                p->matl_no = code;
                var f = new (string, ushort)[] {
                    ("C", Module1.AmCarbonSteel(p)), ("S", Module1.AmSteel(p)), ("A", Module1.AmAustenitic(p)),
                    ("D", Module1.AmDuplex(p)), ("Al", Module1.AmAluminium(p)), ("Cu", Module1.AmCopper(p)),
                    ("Ni", Module1.AmNickel(p)), ("NiH", Module1.AmNickelHighAllow(p)), ("NiL", Module1.AmNickelLowAllow(p)),
                    ("Ti", Module1.AmTitanium(p)), ("Zr", Module1.AmZirconum(p)), ("LA", Module1.D2LowAlloySteel(p)),
                    ("HA", Module1.D2HighAlloySteel(p)), ("QT", Module1.D2QuechTempSteel(p)) };
                return string.Join(",", Array.ConvertAll(Array.FindAll(f, x => x.Item2 != 0), x => x.Item1));
            }
            Assert.Equal("C,S,LA", Families(1));
            Assert.Equal("S,LA,QT", Families(3));
            Assert.Equal("S,HA", Families(6));
            Assert.Equal("A", Families(8));
            Assert.Equal("S,HA", Families(9));
            Assert.Equal("D", Families(10));
            Assert.Equal("C,S,LA", Families(11));
            Assert.Equal("Al", Families(26));
            // Code 27 is in no family.
            Assert.Equal("", Families(27));
            Assert.Equal("Cu", Families(31));
            Assert.Equal("Ni,NiL", Families(44));
            Assert.Equal("Ni,NiH", Families(45));
            Assert.Equal("Ti", Families(54));
            Assert.Equal("Zr", Families(62));
            // Subgroup 82 of no code set, with parameter bit 4, counts as nickel.
            p->SubGrpEN = 82;
            *(ushort*)((byte*)p + 96) = 4;
            Assert.Equal("Ni", Families(0));
            p->codeSet2 = 1;
            // codeSet2 = 1 removes it.
            Assert.Equal("", Families(0));

            p->Group = 16;
            Assert.Equal(1, Module1.myMatlIsBolting(p));
            p->Group = 31;
            Assert.Equal(0, Module1.myMatlIsBolting(p));
            p->Group = 32;
            // Group 32 gives 966.
            Assert.Equal(966, Fatal(() => Module1.myMatlIsBolting(p)));
        }

        [Fact]
        public void EnGroupsGiveTheirMaximumTemperature()
        {
            matl_data* m = stackalloc matl_data[1];
            *m = default;
            (int, double) Grp(ushort type, ushort sub)
            {
                m->GrpEN = type;
                m->SubGrpEN = sub;
                double t = -1;
                ushort g = Module1.GetMatlActionEnGrp(m, &t);
                return (g, t);
            }
            Assert.Equal((1, 600.0), Grp(4, 102));
            Assert.Equal((1, 600.0), Grp(5, 52));
            Assert.Equal((2, 600.0), Grp(0, 54));
            Assert.Equal((2, 600.0), Grp(7, 102));
            Assert.Equal((3, 800.0), Grp(8, 81));
            Assert.Equal((4, 700.0), Grp(8, 91));
            Assert.Equal((5, 300.0), Grp(8, 101));
            Assert.Equal((6, 300.0), Grp(8, 102));
            // An unknown subgroup returns 0 and leaves the temperature untouched.
            Assert.Equal((0, -1.0), Grp(8, 0));
            // 1 + 0.01 * 100 + 0.0001 * 100² = 3.
            Assert.Equal(1 + 1 + 1, Module1.GetMatlActionEnPoly(1, 0.01, 0.0001, 100), 12);
        }

        [Fact]
        public void ActionBitsPickValuesOptionalsAndErrors()
        {
            Reset();
            Assert.Equal(0x7FFFu & ~690u, Module1.GetColdMatlAction(0x7FFF));   // 690 = 2|16|32|128|512

            matl_data m = default;
            matl_data* pm = &m;
            m.ptr.Y_mod_id = 77;
            double* slot = null;
            // Bit 64 points the slot at Y_mod and returns its handle 77.
            Assert.Equal(77, Module1.myMatlGetSetData(64, &slot, pm));
            Assert.True(slot == &m.Y_mod);
            // Bit 4096 returns handle 0, and the slot still points at Y_mod.
            Assert.Equal(0, Module1.myMatlGetSetData(4096, &slot, pm));
            Assert.True(slot == &m.Y_mod);
            // Two bits at once give 966.
            Assert.Equal(966, Fatal(() => { double* s; Module1.myMatlGetSetData(3, &s, pm); }));

            Assert.Equal(1, Module1.IsMatlPropOptional(8 | 32, pm));
            Assert.Equal(0, Module1.IsMatlPropOptional(8 | 2, pm));
            m.codeSet2 = 2;
            // codeSet2 = 2 makes bit 2 optional unless Group is 8.
            Assert.Equal(1, Module1.IsMatlPropOptional(2, pm));
            m.Group = 8;
            Assert.Equal(0, Module1.IsMatlPropOptional(2, pm));
            m.codeSet2 = 5;
            // codeSet2 = 5 returns 0, and 3 gives 966.
            Assert.Equal(0, Module1.IsMatlPropOptional(0, pm));
            m.codeSet2 = 3;
            Assert.Equal(966, Fatal(() => Module1.IsMatlPropOptional(0, pm)));

            // Each property bit still missing in avail reports its kind of error (message 900 + kind).
            m.avail = 1 | 2 | 16 | 256 | 1024 | 2048 | 8192;
            Module1.SetMatlError2(pm, 900);
            Assert.Equal(new ushort[] { 901, 904, 902, 905, 906, 900, 907 }, Module1.warnings[0]);
        }

        [Fact]
        public void CopyTakesExpansionModulusAndDensityOnly()
        {
            Reset();
            matl_data src = default, trg = default;
            matl_data* ps = &src, pt = &trg;
            src.K_fac = 1.2e-5; src.Z_fac = 200000; src.E_mod = 7.85e-6; src.Y_mod = 140;
            trg.ptr.K_fac_id = 31; trg.ptr.Z_fac_id = 32;
            Module1.CopyMatlData(ps, pt, 1024 | 256);
            // K_fac 1.2e-5 is written to handle 31 as 12, scaled by 1e6.
            Assert.Equal(12, Module1.engReal[31], 9);
            Assert.Equal(200000, Module1.engReal[32]);
            // Bit 512 was not asked, so E_mod stays 0.
            Assert.Equal(0, trg.E_mod);
            // Bit 512 is applied before 64 is refused: E_mod is copied and Y_mod stays 0.
            Assert.Equal(966, Fatal(() => Module1.CopyMatlData(ps, pt, 512 | 64)));
            Assert.Equal(7.85e-6, trg.E_mod);
            Assert.Equal(0, trg.Y_mod);
        }

        [Fact]
        public void TableValuesAreTakenOrInterpolated()
        {
            matl_data m = default;
            m.avail = 1 | 4;
            m.flag = 4;
            m.specReal = 0;
            // A specReal of 0 gives 0 and leaves avail as it is.
            Assert.Equal(0, Module1.GetMatlChkData(&m));
            Assert.Equal(1 | 4, m.avail);
            m.specReal = 210;
            Assert.Equal(210, Module1.GetMatlChkData(&m));
            // A nonzero specReal is returned and clears bit 4 of avail, the bit held in flag.
            Assert.Equal(1, m.avail);

            Assert.Equal(250, Module1.GetMatlTabData2(10, 20, 100, 250, 170));
            // 250 + (60 - 20) / (100 - 20) * (170 - 250) = 210.
            Assert.Equal(210, Module1.GetMatlTabData2(60, 20, 100, 250, 170), 9);
            // Outside 20 .. 100 the end value is taken.
            Assert.Equal(170, Module1.GetMatlTabData2(150, 20, 100, 250, 170));
        }

        [Fact]
        public void DesignStrengthsFromTheMaterial()
        {
            Reset();
            // Mode 0 takes the lower of 250 and 300 / 1.5 = 200.
            Assert.Equal(200, Module1.BsCalcHotS(0, 250, 300, 1.5), 9);
            Assert.Equal(180, Module1.BsCalcHotS(4, 250, 300, 1.5), 9);
            Assert.Equal(150, Module1.BsCalcHotS(0, 150, 300, 1.5));

            matl_data m = default;
            matl_data* pm = &m;
            m.Y_mod = 200; m.A_temp = 300; m.bolt_temp = 100; m.Su_temp = 200;
            Assert.Equal(160, Module1.getTauMax(0, 0, pm), 9);
            Assert.Equal(0.533 * 300, Module1.getTauMax(1, 0, pm), 9);
            Assert.Equal(80, Module1.getTauMax(1, 1, pm), 9);

            // A larger value at +168 replaces the one at +160 and its field.
            m.Sm_temp = 320;
            m.ptr.A_temp_id = 40;
            Module1.GetHighYieldVal(8, pm);
            // Sm_temp 320 is larger than A_temp 300, so both A_temp and its field handle 40 take
            // 320.
            Assert.Equal((320.0, 320.0), (m.A_temp, Module1.engReal[40]));
            m.Smt_da = 100;
            Module1.GetHighYieldVal(32, pm);
            // Smt_da 100 is below Su_temp 200, so Su_temp stays.
            Assert.Equal(200, m.Su_temp);
            // Bit 16 gives 966.
            Assert.Equal(966, Fatal(() => Module1.GetHighYieldVal(16, pm)));

            Module1.engReal[50] = 300;
            Module1.engReal[51] = 180;
            // Mode 1 gives 0.9 * 300 = 270. Mode 0 takes the 180 at index 51.
            Assert.Equal(270, Module1.DS_ASME1(1, 50, 51), 9);
            Assert.Equal(180, Module1.DS_ASME1(0, 50, 51));
            // engReal[52] is still 0, which is read as unset, so the call gives 27.
            Assert.Equal(27, Fatal(() => Module1.DS_ASME1(0, 50, 52)));

            var rat = (delegate*<ushort, double, double, double>)EngineTests.Routine("dead_test_rat");
            // 1.35 equals 0.9 * 300 / 200.
            Assert.Equal(1.35, rat(1, 200, 300), 9);
            Assert.Equal(1.0, rat(1, 280, 300));
            Assert.Equal(1.0, rat(0, 200, 300));
        }

        [Fact]
        public void ThicknessReducesTheValueStepByStep()
        {
            double r = 1.0;
            Assert.Equal(1, Module1.GetValReduct2(25, 16, &r, 100, 0.05, 5));   // 9 over: two steps of 5
            // Two steps at 0.05 each take 1.0 down to 0.9.
            Assert.Equal(0.9, r, 9);
            r = 1.0;
            // A thickness of 120, above the 100 limit, returns 0 and leaves r.
            Assert.Equal(0, Module1.GetValReduct2(120, 16, &r, 100, 0.05, 5));
            Assert.Equal(1.0, r);
            r = 0.1;
            Assert.Equal(0, Module1.GetValReduct2(25, 16, &r, 100, 0.05, 5));

            // Thickness 10 (under 16) takes 0.95, 30 (between 16 and 40) takes 0.9, and 50 (above
            // 40) returns 0.
            Assert.Equal(1, Module1.GetValReduct3(&r, 10, 16, 40, 0.95, 0.9));
            Assert.Equal(0.95, r);
            Assert.Equal(1, Module1.GetValReduct3(&r, 30, 16, 40, 0.95, 0.9));
            Assert.Equal(0.9, r);
            Assert.Equal(0, Module1.GetValReduct3(&r, 50, 16, 40, 0.95, 0.9));
        }

        // Job 12: the ASME VIII Div 1 external-pressure checks on the junction outputs.
        [Fact]
        public void Asme1ExternalPressureBelowTheRequiredWarnsOnItsOutputs()
        {
            Reset();
            byte* p = Heap(1568);
            *(ushort*)p = 600;
            *(ushort*)(p + 24) = 500;
            for (int i = 0; i < 11; i++)
            {
                *(ushort*)(p + 150 + 2 * i) = (ushort)(100 + i);
                *(ushort*)(p + 172 + 2 * i) = (ushort)(200 + i);
            }
            *(double*)(p + 1496) = 7;
            *(ushort*)(p + 1318) = 7;
            Module1.ExtP_ASME1_Init((StandardPressureAsme1*)p);
            // Init clears the double at 1496 but keeps word 1318.
            Assert.Equal((0.0, 7), (*(double*)(p + 1496), (int)*(ushort*)(p + 1318)));
            // Mode 1 uses the first handle set (100 to 110) for the outputs.
            Module1.ExtP_ASME1_JuncOutput(1, (StandardPressureAsme1*)p);
            *(ushort*)(p + 1324) = 3;
            *(double*)(p + 1496) = 0.5;
            // Checking 0.6 against the 0.5 at 1496 warns with the handle at word 24 (500).
            Module1.ExtChecks(0.6, (StandardPressureAsme1*)p);
            Assert.Equal(new ushort[] { 500 }, Module1.warnings[0]);
            // Word 0 (600) blinks first, then handles 104, 105 and 103 from the first set.
            Assert.Equal(new ushort[] { 600, 104, 105, 103 }, Module1.blinks);

            Reset();
            // Mode 0 uses the second handle set (200 to 210).
            Module1.ExtP_ASME1_JuncOutput(0, (StandardPressureAsme1*)p);
            *(ushort*)(p + 1320) = 2 | 4;
            *(ushort*)(p + 1322) = 501;
            Module1.ExtChecks(0.5, (StandardPressureAsme1*)p);
            // Flags 2 | 4 at 1320 add warning 501 from word 1322 ahead of 600.
            Assert.Equal(new ushort[] { 501, 600 }, Module1.warnings[0]);
            Assert.Equal(new ushort[] { 600, 206, 207 }, Module1.blinks);
            // Word 1346 takes the last handle of the second set, 210.
            Assert.Equal(210, *(ushort*)(p + 1346));
        }

        [Fact]
        public void Asme1DesignPressureAndJointFactors()
        {
            Reset();
            byte* p = Heap(1568);
            var sp = (StandardPressureAsme1*)p;
            double e, ec;
            *(double*)(p + 264) = -100;
            *(double*)(p + 272) = 0.85;
            *(double*)(p + 280) = 0.7;
            *(ushort*)(p + 40) = 510;
            // -100 is taken by magnitude, 1.67 * 100 = 167, with both joint factors 1.0.
            Assert.Equal(167, Module1.ASME1setPval(1, 1, &e, &ec, sp), 9);   // UG-33(a)(1)
            Assert.Equal((1.0, 1.0), (e, ec));
            Assert.Equal(100, Module1.ASME1setPval(1, 0, &e, &ec, sp));
            *(ushort*)(p + 208) = 4;
            Assert.Equal(100, Module1.ASME1setPval(0, 0, &e, &ec, sp));
            Assert.Empty(Module1.warnings[0]);
            // With word 208 = 4, the second flag gives 200 and warning 510 from word 40.
            Assert.Equal(200, Module1.ASME1setPval(0, 1, &e, &ec, sp));
            Assert.Equal(new ushort[] { 510 }, Module1.warnings[0]);
            *(ushort*)(p + 206) = 5632;
            // Word 206 = 5632 gives 966.
            Assert.Equal(966, Fatal(() => { double a, b; Module1.ASME1setPval(0, 0, &a, &b, sp); }));
            *(double*)(p + 264) = 100;
            Assert.Equal(100, Module1.ASME1setPval(1, 1, &e, &ec, sp));
            // A positive pressure takes the joint factors 0.85 and 0.7 from 272 and 280.
            Assert.Equal((0.85, 0.7), (e, ec));
            Assert.Equal(966, Fatal(() => { double a, b; Module1.ASME1setPval(0, 1, &a, &b, sp); }));

            // sqrt(500 * 10) is about 70.71.
            Assert.Equal(Math.Sqrt(500 * 10.0), Module1.ConeASME1_Len(500, 10), 9);
        }

        [Fact]
        public void ConeJunctionDataNeedsAllFourLinkedRecords()
        {
            byte* a1 = Heap(1568), pd = Heap(656);
            foreach (int o in new[] { 376, 380, 396 })
                *(int*)(a1 + o) = (int)(nint)Heap(200);
            foreach (int o in new[] { 144, 148, 164 })
                *(int*)(pd + o) = (int)(nint)Heap(964);
            // Only three of the four linked records are set, so both report 0.
            Assert.Equal(0, Module1.ConeASME1_JuncDataAvailable((StandardPressureAsme1*)a1));
            Assert.Equal(0, Module1.IntP_PD55_ConeJuncDataAvailable((StandardPressurePD5500*)pd));
            *(int*)(a1 + 400) = (int)(nint)Heap(200);
            *(int*)(pd + 168) = (int)(nint)Heap(200);
            Assert.Equal(1, Module1.ConeASME1_JuncDataAvailable((StandardPressureAsme1*)a1));
            Assert.Equal(1, Module1.IntP_PD55_ConeJuncDataAvailable((StandardPressurePD5500*)pd));
        }

        [Fact]
        public void Pd5500SphereMinimumThicknessIsSetAndChecked()
        {
            Reset();
            byte* p = Heap(656);
            for (int i = 0; i < 656; i++)
                p[i] = 0xFF;
            Module1.IntP_PD55_Init((StandardPressurePD5500*)p);
            // Init clears the whole record, first and last byte included, and sets the short at
            // 108 to 1.
            Assert.Equal((1, 0, 0), ((int)*(short*)(p + 108), (int)p[0], (int)p[655]));
            *(ushort*)(p + 22) = 9;
            *(ushort*)(p + 96) = 9;
            // InitPtrs clears word 22 and keeps word 96.
            Module1.IntP_PD55_InitPtrs((StandardPressurePD5500*)p);
            Assert.Equal((0, 9), ((int)*(ushort*)(p + 22), (int)*(ushort*)(p + 96)));

            byte* head = Heap(188);
            *(int*)(p + 156) = (int)(nint)head;
            *(double*)(head + 40 + 40) = 0.9;
            *(short*)(p + 106) = 1;
            *(ushort*)p = 701;
            *(ushort*)(p + 2) = 204;
            *(ushort*)(p + 14) = 700;
            *(ushort*)(p + 36) = 201;
            *(ushort*)(p + 38) = 202;
            *(ushort*)(p + 56) = 203;
            *(double*)(p + 120) = 150;
            *(double*)(p + 592) = 0.5;
            Module1.engReal[201] = 100;
            Module1.engReal[202] = 2;
            // sqrt(100 / 450) * 2 is about 0.943, above the 0.9 thickness at head + 80.
            double min = Math.Sqrt(100 / (3 * 150.0)) * 2;   // 0.943 > 0.9
            Module1.IntP_PD55_SphChk((StandardPressurePD5500*)p);
            // The stored 0.5 is raised to the rule's value, which also goes to handle 203.
            Assert.Equal(min, *(double*)(p + 592), 12);
            Assert.Equal(min, Module1.engReal[203], 12);
            // Warning 700 comes from word 14, then 701 from word 0. The blinks follow as 203 then
            // 204.
            Assert.Equal(new ushort[] { 700, 701 }, Module1.warnings[0]);
            Assert.Equal(new ushort[] { 203, 204 }, Module1.blinks);

            // A larger stored minimum stands; the rule's value is still output.
            Reset();
            Module1.engReal[201] = 100;
            Module1.engReal[202] = 2;
            *(double*)(head + 80) = 0.85;
            var shell = (F23DGeometryShell*)(head + 40);
            *(double*)(p + 592) = 1.0;
            Module1.IntP_PD55_CheckThk(shell, (StandardPressurePD5500*)p);
            Assert.Equal((1.0, min), (*(double*)(p + 592), Module1.engReal[203]));
            // 0.85 is below the stored 1.0, so only 701 is warned.
            Assert.Equal(new ushort[] { 701 }, Module1.warnings[0]);

            // Without the option only the stored minimum is checked.
            Reset();
            *(short*)(p + 106) = 0;
            *(double*)(p + 592) = 0.5;
            Module1.IntP_PD55_CheckThk(shell, (StandardPressurePD5500*)p);
            Assert.Empty(Module1.warnings[0]);
            // Handle 203 is not written.
            Assert.Equal(0, Module1.engReal[203]);
            *(short*)(p + 106) = 1;
            // Reset cleared engReal[201] and [202], so the rule's inputs read as unset and the
            // call gives 27.
            Assert.Equal(27, Fatal(() => Module1.IntP_PD55_CheckThk(shell, (StandardPressurePD5500*)p)));

            // 1000 + 10 and 1000 - 10.
            Assert.Equal(1010, Module1.IntP_PD55_ConeDiaDc(1000, 10));
            Assert.Equal(990, Module1.IntP_PD55_ConeDiaDcSe(1000, 10));
            // 1 / 1.44 + 1 is about 1.694.
            Assert.Equal(1 / 1.44 + 1, Module1.IntP_PD55_ConeGamma(1), 12);
        }

        [Fact]
        public void EnAndDiv2RecordsStartFromTheirDefaults()
        {
            byte* en = Heap(304);
            for (int i = 0; i < 304; i++)
                en[i] = 0xFF;
            Module1.InitDataEN((StdIntPressureEN*)en);
            // Init clears all 304 bytes and sets the short at 18 to 1.
            Assert.Equal((1, 0, 0), ((int)*(short*)(en + 18), (int)en[0], (int)en[303]));
            *(ushort*)(en + 190) = 5;
            *(ushort*)(en + 260) = 5;
            *(int*)(en + 272) = 5;
            Module1.ClearENptrs((StdIntPressureEN*)en);
            // Only the word at 260 is cleared.
            Assert.Equal((5, 0, 5), ((int)*(ushort*)(en + 190), (int)*(ushort*)(en + 260), *(int*)(en + 272)));

            byte* d2 = Heap(1520);
            for (int i = 0; i < 1520; i++)
                d2[i] = 0xFF;
            var p = (StandardPressureAsme2*)d2;
            // The 0xFF fill shows that the record is cleared apart from the defaults set.
            Module1.SetIpData2(p);
            Assert.Equal((18, 37, 906, 1), ((int)p->Pspace, (int)p->Qspace, (int)p->Caprab, (int)p->SYprime));
            Assert.Equal((1, 0, 0), ((int)p->matlPart, (int)d2[8], (int)d2[1519]));

            double e;
            *(double*)(d2 + 40) = -2.5;
            *(double*)(d2 + 104) = 0.85;
            // A negative pressure is taken by magnitude with the joint factor 1.0. A positive one
            // reads 0.85 from 104.
            Assert.Equal(2.5, Module1.SetP_ASME2_Data(&e, p));
            Assert.Equal(1.0, e);
            *(double*)(d2 + 40) = 2.5;
            Assert.Equal(2.5, Module1.SetP_ASME2_Data(&e, p));
            Assert.Equal(0.85, e);
        }

        [Fact]
        public void PressureSpacesLinkTheirGeometryAndNumberTheirValues()
        {
            var v = (F23DGeometryData*)Heap(112);
            PressureSpace s;
            ((byte*)&s)[40] = 0xFF;
            Module1.StdPinitSpace(3, v, &s);
            // Byte 40 is cleared and the load type 3 is stored.
            Assert.Equal((3, 0), ((int)s.pressLoadType, (int)((byte*)&s)[40]));
            Assert.True(s.geomData == v);

            Assert.Equal(4203, Module1.E2kPressGetSpacePtr(1, 2, 3));   // (1*8 + 2 + 410)*10 + 3
            ushort n = 4203;
            Module1.E2kPressAdjSpace2(&n, 4213);
            Assert.Equal(4213, n);
            // A zero new value leaves n as it is. A zero n is not replaced either.
            Module1.E2kPressAdjSpace2(&n, 0);
            Assert.Equal(4213, n);
            n = 0;
            Module1.E2kPressAdjSpace2(&n, 4213);
            Assert.Equal(0, n);
        }

        [Fact]
        public void JointEfficiencyOutputKeepsTheLeastGiven()
        {
            // Outputs given by an earlier component (E2kGetEngReal refuses an unset one).
            Reset();
            Module1.engReal[61] = 1.0;
            Module1.engReal[62] = 0.5;
            byte* j = stackalloc byte[64];
            *(ushort*)(j + 22) = 61;
            *(ushort*)(j + 24) = 62;
            double* eff = (double*)(j + 48);
            eff[0] = 0.85;
            eff[1] = 0.7;
            Module1.OutputMinJointEff((MultiJointEff*)j);
            // Handle 61 drops from 1.0 to 0.85, and handle 62 keeps its lower 0.5.
            Assert.Equal((0.85, 0.5), (Module1.engReal[61], Module1.engReal[62]));

            double* trg = stackalloc double[3];
            trg[2] = 9;
            Module1.CopyJointEff(eff, trg);
            // Only the first two values are copied, so trg[2] keeps 9.
            Assert.Equal((0.85, 0.7, 9.0), (trg[0], trg[1], trg[2]));
        }
    }
}
