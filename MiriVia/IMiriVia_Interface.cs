/*
 * Declares the operations the library exposes: saving and loading a Geometry_Root, whole
 * calculations driven by a Calculation_Root, a code-year setting, and many single-formula helpers
 * whose comments cite Appendix 2 and Part U.2 clauses. Every member except Deserialize and
 * SetASMECodeYear returns a bool, and the helpers hand their numeric results back through ref
 * parameters, so a caller must declare and initialise each output variable before the call. The
 * Appendix 2 helpers also take a ref CalculationResult, but the U.2 helpers do not, which leaves
 * the bool as their only outcome signal.
 */
using MiriVia.Business_Logic_Layer;
using MiriVia.Model;
using MiriVia.Model.Calculation;
using MiriVia.Model.Geometry;

namespace MiriVia
{
    /// <summary>
    /// Several U.2 helpers end with nullable double parameters placed after the ref output; none
    /// has a default value, so every call must supply them, if only as null. Many parameters share
    /// the double type, so a swapped pair still compiles, and argument order has to follow each
    /// declaration exactly. Business-layer enums pick the variants: DesignCode for
    /// ASMEApp14Calculation, FlangeTypeTab2_6 for the moment arms, TSChannelType for the channel
    /// helpers and TSType for CalcTau.
    /// </summary>
    public interface IMiriVia_Interface
    {
        // geometry methods
        bool Serialize(Geometry_Root root, string path, bool overwrite);

        /// <summary>
        /// Unlike Serialize, which reports success as a bool, loading returns the root itself and
        /// has no separate success flag.
        /// </summary>
        Geometry_Root Deserialize(string path);

        /// <summary>
        /// Both whole calculations take the root by ref, so an implementation may hand back a
        /// different Calculation_Root object than the one passed in; the option comes from
        /// LineElementOptions, the same enum that LineElementCalc switches on.
        /// </summary>
        bool LineElementCalculation(ref Calculation_Root calc, LineElementOptions opt);

        /// <summary>
        /// ASME 14 Calculation
        /// </summary>
        /// <returns></returns>
        bool ASMEApp14Calculation(ref Calculation_Root calc, DesignCode code);

        //unital methods
        bool CalcUTYZ(bool AmReverseFlange,
                         double DiaA,
                         double FacK,
                         ref double FacU,
                         ref double FacT,
                         ref double FacY,
                         ref double FacZ,
                         ref double Fac_ar,
                         ref CalculationResult Result);

        /// <summary>
        /// The flange type argument has three possible values, Integral, Loose and Lap, and the
        /// three moment arms come back through ref parameters alongside the CalculationResult.
        /// </summary>
        bool CalcMomentArmsTab2_6(double DistR,
                                              double diaC,
                                              double diaG,
                                              double diaB,
                                              double g1,
                                              FlangeTypeTab2_6 FType,
                                              ref double ArmhD,
                                              ref double ArmhT,
                                              ref double ArmhG,
                                              ref CalculationResult Result);

        //Cl. App.2, Eqn. (2.6)(3)
        bool CalcDimensionR(double diaC,
                                        double diaB,
                                        double g1,
                                        ref double DimR,
                                        ref CalculationResult Result);

        //Cl. App.2, Eqn. (2.6)(13)
        bool CalcFactor_e(double FacF,
                                      double ho,
                                      ref double Fac_e,
                                      ref CalculationResult Result);

        //Cl. App.2, Eqn. (2.6)(15)
        bool CalcFactor_d(double FacU,
                                      double FacV,
                                      double ho,
                                      double g0,
                                      ref double Fac_d,
                                      ref CalculationResult Result);

        //Cl. App.2, Eqn. (2.6)(16)
        bool CalcFactor_L(double Fac_e,
                                      double Fac_T,
                                      double HeadThk,
                                      double Fac_d,
                                      ref double Fac_L,
                                      ref CalculationResult Result);

        //Cl. App.2, Eqn. (2.6)(21)
        bool CalcLength_ho(double diaB,
                                          double g0,
                                          ref double ho,
                                          ref CalculationResult Result);

        //Eqn. (2.6 - 14)
        bool CalcLoadHD(double diaB,
                                      double IntP,
                                      ref double LoadHD,
                                      ref CalculationResult Result);

