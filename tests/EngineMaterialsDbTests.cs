using System;
using Xunit;

namespace Finglow.Tests
{
    /// <summary>
    /// Materials from the shipped materials database (Finglow2000/data, written by make_matl_db.py):
    /// record 0 carbon steel plate (P265GH / SA-516 70), 1 austenitic plate (X5CrNi18-10 /
    /// SA-240 304), 2 bolting steel (42CrMo4 / SA-193 B7); group record 0 P-No. 1 carbon steel.
    /// </summary>
    public unsafe class EngineMaterialsDbTests
    {
        private const double Psi = 0.006894757293168361;   // N/mm² per psi

        private static void Reset()
        {
            Array.Clear(Module1.engReal);
            Module1.warnings[0].Clear();
            Module1.blinks.Clear();
        }

        private static int Fatal(Action a) => Assert.Throws<EngFatalError>(a).Msg;

        private static matl_data Matl(ushort code, ushort units, ushort cls, ushort rec, uint bits, double t)
        {
            matl_data m = default;
            m.codeSet2 = code; m.units = units; m.Class = cls; m.matlRec = rec;
            m.avail = (int)bits; m.Tcrit = t; m.Tref = units == 0 ? 20 : 70;
            return m;
        }

        private static matl_data Load(ushort code, ushort units, ushort cls, ushort rec, uint bits, double t)
        {
            matl_data m = Matl(code, units, cls, rec, bits, t);
            Assert.Equal(1, Module1.GetMatlData2(&m));
            Assert.Equal(0, m.avail);   // every property found
            return m;
        }

        // Job 1: a material's properties at design conditions, for each code set, SI and US.
        [Fact]
        public void PropertiesAtDesignConditionsForEachCodeSet()
        {
            Reset();
            // EN 13445, P265GH at 300 °C: Rm, ReH from the room table, Rp0.2/300 from the hot table,
            // E and expansion from the Annex O polynomials of group 1.
            matl_data m = Load(2, 0, 0, 0, 1 | 4 | 16 | 256 | 512 | 1024, 300);
            Assert.Equal((410.0, 265.0, 173.0), (m.Smt, m.A_temp, m.Su_temp));
            Assert.Equal(213160 - 69.1 * 20 - 0.01824 * 400, m.Z_fac, 6);
            Assert.Equal(213160 - 69.1 * 300 - 0.01824 * 90000, m.E_mod, 6);
            Assert.Equal((11.1 + 0.0072 * 300 - 0.0000039 * 90000) * 1e-6, m.K_fac, 12);
            Assert.Equal((7.85, 0.3), (m.Sg, m.Nu));
            Assert.Equal((1, 1, 11, 22), (m.Group, m.GrpEN, m.SubGrpEN, m.Grp2));

            // PD 5500 in US units at 572 °F (300 °C): the SI tables are converted, and the design
            // strengths come from min(Rm/2.35, Re/1.5) and min(Rm/2.35, ReT/1.5).
            m = Load(0, 1, 0, 0, 64 | 128, 572);
            Assert.Equal(410 / Psi, m.Smt, 6);
            Assert.Equal(Math.Min(410 / 2.35, 265 / 1.5) / Psi, m.Y_mod, 6);
            Assert.Equal(173 / 1.5 / Psi, m.bolt_temp, 6);

            // ASME VIII-1 in SI at 400 °C (752 °F): the US table of SA-516 70 between 750 °F (14800)
            // and 800 °F (12000) gives 14688 psi; the room yield is the line's Re; expansion from
            // 7.6 at 700 and 7.8 at 800 °F.
            m = Load(1, 0, 0, 0, 1 | 4 | 64 | 128 | 1024, 400);
            Assert.Equal(70000 * Psi, m.Smt, 9);
            Assert.Equal(260.0, m.A_temp);
            Assert.Equal(20000 * Psi, m.Y_mod, 9);
            Assert.Equal(14688 * Psi, m.bolt_temp, 6);
            Assert.Equal((7.6 + 0.2 * 52 / 100) * 1e-6 * 1.8, m.K_fac, 15);   // per °F to per °C

            // ASME VIII-2 in US units at 450 °F: S, Sy and E halfway between their 400 and 500 °F values.
            m = Load(5, 1, 0, 0, 16 | 64 | 128 | 256 | 512, 450);
            Assert.Equal((25300.0, 21200.0, 31750.0), (m.Y_mod, m.bolt_temp, m.Su_temp));
            Assert.Equal((29.4e6, 27.5e6), (m.Z_fac, m.E_mod));
            m = Load(5, 0, 0, 0, 16, 250);                        // SI at 482 °F: Sy 32500 - 0.82 1500 psi
            Assert.Equal(31270 * Psi, m.Su_temp, 9);

            // A group material (class 1), ASME VIII-1 US at 800 °F: its table and its Re (p3).
            m = Load(1, 1, 1, 0, 4 | 128, 800);
            Assert.Equal((38000.0, 12000.0), (m.A_temp, m.bolt_temp));
        }

