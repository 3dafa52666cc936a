using System.IO;
using MiriVia.Business_Logic_Layer;
using MiriVia.Model;
using MiriVia.Model.Calculation;
using MiriVia.Model.Geometry;
using Newtonsoft.Json;

namespace MiriVia
{
    /// <summary>
    /// The library's implementation of IMiriVia_Interface: it forwards each job to the existing
    /// calculators, with the code year set by SetASMECodeYear. Each calculator checks the licence.
    /// </summary>
    public class MiriVia_Library : IMiriVia_Interface
    {
        /// <summary>
        /// Every calculation uses 2023 until SetASMECodeYear is called.
        /// </summary>
        private ASMECodeYear CodeYear = ASMECodeYear.Year_2023;

        /// <summary>
        /// These factories are virtual so that a derived library can supply its own calculators.
        /// Every public call builds a new instance, so no calculator state carries over between
        /// calls.
        /// </summary>
        protected virtual ASMEFlangeCalc NewFlangeCalc() => new ASMEFlangeCalc();
        protected virtual ASMETubesheetCalc NewTubesheetCalc() => new ASMETubesheetCalc();
        protected virtual ASMEApp14Calc NewApp14Calc(ASMECodeYear CodeYear) => new ASMEApp14Calc(CodeYear);
        protected virtual LineElementCalc NewLineElementCalc(LineElementOptions opt, Calculation_Root calc) => new LineElementCalc(opt, calc);
        // JSON, since XmlSerializer cannot handle Material_CodeYear_Relation.
        protected virtual JsonSerializerSettings JsonSettings() => new JsonSerializerSettings { Formatting = Formatting.Indented };

        /// <summary>
        /// The year is read each time a calculator is created or a step is called, so it applies to
        /// every later call and to none already made.
        /// </summary>
        public void SetASMECodeYear(ASMECodeYear CodeYear) { this.CodeYear = CodeYear; }

        // geometry methods
        public bool Serialize(Geometry_Root root, string path, bool overwrite)
        {
            // With overwrite false, an existing file is left untouched and false is returned. With
            // overwrite true, the file's content is replaced.
            if (!overwrite && File.Exists(path))
                return false;
            // IO and serialization exceptions are not caught here, so they reach the caller.
            File.WriteAllText(path, JsonConvert.SerializeObject(root, JsonSettings()));
            return true;
        }

        public Geometry_Root Deserialize(string path)
        {
            // The same settings are used for writing and reading, so files produced by Serialize
            // can be read back with them.
            return JsonConvert.DeserializeObject<Geometry_Root>(File.ReadAllText(path), JsonSettings());
        }

        /// <summary>
        /// calc is never reassigned, so results go into the caller's own object. If the caller
        /// passes null, the calculator works on its own new root, which the caller never sees.
        /// </summary>
        public bool LineElementCalculation(ref Calculation_Root calc, LineElementOptions opt)
        {
            // A licence failure throws out of this call, from either the constructor or the run,
            // instead of returning false.
            return NewLineElementCalc(opt, calc).RunCalculation();
        }

        /// <summary>
        /// The code year is fixed when the App. 14 calculator is built, and a new flange calculator
        /// is attached to it for each call.
        /// </summary>
        public bool ASMEApp14Calculation(ref Calculation_Root calc, DesignCode code)
        {
            ASMEApp14Calc app14 = NewApp14Calc(CodeYear);
            // Results are written into the caller's calc object, because the same reference is
            // handed on.
            app14.calc = calc;
            app14.FCalc = NewFlangeCalc();
            app14.DesignCode = code;
            return app14.RunCalculation();
        }

        // App. 2 flange formula steps: a new calculator per call, whose Result is handed back.
        // ret is the step's answer, so f.Result is read once the step has run.
        private static bool WithResult(ASMEFlangeCalc f, bool ret, ref CalculationResult Result)
        {
            // Result is handed back even when ret is false, so the caller still gets that step's
            // exceptions and warnings.
            Result = f.Result;
            return ret;
        }

