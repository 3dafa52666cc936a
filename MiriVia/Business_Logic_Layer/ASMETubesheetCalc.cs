/*
 * Computes tubesheet factors and stresses for shell and channel. The factors are Beta, k, Lambda,
 * Delta, Omega and Omega-star, plus the conical-channel coefficients CoefCC, Cm/Cq and ZetaC; the
 * stresses are membrane and bending stresses and Tau. Each method runs the license check, writes
 * its result through a ref argument and returns a bool. It returns false when an exception is
 * caught, a needed optional argument is null, or an input or result test fails; on false the ref
 * value may already hold a rejected number. Outputs feed later inputs: Beta goes into k, and Beta
 * and k go into Delta, CoefCC, ZetaC, Lambda and Omega, which goes into Omega-star. Many methods
 * switch on ASMECodeYear: Year_2021 keeps a plain formula, while Year_2023 and any other value
 * share a branch that needs extra arguments.
 */
using System;

namespace MiriVia.Business_Logic_Layer
{
    /// <summary>
    /// Holds no calculation state apart from the license field; every result leaves through a ref
    /// argument, so calls on one instance do not affect each other's numbers.
    /// </summary>
    public class ASMETubesheetCalc
    {
        /// <summary>
        /// Each calculator instance owns its own license object. The constructor and every
        /// calculation method reach it only through ValidateLicensing.
        /// </summary>
        private readonly TORVIDEX_License license = new TORVIDEX_License();  // Instance field

        /// <summary>
        /// Because this check is protected virtual, a derived class can replace it. Every
        /// calculation method here calls it before any arithmetic.
        /// </summary>
        protected virtual void ValidateLicensing()
        {
            license.CheckMiriViaLicense();
        }

        /// <summary>
        /// The license is checked once at construction and again on each call. Since
        /// ValidateLicensing is virtual, an override runs here before a derived constructor body
        /// has set its own fields.
        /// </summary>
        public ASMETubesheetCalc()
        {
            ValidateLicensing();
        }