        //Cl. App.2, Table 2.6
        bool CalcTangentialStress_ST(bool AmIntergal,
                                                     double HeadThk,
                                                     double FacY,
                                                     double Mo,
                                                     double diaB,
                                                     double FacZ,
                                                     double Stress_SR,
                                                     ref double Stress_ST,
                                                     ref CalculationResult Result);

        //Cl. App.2, Table 2.6
        bool CalcRadialStress_SR(bool AmIntergal,
                                                 double HeadThk,
                                                 double Fac_e,
                                                 double Mo,
                                                 double FacL,
                                                 double diaB,
                                                 ref double Stress_SR,
                                                 ref CalculationResult Result);

        //Cl. App.2, Table 2.6
        bool CalcLongHubStress_SH(bool AmIntergal,
                                                  double Fac_f,
                                                  double Mo,
                                                  double FacL,
                                                  double g1,
                                                  double diaB,
                                                  ref double SH,
                                                  ref CalculationResult Result);

        //Cl. App.2, Eqn. (2.6)(12)
        bool CalcLoadH(double diaG,
                                    double IntP,
                                    ref double H,
                                    ref CalculationResult Result);

        //Cl. App.2, Table 2.7
        bool CalcFVf_Div1(bool AmIntegral,
                          bool AmLooseHub,
                          bool AmReverse,
                          double h,
                          double ho,
                          double g0,
                          double g1,
                          ref double FacF,
                          ref double FacV,
                          ref double Fac_f,
                          ref CalculationResult Result);
        
        //Cl. App.2, Table 2.7
        bool CalcFVf_Div2(bool AmIntegral,
                          bool AmLooseHub,
                          bool AmReverse,
                          double h,
                          double ho,
                          double g0,
                          double g1,
                          ref double FacF,
                          ref double FacV,
                          ref double Fac_f,
                          ref CalculationResult Result);

        //Cl. U.2, Eqn.s (U.2-15) - (U.2-17)
        bool CalcOmegaS(double RhoS,
                        double Fac_ks,
                        double BetaS,
                        double DeltaS,
                        double h,
                        ref double OmegaS);

        //Cl. U.2, Eqn.s (U.2-31) - (U.2-33)
        bool CalcOmegaC(double RhoC,
                        double Fac_kc,
                        double BetaC,
                        double DeltaC,
                        double h,
                        ref double OmegaC,
                        double? ZetaC,
                        double? CqDelta,
                        double? CmDelta,
                        double? CqTheta,
                        double? CmTheta);

        //Cl. U.2, Eqn.s (U.2-30)
        bool CalcOmegaStarS(double RadAo,
                            double RhoS,
                            double OmegaS,
                            ref double OmegaStarS);

        //Cl. U.2, Eqn.s (U.2-32)
        bool CalcOmegaStarC(double RadAo,
                            double RhoS,
                            double RhoC,
                            double OmegaC,
                            ref double OmegaStarC);

        //Cl. U.2, Eqn.s (U.2-38)-(U.2-42)
        bool CalcFactorBetaS(double Dia_Ds,
                             double Thk_ts,
                             double Nu,
                             ref double Beta);

        //Cl. U.2, Eqn.s (U.2-39)-(U.2-41)
        bool CalcFactorBetaC(TSChannelType ChannelType,
                             double Dia_Dc,
                             double Thk_tc,
                             double Nu,
                             ref double Beta,
                             double? ThetaCC);

        //Cl. U.2, Eqn.s (U.2-2)-(U.2-4)
        bool CalcFactorLittlek(double Beta,
                               double ElasticMod,
                               double Thk,
                               double Nu,
                               ref double Fac_k);

        //Cl. U.2, Eqn.s (U.2-19)-(U.2-21)
        bool CalcFactorLambdaS(double Dia_Ds,
                               double Fac_ks,
                               double h,
                               double BetaS,
                               ref double LambdaS,
                               double? Thk_ts);

        //Cl. U.2, Eqn.s (U.2-39)-(U.2-41)
        bool CalcFactorLambdaC(double Dia_Dc,
                               double Fac_kc,
                               double h,
                               double BetaC,
                               ref double LambdaC,
                               double? Thk_tc,
                               double? ThetaCC,
                               double? CqDelta,
                               double? CmDelta,
                               double? CqTheta,
                               double? CmTheta);