        /// <summary>
        /// A material for myMatlData: code set and units, and the fields of its twelve values from 100.
        /// </summary>
        private static void Fields(matl_data* m, ushort code, ushort units)
        {
            *m = default;
            m->codeSet2 = code; m->units = units;
            ushort* ids = &m->ptr.Allow_id;
            for (ushort i = 0; i < 12; i++)
                ids[i] = (ushort)(100 + i);
        }

        // Job 2: one material for one design case, its values shown in their fields.
        [Fact]
        public void OneMaterialForOneDesignCase()
        {
            Reset();
            matl_data m;
            Fields(&m, 2, 0);
            // X5CrNi18-10 at 300 °C under EN 13445: A 45 % keeps Rm/T (2); Rp1.0 (8, 32) is wanted.
            Module1.myMatlData(0, &m, 1, 1 | 2 | 4 | 8 | 16 | 32 | 1024, 300, 0, 0);
            Assert.Equal(new[] { 520.0, 380, 210, 250, 110, 135 }, new[] { m.Smt, m.Sy, m.A_temp, m.Sm_temp, m.Su_temp, m.Smt_da });
            Assert.Equal(new[] { 520.0, 380, 210, 250, 110, 135 }, Module1.engReal[101..107]);
            Assert.Equal((15.13 + 0.00793 * 300 - 0.00000333 * 90000) * 1e-6 * 1e6, Module1.engReal[111], 9);
            Assert.Equal((0, 8, 81), (m.avail, (int)m.GrpEN, (int)m.SubGrpEN));
            Assert.Empty(Module1.warnings[0]);
        }

        // Job 3: which properties a code needs, and those EN 13445 takes from Annex O.
        [Fact]
        public void PropertiesEachCodeNeeds()
        {
            Reset();
            matl_data m = Matl(2, 0, 0, 0, 0, 700);
            // Ferritic: no Rm/T (2) nor Rp1.0 (8, 32); E at 20 °C from Annex O (256), while E and
            // expansion at 700 °C, beyond its 600 °C, are left to the tables.
            m.GrpEN = 1;
            Assert.Equal(0x7FFu & ~(2u | 8 | 32 | 256), Module1.GetMatlActionCode(&m, 0x7FF));
            Assert.Equal(213160 - 69.1 * 20 - 0.01824 * 400, m.Z_fac, 6);
            // Austenitic with A below 35 %: no Rm/T; Annex O reaches 800 °C.
            m.GrpEN = 8; m.SubGrpEN = 81; m.Grp2 = 30;
            Assert.Equal(0x7FFu & ~(2u | 256 | 512 | 1024), Module1.GetMatlActionEN(&m, 0x7FF));
            // Bolting keeps Rm/T; a group of class 2 takes E and expansion from tables.
            m.Group = 8;
            m.Class = 2;
            Assert.Equal(0x7FFu, Module1.GetMatlActionEN(&m, 0x7FF));
            Assert.Equal(7.93, m.Sg);
            m.codeSet2 = 5;
            Assert.Equal(0x7FFu, Module1.GetMatlActionCode(&m, 0x7FF));

            // Only the bits still wanted are read: the room table of P265GH holds Rm and ReH.
            m = Matl(2, 0, 0, 0, 4, 20);
            Module1.GetMatlTabData(&m, 1, 205);
            Assert.Equal((0.0, 265.0, 0), (m.Smt, m.A_temp, m.avail));
        }

