/*
 * Checks a plate, a nozzle or opening in it, and the shell it sits on against an allowable stress
 * under internal pressure. It reads positive double inputs from calc.InputSet and writes factors,
 * forces, moments, stresses and ten pass/fail load cases to calc.Result. RunCalculation runs
 * ValidateInput, then CalcPopulateData. That method gets intermediate values from FCalc, checks
 * each call with GetSetExcept, then feeds them to the local formula methods and finally to
 * CheckStresses. Failures are not thrown to the caller: a step adds an exception to
 * calc.Result.Exceptions and returns false, and every caller stops at the first false.
 */
using System;
using MiriVia.Model;

namespace MiriVia.Business_Logic_Layer
{
    /// <summary>
    /// The caller must set calc, FCalc and DesignCode before RunCalculation, because nothing in
    /// this class assigns them; only CodeYear comes through the constructor.
    /// </summary>
    public class ASMEApp14Calc : ICalculationInterface
    {
        /// <summary>
        /// Holds both the inputs (InputSet) and the outputs (Result with Exceptions, Warnings,
        /// Resultset, IsSuccess) that every method here reads or writes.
        /// </summary>
        public Calculation_Root calc;
        /// <summary>
        /// Helper that fills ref outputs and reports problems in its own Result; each call is
        /// followed by GetSetExcept, which moves those problems into calc.Result.
        /// </summary>
        public ASMEFlangeCalc FCalc;
        /// <summary>
        /// Chooses between the CalcFVf_Div1 and CalcFVf_Div2 routines; any other value ends the run
        /// with "Invalid Design Code".
        /// </summary>
        public DesignCode DesignCode;
        /// <summary>
        /// Passed to every FCalc call and selects the formula branch in each local method;
        /// Year_2021 makes every local formula fail through SetExcept.
        /// </summary>
        public ASMECodeYear CodeYear;
        /// <summary>
        /// Each instance builds its own license object, which the check in ValidateLicensing uses.
        /// </summary>
        private readonly TORVIDEX_License license = new TORVIDEX_License();

        /// <summary>
        /// The license check runs already during construction; because ValidateLicensing is
        /// virtual, a derived override runs here before the derived constructor body.
        /// </summary>
        public ASMEApp14Calc(ASMECodeYear CodeYear)
        {
            this.CodeYear = CodeYear;
            ValidateLicensing();
        }

        /// <summary>
        /// Called at the start of every public or protected calculation step, so the license is
        /// checked again on each formula call, not only once.
        /// </summary>
        protected virtual void ValidateLicensing()
        {
            license.CheckMiriViaLicense();
        }

