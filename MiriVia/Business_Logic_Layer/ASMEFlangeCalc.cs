/*
 * Computes the factors, moment arms, loads and stresses of a bolted-flange stress analysis. Each
 * method returns true with its result in a ref parameter, or false when the code year is
 * Year_2021, an input is out of range, a result is not finite, or the calculation throws. The
 * methods do not call one another, so the caller threads outputs through them, such as ho from
 * CalcLength_ho into CalcFactor_e, CalcFactor_d and the h/ho ratio, or SR from CalcRadialStress_SR
 * into CalcTangentialStress_ST. Range errors go into the shared Result.Exceptions list, conditions
 * that still let the calculation continue go through AddWarnings, and nothing here clears Result
 * between calls.
 */
using System;
using MiriVia.Model.Calculation;

namespace MiriVia.Business_Logic_Layer
{
    public class ASMEFlangeCalc
    {
        /// <summary>
        /// Message texts for the Exception objects this class records. One text can be a hard error
        /// or a warning: WARN_H_HO is only a warning for h/ho above 2 in CalcFVf_Div1, but an error
        /// for h/ho at or below zero.
        /// </summary>
        public const string WARN_EXTRAP_271 = "Extrapolated Figure 2-7.1";

        public const string WARN_EXTRAP_273 = "Extrapolated Figure 2-7.3";

        public const string WARN_H_HO = "Ratio h/ho";

        public const string WARN_G1_GO = "Ratio g1/g0";

        public const string WARN_FAC_K = "Invalid Factor K";

        /// <summary>
        /// Created during field initialization, so it already exists when the constructor body
        /// calls ValidateLicensing.
        /// </summary>
        private readonly TORVIDEX_License license = new TORVIDEX_License();

        /// <summary>
        /// Public and shared by every method of this instance. Error entries added by a failed call
        /// stay in Exceptions through later calls, so a caller reusing one instance sees the errors
        /// of all of them.
        /// </summary>
        public CalculationResult Result = new CalculationResult();

        public ASMEFlangeCalc()
        {
            // Because ValidateLicensing is virtual, a subclass override runs here, before that
            // subclass's own constructor body.
            ValidateLicensing(); 
        }

        /// <summary>
        /// Every calculation method calls this before its try block, so anything the check throws
        /// reaches the caller instead of becoming a false return.
        /// </summary>
        protected virtual void ValidateLicensing() {
            license.CheckMiriViaLicense();
        }