        /// <summary>
        /// Shared Omega formula, Rho * k * Beta * Delta * (1 + h * Beta), used by the shell and by
        /// the 2021 channel. Example: Rho = 1.2, k = 2, Beta = 0.5, Delta = 0.1, h = 2 gives 0.12 *
        /// 2 = 0.24.
        /// </summary>
        protected virtual bool CalcOmega(double Rho, double Fac_k, double Beta, double Delta, double h, ref double Omega)
        {
            // The check sits before the try block, so anything it throws reaches the caller
            // instead of being turned into false; the same holds in every method below.
            ValidateLicensing();
            try
            {
                Omega = Rho * Fac_k * Beta * Delta * (1d + h * Beta);
                // Omega has already been written through ref when this rejects it, so callers must
                // test the return value rather than the number.
                if (Omega == double.PositiveInfinity || Omega == double.NegativeInfinity)
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shell Omega uses the same formula for every code year and is delegated to CalcOmega. The
        /// try/catch here only guards the delegate call.
        /// </summary>
        public virtual bool CalcOmegaS(double RhoS, double Fac_ks, double BetaS, double DeltaS, double h, ref double OmegaS, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                return CalcOmega(RhoS, Fac_ks, BetaS, DeltaS, h, ref OmegaS);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Channel Omega. For 2021 it matches the shell formula. For 2023 and any other year it
        /// needs ZetaC from CalcZetaC and the four coefficients from CalcCmCqFactors. With all four
        /// at 1 and ZetaC = 0, as a cylindrical channel gets, deltaTerm becomes Delta * (1 + h *
        /// Beta) and thetaTerm 0, so the result equals CalcOmega.
        /// </summary>
        public virtual bool CalcOmegaC(double RhoC, double Fac_kc, double BetaC, double DeltaC, double h, ref double OmegaC, ASMECodeYear CodeYear, double? ZetaC = default, double? CqDelta = default, double? CmDelta = default, double? CqTheta = default, double? CmTheta = default)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return CalcOmega(RhoC, Fac_kc, BetaC, DeltaC, h, ref OmegaC);
                        }
                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            // A missing coefficient fails before OmegaC is touched, so the ref
                            // value keeps what the caller passed in.
                            if (!ZetaC.HasValue || !CqDelta.HasValue || !CmDelta.HasValue || !CqTheta.HasValue || !CmTheta.HasValue)
                                return false;
                            double deltaTerm, thetaTerm;
                            // thetaTerm divides by BetaC, so a zero BetaC is taken out here:
                            // OmegaC is reported as 0 and the method returns true.
                            if (BetaC != 0d)
                            {
                                deltaTerm = DeltaC * (CmDelta.Value + CqDelta.Value * h * BetaC);
                                // Example: ZetaC = 0.01, CmTheta = 0.7, BetaC = 0.05, h = 2,
                                // CqTheta = 0.54 gives 0.01 * (14 + 0.54) = 0.1454.
                                thetaTerm = ZetaC.Value * (CmTheta.Value / BetaC + h * CqTheta.Value / 2d);
                                OmegaC = RhoC * Fac_kc * BetaC * (deltaTerm - thetaTerm);
                                // Infinite or NaN results fail; otherwise break leaves the switch
                                // and the method returns true.
                                if (OmegaC == double.PositiveInfinity | OmegaC == double.NegativeInfinity | double.IsNaN(OmegaC))
                                    return false;
                            }
                            else
                            {
                                OmegaC = 0d;
                            }

                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shell Omega-star is RadAo^2 * (RhoS^2 - 1) * (RhoS - 1) / 4 minus OmegaS, so OmegaS must
        /// come from CalcOmegaS first. Example: RadAo = 10, RhoS = 1.2 gives 100 * 0.44 * 0.2 / 4 =
        /// 2.2, then 2.2 - OmegaS. RhoS = 1 makes the first term 0 and the result -OmegaS.
        /// </summary>
        public virtual bool CalcOmegaStarS(double RadAo, double RhoS, double OmegaS, ref double OmegaStarS, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                OmegaStarS = RadAo * RadAo * (RhoS * RhoS - 1d) * (RhoS - 1d) / 4d - OmegaS;
                if (OmegaStarS == double.PositiveInfinity | OmegaStarS == double.NegativeInfinity)
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Channel Omega-star needs OmegaC from CalcOmegaC and both Rho values. Example: RadAo =
        /// 10, RhoC = 1.2, RhoS = 1.1 gives 2.44 * 0.2 / 4 = 0.122, minus 0.1 / 2 = 0.05, leaving
        /// 0.072. Times 100 that is 7.2, and the result is 7.2 - OmegaC.
        /// </summary>
        public virtual bool CalcOmegaStarC(double RadAo, double RhoS, double RhoC, double OmegaC, ref double OmegaStarC, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                OmegaStarC = RadAo * RadAo * ((RhoC * RhoC + 1d) * (RhoC - 1d) / 4d - (RhoS - 1d) / 2d) - OmegaC;
                if (OmegaStarC == double.PositiveInfinity | OmegaStarC == double.NegativeInfinity)
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Beta = (12 * (1 - Nu^2))^(1/4) / sqrt((D + t) * t * cos ThetaCC), so the thickness is
        /// added to the diameter inside the formula and callers pass the bare diameter. Example: Nu
        /// = 0.3, D = 100, t = 10, no angle: 10.92^(1/4) = 1.818, sqrt(1100) = 33.17, Beta =
        /// 0.0548.
        /// </summary>
        protected virtual bool CalcFactorBeta(double InsideDia, double Thk, double Nu, ref double Beta, double? ThetaCC = default)
        {
            ValidateLicensing();
            try
            {
                // No angle gives a cosine of 1, the same as a zero angle. Math.Cos works in
                // radians, so ThetaCC must be given in radians.
                double costhetaCC = !ThetaCC.HasValue ? 1d : Math.Cos(ThetaCC.Value);
                var num1 = 12d * (1d - Nu * Nu);
                double den1 = (InsideDia + Thk) * Thk * costhetaCC;
                // Negative num1 (when |Nu| > 1) or negative den1 would make the fractional powers
                // NaN, so they are rejected before Math.Pow runs. Beta is left unchanged on this
                // path.
                if (num1 == double.PositiveInfinity | num1 == double.NegativeInfinity | den1 == double.PositiveInfinity | den1 == double.NegativeInfinity | num1 < 0.0 | den1 < 0.0)
                    return false;
                Beta = Math.Pow(num1, 0.25d) / Math.Pow(den1, 0.5d);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shell Beta uses one formula for all code years. The shell thickness is added to Dia_Ds
        /// inside CalcFactorBeta.
        /// </summary>
        public virtual bool CalcFactorBetaS(double Dia_Ds, double Thk_ts, double Nu, ref double BetaS, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                // Add Thickness on Shell Dia (ts)
                return CalcFactorBeta(Dia_Ds, Thk_ts, Nu, ref BetaS);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// In 2021, channel Beta ignores the channel type and the angle. In 2023 and any other
        /// year, cylindrical, hemispherical and unknown types use the plain formula. A conical
        /// channel requires ThetaCC, which scales the denominator by cos ThetaCC; with ThetaCC = 0
        /// the conical result equals the cylindrical one.
        /// </summary>
        public virtual bool CalcFactorBetaC(TSChannelType ChannelType, double Dia_Dc, double Thk_tc, double Nu, ref double BetaC, ASMECodeYear CodeYear, double? ThetaCC = default)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return CalcFactorBeta(Dia_Dc, Thk_tc, Nu, ref BetaC);
                        }

                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            switch (ChannelType)
                            {
                                case TSChannelType.Cylindrical:
                                case TSChannelType.Hemispherical:
                                default:
                                    {
                                        // Add Thickness on Channel Dia (tc)
                                        return CalcFactorBeta(Dia_Dc, Thk_tc, Nu, ref BetaC);
                                    }

                                case TSChannelType.Conical:
                                    {
                                        // A conical channel without an angle fails rather than
                                        // falling back to the cylindrical formula.
                                        if (!ThetaCC.HasValue)
                                            return false;

                                        // Add Thickness on Channel Dia (tc)
                                        return CalcFactorBeta(Dia_Dc, Thk_tc, Nu, ref BetaC, ThetaCC);
                                    }
                            }
                        }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// k = Beta * E * t^3 / (6 * (1 - Nu^2)), so Beta must come from CalcFactorBetaS or
        /// CalcFactorBetaC first. Example: Beta = 0.1, E = 1000, t = 2, Nu = 0 gives 0.1 * 1000 * 8
        /// / 6 = 133.3. Nu = 1 or -1 divides by zero and fails the infinity/NaN test.
        /// </summary>
        public virtual bool CalcFactorLittlek(double Beta, double ElasticMod, double Thk, double Nu, ref double Fac_k, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                Fac_k = Beta * ElasticMod * Thk * Thk * Thk / (6d * (1d - Nu * Nu));
                if (Fac_k == double.PositiveInfinity | Fac_k == double.NegativeInfinity | double.IsNaN(Fac_k))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lambda = 6 * D * k * (1 + hB + (hB)^2 / 2) / h^3, where hB is h * Beta. Example: D =
        /// 100, k = 2, h = 2, Beta = 0.5 gives hB = 1 and a series of 2.5, so 6 * 100 * 2 * 2.5 / 8
        /// = 375. h = 0 divides by zero and fails the result test.
        /// </summary>
        protected virtual bool CalcFactorLambda(double InsideDia, double Fac_k, double h, double Beta, ref double Lambda)
        {
            ValidateLicensing();
            try
            {
                double temp = h * Beta;
                Lambda = 6d * InsideDia * Fac_k * (1d + temp + temp * temp / 2d) / (h * h * h);
                if (Lambda == double.PositiveInfinity | Lambda == double.NegativeInfinity | double.IsNaN(Lambda))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// In 2021, shell Lambda passes Dia_Ds unchanged. In 2023 and any other year it requires
        /// Thk_ts and passes Dia_Ds + Thk_ts, which scales Lambda by (D + t) / D; for D = 100, t =
        /// 10 that factor is 1.1.
        /// </summary>
        public virtual bool CalcFactorLambdaS(double Dia_Ds, double Fac_ks, double h, double BetaS, ref double LambdaS, ASMECodeYear CodeYear, double? Thk_ts = default)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return CalcFactorLambda(Dia_Ds, Fac_ks, h, BetaS, ref LambdaS);
                        }

                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            if (!Thk_ts.HasValue)
                                return false;

                            // Add Thickness on Shell Dia (ts)
                            return CalcFactorLambda(Dia_Ds + Thk_ts.Value, Fac_ks, h, BetaS, ref LambdaS);
                        }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Channel Lambda for 2023 and any other year needs Thk_tc, ThetaCC and the four Cm/Cq
        /// coefficients. When CalcCmCqFactors gives all four as 1 and ThetaCC = 0, factor reduces
        /// to 1 + hB + (hB)^2 / 2 and the diameter to Dia_Dc + Thk_tc. That matches
        /// CalcFactorLambdaS in 2023.
        /// </summary>
        public virtual bool CalcFactorLambdaC(double Dia_Dc, double Fac_kc, double h, double BetaC, ref double LambdaC, ASMECodeYear CodeYear, double? Thk_tc = default, double? ThetaCC = default, double? CqDelta = default, double? CmDelta = default, double? CqTheta = default, double? CmTheta = default)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return CalcFactorLambda(Dia_Dc, Fac_kc, h, BetaC, ref LambdaC);
                        }
                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            if (!Thk_tc.HasValue || !ThetaCC.HasValue || !CqDelta.HasValue || !CmDelta.HasValue || !CqTheta.HasValue || !CmTheta.HasValue)
                                return false;

                            // Add Thickness on Channel Dia (tc)
                            double temp = h * BetaC;
                            // Example: hB = 1, CmTheta = 0.7, CmDelta = 0.7, CqTheta = 0.54,
                            // CqDelta = 0.7 gives 0.7 + 0.62 + 0.35 = 1.67.
                            double factor = CmTheta.Value + temp * ((CmDelta.Value + CqTheta.Value) / 2d) + CqDelta.Value * (temp * temp / 2d);
                            // The thickness is divided by cos ThetaCC before being added to the
                            // diameter. A cone with cosine 0.5 therefore adds twice Thk_tc.
                            LambdaC = 6d * (Dia_Dc + Thk_tc.Value / Math.Cos(ThetaCC.Value)) * Fac_kc * factor / (h * h * h);
                            if (LambdaC == double.PositiveInfinity | LambdaC == double.NegativeInfinity | double.IsNaN(LambdaC))
                                return false;
                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Edge displacement Delta. Under 2021 only cylindrical and hemispherical channels are
        /// handled; conical and unknown types return false before Delta is written.
        /// </summary>
        public virtual bool CalcDelta(TSChannelType ChannelType, double InsideDia, double Thk, double Nu, double ElasticMod, ref double Delta, ASMECodeYear CodeYear, double? ThetaCC = default, double? Fac_kc = default, double? BetaC = default)
        {
            ValidateLicensing();
            try
            {
                double NumCoef = 0d;
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            // Code: 2021
                            switch (ChannelType)
                            {
                                case TSChannelType.Cylindrical:
                                    {
                                        // Example with Nu = 0.3: cylindrical gives 0.85 and
                                        // hemispherical gives 0.35.
                                        NumCoef = 1d - Nu / 2d;
                                        break;
                                    }

                                case TSChannelType.Hemispherical:
                                    {
                                        NumCoef = (1d - Nu) / 2d;
                                        break;
                                    }

                                case TSChannelType.Conical:
                                default:
                                    {
                                        return false;
                                    }
                            }

                            // Example: NumCoef = 0.85, D = 100, E = 200000, t = 10 gives 0.85 *
                            // 10000 / 8000000 = 0.0010625. A zero E or t fails the result test.
                            Delta = NumCoef * InsideDia * InsideDia / (4d * ElasticMod * Thk);
                            if (Delta == double.PositiveInfinity | Delta == double.NegativeInfinity | double.IsNaN(Delta))
                                return false;
                            break;
                        }
                    // Code: 2023

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            switch (ChannelType)
                            {
                                // In 2023 and any other year, cylindrical starts from 1, and every
                                // other non-conical type, including unknown ones, starts from 0.5.
                                // The Nu term is then scaled by D / (D + t). Example: Nu = 0.3, D
                                // = 100, t = 10 gives 1 - 30 / 220 = 0.864 for cylindrical.
                                case TSChannelType.Cylindrical:
                                case TSChannelType.Hemispherical:
                                default:
                                    {
                                        // Add Thickness on Channel Dia (tc)
                                        NumCoef = ChannelType == TSChannelType.Cylindrical ? 1d : 0.5d;
                                        NumCoef = NumCoef - InsideDia * Nu / (2d * (InsideDia + Thk));
                                        Delta = NumCoef * InsideDia * InsideDia / (4d * ElasticMod * Thk);
                                        if (Delta == double.PositiveInfinity | Delta == double.NegativeInfinity | double.IsNaN(Delta))
                                            return false;
                                        break;
                                    }

                                // Conical Delta needs the angle plus the channel k and Beta, so
                                // CalcFactorLittlek and CalcFactorBetaC must run first. TD1 is the
                                // diameter plus thickness / cos ThetaCC. TD2 is the cylinder-style
                                // term divided again by cos ThetaCC, and the last term subtracts
                                // TD1 * tan ThetaCC / (4 k Beta^2 cos ThetaCC). At ThetaCC = 0 the
                                // tangent term vanishes and the result equals the 2023 cylindrical
                                // value.
                                case TSChannelType.Conical:
                                    {
                                        // Add Thickness on Channel Dia (tc)
                                        if (!ThetaCC.HasValue || !Fac_kc.HasValue || !BetaC.HasValue)
                                            return false;
                                        double TD1 = InsideDia + Thk / Math.Cos(ThetaCC.Value);
                                        double TD2 = 1d - Nu * InsideDia / (TD1 * 2d);
                                        TD2 = TD2 * (InsideDia * InsideDia / (4d * ElasticMod * Thk * Math.Cos(ThetaCC.Value)));
                                        double num1 = TD1 * Math.Tan(ThetaCC.Value);
                                        Delta = TD2 - num1 / (4d * Fac_kc.Value * BetaC.Value * BetaC.Value * Math.Cos(ThetaCC.Value));
                                        if (Delta == double.PositiveInfinity | Delta == double.NegativeInfinity | double.IsNaN(Delta))
                                            return false;
                                        break;
                                    }
                            }

                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CoefCC is 1 for non-conical channels and 1 + 2 tan ThetaCC / (BetaC * Dc) for conical
        /// ones. Under 2021 the method returns false and leaves CoefCC unchanged. Example: ThetaCC
        /// = 0.5236 rad, BetaC = 0.05, Dc = 100 gives 1 + 1.1547 / 5 = 1.2309.
        /// </summary>
        public virtual bool CalcFactorCC(TSChannelType ChannelType, double Dia_Dc, double BetaC, double ThetaCC, ref double CoefCC, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return false;
                        }

                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            switch (ChannelType)
                            {
                                case TSChannelType.Cylindrical:
                                case TSChannelType.Hemispherical:
                                default:
                                    {
                                        CoefCC = 1d;
                                        break;
                                    }

                                case TSChannelType.Conical:
                                    {
                                        CoefCC = 1d + 2d * Math.Tan(ThetaCC) / (BetaC * Dia_Dc);
                                        if (CoefCC == double.PositiveInfinity | CoefCC == double.NegativeInfinity | double.IsNaN(CoefCC))
                                            return false;
                                        break;
                                    }
                            }

                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns CoefCC from CalcFactorCC into the four coefficients read by CalcOmegaC,
        /// CalcFactorLambdaC and the 2023 channel bending stresses; under 2021 it returns false.
        /// Non-conical types get all four equal to 1, which turns those 2023 formulas back into
        /// their plain forms.
        /// </summary>
        public virtual bool CalcCmCqFactors(TSChannelType ChannelType, double Dia_Dc, double BetaC, double CoefCC, double ThetaCC, ref double CmDelta, ref double CmTheta, ref double CqDelta, ref double CqTheta, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return false;
                        }

                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            switch (ChannelType)
                            {
                                case TSChannelType.Cylindrical:
                                case TSChannelType.Hemispherical:
                                default:
                                    {
                                        CmDelta = CmTheta = CqDelta = CqTheta = 1d;
                                        break;
                                    }

                                case TSChannelType.Conical:
                                    {
                                        // Continuing the CalcFactorCC example: cos 0.5236 = 0.866,
                                        // so CmDelta = CmTheta = CqDelta = 0.866 / 1.2309 =
                                        // 0.7036, and CqTheta = 0.866 * (1 - 0.2309) / 1.2309 =
                                        // 0.541.
                                        CmDelta = CmTheta = CqDelta = Math.Cos(ThetaCC) / CoefCC;
                                        CqTheta = Math.Cos(ThetaCC) * (1d - 2d * Math.Tan(ThetaCC) / (BetaC * Dia_Dc)) / CoefCC;
                                        // All four are assigned before any is tested, so on false
                                        // the ref arguments may hold a mix of finished values.
                                        if (CmDelta == double.PositiveInfinity | CmDelta == double.NegativeInfinity | double.IsNaN(CmDelta))
                                            return false;
                                        if (CmTheta == double.PositiveInfinity | CmTheta == double.NegativeInfinity | double.IsNaN(CmTheta))
                                            return false;
                                        if (CqDelta == double.PositiveInfinity | CqDelta == double.NegativeInfinity | double.IsNaN(CqDelta))
                                            return false;
                                        if (CqTheta == double.PositiveInfinity | CqTheta == double.NegativeInfinity | double.IsNaN(CqTheta))
                                            return false;
                                        break;
                                    }
                            }

                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ZetaC is 0 for non-conical channels, which removes the theta terms from the 2023 Omega
        /// and bending formulas; under 2021 it returns false. The conical value is (3 / (4 E t) - 1
        /// / (4 k Beta)) * (Dc + t / cos) * tan / cos, so it needs k and Beta from earlier calls.
        /// </summary>
        public virtual bool CalcZetaC(TSChannelType ChannelType, double Dia_Dc, double Fac_kc, double Thk_tc, double BetaC, double ThetaCC, double ElasticMod, ref double ZetaC, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return false;
                        }
                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            switch (ChannelType)
                            {
                                case TSChannelType.Cylindrical:
                                case TSChannelType.Hemispherical:
                                default:
                                    {
                                        ZetaC = 0d;
                                        break;
                                    }

                                case TSChannelType.Conical:
                                    {
                                        double coef = 3d / (4d * ElasticMod * Thk_tc) - 1d / (4d * Fac_kc * BetaC);
                                        double meanDia = Dia_Dc + Thk_tc / Math.Cos(ThetaCC);
                                        // At ThetaCC = 0 the tangent is 0, so a zero-angle cone
                                        // gives the same ZetaC as a cylinder.
                                        double angleTerm = Math.Tan(ThetaCC) / Math.Cos(ThetaCC);
                                        ZetaC = coef * meanDia * angleTerm;
                                        if (ZetaC == double.PositiveInfinity | ZetaC == double.NegativeInfinity | double.IsNaN(ZetaC))
                                            return false;
                                        break;
                                    }
                            }

                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Channel membrane stress is Dc^2 * Pt / (4 t (Dc + t) cos ThetaCC). Under 2021 the cosine
        /// is fixed at 1 and ThetaCC is ignored. 2023 and any other year require ThetaCC even for a
        /// cylinder, which passes 0 to get a cosine of 1. Example: Dc = 100, t = 10, Pt = 1 and a
        /// cosine of 1 give 10000 / 4400 = 2.273.
        /// </summary>
        public virtual bool CalcSigmaCmUTube(double Dia_Dc, double Thk_tc, double Pt, ref double SigmaCm, ASMECodeYear CodeYear, double? ThetaCC = default)
        {
            ValidateLicensing();
            try
            {
                double costhetaCC;
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            costhetaCC = 1d;
                            break;
                        }

                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            if (!ThetaCC.HasValue)
                                return false;
                            costhetaCC = Math.Cos(ThetaCC.Value);
                            break;
                        }
                }

                SigmaCm = Dia_Dc * Dia_Dc * Pt / (4d * Thk_tc * (Dia_Dc + Thk_tc) * costhetaCC);
                if (SigmaCm == double.PositiveInfinity | SigmaCm == double.NegativeInfinity | double.IsNaN(SigmaCm))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Channel bending stress is 6k / t^2 times the edge pressure term minus flexCoef * rotTerm
        /// * (Mp + Do^2 (Ps - Pt) / 32). 2021 uses BetaC * DeltaC * Pt and 1 + hB / 2. 2023 weights
        /// these with CmDelta and CmTheta and subtracts ZetaC * CmTheta * Pt, so with both at 1 and
        /// ZetaC = 0 the two years agree.
        /// </summary>
        public virtual bool CalcSigmaCbUTube(double Fac_kc, double BetaC, double DeltaC, double nuStar, double Dia_Do, double Thk_tc, double h, double Ps, double Pt, double Estar, double Mp, ref double SigmaCb, ASMECodeYear CodeYear, double? CmDelta = default, double? CmTheta = default, double? ZetaC = default)
        {
            ValidateLicensing();
            try
            {
                double plateCoef, pressTerm, flexCoef, rotTerm, diffTerm;
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            plateCoef = 6d * Fac_kc / (Thk_tc * Thk_tc);
                            pressTerm = BetaC * DeltaC * Pt;
                            flexCoef = 6d * (1d - nuStar) * Dia_Do / (Estar * h * h * h);
                            rotTerm = 1d + h * BetaC / 2d;
                            diffTerm = Dia_Do * Dia_Do * (Ps - Pt) / 32d;
                            SigmaCb = plateCoef * (pressTerm - flexCoef * rotTerm * (Mp + diffTerm));
                            break;
                        }
                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            // Only the three coefficients this formula reads are required; CqDelta
                            // and CqTheta are not inputs here.
                            if (!CmDelta.HasValue || !CmTheta.HasValue || !ZetaC.HasValue)
                                return false;
                            plateCoef = 6d * Fac_kc / (Thk_tc * Thk_tc);
                            pressTerm = (BetaC * CmDelta.Value * DeltaC - ZetaC.Value * CmTheta.Value) * Pt;
                            flexCoef = 6d * (1d - nuStar) * Dia_Do / (Estar * h * h * h);
                            rotTerm = CmTheta.Value + h * BetaC / 2d * CmDelta.Value;
                            diffTerm = Dia_Do * Dia_Do * (Ps - Pt) / 32d;
                            SigmaCb = plateCoef * (pressTerm - flexCoef * rotTerm * (Mp + diffTerm));
                            break;
                        }
                }

                if (SigmaCb == double.PositiveInfinity | SigmaCb == double.NegativeInfinity | double.IsNaN(SigmaCb))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same shape as CalcSigmaCmUTube, but with RadAc^2 in place of Dc^2 / 4, so the two agree
        /// when RadAc = Dc / 2. Example: RadAc = 50, Dc = 100, t = 10, Pt = 1 gives 2500 / 1100 =
        /// 2.273.
        /// </summary>
        public virtual bool CalcSigmaCm(double Dia_Dc, double RadAc, double Thk_tc, double Pt, ref double SigmaCm, ASMECodeYear CodeYear, double? ThetaCC = default)
        {
            ValidateLicensing();
            try
            {
                double costhetaCC;
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            costhetaCC = 1d;
                            break;
                        }

                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            if (!ThetaCC.HasValue)
                                return false;
                            costhetaCC = Math.Cos(ThetaCC.Value);
                            break;
                        }
                }

                SigmaCm = RadAc * RadAc * Pt / (Thk_tc * (Dia_Dc + Thk_tc) * costhetaCC);
                if (SigmaCm == double.PositiveInfinity | SigmaCm == double.NegativeInfinity | double.IsNaN(SigmaCm))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Channel bending stress with plate load terms. ThermalCase adds BetaC * RadAc^2 * PcStar
        /// / (E * t) to the edge term. RadAc, PcStar and ElasticMod are therefore checked before
        /// the try block, and if any is missing the method returns false with SigmaCb unchanged.
        /// </summary>
        public virtual bool CalcSigmaCb(bool ThermalCase, double Fac_kc, double BetaC, double DeltaC, double nuStar, double RadAo, double Thk_tc, double h, double Pe, double Pt, double Estar, double Zv, double Zm, double Q1, double Q2, ref double SigmaCb, ASMECodeYear CodeYear, double? CmDelta = default, double? CmTheta = default, double? ZetaC = default, double? RadAc = default, double? PcStar = default, double? ElasticMod = default)
        {
            ValidateLicensing();
            if (ThermalCase)
            {
                if (!RadAc.HasValue || !PcStar.HasValue || !ElasticMod.HasValue)
                    return false;
            }

            try
            {
                double edgeTerm, plateTerm, loadTerm, factor;
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            if (ThermalCase)
                            {
                                edgeTerm = BetaC * (DeltaC * Pt + RadAc.Value * RadAc.Value * PcStar.Value / (ElasticMod.Value * Thk_tc));
                            }
                            else
                            {
                                edgeTerm = BetaC * DeltaC * Pt;
                            }

                            // The three locals are reused. plateTerm becomes 6(1 - nuStar^2) /
                            // Estar * (RadAo / h)^3 * (1 + hB / 2), and then loadTerm and factor
                            // are overwritten with the load sum and 6k / t^2. Example: RadAo = 10,
                            // h = 2 gives (10 / 2)^3 = 125 before the other factors.
                            plateTerm = RadAo / h;
                            loadTerm = 6d * (1d - nuStar * nuStar) / Estar;
                            factor = 1d + h * BetaC / 2d;
                            plateTerm = loadTerm * plateTerm * plateTerm * plateTerm * factor;
                            loadTerm = Pe * (Zv + Zm * Q1) + 2d * Zm * Q2 / (RadAo * RadAo);
                            factor = 6d * Fac_kc / (Thk_tc * Thk_tc);
                            // The plate contribution is subtracted from the edge term here, while
                            // CalcSigmaSb adds it.
                            SigmaCb = factor * (edgeTerm - plateTerm * loadTerm);
                            break;
                        }
                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            if (!CmDelta.HasValue || !CmTheta.HasValue || !ZetaC.HasValue)
                                return false;
                            // 2023 starts from the Cm/Zeta-weighted edge term and adds the thermal
                            // part afterwards, so the thermal term is not multiplied by CmDelta.
                            edgeTerm = (BetaC * CmDelta.Value * DeltaC - ZetaC.Value * CmTheta.Value) * Pt;

                            if (ThermalCase)
                            {
                                edgeTerm = edgeTerm + BetaC * RadAc.Value * RadAc.Value * PcStar.Value / (ElasticMod.Value * Thk_tc);
                            }

                            plateTerm = RadAo / h;
                            loadTerm = 6d * (1d - nuStar * nuStar) / Estar;
                            factor = CmTheta.Value + h * BetaC / 2d * CmDelta.Value;
                            plateTerm = loadTerm * plateTerm * plateTerm * plateTerm * factor;
                            loadTerm = Pe * (Zv + Zm * Q1) + 2d * Zm * Q2 / (RadAo * RadAo);
                            factor = 6d * Fac_kc / (Thk_tc * Thk_tc);
                            SigmaCb = factor * (edgeTerm - plateTerm * loadTerm);
                            break;
                        }
                }

                if (SigmaCb == double.PositiveInfinity | SigmaCb == double.NegativeInfinity | double.IsNaN(SigmaCb))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shell membrane stress is (RadAo^2 (Pe + (RhoS^2 - 1)(Ps - Pt)) + RadAs^2 Pt) / ((Ds +
        /// ts) ts), one formula for every code year. Example: RadAo = 10, Pe = 1, RhoS = 1.2, Ps =
        /// 2, Pt = 1, RadAs = 11, Ds = 100, ts = 10 gives 144 + 121 = 265, and 265 / 1100 = 0.241.
        /// </summary>
        public virtual bool CalcSigmaSm(double Dia_Ds, double RadAo, double RadAs, double Thk_ts, double RhoS, double Pe, double Ps, double Pt, ref double SigmaSm, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                // Add Thickness on Shell Dia (ts)
                double pressureTerm = RadAo * RadAo * (Pe + (RhoS * RhoS - 1d) * (Ps - Pt));
                double tubeTerm = RadAs * RadAs * Pt;
                double area = (Dia_Ds + Thk_ts) * Thk_ts;
                SigmaSm = (pressureTerm + tubeTerm) / area;
                if (SigmaSm == double.PositiveInfinity | SigmaSm == double.NegativeInfinity | double.IsNaN(SigmaSm))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shell bending stress uses the same load pieces as the 2021 channel form, with no
        /// code-year branch. ThermalCase requires RadAs, PsStar and ElasticMod, which are checked
        /// before the try block.
        /// </summary>
        public virtual bool CalcSigmaSb(bool ThermalCase, double Fac_ks, double BetaS, double DeltaS, double nuStar, double RadAo, double Thk_ts, double h, double Pe, double Ps, double Estar, double Zv, double Zm, double Q1, double Q2, ref double SigmaSb, ASMECodeYear CodeYear, double? RadAs = default, double? PsStar = default, double? ElasticMod = default)
        {
            ValidateLicensing();
            if (ThermalCase)
            {
                if (!RadAs.HasValue || !PsStar.HasValue || !ElasticMod.HasValue)
                    return false;
            }

            try
            {
                double edgeTerm, plateTerm, loadTerm, factor;
                if (ThermalCase)
                {
                    edgeTerm = BetaS * (DeltaS * Ps + RadAs.Value * RadAs.Value * PsStar.Value / (ElasticMod.Value * Thk_ts));
                }
                else
                {
                    edgeTerm = BetaS * DeltaS * Ps;
                }

                plateTerm = RadAo / h;
                loadTerm = 6d * (1d - nuStar * nuStar) / Estar;
                factor = 1d + h * BetaS / 2d;
                plateTerm = loadTerm * plateTerm * plateTerm * plateTerm * factor;
                loadTerm = Pe * (Zv + Zm * Q1) + 2d * Zm * Q2 / (RadAo * RadAo);

                // Add Thickness on Shell Dia (ts)
                factor = 6d * Fac_ks / (Thk_ts * Thk_ts);
                SigmaSb = factor * (edgeTerm + plateTerm * loadTerm);
                if (SigmaSb == double.PositiveInfinity | SigmaSb == double.NegativeInfinity | double.IsNaN(SigmaSb))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tau helper with two accepted input sets. Without RadAo it reads Ap and Cp: Tau = Pe *
        /// (4Ap / Cp) / (4 Mu h) = Ap Pe / (Mu h Cp). With RadAo and neither Ap nor Cp: Tau = RadAo
        /// * Pe / (2 Mu h). RadAo together with either of the others returns false.
        /// </summary>
        public virtual bool CalcTau2(double Mu, double h, double Pe, ref double Tau, double? RadAo = default, double? Cp = default, double? Ap = default)
        {
            ValidateLicensing();
            try
            {
                double coef, ratio, inverseH;
                if (!RadAo.HasValue)
                {
                    coef = 1d / (Mu * 4d);
                    inverseH = 1d / h;
                    // If Ap or Cp is null here, reading .Value throws InvalidOperationException,
                    // and the catch returns false.
                    ratio = inverseH * (4d * Ap.Value / Cp.Value);
                    Tau = coef * ratio * Pe;
                }
                else if (!Cp.HasValue && !Ap.HasValue)
                {
                    coef = 1d / (Mu * 2d);
                    ratio = RadAo.Value / h;
                    // Example: RadAo = 10, h = 2, Mu = 0.5, Pe = 10 gives (1 / 1) * 5 * 10 = 50.
                    Tau = coef * ratio * Pe;
                }
                else
                {
                    return false;
                }

                if (Tau == double.PositiveInfinity | Tau == double.NegativeInfinity | double.IsNaN(Tau))
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 2021 and every non-Fixed tubesheet type delegate to CalcTau2. 2023 Fixed computes the
        /// Ap/Cp form itself and sends the RadAo form to CalcTau2, so any input accepted in both
        /// years gives the same Tau.
        /// </summary>
        public virtual bool CalcTau(TSType TubesheetType, double Mu, double h, double Pe, ref double Tau, ASMECodeYear CodeYear, double? RadAo = default, double? Cp = default, double? Ap = default)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021:
                        {
                            return CalcTau2(Mu, h, Pe, ref Tau, RadAo, Cp, Ap);
                        }

                    // Code: 2023
                    // Code: Default

                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            switch (TubesheetType)
                            {
                                case TSType.Fixed:
                                    {
                                        // The 2023 Fixed branch accepts exactly one input set: Ap
                                        // and Cp without RadAo, or RadAo without Ap and Cp. Any
                                        // mix returns false. Example: Ap = 100, Pe = 10, Mu = 0.5,
                                        // h = 2, Cp = 40 gives 1000 / 40 = 25, matching the 2021
                                        // form.
                                        if (!RadAo.HasValue && Cp.HasValue && Ap.HasValue)
                                        {
                                            double num = Ap.Value * Pe;
                                            double temp = Mu * h;
                                            double den = temp * Cp.Value;
                                            Tau = num / den;
                                            if (Tau == double.PositiveInfinity | Tau == double.NegativeInfinity | double.IsNaN(Tau))
                                                return false;
                                        }
                                        else if (!Cp.HasValue && !Ap.HasValue && RadAo.HasValue)
                                        {
                                            return CalcTau2(Mu, h, Pe, ref Tau, RadAo, Cp, Ap);
                                        }
                                        else
                                        {
                                            return false;
                                        }

                                        break;
                                    }

                                case TSType.U_Tube:
                                default:
                                    {
                                        // U_Tube, Floating and unknown tubesheet types in 2023 use the same
                                        // routine as 2021.
                                        return CalcTau2(Mu, h, Pe, ref Tau, RadAo, Cp, Ap);
                                    }
                            }

                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
