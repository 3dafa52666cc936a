using System;
using Xunit;

namespace Finglow.Tests
{
    /// <summary>
    /// Materials from the shipped materials database (005_part/data, written by make_matl_db.py):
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
            // and 800 °F (12000) gives 14688 psi; the room yield is the line's Re.
            m = Load(1, 0, 0, 0, 1 | 4 | 64 | 128, 400);
            Assert.Equal(70000 * Psi, m.Smt, 9);
            Assert.Equal(260.0, m.A_temp);
            Assert.Equal(20000 * Psi, m.Y_mod, 9);
            Assert.Equal(14688 * Psi, m.bolt_temp, 6);

            // ASME VIII-2 in US units at 450 °F: S and E halfway between their 400 and 500 °F values.
            m = Load(5, 1, 0, 0, 64 | 128 | 256 | 512, 450);
            Assert.Equal((25300.0, 21200.0), (m.Y_mod, m.bolt_temp));
            Assert.Equal((29.4e6, 27.5e6), (m.Z_fac, m.E_mod));

            // A group material (class 1), ASME VIII-1 US at 800 °F: its table and its Re (p3).
            m = Load(1, 1, 1, 0, 4 | 128, 800);
            Assert.Equal((38000.0, 12000.0), (m.A_temp, m.bolt_temp));
        }
    }
}
