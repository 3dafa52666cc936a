using System;
using System.IO;
using System.Linq;
using MiriVia;
using MiriVia.Business_Logic_Layer;
using MiriVia.Model;
using MiriVia.Model.Calculation;
using MiriVia.Model.Geometry;
using MiriVia.Model.Materials;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Xunit;

namespace Finglow.Tests
{
    // Licensed stand-ins of the calculators, for tests only: they begin behind the licence check.
    class LicensedFlange : ASMEFlangeCalc { protected override void ValidateLicensing() { } }
    class LicensedTubesheet : ASMETubesheetCalc { protected override void ValidateLicensing() { } }
    class LicensedApp14 : ASMEApp14Calc { public LicensedApp14(ASMECodeYear y) : base(y) { } protected override void ValidateLicensing() { } }
    class LicensedLineElement : LineElementCalc { public LicensedLineElement(LineElementOptions o, Calculation_Root c) : base(o, c) { } protected override void ValidateLicensing() { } }
    class LicensedRoot : Geometry_Root { protected override void ValidateLicensing() { } }
    class LicensedMaterial : Material { protected override void ValidateLicensing() { } }

    class LicensedLibrary : MiriVia_Library
    {
        protected override ASMEFlangeCalc NewFlangeCalc() => new LicensedFlange();
        protected override ASMETubesheetCalc NewTubesheetCalc() => new LicensedTubesheet();
        protected override ASMEApp14Calc NewApp14Calc(ASMECodeYear y) => new LicensedApp14(y);
        protected override LineElementCalc NewLineElementCalc(LineElementOptions o, Calculation_Root c) => new LicensedLineElement(o, c);
        protected override JsonSerializerSettings JsonSettings()
        {
            JsonSerializerSettings s = base.JsonSettings();
            s.ContractResolver = new LicensedResolver();
            return s;
        }