        /// <summary>
        /// Stops at the first failing input and reports only that one. A required value must be
        /// present, non-null, a boxed double (its runtime type name must be "Double", so a boxed
        /// int fails) and greater than zero.
        /// </summary>
        private bool ValidateInput()
        {
            //InputSet Validation
            {
                if (!calc.InputSet.ContainsKey("InternalPressure") || calc.InputSet["InternalPressure"] == null ||
                    calc.InputSet["InternalPressure"].GetType().Name != "Double" || (double)calc.InputSet["InternalPressure"] <= 0.0)
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: InternalPressure"));
                    return false;
                }
                if (!calc.InputSet.ContainsKey("HeadOD_A") || calc.InputSet["HeadOD_A"] == null ||
                    calc.InputSet["HeadOD_A"].GetType().Name != "Double" || (double)calc.InputSet["HeadOD_A"] <= 0.0)
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: HeadOD_A"));
                    return false;
                }
                if (!calc.InputSet.ContainsKey("HeadThk_t") || calc.InputSet["HeadThk_t"] == null ||
                    calc.InputSet["HeadThk_t"].GetType().Name != "Double" || (double)calc.InputSet["HeadThk_t"] <= 0.0)
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: HeadThk_t"));
                    return false;
                }
                if (!calc.InputSet.ContainsKey("ShellThk_g0") || calc.InputSet["ShellThk_g0"] == null ||
                    calc.InputSet["ShellThk_g0"].GetType().Name != "Double" || (double)calc.InputSet["ShellThk_g0"] <= 0.0)
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: ShellThk_g0"));
                    return false;
                }
                if (!calc.InputSet.ContainsKey("ShellID_Bs") || calc.InputSet["ShellID_Bs"] == null ||
                    calc.InputSet["ShellID_Bs"].GetType().Name != "Double" || (double)calc.InputSet["ShellID_Bs"] <= 0.0)
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: ShellID_Bs"));
                    return false;
                }
                if (!calc.InputSet.ContainsKey("Dimension_Bn") || calc.InputSet["Dimension_Bn"] == null ||
                    calc.InputSet["Dimension_Bn"].GetType().Name != "Double" || (double)calc.InputSet["Dimension_Bn"] <= 0.0)
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: Dimension_Bn"));
                    return false;
                }
                if (!calc.InputSet.ContainsKey("AllowableStressDT") || calc.InputSet["AllowableStressDT"] == null ||
                    calc.InputSet["AllowableStressDT"].GetType().Name != "Double" || (double)calc.InputSet["AllowableStressDT"] <= 0.0)
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: AllowableStressDT"));
                    return false;
                }

                // IntegralNozzle must be present as a boxed bool, whichever way it is set; when it
                // is true, NozzleThk_g0 becomes required under the same positive-double rule.
                if (calc.InputSet.ContainsKey("IntegralNozzle") && calc.InputSet["IntegralNozzle"] != null &&
                    calc.InputSet["IntegralNozzle"].GetType().Name == "Boolean")
                {
                    if ((bool)calc.InputSet["IntegralNozzle"] &&
                        (!calc.InputSet.ContainsKey("NozzleThk_g0") || calc.InputSet["NozzleThk_g0"] == null ||
                         calc.InputSet["NozzleThk_g0"].GetType().Name != "Double" || (double)calc.InputSet["NozzleThk_g0"] <= 0.0))
                    {
                        calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: NozzleThk_g0"));
                        return false;
                    }
                }
                else
                {
                    calc.Result.Exceptions.Add(new Exception("ASMEApp14Calc Validate Input Failed: Missing: IntegralNozzle"));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Computes every intermediate value in a fixed order, because each later step needs
        /// earlier results. Mo needs the loads and moment arms, and EThetaStar needs the nozzle
        /// stresses. MH needs EThetaStar and Mo, x1 needs MH, and the local stresses need x1 and
        /// MH. It returns false on the first failed step and fills the result set only when all
        /// steps pass.
        /// </summary>
        private bool CalcPopulateData()
        {
            try
            {
                // All locals start at zero, so values that a path never sets are still reported as
                // 0. For example, the nozzle factors stay at 0 when IntegralNozzle is false.
                double g0 = 0.0, g1 = 0.0, B1 = 0.0, h = 0.0, E = 0.0, T = 0.0, Y = 0.0, Z = 0.0, U = 0.0, d = 0.0, L = 0.0;
                double t = 0.0,SR = 0.0,Ss = 0.0,ho_Nozzle = 0.0,ho_Shell = 0.0,FacF_Nozzle = 0.0,FacV_Nozzle = 0.0,Facf_Nozzle = 0.0;
                double R = 0, ForceH = 0, ForceHT = 0, ForceHD = 0, MomentArmHD = 0, MomentArmHT = 0;
                double MoShell = 0, MHShell = 0, Y1 = 0, x1 = 0;
                double EThetaStar = 0, SHS = 0, SRS = 0, STS = 0, SHO = 0, SRO = 0, STO = 0;
                double Factor_Z1 = 0, Factor_d = 0, FactorL = 0;
                double f_Shell = 0.0, F_Shell = 0.0, F_Nozzle = 0.0, V_Shell = 0.0;
                double K = 0, ST = 0, AllowS = 0, g0_Nozzle = 0, g1_Nozzle = 0, h_Nozzle = 0;

                //InputSet
                {
                    bool IntegralNozzle = (bool)calc.InputSet["IntegralNozzle"];

                    g0 = (double)calc.InputSet["ShellThk_g0"];
                    if (calc.InputSet.ContainsKey("ShellThk_g1"))
                    {
                        // ShellThk_g1 is optional. A value of zero or less falls back to g0, so g0
                        // = 10 with g1 = -1 gives g1 = 10 and a hub of uniform thickness. A
                        // present value that is not a boxed double throws on the cast, and the
                        // catch below records it.
                        g1 = (double)calc.InputSet["ShellThk_g1"]; g1 = g1 > 0 ? g1 : g0;
                    }
                    else
                    {
                        g1 = g0;
                    }
                    // ShellLen_h is optional and defaults to 0. Only a tapered hub needs it, as
                    // the next check enforces.
                    L = calc.InputSet.ContainsKey("ShellLen_h") ? (double)calc.InputSet["ShellLen_h"] : 0;
                    // Rejects a hub that gets thinner (g0 > g1) or a taper with no length. For
                    // example, g0 = 10, g1 = 15, L = 0 fails, while g0 = g1 = 10 with L = 0
                    // passes.
                    if ((g0 != g1 && L == 0) || g0 > g1)
                    {
                        calc.Result.Exceptions.Add(new Exception("Invalid shell hub dimensions")); return false;
                    }

                    t = (double)calc.InputSet["HeadThk_t"];
                    d = (double)calc.InputSet["HeadOD_A"];

                    B1 = (double)calc.InputSet["ShellID_Bs"];

                    double Bn = (double)calc.InputSet["Dimension_Bn"];

                    //Pressure
                    double p = (double)calc.InputSet["InternalPressure"];

                    AllowS = (double)calc.InputSet["AllowableStressDT"];

                    // The opening dimension Bn must be smaller than the shell value B1. This also
                    // keeps B1 - Bn positive for the later FCalc calls that take both.
                    if (B1 <= Bn)
                    {
                        calc.Result.Exceptions.Add(new Exception("Invalid opening/nozzle diameter")); return false;
                    }

                    // E is B1 + g0. It is reported as B1_Shell and is the value CalcMomentMH
                    // receives as its B1 parameter.
                    E = B1 + g0;
                    // Example: d = 40, Bn = 20 gives K = 2 and Y1 = 2·4/(4−1) ≈ 2.667. When d
                    // equals Bn, K = 1, the denominator is 0 and Y1 becomes infinite, which the
                    // next line turns into a failure.
                    K = d / Bn;
                    Y1 = K * K * 2 / (K * K - 1);

                    if (Y1 == Double.PositiveInfinity || Y1 == Double.NegativeInfinity || Double.IsNaN(Y1)) { return SetExcept(); }

                    //Factor U, T, Y, Z
                    {
                        // Also writes x1 through ref, but CalcX1 overwrites x1 later, so the value
                        // from this call is not the one that gets reported.
                        bool RetStatus = FCalc.CalcUTYZ(false, d, K, ref U, ref T, ref Y, ref Z, ref x1, CodeYear);
                        if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                    }

                    //Integral
                    if (IntegralNozzle)
                    {
                        // The cast is safe here only because ValidateInput already required
                        // NozzleThk_g0 when IntegralNozzle is true. NozzleThk_g1 and NozzleLen_h
                        // follow the same optional, fallback and taper rules as the shell hub.
                        g0_Nozzle = (double)calc.InputSet["NozzleThk_g0"];
                        if (calc.InputSet.ContainsKey("NozzleThk_g1"))
                        {
                            g1_Nozzle = (double)calc.InputSet["NozzleThk_g1"]; g1_Nozzle = g1_Nozzle > 0 ? g1_Nozzle : g0_Nozzle;
                        }
                        else
                        {
                            g1_Nozzle = g0_Nozzle;
                        }
                        h_Nozzle = calc.InputSet.ContainsKey("NozzleLen_h") ? (double)calc.InputSet["NozzleLen_h"] : 0;
                        if ((g0_Nozzle != g1_Nozzle && h_Nozzle == 0) || g0_Nozzle > g1_Nozzle)
                        {
                            calc.Result.Exceptions.Add(new Exception("Invalid nozzle hub dimensions")); return false;
                        }
                    }
                    else
                    {
                        // Without an integral nozzle, all nozzle dimensions are 0. In particular,
                        // g1_Nozzle = 0 is what CalcDimensionR and the moment-arm call receive.
                        h = h_Nozzle = g1_Nozzle = g0_Nozzle = 0;
                    }

                    {
                        // ho_Shell is needed later by the shell F/V/f factors, MH, x1 and all
                        // three shell stresses.
                        bool RetStatus = FCalc.CalcLength_ho(B1, g0, ref ho_Shell, CodeYear);
                        if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                    }

                    //Load
                    {
                        bool RetStatus = FCalc.CalcLoadHD(Bn, p, ref ForceHD, CodeYear);
                        if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                    }
                    {
                        bool RetStatus = FCalc.CalcLoadH(B1, p, ref ForceH, CodeYear);
                        if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                    }
                    // The remaining load is the total minus the part on the opening. For example,
                    // H = 1000 and HD = 400 give HT = 600.
                    ForceHT = ForceH - ForceHD;

                    //Moment
                    {
                        bool RetStatus = FCalc.CalcDimensionR(B1, Bn, g1_Nozzle, ref R, CodeYear);
                        if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                    }
                    {
                        // Always uses the Integral flange type, whether or not IntegralNozzle is
                        // set. B1 is passed for two parameters in a row.
                        bool RetStatus = FCalc.CalcMomentArmsTab2_6(R, B1, B1, Bn, g1_Nozzle, FlangeTypeTab2_6.Integral, ref MomentArmHD, ref MomentArmHT, ref Factor_Z1, CodeYear);
                        if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                    }
                    // Moment sum. For example, HT = 600 with arm 5 and HD = 400 with arm 8 give Mo
                    // = 3000 + 3200 = 6200. This Mo drives the nozzle stresses, ST, MH and x1.
                    MoShell = ForceHT * MomentArmHT + ForceHD * MomentArmHD;

                    if (IntegralNozzle)
                    {
                        // h = Bn + g0_Nozzle. It is reported as B1_Nozzle and passed as the B1
                        // parameter of EThetaStarCalcInteg.
                        h = Bn + g0_Nozzle;
                        //g0_Nozzle = nozzle wall thickness
                        //g1_Nozzle = nozzle thickness at top of hub
                        {
                            bool RetStatus = FCalc.CalcLength_ho(Bn, g0_Nozzle, ref ho_Nozzle, CodeYear);
                            if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                        }
                        // The design-code choice is checked here only on the integral path; the
                        // shell switch below checks it on every path.
                        switch (this.DesignCode)
                        {
                            case DesignCode.ASMEVIII_Div1:
                                {
                                    bool RetStatus = FCalc.CalcFVf_Div1(true, false, false, h_Nozzle, ho_Nozzle, g0_Nozzle, g1_Nozzle, ref FacF_Nozzle, ref FacV_Nozzle, ref Facf_Nozzle, CodeYear);
                                    if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                                }
                                break;
                            case DesignCode.ASMEVIII_Div2:
                                {
                                    bool RetStatus = FCalc.CalcFVf_Div2(true, false, false, h_Nozzle, ho_Nozzle, g0_Nozzle, g1_Nozzle, ref FacF_Nozzle, ref FacV_Nozzle, ref Facf_Nozzle, CodeYear);
                                    if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                                }
                                break;
                            default:
                                {
                                    calc.Result.Exceptions.Add(new Exception("Invalid Design Code")); return false;
                                }
                        }
                        {
                            // This step and the next two run in sequence: Factor_d and F_Nozzle
                            // both feed Factor_L, and Factor_L feeds both nozzle stresses.
                            bool RetStatus = FCalc.CalcFactor_d(U, FacV_Nozzle, ho_Nozzle, g0_Nozzle, ref Factor_d, CodeYear);
                            if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                        }
                        {
                            bool RetStatus = FCalc.CalcFactor_e(FacF_Nozzle, ho_Nozzle, ref F_Nozzle, CodeYear);
                            if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                        }
                        {
                            bool RetStatus = FCalc.CalcFactor_L(F_Nozzle, T, t, Factor_d, ref FactorL, CodeYear);
                            if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                        }
                        {
                            // The result goes into SR, which is reported as StressSH, and the next
                            // call's result goes into Ss, reported as StressSR. Without an
                            // integral nozzle, both stay 0.
                            bool RetStatus = FCalc.CalcLongHubStress_SH(true, Facf_Nozzle, MoShell, FactorL, g1_Nozzle, Bn, ref SR, CodeYear);
                            if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                        }
                        {
                            bool RetStatus = FCalc.CalcRadialStress_SR(true, t, F_Nozzle, MoShell, FactorL, Bn, ref Ss, CodeYear);
                            if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                        }
                    }
                    else
                    {
                        h = 0;
                    }
                    //g0 = Shell Thickness
                    //g1 = Shell Thickness at hub
                    switch (this.DesignCode)
                    {
                        case DesignCode.ASMEVIII_Div1:
                            {
                                // The shell factors use the shell hub length L with g0/g1, and
                                // they give F_Shell, V_Shell and f_Shell for the local stress
                                // formulas.
                                bool RetStatus = FCalc.CalcFVf_Div1(true, false, false, L, ho_Shell, g0, g1, ref F_Shell, ref V_Shell, ref f_Shell, CodeYear);
                                if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                            }
                            break;
                        case DesignCode.ASMEVIII_Div2:
                            {
                                bool RetStatus = FCalc.CalcFVf_Div2(true, false, false, L, ho_Shell, g0, g1, ref F_Shell, ref V_Shell, ref f_Shell, CodeYear);
                                if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                            }
                            break;
                        default:
                            {
                                calc.Result.Exceptions.Add(new Exception("Invalid Design Code")); return false;
                            }
                    }
                    {
                        // Ss comes from the integral branch. On the non-integral path it is 0, so
                        // ST is computed without a radial-stress term.
                        bool RetStatus = FCalc.CalcTangentialStress_ST(true, t, Y, MoShell, Bn, Z, Ss, ref ST, CodeYear);
                        if (!GetSetExcept(RetStatus, FCalc.Result)) { return false; }
                    }

                    //Calculation for stresses due to internal pressure
                    if (IntegralNozzle)
                    {
                        // EThetaStar depends on SR on the integral path and on ST otherwise, so
                        // the stress calls above must come first.
                        if (!EThetaStarCalcInteg(g0_Nozzle, g1_Nozzle, h, FacV_Nozzle, Facf_Nozzle, ho_Nozzle, SR, ref EThetaStar, CodeYear)) { return false; }
                    }
                    else
                    {
                        if (!EThetaStarCalc(t, Bn, ST, ref EThetaStar, CodeYear)) { return false; }
                    }

                    //MH for the main shell
                    if (!CalcMomentMH(EThetaStar, E, g0, ho_Shell, V_Shell, MoShell, F_Shell, t, ref MHShell, CodeYear)) { return false; }

                    //X1 for the main shell
                    if (!CalcX1(MoShell, MHShell, F_Shell, t, ho_Shell, ref x1, CodeYear)) { return false; }

                    //Local Stresses (due to internal pressure)
                    //Long hub stress for the main shell
                    if (!CalcLongHubStress(x1, EThetaStar, V_Shell, f_Shell, B1, g0, g1, ho_Shell, ref SHS, CodeYear)) { return false; }
                    //Radial stress for the main shell
                    if (!CalcRadialStress(F_Shell, B1, ho_Shell, t, MHShell, ref SRS, CodeYear)) { return false; }
                    //Tangential stress for the main shell
                    if (!CalcTangentialStress(x1, EThetaStar, F_Shell, B1, ho_Shell, t, MHShell, Z, ref STS, CodeYear)) { return false; }
                    //Tangential stress for the nozzle
                    if (!CalcTangentialStressNozzle(x1, F_Shell, B1, ho_Shell, t, MHShell, Y1, ST, ref STO, CodeYear)) { return false; }

                    //For nozzle
                    SHO = SR * x1;
                    // The nozzle longitudinal and radial stresses are the FCalc stresses scaled by
                    // x1. They are 0 whenever there is no integral nozzle, because SR and Ss are
                    // then 0.
                    SRO = Ss * x1;
                }

                //Check all the possibilities
                if (!CheckStresses(SHS, SRS, STS, SHO, SRO, STO, AllowS, CodeYear)) { return false; }

                // Success means every step completed. It does not mean every load case passed:
                // failed cases show up only as LoadCase{i}-Pass = false entries.
                calc.Result.IsSuccess = true;
                calc.Result.Resultset.Add("B1_Shell", E);
                calc.Result.Resultset.Add("B1_Nozzle", h);
                calc.Result.Resultset.Add("Factor_d", Factor_d);
                calc.Result.Resultset.Add("Factor_e", F_Nozzle);
                calc.Result.Resultset.Add("FactorL", FactorL);
                calc.Result.Resultset.Add("FactorK", K);
                calc.Result.Resultset.Add("FactorT", T);
                calc.Result.Resultset.Add("FactorY", Y);
                calc.Result.Resultset.Add("FactorU", U);
                calc.Result.Resultset.Add("FactorZ", Z);
                calc.Result.Resultset.Add("FactorZ1", Y1);
                calc.Result.Resultset.Add("FactorX1", x1);
                calc.Result.Resultset.Add("ho_Nozzle", ho_Nozzle);
                calc.Result.Resultset.Add("ho_Shell", ho_Shell);
                calc.Result.Resultset.Add("FactorF_Shell", F_Shell);
                calc.Result.Resultset.Add("FactorV_Shell", V_Shell);
                calc.Result.Resultset.Add("Factorf_Shell", f_Shell);
                calc.Result.Resultset.Add("FactorF_Nozzle", FacF_Nozzle);
                calc.Result.Resultset.Add("FactorV_Nozzle", FacV_Nozzle);
                calc.Result.Resultset.Add("Factorf_Nozzle", Facf_Nozzle);


                calc.Result.Resultset.Add("DimensionR", R);
                calc.Result.Resultset.Add("MomentArmhT", MomentArmHT);
                calc.Result.Resultset.Add("MomentArmhD", MomentArmHD);
                calc.Result.Resultset.Add("ForceH", ForceH);
                calc.Result.Resultset.Add("ForceHT", ForceHT);
                calc.Result.Resultset.Add("ForceHD", ForceHD);
                calc.Result.Resultset.Add("MomentMo", MoShell);
                calc.Result.Resultset.Add("MomentMH", MHShell);
                calc.Result.Resultset.Add("EThetaStar", EThetaStar);
                calc.Result.Resultset.Add("StressSH", SR);
                calc.Result.Resultset.Add("StressSR", Ss);
                calc.Result.Resultset.Add("StressST", ST);
                calc.Result.Resultset.Add("StressSHO", SHO);
                calc.Result.Resultset.Add("StressSRO", SRO);
                calc.Result.Resultset.Add("StressSTO", STO);
                calc.Result.Resultset.Add("StressSHS", SHS);
                calc.Result.Resultset.Add("StressSRS", SRS);
                calc.Result.Resultset.Add("StressSTS", STS);
            }
            catch (Exception e)
            {
                // Catches the cast errors from optional inputs and any throw from FCalc, and
                // records them instead of passing them on.
                calc.Result.Exceptions.Add(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Entry point. It returns true only when validation and the full calculation both succeed,
        /// and the details are left in calc.Result. calc must not be null: the catch handler itself
        /// uses calc.Result.
        /// </summary>
        public bool RunCalculation()
        {
            // The license check runs before validation on every run, not only at construction.
            ValidateLicensing();
            {
                try
                {
                    if (!ValidateInput())
                    {
                        //validate inputs
                        return false;
                    }
                    if (!CalcPopulateData())
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    // A second safety net around steps that already catch internally. It mainly
                    // covers exceptions from the license check inside those steps.
                    calc.Result.Exceptions.Add(e);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Checks in a fixed order. If FCalc reported exceptions, the step fails whatever ret says.
        /// Otherwise, warnings are moved over and ret is returned as is, so a false ret with
        /// warnings fails without adding an exception. A false ret with neither exceptions nor
        /// warnings adds the generic exception from SetExcept.
        /// </summary>
        protected bool GetSetExcept(bool ret, MiriVia.Model.Calculation.CalculationResult Result)
        {
            if (Result.Exceptions.Count > 0)
            {
                // Assigns FCalc's list in place of calc's own exception list instead of appending
                // to it; the warnings branch does the same.
                calc.Result.Exceptions = Result.Exceptions;
                return false;
            }
            else if (Result.Warnings.Count > 0) { calc.Result.Warnings = Result.Warnings; return ret; }
            else if (ret == false) { return SetExcept(); }
            else { return ret; }
        }

        /// <summary>
        /// Adds one fixed-message exception and returns false, so callers can write return
        /// SetExcept() for any unexpected or non-finite result.
        /// </summary>
        protected bool SetExcept()
        {
            calc.Result.Exceptions.Add(new Exception("Report to TORVIDEX-Minevex")); return false;
        }

        /// <summary>
        /// Writes LoadCaseQty and, for each of ten cases, its stress, allowable and pass flag. It
        /// returns true whether or not any case failed, so callers must read the flags. AllowS is
        /// positive after validation, so the ratio never divides by zero.
        /// </summary>
        protected bool CheckStresses(double SHS, double SRS, double STS, double SHO, double SRO, double STO, double AllowS, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021:
                            {
                                // For Year_2021 no load case is written and the whole calculation
                                // fails.
                                return SetExcept();
                            }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                int LoopNos = 10;
                                int i;
                                calc.Result.Resultset.Add("LoadCaseQty", LoopNos);
                                double Stress, Allow;

                                for (i = 0; i < LoopNos; i++)
                                {
                                    Allow = AllowS;
                                    switch (i)
                                    {
                                        // The two longitudinal hub stresses (cases 0 and 5) get
                                        // 1.5 times the allowable. The other cases use the
                                        // allowable as given, including the averages in cases 3,
                                        // 4, 8 and 9. For example, AllowS = 20000 and SHS = 25000
                                        // give 25000/30000 ≈ 0.83, so case 0 passes.
                                        case 0: Stress = SHS; Allow *= 1.5; break;
                                        case 1: Stress = SRS; break;
                                        case 2: Stress = STS; break;
                                        case 3: Stress = (SHS + SRS) / 2; break;
                                        case 4: Stress = (SHS + STS) / 2; break;
                                        case 5: Stress = SHO; Allow *= 1.5; break;
                                        case 6: Stress = SRO; break;
                                        case 7: Stress = STO; break;
                                        case 8: Stress = (SHO + SRO) / 2; break;
                                        case 9:
                                        default: Stress = (SHO + STO) / 2; break;
                                    }

                                    calc.Result.Resultset.Add("LoadCase" + i + "-Stress", Stress);
                                    calc.Result.Resultset.Add("LoadCase" + i + "-Allowable", Allow);
                                    // A ratio of exactly 1 passes. Pass is decided by the
                                    // stress's magnitude, so a compressive stress is checked too.
                                    if (Math.Abs(Stress) / Allow > 1)
                                    { calc.Result.Resultset.Add("LoadCase" + i + "-Pass", false); }
                                    else { calc.Result.Resultset.Add("LoadCase" + i + "-Pass", true); }
                                }

                                break;
                            }
                    }
                }
                catch (Exception e)
                {
                    calc.Result.Exceptions.Add(e);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Each term on the bottom line of the formula needs nonzero g0, B1, h0 and Mo; a result
        /// that is infinite or NaN turns into the generic exception. Here B1 is the value E from
        /// CalcPopulateData, not the input ShellID_Bs.
        /// </summary>
        protected bool CalcMomentMH(double EThetaStar, double B1, double g0, double h0, double V, double Mo, double F, double t, ref double MH, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                MH = EThetaStar / (1.74 * h0 * V / (g0 * g0 * g0 * B1) + EThetaStar / Mo * (1 + F * t / h0));
                                if (MH == Double.PositiveInfinity || MH == Double.NegativeInfinity || Double.IsNaN(MH)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

        protected bool CalcX1(double Mo, double MH, double F, double t, double ho, ref double X1, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                // X1 is the share of Mo left after removing MH times (1 + F·t/ho).
                                // For example, Mo = 6200, MH = 1000 and F·t/ho = 0.5 give (6200 −
                                // 1500)/6200 ≈ 0.758. X1 then scales every local stress.
                                X1 = ((Mo - MH * (1 + F * t / ho)) / Mo);
                                if (X1 == Double.PositiveInfinity || X1 == Double.NegativeInfinity || Double.IsNaN(X1)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

        protected bool CalcTangentialStressNozzle(double X1, double F, double Bs, double ho, double t, double MH, double Z1, double ST, ref double STO, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                // The nozzle tangential stress is ST scaled by X1, plus the
                                // bending term 0.64·F·Z1·MH/(Bs·ho·t). The caller passes Y1 as Z1.
                                double Value_1 = X1 * ST;
                                double Value_2 = 0.64 * F * Z1 * MH / (Bs * ho * t);
                                STO = Value_1 + Value_2;
                                if (STO == Double.PositiveInfinity || STO == Double.NegativeInfinity || Double.IsNaN(STO)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

        protected bool CalcTangentialStress(double X1, double EThetaStar, double F, double Bs, double ho, double t, double MH, double Z, ref double STS, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                // Three terms: X1·E*·t/Bs, minus 0.57·(1 + F·t/ho)·MH/(Bs·t²),
                                // plus 0.64·F·Z·MH/(Bs·ho·t). The result can be negative, which is
                                // why CheckStresses compares magnitudes.
                                double Value_1 = X1 * EThetaStar * t / Bs;
                                double Value_2 = 0.57 * (1 + F * t / ho) * MH / (Bs * t * t);
                                double Value_3 = 0.64 * F * Z * MH / (Bs * ho * t);

                                STS = Value_1 - Value_2 + Value_3;
                                if (STS == Double.PositiveInfinity || STS == Double.NegativeInfinity || Double.IsNaN(STS)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

        protected bool CalcLongHubStress(double X1, double EThetaStar, double V, double f, double Bs, double g0, double g1, double ho, ref double SHS, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                // The hub ratio g1/g0 is at least 1 after the hub checks, and the
                                // stress falls with its square. For example, g1/g0 = 1.5 divides
                                // the result by 2.25.
                                double Value_1 = g1 / g0;
                                SHS = X1 * EThetaStar * (1.1 * ho * f / (Value_1 * Value_1 * Bs * V));
                                if (SHS == Double.PositiveInfinity || SHS == Double.NegativeInfinity || Double.IsNaN(SHS)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

        protected bool CalcRadialStress(double F, double Bs, double ho, double t, double MH, ref double SRS, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                // The radial stress is 0.64·F·MH/(Bs·ho·t) plus 1.91·MH·(1 +
                                // F·t/ho)/(Bs·t²). It depends only on MH and geometry, not on X1.
                                double Value_1 = ((1.91) * MH * (1 + (F * t / ho)) / (Bs * t * t));
                                SRS = ((0.64) * (F) * (MH) / (Bs * ho * t)) + Value_1;
                                if (SRS == Double.PositiveInfinity || SRS == Double.NegativeInfinity || Double.IsNaN(SRS)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

        protected bool EThetaStarCalc(double t, double Bn, double Stress_ST, ref double EThetaStar, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                // The non-integral form: Bn/t times the given tangential stress.
                                // For example, Bn = 20, t = 2 and ST = 100 give 1000.
                                EThetaStar = Bn / t * Stress_ST;
                                if (EThetaStar == Double.PositiveInfinity || EThetaStar == Double.NegativeInfinity || Double.IsNaN(EThetaStar)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

        protected bool EThetaStarCalcInteg(double g0, double g1, double B1, double FacV, double Facf, double ho, double Stress_SH, ref double EThetaStar, ASMECodeYear CodeYear)
        {
            ValidateLicensing();
            {
                try
                {
                    switch (CodeYear)
                    {
                        case ASMECodeYear.Year_2021: { return SetExcept(); }
                        case ASMECodeYear.Year_2023:
                        default:
                            {
                                // The integral form: 0.91·(g1/g0)²·B1·V/(f·ho) times the given hub
                                // stress. A zero f or ho makes the result non-finite, which is
                                // turned into the generic exception.
                                double Value_1 = (g1 / g0);
                                EThetaStar = (0.91) * Value_1 * Value_1 * (B1) * (FacV) / ((Facf) * (ho)) * (Stress_SH);
                                if (EThetaStar == Double.PositiveInfinity || EThetaStar == Double.NegativeInfinity || Double.IsNaN(EThetaStar)) { return SetExcept(); }
                                break;
                            }
                    }
                }
                catch (Exception e)
                { calc.Result.Exceptions.Add(e); return false; }
                return true;
            }
        }

    }
}
