using System;
using System.Runtime.InteropServices;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class UiEngViewTests
    {
        private static CEngModView* View => (CEngModView*)Module1.afxDocTemplates[0].View;

        /// <summary>The started program's view on module n of the table, in SI units, with its values unset (defaults).</summary>
        private static CEngModView* Fresh(ushort module)
        {
            Assert.Equal(0, UiStartTests.Started.Value.Code);
            while (Module1.AfxPumpMessage())
            {
            }
            Module1.engUnits = 0;
            Module1.EngSetModule(module);
            Module1.SetDefaults();
            Module1.EngModViewReload(View);
            *(ushort*)((nint)View + 340) = 0;
            return View;
        }

        /// <summary>A menu command, sent to the frame as the user's click sends it.</summary>
        private static void Command(uint id) => Module1.SendMessageA(Module1.AfxHandle(Module1.afxMainWnd), 273, id, 0);

        private static HWND__* Cell(int line, int col) => Module1.AfxHandle((CWnd*)((nint)View + 14064 + (line * 8 + col) * 128));

        private static HWND__* Single(int offset, int line) => Module1.AfxHandle((CWnd*)((nint)View + offset + line * 128));

        private static string Text(HWND__* h) => Module1.AfxWindowOf(h).Text;

        private static ushort At(int offset) => *(ushort*)((nint)View + offset);

        private static double Value(int line, int col) => Module1.E2kGetEngRealValue(0, Module1.EngInputPtr((ushort)line, (ushort)col));

        /// <summary>The user types text into a cell.</summary>
        private static void Type(int line, int col, string text)
        {
            sbyte* s = (sbyte*)Module1.@new(64);
            Module1.FsStringToChar(text, s, 64);
            Module1.SendMessageA(Cell(line, col), 12, 0, (int)s);
            Module1.delete(s);
        }

        private static AfxWindow StatusBar => Module1.AfxWindowOf(Module1.GetDlgItem(Module1.AfxHandle(Module1.afxMainWnd), 0xE801));

        private static FEMANAGERLib.NozzlePro NozzlePro => (FEMANAGERLib.NozzlePro)Module1.afxComObjects[*(int*)((nint)View + 39992)];

        private static void Pump()
        {
            while (Module1.AfxPumpMessage())
            {
            }
        }

        [Fact]
        public void GridShowsTheModulesInputPageFromTheEngine()
        {
            Fresh(2);
            Module1.E2kSetEngReal(Module1.EngInputPtr(1, 0), 1200);
            Command(Module1.ID_VIEW_REFRESH);
            Assert.Equal((5, 5, 1), (At(336), At(346), At(344)));
            Assert.Equal(("Design pressure", "N/mm2", "Inside diameter", "mm"), (Text(Single(1776, 0)), Text(Single(4848, 0)), Text(Single(1776, 1)), Text(Single(4848, 1))));
            Assert.Equal(("", "1200", "1"), (Text(Cell(0, 0)), Text(Cell(1, 0)), Text(Cell(4, 0))));
            Assert.NotEqual(0, Module1.IsWindowVisible(Cell(4, 0)));
            Assert.Equal(0, Module1.IsWindowVisible(Cell(0, 1)));
            Assert.Equal(0, Module1.IsWindowVisible(Single(1776, 5)));
            // The column rectangles come from line 0's cells, in the view's client area.
            Assert.Equal((276 + 84, 8), (*(int*)((nint)View + 224), *(int*)((nint)View + 228)));
            // Module 3 keeps its own values: the diameter of module 2 is not its.
            Command(Module1.ID_ENG_MODULE + 3);
            Assert.Equal((3, ""), (Module1.engModule, Text(Cell(1, 0))));
        }

        [Fact]
        public void ValueTypedIntoACellReachesTheEngineAndLinesAndColumnsMove()
        {
            Fresh(1);
            Type(0, 0, " 1.5 ");
            Command(Module1.ID_ENG_ENTER);
            Assert.Equal((1.5, "1.5"), (Value(0, 0), Text(Cell(0, 0))));
            Command(Module1.ID_ENG_ADD_COLUMN);
            Assert.Equal((2, 2), (At(344), Module1.EngPageGetInpColQty(0, Module1.engPages)));
            Assert.NotEqual(0, Module1.IsWindowVisible(Cell(0, 1)));
            Type(2, 1, "12");
            int redraws = Module1.AfxWindowOf(Single(1776, 1)).Redraws;
            Command(Module1.ID_ENG_NEXT_LINE);
            Assert.Equal((1, 12.0), (At(340), Value(2, 1)));
            Assert.Equal(redraws + 1, Module1.AfxWindowOf(Single(1776, 1)).Redraws);
            Command(Module1.ID_ENG_PREV_LINE);
            Command(Module1.ID_ENG_PREV_LINE);
            Assert.Equal(0, At(340));
            Module1.SendMessageA(Module1.AfxHandle((CWnd*)View), Module1.WM_SET_FORMAT, 3, 0);
            Assert.Equal(3, *(int*)((nint)View + 748));
        }

        [Fact]
        public void ConvertTurnsTheValuesToTheOtherUnitsAndShowsThem()
        {
            Fresh(4);
            Type(0, 0, "1");
            Type(1, 0, "1000");
            Command(Module1.ID_ENG_CONVERT);
            Assert.Equal(1, Module1.engUnits);
            Assert.Equal(145.0377, Value(0, 0), 4);
            Assert.Equal(39.37008, Value(1, 0), 5);
            Assert.Equal(1.0, Value(4, 0));
            Assert.Equal(("psi", "in", "US units"), (Text(Single(4848, 0)), Text(Single(4848, 1)), StatusBar.Items[1]));
            Command(Module1.ID_ENG_CONVERT);
            Assert.Equal((0, "1000", "SI units"), (Module1.engUnits, Text(Cell(1, 0)), StatusBar.Items[1]));
        }

        [Fact]
        public void DefaultsUnsetTheInputsFillTheEfficiencyAndClearTheWarnings()
        {
            Fresh(5);
            Type(0, 0, "2");
            Type(4, 0, "0.85");
            Command(Module1.ID_ENG_ENTER);
            Module1.warning_message(101);
            Command(Module1.ID_ENG_DEFAULTS);
            Assert.Equal((0.0, 1.0), (Value(0, 0), Value(4, 0)));
            Assert.Equal(("", "1"), (Text(Cell(0, 0)), Text(Cell(4, 0))));
            Assert.Empty(Module1.warnings[0]);
            Assert.True(Module1.GetDlgItem(Module1.AfxHandle((CWnd*)Module1.nWarnPage), 1000) == null);
        }

        [Fact]
        public void WarningsPageListsTheCurrentWarningsAndTogglesItsView()
        {
            Fresh(6);
            Module1.warning_message(101);
            Module1.warning_message(102);
            Command(Module1.ID_ENG_ACTION);
            Pump();
            HWND__* page = Module1.AfxHandle((CWnd*)Module1.nWarnPage);
            var lines = Module1.afxWindows.FindAll(w => w.Parent == (int)page && !w.Destroyed).ConvertAll(w => w.Text);
            Assert.Equal(new[] { "Warning 101", "Warning 102" }, lines);
            Command(Module1.ID_VIEW_WARNINGS);
            Assert.Equal(0, Module1.IsWindowVisible(page));
            Command(Module1.ID_VIEW_WARNINGS);
            Assert.NotEqual(0, Module1.IsWindowVisible(page));
        }

        [Fact]
        public void NozzleProTakesTheRunAndItsFinishedEventEndsIt()
        {
            Fresh(7);
            Type(0, 0, "1.2");
            Type(1, 0, "300");
            Command(Module1.ID_ENG_ACTION);
            Assert.True(Module1.AfxPumpMessage());
            int runs = NozzlePro.Runs.Count;
            Assert.Equal(new[] { 0, 1.2, 300, 0, 0, 1 }, NozzlePro.Runs[runs - 1]);
            Assert.Single(NozzlePro.Sinks);
            *(int*)((nint)View + 39992 + 52) = -1;
            Pump();
            Assert.Empty(NozzlePro.Sinks);
            Assert.Equal((-16843010, 0), (*(int*)((nint)View + 39992 + 44), *(int*)((nint)View + 39992 + 52)));
        }

        [Fact]
        public void CountersStopAtTheirLimits()
        {
            Fresh(8);
            for (int i = 0; i < 9; i++)
            {
                Command(Module1.ID_ENG_ADD_COLUMN);
            }
            Assert.Equal((8, 8), (At(344), Module1.EngPageGetInpColQty(0, Module1.engPages)));
            Assert.Equal(0, Module1.EngModViewIncrementCounts(View, 8));
            for (int i = 0; i < 8; i++)
            {
                Command(Module1.ID_ENG_DROP_COLUMN);
            }
            Assert.Equal((1, 5), (At(344), At(346)));
            // Counted down from line 5 and column 1: the column stops at 0 while the lines go on.
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(1, Module1.EngModViewDecrementCounts(View));
            }
            Assert.Equal(0, Module1.EngModViewDecrementCounts(View));
            Assert.Equal((0, 0), (At(346), At(344)));
            Command(Module1.ID_VIEW_REFRESH);
            Assert.Equal((5, 1), (At(346), At(344)));
            Command(Module1.ID_ENG_PREV_LINE);
            Assert.Equal(0, At(340));
            for (int i = 0; i < 6; i++)
            {
                Command(Module1.ID_ENG_NEXT_LINE);
            }
            Assert.Equal(4, At(340));
        }

        [Fact]
        public void BadCellTagOrTextIsReportedAndStoresNothing_TheMendedCellIsStoredAndTheReportGoes()
        {
            Fresh(9);
            int redraws = Module1.AfxWindowOf(Cell(0, 0)).Redraws;
            Module1.EngModViewRedrawCell(View, 0, 0, 3);
            Assert.Equal(redraws, Module1.AfxWindowOf(Cell(0, 0)).Redraws);
            Assert.Equal(("The cell does not hold a number", 512u), (StatusBar.Items[0], StatusBar.ItemData[0]));
            StatusBar.Items[0] = "";
            Type(0, 0, "7");
            Type(3, 0, "1,5");
            Command(Module1.ID_ENG_ENTER);
            Assert.Equal((7.0, 0.0, 3, "1,5"), (Value(0, 0), Value(3, 0), At(340), Text(Cell(3, 0))));
            Assert.Equal("The cell does not hold a number", StatusBar.Items[0]);
            Type(3, 0, "1.5");
            Command(Module1.ID_ENG_ENTER);
            Assert.Equal((1.5, ""), (Value(3, 0), StatusBar.Items[0]));
        }

        [Fact]
        public void ConversionRefusedLeavesValuesAndUnits()
        {
            Fresh(10);
            Type(1, 0, "250");
            Type(2, 0, "x");
            Command(Module1.ID_ENG_CONVERT);
            Assert.Equal((0, 250.0, "x"), (Module1.engUnits, Value(1, 0), Text(Cell(2, 0))));
            // A pressure whose psi would pass the range of ConvertReal: the engine converts none of them.
            Type(2, 0, "");
            Type(0, 0, "1E+35");
            Command(Module1.ID_ENG_CONVERT);
            Assert.Equal((0, 250.0, 1E+35), (Module1.engUnits, Value(1, 0), Value(0, 0)));
        }

        [Fact]
        public void SecondRunBeforeTheFirstFinishedFailsToAdvise()
        {
            Fresh(11);
            HWND__* view = Module1.AfxHandle((CWnd*)View);
            Module1.SendMessageA(view, Module1.WM_NOZPRO_START, 0, 0);
            int runs = NozzlePro.Runs.Count;
            var e = Assert.Throws<COMException>(() => Module1.SendMessageA(view, Module1.WM_NOZPRO_START, 0, 0));
            Assert.Equal(-2147467259, e.HResult);
            Assert.Equal(runs, NozzlePro.Runs.Count);
            Pump();
            Assert.Empty(NozzlePro.Sinks);
            Assert.Equal(-16843010, *(int*)((nint)View + 39992 + 44));
        }
    }
}