        /// <summary>
        /// The factor outputs are written through the ref parameters by the flange step itself.
        /// This method only adds the step's Result.
        /// </summary>
        public bool CalcUTYZ(bool AmReverseFlange, double DiaA, double FacK, ref double FacU, ref double FacT, ref double FacY, ref double FacZ, ref double Fac_ar, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcUTYZ(AmReverseFlange, DiaA, FacK, ref FacU, ref FacT, ref FacY, ref FacZ, ref Fac_ar, CodeYear), ref Result);
        }

        public bool CalcMomentArmsTab2_6(double DistR, double diaC, double diaG, double diaB, double g1, FlangeTypeTab2_6 FType, ref double ArmhD, ref double ArmhT, ref double ArmhG, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcMomentArmsTab2_6(DistR, diaC, diaG, diaB, g1, FType, ref ArmhD, ref ArmhT, ref ArmhG, CodeYear), ref Result);
        }

        public bool CalcDimensionR(double diaC, double diaB, double g1, ref double DimR, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcDimensionR(diaC, diaB, g1, ref DimR, CodeYear), ref Result);
        }

        public bool CalcFactor_e(double FacF, double ho, ref double Fac_e, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcFactor_e(FacF, ho, ref Fac_e, CodeYear), ref Result);
        }

        public bool CalcFactor_d(double FacU, double FacV, double ho, double g0, ref double Fac_d, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcFactor_d(FacU, FacV, ho, g0, ref Fac_d, CodeYear), ref Result);
        }

        public bool CalcFactor_L(double Fac_e, double Fac_T, double HeadThk, double Fac_d, ref double Fac_L, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcFactor_L(Fac_e, Fac_T, HeadThk, Fac_d, ref Fac_L, CodeYear), ref Result);
        }

        public bool CalcLength_ho(double diaB, double g0, ref double ho, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcLength_ho(diaB, g0, ref ho, CodeYear), ref Result);
        }

        public bool CalcLoadHD(double diaB, double IntP, ref double LoadHD, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcLoadHD(diaB, IntP, ref LoadHD, CodeYear), ref Result);
        }

        public bool CalcTangentialStress_ST(bool AmIntergal, double HeadThk, double FacY, double Mo, double diaB, double FacZ, double Stress_SR, ref double Stress_ST, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcTangentialStress_ST(AmIntergal, HeadThk, FacY, Mo, diaB, FacZ, Stress_SR, ref Stress_ST, CodeYear), ref Result);
        }

        public bool CalcRadialStress_SR(bool AmIntergal, double HeadThk, double Fac_e, double Mo, double FacL, double diaB, ref double Stress_SR, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcRadialStress_SR(AmIntergal, HeadThk, Fac_e, Mo, FacL, diaB, ref Stress_SR, CodeYear), ref Result);
        }

        public bool CalcLongHubStress_SH(bool AmIntergal, double Fac_f, double Mo, double FacL, double g1, double diaB, ref double SH, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcLongHubStress_SH(AmIntergal, Fac_f, Mo, FacL, g1, diaB, ref SH, CodeYear), ref Result);
        }

        public bool CalcLoadH(double diaG, double IntP, ref double H, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcLoadH(diaG, IntP, ref H, CodeYear), ref Result);
        }

        public bool CalcFVf_Div1(bool AmIntegral, bool AmLooseHub, bool AmReverse, double h, double ho, double g0, double g1, ref double FacF, ref double FacV, ref double Fac_f, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcFVf_Div1(AmIntegral, AmLooseHub, AmReverse, h, ho, g0, g1, ref FacF, ref FacV, ref Fac_f, CodeYear), ref Result);
        }

        public bool CalcFVf_Div2(bool AmIntegral, bool AmLooseHub, bool AmReverse, double h, double ho, double g0, double g1, ref double FacF, ref double FacV, ref double Fac_f, ref CalculationResult Result)
        {
            ASMEFlangeCalc f = NewFlangeCalc();
            return WithResult(f, f.CalcFVf_Div2(AmIntegral, AmLooseHub, AmReverse, h, ho, g0, g1, ref FacF, ref FacV, ref Fac_f, CodeYear), ref Result);
        }

        // UHX tubesheet formula steps
        public bool CalcOmegaS(double RhoS, double Fac_ks, double BetaS, double DeltaS, double h, ref double OmegaS)
            => NewTubesheetCalc().CalcOmegaS(RhoS, Fac_ks, BetaS, DeltaS, h, ref OmegaS, CodeYear);

        /// <summary>
        /// Tubesheet steps return only the bool and their ref outputs, with no CalculationResult.
        /// In these calls CodeYear is passed before the optional nullable arguments, unlike the
        /// order in this signature.
        /// </summary>
        public bool CalcOmegaC(double RhoC, double Fac_kc, double BetaC, double DeltaC, double h, ref double OmegaC, double? ZetaC, double? CqDelta, double? CmDelta, double? CqTheta, double? CmTheta)
            => NewTubesheetCalc().CalcOmegaC(RhoC, Fac_kc, BetaC, DeltaC, h, ref OmegaC, CodeYear, ZetaC, CqDelta, CmDelta, CqTheta, CmTheta);

        public bool CalcOmegaStarS(double RadAo, double RhoS, double OmegaS, ref double OmegaStarS)
            => NewTubesheetCalc().CalcOmegaStarS(RadAo, RhoS, OmegaS, ref OmegaStarS, CodeYear);

        public bool CalcOmegaStarC(double RadAo, double RhoS, double RhoC, double OmegaC, ref double OmegaStarC)
            => NewTubesheetCalc().CalcOmegaStarC(RadAo, RhoS, RhoC, OmegaC, ref OmegaStarC, CodeYear);

        public bool CalcFactorBetaS(double Dia_Ds, double Thk_ts, double Nu, ref double Beta)
            => NewTubesheetCalc().CalcFactorBetaS(Dia_Ds, Thk_ts, Nu, ref Beta, CodeYear);

        public bool CalcFactorBetaC(TSChannelType ChannelType, double Dia_Dc, double Thk_tc, double Nu, ref double Beta, double? ThetaCC)
            => NewTubesheetCalc().CalcFactorBetaC(ChannelType, Dia_Dc, Thk_tc, Nu, ref Beta, CodeYear, ThetaCC);

        public bool CalcFactorLittlek(double Beta, double ElasticMod, double Thk, double Nu, ref double Fac_k)
            => NewTubesheetCalc().CalcFactorLittlek(Beta, ElasticMod, Thk, Nu, ref Fac_k, CodeYear);

        public bool CalcFactorLambdaS(double Dia_Ds, double Fac_ks, double h, double BetaS, ref double LambdaS, double? Thk_ts)
            => NewTubesheetCalc().CalcFactorLambdaS(Dia_Ds, Fac_ks, h, BetaS, ref LambdaS, CodeYear, Thk_ts);

        public bool CalcFactorLambdaC(double Dia_Dc, double Fac_kc, double h, double BetaC, ref double LambdaC, double? Thk_tc, double? ThetaCC, double? CqDelta, double? CmDelta, double? CqTheta, double? CmTheta)
            => NewTubesheetCalc().CalcFactorLambdaC(Dia_Dc, Fac_kc, h, BetaC, ref LambdaC, CodeYear, Thk_tc, ThetaCC, CqDelta, CmDelta, CqTheta, CmTheta);

        public bool CalcDelta(TSChannelType ChannelType, double InsideDia, double Thk, double Nu, double ElasticMod, ref double Delta, double? ThetaCC, double? Fac_kc, double? BetaC)
            => NewTubesheetCalc().CalcDelta(ChannelType, InsideDia, Thk, Nu, ElasticMod, ref Delta, CodeYear, ThetaCC, Fac_kc, BetaC);

        public bool CalcFactorCC(TSChannelType ChannelType, double Dia_Dc, double BetaC, double ThetaCC, ref double CoefCC)
            => NewTubesheetCalc().CalcFactorCC(ChannelType, Dia_Dc, BetaC, ThetaCC, ref CoefCC, CodeYear);

        public bool CalcCmCqFactors(TSChannelType ChannelType, double Dia_Dc, double BetaC, double CoefCC, double ThetaCC, ref double CmDelta, ref double CmTheta, ref double CqDelta, ref double CqTheta)
            => NewTubesheetCalc().CalcCmCqFactors(ChannelType, Dia_Dc, BetaC, CoefCC, ThetaCC, ref CmDelta, ref CmTheta, ref CqDelta, ref CqTheta, CodeYear);

        public bool CalcZetaC(TSChannelType ChannelType, double Dia_Dc, double Fac_kc, double Thk_tc, double BetaC, double ThetaCC, double ElasticMod, ref double ZetaC)
            => NewTubesheetCalc().CalcZetaC(ChannelType, Dia_Dc, Fac_kc, Thk_tc, BetaC, ThetaCC, ElasticMod, ref ZetaC, CodeYear);

        public bool CalcSigmaSm(double Dia_Ds, double RadAo, double RadAs, double Thk_ts, double RhoS, double Pe, double Ps, double Pt, ref double SigmaSm)
            => NewTubesheetCalc().CalcSigmaSm(Dia_Ds, RadAo, RadAs, Thk_ts, RhoS, Pe, Ps, Pt, ref SigmaSm, CodeYear);

        public bool CalcSigmaSb(bool ThermalCase, double Fac_ks, double BetaS, double DeltaS, double nuStar, double RadAo, double Thk_ts, double h, double Pe, double Ps, double Estar, double Zv, double Zm, double Q1, double Q2, ref double SigmaSb, double? RadAs, double? PsStar, double? ElasticMod)
            => NewTubesheetCalc().CalcSigmaSb(ThermalCase, Fac_ks, BetaS, DeltaS, nuStar, RadAo, Thk_ts, h, Pe, Ps, Estar, Zv, Zm, Q1, Q2, ref SigmaSb, CodeYear, RadAs, PsStar, ElasticMod);

        public bool CalcSigmaCm(double Dia_Dc, double RadAc, double Thk_tc, double Pt, ref double SigmaCm, double? ThetaCC)
            => NewTubesheetCalc().CalcSigmaCm(Dia_Dc, RadAc, Thk_tc, Pt, ref SigmaCm, CodeYear, ThetaCC);

        public bool CalcSigmaCb(bool ThermalCase, double Fac_kc, double BetaC, double DeltaC, double nuStar, double RadAo, double Thk_tc, double h, double Pe, double Pt, double Estar, double Zv, double Zm, double Q1, double Q2, ref double SigmaCb, double? CmDelta, double? CmTheta, double? ZetaC, double? RadAc, double? PcStar, double? ElasticMod)
            => NewTubesheetCalc().CalcSigmaCb(ThermalCase, Fac_kc, BetaC, DeltaC, nuStar, RadAo, Thk_tc, h, Pe, Pt, Estar, Zv, Zm, Q1, Q2, ref SigmaCb, CodeYear, CmDelta, CmTheta, ZetaC, RadAc, PcStar, ElasticMod);

        public bool CalcSigmaCmUTube(double Dia_Dc, double Thk_tc, double Pt, ref double SigmaCm, double? ThetaCC)
            => NewTubesheetCalc().CalcSigmaCmUTube(Dia_Dc, Thk_tc, Pt, ref SigmaCm, CodeYear, ThetaCC);

        public bool CalcSigmaCbUTube(double Fac_kc, double BetaC, double DeltaC, double nuStar, double Dia_Do, double Thk_tc, double h, double Ps, double Pt, double Estar, double Mp, ref double SigmaCb, double? CmDelta, double? CmTheta, double? ZetaC)
            => NewTubesheetCalc().CalcSigmaCbUTube(Fac_kc, BetaC, DeltaC, nuStar, Dia_Do, Thk_tc, h, Ps, Pt, Estar, Mp, ref SigmaCb, CodeYear, CmDelta, CmTheta, ZetaC);

        public bool CalcTau(TSType TubesheetType, double Mu, double h, double Pe, ref double Tau, double? RadAo, double? Cp, double? Ap)
            => NewTubesheetCalc().CalcTau(TubesheetType, Mu, h, Pe, ref Tau, CodeYear, RadAo, Cp, Ap);
    }
}