        //Cl. U.2, Eqn.s (U.2-22)-(U.2-24)
        bool CalcDelta(TSChannelType ChannelType,
                       double InsideDia,
                       double Thk,
                       double Nu,
                       double ElasticMod,
                       ref double Delta,
                       double? ThetaCC,
                       double? Fac_kc,
                       double? BetaC);

        //Cl. U.2, Eqn.s (U.2-31) - (U.2-35)
        bool CalcFactorCC(TSChannelType ChannelType,
                          double Dia_Dc,
                          double BetaC,
                          double ThetaCC,
                          ref double CoefCC);

        //Cl. U.2, Eqn. (U.2-39)-(U.2-41) and (U.2-44)-(U.2-45)
        bool CalcCmCqFactors(TSChannelType ChannelType,
                             double Dia_Dc,
                             double BetaC,
                             double CoefCC,
                             double ThetaCC,
                             ref double CmDelta,
                             ref double CmTheta,
                             ref double CqDelta,
                             ref double CqTheta);

        //Cl. U.2, Eqn.s (U.2-3) - (U.2-5)
        bool CalcZetaC(TSChannelType ChannelType,
                       double Dia_Dc,
                       double Fac_kc,
                       double Thk_tc,
                       double BetaC,
                       double ThetaCC,
                       double ElasticMod,
                       ref double ZetaC);

        //Cl. U.2, Eqn. (U.2-27)
        bool CalcSigmaSm(double Dia_Ds,
                         double RadAo,
                         double RadAs,
                         double Thk_ts,
                         double RhoS,
                         double Pe,
                         double Ps,
                         double Pt,
                         ref double SigmaSm);
        
        //Cl. U.2, Eqn. (U.2-25)
        bool CalcSigmaSb(bool ThermalCase,
                         double Fac_ks,
                         double BetaS,
                         double DeltaS,
                         double nuStar,
                         double RadAo,
                         double Thk_ts,
                         double h,
                         double Pe,
                         double Ps,
                         double Estar,
                         double Zv,
                         double Zm,
                         double Q1,
                         double Q2,
                         ref double SigmaSb,
                         double? RadAs,
                         double? PsStar,
                         double? ElasticMod);

        //Cl. U.2, Eqn. (U.2-28)
        bool CalcSigmaCm(double Dia_Dc,
                         double RadAc,
                         double Thk_tc,
                         double Pt,
                         ref double SigmaCm,
                         double? ThetaCC);

        //Cl. U.2, Eqn. (U.2-26)
        bool CalcSigmaCb(bool ThermalCase,
                         double Fac_kc,
                         double BetaC,
                         double DeltaC,
                         double nuStar,
                         double RadAo,
                         double Thk_tc,
                         double h,
                         double Pe,
                         double Pt,
                         double Estar,
                         double Zv,
                         double Zm,
                         double Q1,
                         double Q2,
                         ref double SigmaCb,
                         double? CmDelta,
                         double? CmTheta,
                         double? ZetaC,
                         double? RadAc,
                         double? PcStar,
                         double? ElasticMod);

        //Cl. U.2, Eqn. (U.2-29)
        bool CalcSigmaCmUTube(double Dia_Dc,
                          double Thk_tc,
                          double Pt,
                          ref double SigmaCm,
                          double? ThetaCC);

        //Cl. U.2, Eqn. (U.2-26)
        bool CalcSigmaCbUTube(
                      double Fac_kc,
                      double BetaC,
                      double DeltaC,
                      double nuStar,
                      double Dia_Do,
                      double Thk_tc,
                      double h,
                      double Ps,
                      double Pt,
                      double Estar,
                      double Mp,
                      ref double SigmaCb,
                      double? CmDelta,
                      double? CmTheta,
                      double? ZetaC);

       
        //Cl. U.2, Eqn. (U.2-19)
        bool CalcTau(TSType TubesheetType,
                     double Mu,
                     double h,
                     double Pe,
                     ref double Tau,
                     double? RadAo,
                     double? Cp,
                     double? Ap);

        /// <summary>
        /// ASMECodeYear members equal their year numbers, so an int year casts straight across:
        /// (ASMECodeYear)2023 is Year_2023, while a cast such as (ASMECodeYear)2022 compiles and
        /// runs but names no member.
        /// </summary>
        void SetASMECodeYear(ASMECodeYear CodeYear);
    }
}