        // Job 4: design stresses of bolts per code.
        [Fact]
        public void BoltDesignStresses()
        {
            Reset();
            matl_data m;
            Fields(&m, 1, 0);   // SA-193 B7, ASME VIII-1 SI: 0.9 Re
            Assert.Equal(0.9 * 720, Module1.DS_BoltA1(0, 2, &m, 300, 20, 0), 9);
            Fields(&m, 1, 1);   // US at 800 °F: 1.43 S at room temperature
            Assert.Equal(1.43 * 25000, Module1.DS_BoltA2(0, 2, &m, 800, 0.75, 0), 9);
            Assert.Equal(21000.0, m.bolt_temp);
            Fields(&m, 0, 0);   // 42CrMo4, PD 5500 at 200 °C: 1.5 min(Rm/4, Re/3)
            Assert.Equal(1.5 * 215, Module1.DS_Bolt55(0, 2, &m, 200, 20, 0), 9);
            Fields(&m, 2, 0);   // EN 13445 at 400 °C: min(Rm/4, Rp0.2/3) at room and design temperature
            Assert.Equal(1.5 * 215, Module1.DS_BoltEN(0, 2, &m, 400, 20, 0), 9);
            Assert.Equal(590 / 3.0, Module1.engReal[108], 9);
            Assert.Equal(0.0, Module1.engReal[102]);   // Rm/T dropped for a ferritic bolt
            Fields(&m, 2, 0);   // austenitic at 300 °C: Rm/4 and Rm/T/4
            Assert.Equal(1.5 * 130, Module1.DS_BoltEN(0, 1, &m, 300, 20, 0), 9);
            Assert.Equal((130.0, 95.0, 380.0), (Module1.engReal[107], Module1.engReal[108], Module1.engReal[102]));
        }

        /// <summary>
        /// An EN 13445 test group holding a material loaded for condition cond at t °C.
        /// </summary>
        private static byte* Group(byte* g, ushort cond, ushort rec, double t)
        {
            new Span<byte>(g, 324).Clear();
            matl_data* m = (matl_data*)(g + 64);
            Fields(m, 2, 0);
            Module1.myMatlData(0, m, rec, 1 | 2 | 4 | 8 | 16 | 32 | 256 | 512, t, 0, 0);
            Module1.EnSetGrpCaseFlags(cond, (mTestGroup*)g);
            return g;
        }

        // Job 4: EN 13445 design stresses, test group set-up and warnings.
        [Fact]
        public void En13445DesignStresses()
        {
            Reset();
            byte* g = stackalloc byte[324];
            mTestGroup* tG = (mTestGroup*)Group(g, 0, 0, 200);   // P265GH, not cast: min(Rp0.2/200 / 1.5, Rm / 2.4)
            Assert.Equal(205 / 1.5, Module1.DS_EN13445(tG), 9);
            Module1.DS_EN_8_4(tG);                              // 8.4: Rp0.2/T and E at T
            Assert.Equal((205.0, 213160 - 69.1 * 200 - 0.01824 * 40000), (*(double*)(g + 24), *(double*)(g + 16)));
            *(ushort*)(g + 110) = 0;                              // general rules: min(ReT/1.9, Rm/3)
            Assert.Equal(205 / 1.9, Module1.DS_EN13445(tG), 9);
            tG = (mTestGroup*)Group(g, 1, 0, 200);              // test case: ReH / 1.05
            Assert.Equal(265 / 1.05, Module1.DS_EN13445(tG), 9);
            *(double*)(g + 56) = 1.25;
            Assert.Equal(2.0, Module1.DS_TestCase(2.0, tG));
            Module1.EnSetGrpCaseFlags(3, tG);
            Assert.Equal(2.5, Module1.DS_TestCase(2.0, tG));

            tG = (mTestGroup*)Group(g, 0, 1, 300);              // X5CrNi18-10, A 45 %: max(Rp1.0/T / 1.5, min(Rp1.0/T / 1.2, Rm/T / 3))
            Assert.Equal(135 / 1.2, Module1.DS_EN13445(tG), 9);
            Assert.Equal((380.0, 250.0, 135.0), (Module1.engReal[102], Module1.engReal[104], Module1.engReal[106]));
            Module1.EnChkAustFlange(1, tG);                      // a flange counts A as 30 %: Rp1.0/T / 1.5
            Assert.Equal(30, *(ushort*)(g + 108));
            Assert.Equal(135 / 1.5, Module1.DS_EN13445(tG), 9);
            *(ushort*)(g + 108) = 29;
            Assert.Equal(316, Fatal(() => Module1.DS_EN13445(tG)));
            tG = (mTestGroup*)Group(g, 2, 1, 300);              // test case: max(Rp1.0 / 1.05, Rm / 2)
            Assert.Equal(520 / 2.0, Module1.DS_EN13445(tG), 9);
            Module1.DS_EN_8_4(tG);                              // austenitic: Rp0.2 / 1.25
            Assert.Equal(210 / 1.25, *(double*)(g + 24), 9);

            Module1.EnTestGroupSetWarn(77, tG);
            Assert.Equal((77, 77, 77, 77), (*(ushort*)(g + 8), *(ushort*)(g + 10), *(ushort*)(g + 12), *(ushort*)(g + 14)));
            Assert.Equal(966, Fatal(() => Module1.EnTestGroupSetWarn(0, tG)));
            Assert.Equal(966, Fatal(() => Module1.EnSetGrpCaseFlags(4, tG)));
            matl_data* m = (matl_data*)(g + 64);
            m->Y_mod = 100; m->bolt_temp = 120;
            Module1.EnChkSetDesignStress(m);
            Assert.Equal((100.0, 120.0), (Module1.engReal[107], Module1.engReal[108]));
        }