        class LicensedResolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type t)
            {
                JsonObjectContract c = base.CreateObjectContract(t);
                if (t == typeof(Geometry_Root)) c.DefaultCreator = () => new LicensedRoot();
                if (t == typeof(Material)) c.DefaultCreator = () => new LicensedMaterial();
                return c;
            }
        }
    }

    public class MiriViaLibraryTests
    {
        static Calculation_Root App14Input(DesignCode code = DesignCode.ASMEVIII_Div1)
        {
            Calculation_Root calc = new Calculation_Root();
            foreach (var (k, v) in new (string, object)[] { ("InternalPressure", 1.0), ("HeadOD_A", 1200.0), ("HeadThk_t", 60.0), ("ShellThk_g0", 12.0),
                ("ShellID_Bs", 1000.0), ("Dimension_Bn", 400.0), ("AllowableStressDT", 138.0), ("IntegralNozzle", true), ("NozzleThk_g0", 10.0) })
                calc.InputSet[k] = v;
            return calc;
        }

        static Calculation_Root LineInput()
        {
            Calculation_Root calc = new Calculation_Root();
            foreach (var (k, v) in new (string, object)[] { ("ParentProcessId", 1), ("ASMEVersion", 2023), ("CalcVersion", 1), ("ISymmetric", 1),
                ("Poissons", 0.3), ("Emod", 200000.0), ("ShellId", 1000.0), ("ShellThk", 10.0), ("ThicknessTe", 8.0), ("ThicknessTo", 8.0),
                ("InsideDiameter", 1300.0), ("RadiusRa", 20.0), ("RadiusRb", 20.0), ("LengthFa", 30.0), ("LengthFb", 30.0), ("LengthLi", 50.0),
                ("LengthLo", 100.0), ("Corrosion", 1.0), ("ShellsideDesMaxPres", 1.0), ("ShellsideOpeMaxPres", 0.8), ("ShellsideDesMaxDisp", 2.0),
                ("TubesideDesMaxDisp", -1.5), ("ThermalDisplacement", 3.0) })
                calc.InputSet[k] = v;
            return calc;
        }

        static string Message(Calculation_Root calc) => calc.Result.Exceptions.Single().Message;

        [Fact]
        public void EveryJobEndsAtTheLicenceCheck()
        {
            MiriVia_Library lib = new MiriVia_Library();
            Calculation_Root calc = App14Input();
            CalculationResult r = null;
            double u = 0, t = 0, y = 0, z = 0, ar = 0, tau = 0;
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "{}");
            Assert.Throws<UnauthorizedAccessException>(() => lib.Deserialize(path));
            Assert.Throws<UnauthorizedAccessException>(() => lib.ASMEApp14Calculation(ref calc, DesignCode.ASMEVIII_Div1));
            Assert.Throws<UnauthorizedAccessException>(() => lib.LineElementCalculation(ref calc, LineElementOptions.StiffnessOnly));
            Assert.Throws<UnauthorizedAccessException>(() => lib.CalcUTYZ(false, 100, 2, ref u, ref t, ref y, ref z, ref ar, ref r));
            Assert.Throws<UnauthorizedAccessException>(() => lib.CalcTau(TSType.Fixed, 0.5, 2, 10, ref tau, null, 40, 100));
        }

        [Fact]
        public void SavesAndLoadsAGeometryModel()
        {
            IMiriVia_Interface lib = new LicensedLibrary();
            LicensedMaterial m = new LicensedMaterial { id = "M1", name = "SA-516 70" };
            m.codeYears.Add(new Material_CodeYear_Relation("M1", "2023"));
            LicensedRoot root = new LicensedRoot();
            root.Shells.Add(new Shell { Thk = 12.5, Matl = m });
            string path = Path.GetTempFileName();

            Assert.False(lib.Serialize(root, path, false));          // the file exists
            Assert.True(lib.Serialize(root, path, true));
            Geometry_Root back = lib.Deserialize(path);
            Assert.Equal(12.5, back.Shells.Single().Thk);
            Assert.Equal("2023", back.Shells[0].Matl.codeYears.Single().codeyear_id);
        }

        [Fact]
        public void App14FlatHeadWithLargeOpening()
        {
            IMiriVia_Interface lib = new LicensedLibrary();
            Calculation_Root calc = App14Input();
            Assert.True(lib.ASMEApp14Calculation(ref calc, DesignCode.ASMEVIII_Div1));
            Assert.True(calc.Result.IsSuccess);
            Assert.Equal(69, calc.Result.Resultset.Count);
            Assert.Equal(10, calc.Result.Resultset["LoadCaseQty"]);
            // By hand: R = (1000 - 400)/2 - 10 = 290, hD = R + g1/2 = 295, hT = (R + g1 + 0)/2 = 150, so
            // Mo = pi/4 p ((1000² - 400²) 150 + 400² 295). The nozzle hub, g1 = g0 = 10 with h = 0:
            // F = 0.90892, V = 0.550103, f = 1, ho = sqrt(400 * 10); K = 1200/400 = 3 gives
            // U = 2.053330 and T = 1.205503, d = U ho g0²/V = 23607.22, e = F/ho = 0.0143713,
            // L = (t e + 1)/T + t³/d = 10.694558 and SH = f Mo/(L g1² Bn) = 317.991.
            Assert.Equal(Math.PI / 4 * (840000.0 * 150 + 160000.0 * 295), (double)calc.Result.Resultset["MomentMo"], 1e-3);
            Assert.Equal(317.991, (double)calc.Result.Resultset["StressSH"], 1e-3);

            // A thin head on a thick shell: the shell's tangential stress is compressive, above S.
            calc = App14Input();
            calc.InputSet["HeadThk_t"] = 10.0;
            calc.InputSet["ShellThk_g0"] = 30.0;
            Assert.True(lib.ASMEApp14Calculation(ref calc, DesignCode.ASMEVIII_Div1));
            Assert.True((double)calc.Result.Resultset["LoadCase2-Stress"] < -138);
            Assert.False((bool)calc.Result.Resultset["LoadCase2-Pass"]);
        }

        [Fact]
        public void App14RefusesBadInputCodeAndYear()
        {
            MiriVia_Library lib = new LicensedLibrary();
            Calculation_Root calc = App14Input();
            calc.InputSet["HeadThk_t"] = 0.0;
            Assert.False(lib.ASMEApp14Calculation(ref calc, DesignCode.ASMEVIII_Div1));
            Assert.Equal("ASMEApp14Calc Validate Input Failed: Missing: HeadThk_t", Message(calc));

            calc = App14Input();
            calc.InputSet.Remove("IntegralNozzle");
            Assert.False(lib.ASMEApp14Calculation(ref calc, DesignCode.ASMEVIII_Div1));
            Assert.Equal("ASMEApp14Calc Validate Input Failed: Missing: IntegralNozzle", Message(calc));

            calc = App14Input();
            Assert.False(lib.ASMEApp14Calculation(ref calc, DesignCode.PD5500));
            Assert.Equal("Invalid Design Code", Message(calc));

            calc = App14Input();
            Assert.True(lib.ASMEApp14Calculation(ref calc, DesignCode.ASMEVIII_Div2));

            lib.SetASMECodeYear(ASMECodeYear.Year_2021);
            calc = App14Input();
            Assert.False(lib.ASMEApp14Calculation(ref calc, DesignCode.ASMEVIII_Div1));
            Assert.Equal("Report to TORVIDEX-Minevex", Message(calc));
        }

        [Fact]
        public void LineElementAnalysisThroughTheSolver()
        {
            IMiriVia_Interface lib = new LicensedLibrary();
            Calculation_Root calc = LineInput();
            Assert.True(lib.LineElementCalculation(ref calc, LineElementOptions.ASMEUHX));
            var rs = calc.Result.Resultset;
            Assert.True(calc.Result.IsSuccess);
            Assert.Empty(calc.Result.Warnings);
            Assert.Equal(8, rs["LoadCaseQty"]);
            Assert.Equal(4, rs["SCLQty"]);
            Assert.Equal("Shell", rs["SCLName0"]);
            // By hand, less corrosion 1: ts 9, te = to = 7; a = 500 + 10 = 510, b = 650 + 1 = 651, flat span
            // w = b - a - 40 = 101; D = E te³/(12 (1 - nu²)) = 6282051.3 and the two plates in series
            // (2 pi (a + b)/2 12 D/w³ = 266870.58 each) with the straight flanges, Li at 505.5 and Lo at
            // 654.5 give 132551.52. Design case 0, shell: sm = F/(2 pi 505.5 9) + 501²/(2 505.5 9) with
            // F = 2 K, sh = 501/9, M_SE = sqrt(sm² - sm sh + sh²) = 49.0465.
            Assert.Equal(132551.52, (double)rs["Stiffness"], 0.01);
            Assert.Equal(49.0465, (double)rs["LoadCase0-SCL0-M_SE"], 1e-4);
            Assert.True((double)rs["LoadCase7-SCL3-MB"] >= (double)rs["LoadCase7-SCL3-M"]);
        }

        [Fact]
        public void LineElementRulesAndSolverErrors()
        {
            MiriVia_Library lib = new LicensedLibrary();
            Calculation_Root calc = LineInput();
            calc.InputSet.Remove("ShellThk");                         // not checked by the calculator: the solver refuses
            Assert.False(lib.LineElementCalculation(ref calc, LineElementOptions.ASMEUHX));
            Assert.False(calc.Result.IsSuccess);
            Assert.Equal("Shell thickness less corrosion must be positive", Message(calc));

            calc = LineInput();
            calc.InputSet["Emod"] = 0.0;
            Assert.False(lib.LineElementCalculation(ref calc, LineElementOptions.ASMEUHX));
            Assert.Equal("LineElementCalc Validate Input Failed: Missing: Emod", Message(calc));

            calc = LineInput();
            calc.InputSet["ThermalDisplacement"] = 0.0;
            Assert.False(lib.LineElementCalculation(ref calc, LineElementOptions.ThermalDisplacementsOnly));
            Assert.Equal("Invalid: ThermalDisplacement", Message(calc));

            calc = LineInput();
            Assert.False(lib.LineElementCalculation(ref calc, LineElementOptions.UNKNOWN));
            Assert.Equal("Calculation type not currently supported", Message(calc));

            calc = LineInput();
            Assert.True(lib.LineElementCalculation(ref calc, LineElementOptions.StiffnessOnly));
            Assert.Equal(new[] { "Stiffness" }, calc.Result.Resultset.Keys);

            calc = LineInput();
            calc.InputSet["InsideDiameter"] = 1100.0;                  // short flange: a solver warning
            Assert.True(lib.LineElementCalculation(ref calc, LineElementOptions.TubesidePressureOnly));
            Assert.Single(calc.Result.Warnings);
            Assert.Equal(1, calc.Result.Resultset["LoadCaseQty"]);
        }

        [Fact]
        public void FlangeFormulaStepUsesTheCodeYear()
        {
            IMiriVia_Interface lib = new LicensedLibrary();
            CalculationResult r = null;
            double U = 0, T = 0, Y = 0, Z = 0, ar = 0;
            Assert.True(lib.CalcUTYZ(false, 100.0, 2.0, ref U, ref T, ref Y, ref Z, ref ar, ref r));
            Assert.Equal(1.50664, T, 4);
            Assert.Equal(3.25611, U, 4);
            Assert.Equal(2.96306, Y, 4);
            Assert.Equal(5.0 / 3.0, Z, 6);
            Assert.Empty(r.Exceptions);
            lib.SetASMECodeYear(ASMECodeYear.Year_2021);
            Assert.False(lib.CalcUTYZ(false, 100.0, 2.0, ref U, ref T, ref Y, ref Z, ref ar, ref r));
        }

        [Fact]
        public void FlangeFactorsDiv1AgainstDiv2()
        {
            IMiriVia_Interface lib = new LicensedLibrary();
            CalculationResult r = null;
            double F1 = 0, V1 = 0, f1 = 0, F2 = 0, V2 = 0, f2 = 0;
            Assert.True(lib.CalcFVf_Div1(true, false, false, 10, 10, 1, 2.0, ref F1, ref V1, ref f1, ref r));
            Assert.True(lib.CalcFVf_Div2(true, false, false, 10, 10, 1, 2.0, ref F2, ref V2, ref f2, ref r));
            Assert.InRange(F1 / F2, 0.95, 1.05);
            Assert.InRange(V1 / V2, 0.95, 1.05);
            Assert.True(f1 >= 1.0 && f2 >= 1.0);
            Assert.True(lib.CalcFVf_Div1(true, false, false, 10, 10, 1, 1.0000001, ref F1, ref V1, ref f1, ref r));
            Assert.Equal(1.0, f1);
            Assert.False(lib.CalcFVf_Div1(true, false, false, 10, 10, 1, 0.5, ref F1, ref V1, ref f1, ref r));  // g1 < g0
            Assert.Equal(ASMEFlangeCalc.WARN_G1_GO, r.Exceptions.Single().Message);
        }

        [Fact]
        public void TubesheetFormulaStep()
        {
            IMiriVia_Interface lib = new LicensedLibrary();
            double tau = 0;
            // Ap Pe/(Mu h Cp) = 100 * 10/(0.4 * 3 * 40), and with RadAo alone RadAo Pe/(2 Mu h) = 50 * 10/2.4.
            Assert.True(lib.CalcTau(TSType.Fixed, 0.4, 3, 10, ref tau, null, 40, 100));
            Assert.Equal(1000.0 / 48, tau, 1e-9);
            Assert.True(lib.CalcTau(TSType.Fixed, 0.4, 3, 10, ref tau, 50, null, null));
            Assert.Equal(500.0 / 2.4, tau, 1e-9);
            Assert.False(lib.CalcTau(TSType.Fixed, 0.5, 2, 10, ref tau, 50, 40, 100));  // RadAo with Ap and Cp
        }
    }
}
