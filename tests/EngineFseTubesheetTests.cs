using System;
using System.Linq;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineFseTubesheetTests
    {
        private static void ClearState()
        {
            Array.Clear(Module1.engReal);
            Module1.warnings[0].Clear();
            Module1.blinks.Clear();
        }

        // Rod value sx of row `row` in the record, as FSEOutputUHX indexes it.
        private static ref double Cell(F23FSEData* p, int row, int rod, int sx) => ref ((double*)p)[(rod + row * 12) * 2 + sx];

        /// <summary>
        /// The rod count lives at byte 2236. wStress is the warning raised and pStress the first
        /// output handle.
        /// </summary>
        private static F23FSEData NewFse(int nRods)
        {
            F23FSEData f = new F23FSEData { wStress = 611, pStress = 1000 };
            *(int*)((byte*)&f + 2236) = nRods;
            f.Allow[0] = 120.0;        // design: membrane S
            f.Allow[1] = 180.0;        // design: membrane plus bending 1.5 S
            f.Allow[2] = 120.0;        // operating: membrane
            f.Allow[3] = 240.0;        // operating: membrane plus bending
            return f;
        }

        // ---- job 1: fold and check the line-element results ----

        [Fact]
        public void UhxRunFoldsEachRodsCasesAndWarnsOnTheValuesOverTheirAllowables()
        {
            ClearState();
            F23FSEData f = NewFse(2);
            F23FSEData* p = &f;
            // Cell steps 12 rods per row and 2 values per rod. Rows 0, 2 and 3 fold into design
            // and 4, 5 and 7 into operating, each value keeping its largest.
            Cell(p, 0, 0, 0) = 50.0; Cell(p, 0, 0, 1) = 90.0;
            Cell(p, 2, 0, 0) = 80.0; Cell(p, 2, 0, 1) = 60.0;    // design rod 0: 80, 90
            Cell(p, 5, 0, 0) = 30.0; Cell(p, 5, 0, 1) = 250.0;
            Cell(p, 7, 0, 0) = 40.0; Cell(p, 7, 0, 1) = 100.0;   // operating rod 0: 40, 250 > 240
            Cell(p, 3, 1, 0) = 130.0; Cell(p, 3, 1, 1) = 100.0;  // design rod 1: 130 > 120, 100
            Cell(p, 4, 1, 0) = 20.0; Cell(p, 4, 1, 1) = 150.0;   // operating rod 1: 20, 150

            // Allow[0] and Allow[1] check design values 0 and 1, and Allow[2] and Allow[3] check
            // operating values 0 and 1.
            Module1.FSEOutputUHX(p, null);

            // Output column (k * 12 + rod) * 2 + sx from handle 1000.
            double[] expect = { 80, 90, 130, 100 };
            for (int i = 0; i < 4; i++)
                Assert.Equal(expect[i], Module1.engReal[1000 + i]);
            Assert.Equal(new double[] { 40, 250, 20, 150 }, Module1.engReal[1024..1028]);
            // One warning is raised however many values exceed. Each exceeding output blinks: 1002
            // is design rod 1 value 0, and 1025 is operating rod 0 value 1.
            Assert.Equal(new ushort[] { 611 }, Module1.warnings[0]);
            // Order() is used because blink order is not what this test asserts.
            Assert.Equal(new ushort[] { 1002, 1025 }, Module1.blinks.Order());
        }

        [Fact]
        public void RodCountZeroChecksNothingAndASingleCaseRunChecksItsCopiedRow()
        {
            ClearState();
            F23FSEData f = NewFse(0);
            F23FSEData* p = &f;
            Cell(p, 0, 0, 1) = 500.0;
            Cell(p, 8, 0, 1) = 500.0;
            // With no rods nothing is checked or written, even with 500 stored.
            Module1.FSEOutputSimple(p, null);
            Module1.FSEOutputUHX(p, null);
            Assert.Empty(Module1.warnings[0]);
            Assert.Empty(Module1.blinks);
            Assert.Equal(0.0, Module1.engReal[1001]);

            *(int*)((byte*)p + 2236) = 1;
            Cell(p, 0, 0, 0) = 100.0;
            Cell(p, 0, 0, 1) = 170.0;
            Cell(p, 8, 0, 1) = 0.0;
            f.pStress = 0;                                   // no output field: nothing written or blinked
            Module1.FSEOutputSimple(p, null);
            // A single-case run copies row 0 into row 8 before checking it.
            Assert.Equal((100.0, 170.0), (Cell(p, 8, 0, 0), Cell(p, 8, 0, 1)));
            Assert.Empty(Module1.warnings[0]);
            // 181 is over the 180 design allowable, so warning 611 is raised even with no output
            // field.
            Cell(p, 0, 0, 1) = 181.0;
            Module1.FSEOutputSimple(p, null);
            Assert.Equal(new ushort[] { 611 }, Module1.warnings[0]);
            Assert.Empty(Module1.blinks);
            Assert.Equal(0.0, Module1.engReal[1001]);
        }

        // ---- job 2: tubesheet bolting and edge moments ----

        // G 1000, b 10, m 2, y 20 at P 1 (case 1); C 1100, bolt area count x 300; Sb 140 at the case
        // temperature, Sa 150 and yield 300 at 20 °C.
        private static void SetUpTubesheet(double boltCount)
        {
            ClearState();
            Module1.TsBolting[1] = new F23DtsBolting
            {
                wBoltStress = 733, pBoltS = 200, pBoltRe20 = 210, pBoltS20 = 211, pPress = 220,
                G = 1000.0, b = 10.0, m = 2.0, y = 20.0
            };
            fixed (F23DtsBolting* tb = &Module1.TsBolting[1])
            {
                // The bolt offsets are 80 for circle C, 120 for count, 128 for the area of one,
                // and 66 for the handle blinked on overstress.
                byte* bolt = (byte*)&tb->bolt;
                *(double*)(bolt + 80) = 1100.0;
                *(double*)(bolt + 120) = boltCount;
                *(double*)(bolt + 128) = 300.0;
                *(ushort*)(bolt + 66) = 2050;
            }
            // The case number is added to each handle, so 200 and 201 hold Sb for cases 0 and 1,
            // and 220 and 221 the pressure.
            Module1.engReal[200] = 99.0;                      // case 0
            Module1.engReal[201] = 140.0;
            Module1.engReal[210] = 300.0;
            Module1.engReal[211] = 150.0;
            Module1.engReal[220] = 5.0;                       // case 0
            Module1.engReal[221] = 1.0;
        }

        [Fact]
        public void BoltLoadsAndEdgeMomentsOfAnExtendedTubesheetAtOperating()
        {
            SetUpTubesheet(40);
            double mOp, m20;
            Module1.getBoltStrAndEdgeBend(0, 1, 1, &mOp, &m20);
            // Wm1 = pi/4 1000^2 + 2 10 pi 1000 2 = 290000 pi; Wm2 = pi 10 1000 20 = 200000 pi.
            // Am = 290000 pi / 140 (above 200000 pi / 150); W = (Am + 12000) 150 / 2; hG = 50.
            F23DtsBolting tb = Module1.TsBolting[1];
            // hG = (1100 - 1000) / 2 = 50, and Ab = 40 * 300 = 12000.
            Assert.Equal(290000 * Math.PI, tb.Wm1, 6);
            Assert.Equal(200000 * Math.PI, tb.Wm2, 6);
            Assert.Equal(290000 * Math.PI / 140, tb.Am, 9);
            Assert.Equal(12000.0, tb.Ab);
            Assert.Equal(290000 * Math.PI * 50, mOp, 4);
            Assert.Equal((290000 * Math.PI / 140 + 12000) * 75 * 50, m20, 4);
            Assert.Empty(Module1.warnings[0]);
            Assert.Empty(Module1.blinks);
        }

        [Fact]
        public void TestConditionTakesNineTenthsOfTheYieldWhereOperatingNeedsTheCaseAllowable()
        {
            SetUpTubesheet(40);
            Module1.engReal[201] = 0.0;
            double mOp, m20;
            // First argument 1 is the test condition; with no case allowable, Sb becomes 0.9 * 300
            // yield = 270.
            Module1.getBoltStrAndEdgeBend(1, 1, 1, &mOp, &m20);
            // Sb = 270: Am = max(290000 pi / 270, 200000 pi / 150) = 200000 pi / 150, seating governs.
            Assert.Equal(270.0, Module1.TsBolting[1].Sb, 9);
            Assert.Equal(290000 * Math.PI * 50, mOp, 4);
            Assert.Equal((200000 * Math.PI / 150 + 12000) * 75 * 50, m20, 4);
            // Operating with no allowable at handle 201 is fatal, with message 27.
            EngFatalError e = Assert.Throws<EngFatalError>(() => Module1.getBoltStress(0, 1, 1));
            Assert.Equal((27, 201), (e.Msg, e.Fields[0]));
        }

        [Fact]
        public void TooFewBoltsPutTheBoltStressOverItsAllowableAndWarn()
        {
            SetUpTubesheet(4);
            double mOp, m20;
            Module1.getBoltStrAndEdgeBend(0, 1, 1, &mOp, &m20);
            // 4 * 300 = 1200 against the roughly 6507.6 Am needed, so warning 733 is raised and
            // 2050 blinks.
            Assert.Equal(1200.0, Module1.TsBolting[1].Ab);
            Assert.Equal((290000 * Math.PI / 140 + 1200) * 75 * 50, m20, 4);
            Assert.Equal(new ushort[] { 733 }, Module1.warnings[0]);
            Assert.Equal(new ushort[] { 2050 }, Module1.blinks);
        }
    }
}