        /// <summary>
        /// With AmReverseFlange it also sets Fac_ar and scales T, U and Y by it; otherwise Fac_ar
        /// is left as passed in.
        /// </summary>
        public virtual bool CalcUTYZ(bool AmReverseFlange, double A, double K, ref System.Double FacU, ref System.Double FacT, ref System.Double FacY, ref System.Double FacZ,
            ref System.Double Fac_ar, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                double C1, C2, C3;

                // AddWarning is handed Result too, so warnings land in the same shared object as
                // the errors.
                AddWarnings Warn = new AddWarnings();
                // Year_2021 has no formulas and fails at once. Year_2023 and any other enum value
                // share the default branch, a pattern every method here repeats.
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Figure 2-7.1-ASME. 
                            // K above 5 lies outside the chart but is still computed, with only a
                            // warning. K at or below 1 is an error; K = 1 would make C3 and C1 - 1
                            // zero.
                            if (K > 5)
                            {
                                Warn.AddWarning(Result, new Exception(ASMEFlangeCalc.WARN_EXTRAP_271));
                            }
                            else
                            {
                                if (K <= 1)
                                {
                                    Result.Exceptions.Add(new Exception(ASMEFlangeCalc.WARN_FAC_K));
                                    return false;
                                }
                            }
                            // Example K = 2: C1 = 4, C2 ≈ 0.6931, C3 = π ≈ 3.1416. U first holds ≈
                            // 12.699, T ≈ 12.699 / 8.4286 ≈ 1.507, Y ≈ 9.309 / 3.1416 ≈ 2.963, Z =
                            // 5/3 ≈ 1.667, and the final U ≈ 12.699 / 3.9 ≈ 3.256.
                            C1 = (K * K); 
                            C2 = Math.Log(K);
                            C3 = Math.PI * (K - 1);
                            FacU = ((C1 * (1 + 2.60 * C2 / 0.7) - 1) * 3) / C3;
                            // T is derived from the intermediate FacU, so this line must stay
                            // before FacU is divided by 1.30 * (C1 - 1) below; swapping them
                            // changes T.
                            FacT = FacU / (1.0 + 1.30 * C1 / 0.7);
                            FacY = (2.10 + 7.8 * C1 * C2 / (C1 - 1)) / C3;
                            FacZ = (C1 + 1.0) / (C1 - 1.0);
                            FacU = FacU / (1.30 * (C1 - 1));
                            if (AmReverseFlange)
                            {
                                // Fac_ar uses the unscaled Y, so it must be computed before FacY
                                // is multiplied by it. Z is not scaled, so T's extra (Z + 0.3)/(Z
                                // - 0.3) factor uses the plain Z.
                                Fac_ar = (1.0 + 0.668 * (K + 1.0) / FacY) / C1;
                                FacT = FacT * (Fac_ar * (FacZ + 0.3) / (FacZ - 0.3));
                                FacU = FacU * (Fac_ar);
                                FacY = FacY * (Fac_ar);
                            }
                            // Doubles do not throw on division by zero, so these checks, not the
                            // catch, are what turn a zero denominator into a false return.
                            if (FacU == System.Double.PositiveInfinity ||
                                FacU == System.Double.NegativeInfinity || double.IsNaN(FacU) == true)
                            {
                                return false;
                            }
                            if (FacT == System.Double.PositiveInfinity ||
                                FacT == System.Double.NegativeInfinity || double.IsNaN(FacT) == true)
                            {
                                return false;
                            }
                            if (FacY == System.Double.PositiveInfinity ||
                                FacY == System.Double.NegativeInfinity || double.IsNaN(FacY) == true)
                            {
                                return false;
                            }
                            if (FacZ == System.Double.PositiveInfinity ||
                                FacZ == System.Double.NegativeInfinity || double.IsNaN(FacZ) == true)
                            {
                                return false;
                            }
                            break;
                        }
                }
            }
            catch
            {
                // Any exception thrown inside the try is swallowed and reported only as false,
                // with nothing added to Result.
                return false;
            }
            return true;
        }
        //Table 2-6 Moment Arms for Flanged without Hubs
        public virtual bool CalcMomentArmsTab2_6(double DimR, double diaC, double diaG, double diaB, double g1,
            FlangeTypeTab2_6 FType, ref System.Double ArmhD, ref System.Double ArmhT, ref System.Double ArmhG, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Table 2-6.ASME 
                            // Lap and Loose use only diameter differences. The Integral case, also
                            // the default for any other FlangeType, overwrites ArmhD with DimR +
                            // g1/2; DimR and g1 are read only there.
                            ArmhD = (diaC - diaB) * 0.50;
                            ArmhG = (diaC - diaG) * 0.50;
                            // Example diaC = 100, diaB = 60, diaG = 70, g1 = 5, DimR = 15: ArmhD
                            // starts at 20 and ArmhG is 15. Lap gives ArmhT = 15 and Loose gives
                            // 17.5; Integral sets ArmhD = 17.5 and ArmhT = (15 + 5 + 15) / 2 =
                            // 17.5.
                            switch (FType)
                            {
                                case FlangeTypeTab2_6.Lap:
                                    {
                                        ArmhT = ArmhG;
                                        break;
                                    }
                                case FlangeTypeTab2_6.Loose:
                                    {
                                        ArmhT = (ArmhD + ArmhG) * 0.50;
                                        break;
                                    }
                                case FlangeTypeTab2_6.Integral:
                                default:
                                    {
                                        ArmhD = DimR + g1 * 0.50;
                                        ArmhT = (DimR + g1 + ArmhG) * 0.50;
                                        break;
                                    }
                            }
                            if (ArmhD == System.Double.PositiveInfinity ||
                                ArmhD == System.Double.NegativeInfinity ||
                                double.IsNaN(ArmhD) == true)
                            {
                                return false;
                            }
                            if (ArmhG == System.Double.PositiveInfinity ||
                                ArmhG == System.Double.NegativeInfinity ||
                                double.IsNaN(ArmhG) == true)
                            {
                                return false;
                            }
                            if (ArmhT == System.Double.PositiveInfinity ||
                                ArmhT == System.Double.NegativeInfinity ||
                                double.IsNaN(ArmhT) == true)
                            {
                                return false;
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
        //Calculates Dimensionless number
        public virtual bool CalcDimensionR(double diaC, double diaB, double g1, ref System.Double DimR, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Dimenionless number.
                            // Half the diameter difference minus g1, the value the integral branch
                            // of CalcMomentArmsTab2_6 takes as DimR; e.g. diaC = 100, diaB = 60,
                            // g1 = 5 gives 15. A negative result, when g1 exceeds half the
                            // difference, is not rejected.
                            DimR = (diaC - diaB) * 0.50 - g1;
                            if (DimR == System.Double.PositiveInfinity ||
                                DimR == System.Double.NegativeInfinity ||
                                double.IsNaN(DimR) == true)
                            {
                                return false;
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
        // Factor e.
        public virtual bool CalcFactor_e(double F, double ho, ref System.Double Fac_e, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Figure 2-7.2.
                            // A zero ho gives an infinite or NaN quotient, which the check below
                            // turns into false. Example F = 0.9, ho = 18.97 gives e ≈ 0.0474.
                            Fac_e = F / ho;
                            if (Fac_e == System.Double.PositiveInfinity ||
                                Fac_e == System.Double.NegativeInfinity ||
                                double.IsNaN(Fac_e) == true)
                            {
                                return false;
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
        // Factor d.
        public virtual bool CalcFactor_d(double U, double V, double ho, double g0, ref System.Double Fac_d, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Figure 2-7.2.
                            // V = 0 fails through the finiteness check, and g0 enters squared, so
                            // its sign does not matter. Example U = 3.256, ho = 18.97, g0 = 6, V =
                            // 0.55: d ≈ 3.256 × 18.97 × 36 / 0.55 ≈ 4043.
                            Fac_d = U * ho * g0 * g0 / V;
                            if (Fac_d == System.Double.PositiveInfinity ||
                                Fac_d == System.Double.NegativeInfinity ||
                                double.IsNaN(Fac_d) == true)
                            {
                                return false;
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
        // Factor L.
        public virtual bool CalcFactor_L(double e, double T, double t, double d, ref System.Double Fac_L, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Figure 2-7.2.
                            // T and d both divide, so either at zero fails the check. Example t =
                            // 2, e = 0.0474, T = 1.507, d = 4043: (0.0948 + 1) / 1.507 + 8 / 4043
                            // ≈ 0.7265 + 0.0020 ≈ 0.7285.
                            Fac_L = ((t * e) + 1) / T + t * t * t / d;
                            if (Fac_L == System.Double.PositiveInfinity ||
                                Fac_L == System.Double.NegativeInfinity ||
                                double.IsNaN(Fac_L) == true)
                            {
                                return false;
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
        public virtual bool CalcLength_ho(double diaB, double g0, ref System.Double ho, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Figure 2-7.2.
                            // A negative diaB × g0 yields NaN and a false return. Example diaB =
                            // 60, g0 = 6 gives ho = √360 ≈ 18.97.
                            ho = Math.Sqrt(diaB * g0);
                            if (ho == System.Double.PositiveInfinity ||
                                ho == System.Double.NegativeInfinity ||
                                double.IsNaN(ho) == true)
                            {
                                return false;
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

        // Calc the total  Het load.
        public virtual bool CalcLoadH(double diaG, double P, ref System.Double H, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            // Pressure times the area of a circle of diameter diaG; e.g. P = 2,
                            // diaG = 70 gives π × 2 × 4900 / 4 ≈ 7697.
                            H = Math.PI * P * diaG * diaG / 4.0;
                            if (H == System.Double.PositiveInfinity ||
                                H == System.Double.NegativeInfinity ||
                                double.IsNaN(H) == true)
                            {
                                return false;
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

        // Calc the total  Hydro load.
        public virtual bool CalcLoadHD(double diaB, double P, ref System.Double HD, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            // Same formula as CalcLoadH but over diaB; e.g. P = 2, diaB = 60 gives
                            // about 5655.
                            HD = Math.PI * P * diaB * diaB / 4.0;
                            if (HD == System.Double.PositiveInfinity ||
                                HD == System.Double.NegativeInfinity ||
                                double.IsNaN(HD) == true)
                            {
                                return false;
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

        // Tangential Stress integral flange.
        public virtual bool CalcTangentialStress_ST(bool AmIntergal, double t, System.Double Fac_Y, double Mo, double B, double Fac_Z, double SR, ref System.Double ST, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            // Only the integral case subtracts Z × SR, so SR must already hold its
                            // value; CalcRadialStress_SR yields zero for non-integral flanges
                            // anyway. Example Y = 2.963, Mo = 1000, t = 2, B = 60 gives 2963 / 240
                            // ≈ 12.35; with Z = 1.667 and SR = 10.55 the integral result is ≈
                            // −5.24.
                            ST = (Fac_Y * Mo) / (t * t * B);
                            if (AmIntergal)
                            {
                                ST = ST - (Fac_Z * SR);
                            }
                            if (ST == System.Double.PositiveInfinity ||
                                ST == System.Double.NegativeInfinity ||
                                double.IsNaN(ST) == true)
                            {
                                return false;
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
        // Radial Stress SR.
        public virtual bool CalcRadialStress_SR(bool AmIntergal, double t, double e, double Mo, double FacL, double B, ref System.Double SR, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            if (AmIntergal)
                            {
                                // Example t = 2, e = 0.1, Mo = 1000, L = 0.5, B = 60: (0.266 + 1)
                                // × 1000 / (0.5 × 4 × 60) = 1266 / 120 ≈ 10.55. Non-integral
                                // flanges get SR = 0 with t, e, FacL and B not read.
                                SR = (1.33 * t * e + 1.0) * Mo / (FacL * t * t * B);
                                if (SR == System.Double.PositiveInfinity ||
                                    SR == System.Double.NegativeInfinity ||
                                    double.IsNaN(SR) == true)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                SR = 0.0;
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

        //Longitudnal or Hub Stress SH 
        public virtual bool CalcLongHubStress_SH(bool AmIntergal, double f, double Mo, double Fac_L, double g1, double B, ref System.Double SH, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {
                            if (AmIntergal)
                            {
                                // Example f = 1, Mo = 1000, L = 0.5, g1 = 5, B = 60: 1000 / (0.5 ×
                                // 25 × 60) ≈ 1.33. Non-integral flanges get SH = 0 and the other
                                // inputs are ignored.
                                SH = (f * Mo) / (Fac_L * g1 * g1 * B);
                                if (SH == System.Double.PositiveInfinity ||
                                    SH == System.Double.NegativeInfinity ||
                                    double.IsNaN(SH) == true)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                SH = 0.0;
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

        //Calculate the factors F,V and f.  
        //Flange Dimension_Division_1
        public virtual bool CalcFVf_Div1(bool AmIntegral, bool AmLooseHub, bool AmReverse, double h, double ho, 
            double g0, double g1, ref double FacF, ref double FacV, ref double Facf, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                AddWarnings Warn = new AddWarnings();

                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Figure 2-7.2.Dimension Division 1
                            double R;
                            double R2, R3, R4, R5;
                            double HRatio = h / ho;
                            double BETA;
                            double DINOM;
                            double DIVISOR;
                            double FacW, FacX;
                            double C1, C2, C3, C4, C5, C6, C7, C8, C9, C10, C11, C12, C13, C14, C15;
                            double A1, A2, A3, A4, A5, A6, A7, A8, A9;
                            double Q1, Q2, Q3;
                            double E1, E2, E3, E4, E5, E6;
                            double D1, D2, D3, D4, D5;

                            // R is g1/g0 minus one, so equal thicknesses give R = 0. Facf defaults
                            // to 1 here and keeps that value on the special-case and loose-hub
                            // paths.
                            R = g1 / g0 - 1.0;
                            Facf = 1.0;
                            // With R exactly 0 and an integral or reverse flange, fixed F and V
                            // are returned before h/ho is checked or any warning is raised.
                            if (R == 0.0 && (AmIntegral || AmReverse))
                            {
                                FacF = 0.90892;
                                FacV = 0.550103;
                                return true;
                            }
                            // R outside 0 to 9 records an error and fails. This includes NaN from
                            // g1 = g0 = 0, since every comparison with NaN is false.
                            if (R >= 0.0 && R <= 9.0 )
                            {
                                R2 = R * R;
                                R3 = R * R2;
                            }
                            else
                            {
                                Result.Exceptions.Add(new Exception(ASMEFlangeCalc.WARN_G1_GO)); 
                                return false;
                            }
                            if (HRatio > 0.0)
                            {
                                // This first BETA only serves as a threshold for the R > 4
                                // warnings below and is replaced before the coefficients use it.
                                // An h/ho above 2 is still computed, with a warning.
                                BETA = 2.34 + 1.448 * HRatio + 4.16 / HRatio;
                                if (HRatio > 2.0)
                                {
                                    Warn.AddWarning(Result, new Exception(ASMEFlangeCalc.WARN_H_HO));
                                }
                            }
                            else
                            {
                                Result.Exceptions.Add(new Exception(ASMEFlangeCalc.WARN_H_HO));
                                return false;
                            }
                            // For R above 4 exactly one warning is added: the g1/g0 message when R
                            // also exceeds the threshold, the extrapolation message otherwise.
                            // Example h/ho = 1 gives a threshold of 2.34 + 1.448 + 4.16 = 7.948,
                            // so R = 5 warns of extrapolation and R = 8.5 of g1/g0.
                            if (R > 4.0)
                            {
                                if (R > BETA)
                                {
                                    Warn.AddWarning(Result, new Exception(ASMEFlangeCalc.WARN_G1_GO));
                                }
                                else
                                {
                                    Warn.AddWarning(Result, new Exception(ASMEFlangeCalc.WARN_EXTRAP_273));
                                }
                            }
                            // BETA now becomes 43.68 × (h/ho)^4, the value the coefficient
                            // formulas use; e.g. h/ho = 1 gives 43.68.
                            BETA = 43.68 * HRatio * HRatio * HRatio * HRatio;
                            if (BETA <= 0.0)
                            {
                                Result.Exceptions.Add(new Exception(ASMEFlangeCalc.WARN_H_HO));
                                return false;
                            }
                            // R5 and R4 are reused. R4 holds (R + 1)^3, and R5, after
                            // reassignment, holds the fourth root of BETA / 2.73; both scale F and
                            // V at the end.
                            R5 = R + 1.0;
                            R4 = R5 * R5 * R5;
                            R5 = Math.Pow(BETA / 2.73, 0.25);
                            // C1 through C15 feed three linear systems that share one symmetric
                            // 3×3 matrix [[C1, C2, C3], [C2, C7, C8], [C3, C8, C12]].
                            C1 = 0.3333333333333333 + R / 12.0;
                            C2 = 0.11904761904761904 + 17.0 * R / 336.0;
                            C3 = 0.004761904761904762 + R / 360.0;
                            C4 = 0.030555555555555555 + 59.0 * R / 5040.0 + (1.0 + 3.0 * R) / BETA;
                            C5 = 0.011111111111111112 + 5.0 * R / 1008.0 - R4 / BETA;
                            C6 = 0.008333333333333333 + 17.0 * R / 5040.0 + 1.0 / BETA;
                            C7 = 0.07756132756132757 + 51.0 * R / 1232.0 + (8.571428571428571 + 225.0 * R / 14.0 + 75.0 * R2 / 7.0 + 5.0 * R3 / 2.0) / BETA;
                            C8 = 0.004473304473304474 + 128.0 * R / 45045.0 + (0.8571428571428571 + 15.0 * R / 7.0 + 12.0 * R2 / 7.0 + 5.0 * R3 / 11.0) / BETA;
                            C9 = 0.017625661375661374 + 653.0 * R / 73920.0 + (0.5 + 33.0 * R / 14.0 + 39.0 * R2 / 28.0 + 25.0 * R3 / 84.0) / BETA;
                            C10 = 0.007671957671957672 + 3.0 * R / 704.0 - (0.5 + 33.0 * R / 14.0 + 81.0 * R2 / 28.0 + 13.0 * R3 / 12.0) / BETA;
                            C11 = 0.005125661375661375 + 1763.0 * R / 665280.0 + (0.5 + 6.0 * R / 7.0 + 15.0 * R2 / 28.0 + 5.0 * R3 / 42.0) / BETA;
                            C12 = 0.0003418803418803419 + 71.0 * R / 300300.0 + (0.22857142857142856 + 18.0 * R / 35.0 + 156.0 * R2 / 385.0 + 6.0 * R3 / 55.0) / BETA;
                            C13 = 0.0009151034151034151 + 937.0 * R / 1.6632E+06 + (0.02857142857142857 + 6.0 * R / 35.0 + 11.0 * R2 / 70.0 + 3.0 * R3 / 70.0) / BETA;
                            C14 = 0.0004737854737854738 + 103.0 * R / 332640.0 - (0.02857142857142857 + 6.0 * R / 35.0 + 17.0 * R2 / 70.0 + R3 / 10.0) / BETA;
                            C15 = 0.00028018278018278016 + 97.0 * R / 554400.0 + (0.02857142857142857 + 3.0 * R / 35.0 + R2 / 14.0 + 2.0 * R3 / 105.0) / BETA;
                            // DINOM is that matrix's determinant, and A1..A9 follow Cramer's rule.
                            // A1, A4, A7 solve for the right-hand side (C4, C9, C13), A2, A5, A8
                            // for (C5, C10, C14), and A3, A6, A9 for (C6, C11, C15). A zero DINOM
                            // makes them non-finite rather than throwing.
                            DINOM = C1 * C7 * C12 + C2 * C8 * C3 + C3 * C8 * C2 - C3 * C3 * C7 - C8 * C8 * C1 - C2 * C2 * C12;
                            A1 = (C4 * C7 * C12 + C2 * C8 * C13 + C3 * C8 * C9 - C13 * C7 * C3 - C8 * C8 * C4 - C12 * C2 * C9) / DINOM;
                            A2 = (C5 * C7 * C12 + C2 * C8 * C14 + C3 * C8 * C10 - C14 * C7 * C3 - C8 * C8 * C5 - C12 * C2 * C10) / DINOM;
                            A3 = (C6 * C7 * C12 + C2 * C8 * C15 + C3 * C8 * C11 - C15 * C7 * C3 - C8 * C8 * C6 - C12 * C2 * C11) / DINOM;
                            A4 = (C1 * C9 * C12 + C4 * C8 * C3 + C3 * C13 * C2 - C3 * C3 * C9 - C13 * C8 * C1 - C12 * C4 * C2) / DINOM;
                            A5 = (C1 * C10 * C12 + C5 * C8 * C3 + C3 * C14 * C2 - C3 * C3 * C10 - C14 * C8 * C1 - C12 * C5 * C2) / DINOM;
                            A6 = (C1 * C11 * C12 + C6 * C8 * C3 + C3 * C15 * C2 - C3 * C3 * C11 - C15 * C8 * C1 - C12 * C6 * C2) / DINOM;
                            A7 = (C1 * C7 * C13 + C2 * C9 * C3 + C4 * C8 * C2 - C3 * C7 * C4 - C8 * C9 * C1 - C2 * C2 * C13) / DINOM;
                            A8 = (C1 * C7 * C14 + C2 * C10 * C3 + C5 * C8 * C2 - C3 * C7 * C5 - C8 * C10 * C1 - C2 * C2 * C14) / DINOM;
                            A9 = (C1 * C7 * C15 + C2 * C11 * C3 + C6 * C8 * C2 - C3 * C7 * C6 - C8 * C11 * C1 - C2 * C2 * C15) / DINOM;
                            // Q1, Q2 and Q3 are negated powers of BETA/4 with exponents 1/4, 1/2
                            // and 3/4. They build the E terms from which D1 and D2 are found with
                            // DIVISOR as the common denominator.
                            Q1 = -Math.Pow(BETA / 4.0, 0.25);
                            E1 = A4 - A1 - 0.4166666666666667 + A1 * Q1;
                            E2 = A6 - A3 - 0.08333333333333333 + A3 * Q1;
                            Q2 = -Math.Pow(BETA / 4.0, 0.5);
                            Q3 = -Math.Pow(BETA / 4.0, 0.75);
                            E3 = 3.0 * R / 2.0 - A1 * Q3;
                            E4 = 0.5 - A3 * Q3;
                            DIVISOR = Q1 * E4 / 2.0 + E2 * E3 * Q2 - Q3 * E2 / 2.0 - E4 * E1 * Q2;
                            E5 = 0.08333333333333333 + A2 - A5 - A2 * Q1;
                            E6 = A2 * Q3;
                            D1 = (E2 * E6 * Q2 - E4 * E5 * Q2) / DIVISOR;
                            D2 = (Q1 * E6 / 2.0 + E5 * E3 * Q2 - Q3 * E5 / 2.0 - E6 * E1 * Q2) / DIVISOR;
                            // D3, D4 and D5 weight the three solution sets: D1 on the first, 1 on
                            // the second, D2 on the third.
                            D3 = A1 * D1 + A2 + A3 * D2;
                            D4 = A4 * D1 + A5 + A6 * D2;
                            D5 = A7 * D1 + A8 + A9 * D2;
                            FacW = 0.25 + D2 / 12.0 + D1 / 4.0 - D5 / 5.0 - 3.0 * D4 / 2.0 - D3;
                            FacX = D3 * (0.5 + R / 6.0) + D4 * (0.25 + 11.0 * R / 84.0) + D5 * (0.014285714285714285 + R / 105.0)
                                - D1 * (0.058333333333333334 + R / 36.0 + 3.0 * R / BETA) - 0.025 - R / 72.0
                                - D2 * (0.016666666666666666 + R / 120.0 + 1.0 / BETA);
                            // The loose-hub formulas are FacX and FacW with D1 = D2 = 0, where D3,
                            // D4 and D5 reduce to A2, A5 and A8; Facf stays at 1. In both branches
                            // F is negated and multiplied by BETA / (R5 × R4), and V by R5 / R4.
                            if (AmLooseHub)
                            {
                                FacF = A2 * (0.5 + R / 6.0) + A5 * (0.25 + 11.0 * R / 84.0) + A8 * (0.014285714285714285 + R / 105.0) - (0.025 + R / 72.0);
                                FacF = -FacF * BETA / (R5 * R4);
                                FacV = (0.25 - A8 / 5.0 - 3.0 * A5 / 2.0 - A2) * R5 / R4;
                            }
                            else
                            {
                                FacF = -FacX * BETA / (R5 * R4);
                                FacV = FacW * R5 / R4;
                                // Since 1 + R equals g1/g0, f is |D1| divided by the thickness
                                // ratio.
                                Facf = Math.Abs(D1) / (1.0 + R);
                                Facf = Math.Max(Facf, 1.0);   // f is never below 1, as in Div 2
                            }
                            if (FacF == System.Double.PositiveInfinity ||
                                FacF == System.Double.NegativeInfinity ||
                                double.IsNaN(FacF) == true)
                            {
                                return false;
                            }
                            if (FacV == System.Double.PositiveInfinity ||
                                FacV == System.Double.NegativeInfinity ||
                                double.IsNaN(FacV) == true)
                            {
                                return false;
                            }
                            if (Facf == System.Double.PositiveInfinity ||
                                Facf == System.Double.NegativeInfinity ||
                                double.IsNaN(Facf) == true)
                            {
                                return false;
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

        //Calculate the factors F,V and f.  
        //Flange Dimension_Division_2
        public virtual bool CalcFVf_Div2(bool AmIntegral, bool AmLooseHub, bool AmReverse, double h, double ho,
            double g0, double g1, ref double FacF, ref double FacV, ref double Facf, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            try
            {
                switch (CodeYear)
                {
                    case ASMECodeYear.Year_2021: return false;
                    case ASMECodeYear.Year_2023:
                    default:
                        {// Dimension Division 2
                            // Unlike Div 1, R here is g1/g0 itself, so equal thicknesses give R =
                            // 1 and a logarithm of 0.
                            double R = g1 / g0;
                            double R2, R3, LN_R, LN_R2, LN_R3, SQR_R;
                            double HRatio;
                            double DINOM;
                            // A straight integral or reverse flange skips h/ho: h = 0 pins HRatio
                            // to 0.1, any other h to 2.0, and ho is not read. Otherwise h/ho below
                            // 0.1 is an error; the upper limit of 2 is enforced later, inside the
                            // V bands.
                            if (R == 1.0 && (AmIntegral || AmReverse))
                            {
                                if (h == 0.0)
                                {
                                    HRatio = 0.1;
                                }
                                else
                                {
                                    HRatio = 2.0;
                                }
                            }
                            else
                            {
                                HRatio = h / ho;
                                if (HRatio < 0.1)
                                {
                                    Result.Exceptions.Add(new Exception(ASMEFlangeCalc.WARN_H_HO));
                                    return false;
                                }
                            }
                            R2 = R * R;
                            R3 = R * R2;
                            // An R at or below zero gives an infinite or NaN logarithm, as does an
                            // HRatio of zero or below on the fixed path.
                            LN_R = Math.Log(R);
                            LN_R2 = LN_R * LN_R;
                            LN_R3 = LN_R * LN_R2;
                            SQR_R = Math.Sqrt(R);
                            double H2 = HRatio * HRatio;
                            double H3 = HRatio * H2;
                            double LN_H = Math.Log(HRatio);
                            double LN_H2 = LN_H * LN_H;
                            double LN_H3 = LN_H * LN_H2;
                            // Loose hubs fix f at 1 and pick a V fit by HRatio band: up to 0.25
                            // (the exponential of a fitted exponent), up to 0.5, up to 1, and up
                            // to 2. Above 2 is an error.
                            if (AmLooseHub)
                            {
                                Facf = 1.0;
                                DINOM = 1.0 + 0.379392 * LN_R + 0.18452 * LN_H - 0.00605208 * LN_R2 - 0.00358934 * LN_H2 + 0.110179 * LN_R * LN_H;
                                FacF = (0.941074 + 0.176139 * LN_R - 0.188556 * LN_H + 0.0689847 * LN_R2 + 0.523798 * LN_H2 - 0.513894 * LN_R * LN_H) / DINOM;
                                if (HRatio <= 0.25)
                                {
                                    FacV = 6.57683 - 0.115516 * R + 1.39499 * SQR_R * LN_R + 0.30734 * LN_R2 - 8.30849 * SQR_R + 2.62307 * LN_R
                                        + 0.239498 * HRatio * LN_H - 2.96125 * LN_H + 0.0007035052 / HRatio;
                                    FacV = Math.Exp(FacV);
                                }
                                else if (HRatio <= 0.5)
                                {
                                    FacV = 1.56323 - 1.80696 * LN_R - 1.33458 / HRatio + 0.276415 * LN_R2 + 0.417135 / H2 + 1.39511 * LN_R / HRatio
                                        + 0.0137129 * LN_R3 + 0.0943597 / H3 - 0.402096 * LN_R / H2 - 0.101619 * LN_R2 / HRatio;
                                }
                                else if (HRatio <= 1.0)
                                {
                                    FacV = -0.0213643 - 0.0763597 / R + 0.10299 / HRatio + 0.725776 / R2 - 0.160603 / H2 - 0.0918061 / (R * HRatio)
                                        + 0.472277 / R3 + 0.087353 / H3 + 0.527487 / (R * H2) - 0.980209 / (R2 * HRatio);
                                }
                                else if (HRatio <= 2.0)
                                {
                                    FacV = 0.00796687 - 0.220518 / R + 0.0602652 / HRatio + 0.619818 / R2 - 0.223212 / H2 + 0.42192 / (R * HRatio)
                                        + 0.0950195 / R3 + 0.209813 / H3 - 0.158821 / (R * H2) - 0.242056 / (R2 * HRatio);
                                }
                                else
                                {
                                    Result.Exceptions.Add(new Exception(ASMEFlangeCalc.WARN_H_HO));
                                    return false;
                                }
                            }
                            else
                            {
                                // Integral flanges use one F fit for all ratios and two V bands,
                                // up to 0.5 and up to 2; above 2 is an error.
                                FacF = 0.897697 - 0.297012 * LN_R + 0.0095257 * LN_H + 0.123586 * LN_R2 + 0.035858 * LN_H2 - 0.194422 * LN_R * LN_H
                                    - 0.0181259 * LN_R3 + 0.012936 * LN_H3 - 0.0377693 * LN_R * LN_H2 + 0.0273791 * LN_R2 * LN_H;
                                if (HRatio <= 0.5)
                                {
                                    FacV = 0.500244 + 0.227914 / R - 1.87071 * HRatio - 0.34441 / R2 + 2.49189 * H2 + 0.873446 * HRatio / R
                                        + 0.189953 / R3 - 1.06082 * H3 - 1.4997 * H2 / R + 0.719413 * HRatio / R2;
                                }
                                else if (HRatio <= 2.0)
                                {
                                    FacV = 0.0144868 - 0.135977 / R - 0.0461919 / HRatio + 0.560718 / R2 + 0.0529829 / H2 + 0.244313 / (R * HRatio)
                                        + 0.113929 / R3 - 0.00928265 / H3 - 0.0266293 / (R * H2) - 0.217008 / (R2 * HRatio);
                                }
                                else
                                {
                                    Result.Exceptions.Add(new Exception(ASMEFlangeCalc.WARN_H_HO));
                                    return false;
                                }
                                // DINOM here is only the denominator of the f fit, and f is then
                                // floored at 1. Example R = 1, h/ho = 1, neither flag set: F =
                                // 0.897697 since both logs are 0, V ≈ 0.5513 from the second band,
                                // and the f fit gives ≈ −2.760 / 7.507 ≈ −0.368, raised to 1.
                                DINOM = 1.0 - 0.00596093 * R + 1.62904 * HRatio + 3.49329 * H2 + 1.39052 * H3;
                                Facf = (0.0927779 - 0.0336633 * R + 0.964176 * R2 + 0.0566286 * HRatio + 0.347074 * H2 - 4.18699 * H3) / DINOM;
                                Facf = Math.Max(Facf, 1.0);
                            }
                            if (FacF == System.Double.PositiveInfinity ||
                                FacF == System.Double.NegativeInfinity ||
                                double.IsNaN(FacF) == true)
                            {
                                return false;
                            }
                            if (FacV == System.Double.PositiveInfinity ||
                                FacV == System.Double.NegativeInfinity ||
                                double.IsNaN(FacV) == true)
                            {
                                return false;
                            }
                            if (Facf == System.Double.PositiveInfinity ||
                                Facf == System.Double.NegativeInfinity ||
                                double.IsNaN(Facf) == true)
                            {
                                return false;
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