        // Job 4: the PD 5500 and ASME VIII-1 read-outs of the loaded values (0.9 Re20 in a test).
        [Fact]
        public void Pd5500AndAsmeReadOuts()
        {
            Reset();
            matl_data m;
            Fields(&m, 0, 0);
            Module1.myMatlData(0, &m, 0, 4 | 128, 300, 0, 0);
            Assert.Equal((0.9 * 265, 173 / 1.5), (Module1.DS_PD55(1, 103, 108), Module1.DS_PD55(0, 103, 108)));
            Fields(&m, 1, 0);
            Module1.myMatlData(0, &m, 0, 4 | 128, 400, 0, 0);
            Assert.Equal(0.9 * 260, Module1.DS_ASME1(1, 103, 108), 9);
            Assert.Equal(14688 * Psi, Module1.DS_ASME1(0, 103, 108), 9);
        }

        // Rules and error paths: a material not in the database or not under the code set, a
        // code set the code rejects, a temperature beyond the table, optional properties.
        [Fact]
        public void MissingMaterialsCodesAndTemperatures()
        {
            Reset();
            matl_data m = Matl(2, 0, 0, 9, 1, 20);
            Assert.Equal(0, Module1.GetMatlData2(&m));            // record 9 is not in the database
            m = Matl(5, 0, 0, 1, 1, 20);
            Assert.Equal(0, Module1.GetMatlData2(&m));            // no ASME VIII-2 spec for the austenitic plate
            m = Matl(3, 0, 0, 0, 1, 20);
            Assert.Equal(0, Module1.GetMatlData2(&m));            // code set 3 has no spec line
            matl_data* p = stackalloc matl_data[1];
            *p = m;
            Assert.Equal(966, Fatal(() => Module1.GetMatlRules(p)));
            Fields(p, 3, 0);
            Assert.Equal(966, Fatal(() => Module1.myMatlData(0, p, 0, 1, 20, 0, 0)));
            Fields(p, 2, 0);
            Assert.Equal(966, Fatal(() => Module1.myMatlData(0, p, 0x8000 | 9, 1, 20, 0, 0)));

            // SA-516 70 at 1000 °F: the table ends at 900 °F, so S hot is missing (warning 900 + 1).
            Reset();
            Fields(&m, 1, 1);
            Module1.myMatlData(0, &m, 0, 64 | 128, 1000, 0, 0);
            Assert.Equal((128, 20000.0, 0.0), (m.avail, Module1.engReal[107], Module1.engReal[108]));
            Assert.Equal(new ushort[] { 901 }, Module1.warnings[0]);
            // EN 13445 at 650 °C: beyond Annex O (600 °C) and no table of E (warning 900 + 5).
            Reset();
            Fields(&m, 2, 0);
            Module1.myMatlData(0, &m, 0, 256 | 512, 650, 0, 0);
            Assert.Equal(512, m.avail);
            Assert.Equal(new ushort[] { 905 }, Module1.warnings[0]);
            // Rp1.0 (8, 32) is optional under PD 5500: P265GH has none and no warning follows.
            Reset();
            Fields(&m, 0, 0);
            Module1.myMatlData(0, &m, 0, 4 | 8 | 32, 100, 0, 0);
            Assert.Equal((0, 265.0), (m.avail, m.A_temp));
            Assert.Empty(Module1.warnings[0]);
        }

        // Rule bit 1: a hot yield below the table's first temperature is interpolated from the
        // room value, which bit 16 pulls in (bit 4) and which is read first.
        [Fact]
        public void HotYieldInterpolatesFromTheRoomValueUnderRuleBit1()
        {
            Reset();
            matl_data m = Load(2, 0, 0, 0, 16, 35);               // P265GH: 265 at 20, 256 at 50 °C
            Assert.Equal((265.0, 265 - 9 * 15 / 30.0, 50.0), (m.A_temp, m.Su_temp, m.Tmin));
            m = Load(2, 0, 0, 2, 16, 50);                         // 42CrMo4 under EN: 730 at 20, 705 at 100 °C
            Assert.Equal(730 - 25 * 30 / 80.0, m.Su_temp, 9);
            m = Load(2, 0, 0, 2, 16, 15);
            Assert.Equal(730.0, m.Su_temp);
            m = Load(0, 0, 0, 2, 16, 50);                         // under PD 5500 its rule is 0: the first value
            Assert.Equal(705.0, m.Su_temp);
        }
    }
}
