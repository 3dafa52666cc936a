/*
 * Runs one LineAx line-element analysis and turns its per-component stresses into named results.
 * RunCalculation chains four private steps, and each one stops the chain by adding an exception to
 * calc.Result.Exceptions and returning false. ValidateInput checks nine required InputSet entries.
 * PopulateLineAxDllDataMembers copies inputs into the solver object FSE according to RunOption.
 * RunLineAxDllCalculation runs the batch and sorts the solver's messages, and
 * PopulateCalculationRootResults writes stresses and stiffness into calc.Result.Resultset. FSE is
 * created once in the constructor and reused by every run, while calc and RunOption are read
 * afresh each run.
 */
using MiriVia.Model;
using LineAxLib;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace MiriVia.Business_Logic_Layer
{
    /// <summary>
    /// Runs one line-element analysis through the LineAx COM solver. The licence is checked at
    /// construction and again on every run. calc is given to the constructor (or assigned before
    /// RunCalculation), because every step reads calc.InputSet and writes into calc.Result.
    /// </summary>
    public class LineElementCalc : ICalculationInterface
    {
        #region PublicDataMembers

        /// <summary>
        /// Public and writable, so a caller may swap in another root between runs; a COM creation
        /// failure recorded by the constructor stays in the root that was current at that time.
        /// </summary>
        public Calculation_Root calc;
        /// <summary>
        /// Read by PopulateLineAxDllDataMembers to choose which inputs reach the solver and by
        /// PopulateCalculationRootResults to work out the SCL count, so both steps see the same
        /// value within one run.
        /// </summary>
        public LineElementOptions RunOption;
        #endregion PublicDataMembers

        #region PrivateDataMembers

        /// <summary>
        /// The field initialiser runs before the constructor body, so the license object already
        /// exists when the constructor calls ValidateLicensing.
        /// </summary>
        private readonly TORVIDEX_License license = new TORVIDEX_License();   //Private member for licensing object.
        
        /// <summary>
        /// Assigned only in the constructor; if creation there fails it stays null, and the first
        /// member access in PopulateLineAxDllDataMembers then throws inside that method's try, so
        /// the run ends with the error recorded before the solver is called.
        /// </summary>
        private readonly LineAxLib.ISimple3 FSE;

        #endregion PrivateDataMembers

        #region Constructor and Destructor

        /// <summary>
        /// The licence check sits outside the try below, so any exception it throws leaves the
        /// constructor instead of being recorded in calc.
        /// </summary>
        public LineElementCalc(LineElementOptions opt, Calculation_Root calc = null)
        {
            this.RunOption = opt;
            // A null calc is replaced with a fresh root so the catch below and every later step
            // have a root to write into.
            this.calc = calc ?? new Calculation_Root();
            this.ValidateLicensing();

            // If neither lookup yields a type, CreateInstance receives null and throws; that, a
            // failed cast or a COM error is caught below.
            try
            {
                //Create the Simple - FSE-capable line-as-method
                Type tMyType = Marshal.GetTypeFromCLSID(new Guid("E7A8CDAF-9A5B-4385-A207-6C9A31FF5D9A"));
                // Without COM (no class comes back), the class of this assembly carrying that CLSID.
                tMyType = tMyType ?? Array.Find(typeof(LineElementCalc).Assembly.GetTypes(), t => t.IsClass && t.GUID == new Guid("E7A8CDAF-9A5B-4385-A207-6C9A31FF5D9A"));

                // The created object must cast to the Simple3 class to be stored as ISimple3; an
                // object of any other class throws InvalidCastException here.
                FSE = (LineAxLib.Simple3)(System.Activator.CreateInstance(tMyType));
            }
            catch (Exception e)
            {
                // The error is recorded but not rethrown, so construction completes with FSE null
                // and the caller sees the failure only through calc.Result.Exceptions and a false
                // from RunCalculation.
                this.calc.Result.Exceptions.Add(e);
            }

        }
        #endregion Constructor and Destructor

        #region Licensing

        /// <summary>
        /// Protected and virtual, so a derived class can replace the check; it runs once at
        /// construction and again at the start of each RunCalculation.
        /// </summary>
        protected virtual void ValidateLicensing()  //Method to check for valid licensing.
        {
            license.CheckMiriViaLicense();
        }

        #endregion Licensing


        #region PrivateMethods

        /// <summary>
        /// Validate the input set
        /// </summary>
        /// <returns></returns>
        private bool ValidateInput()
        {
            // A key passes only if it is present, non-null and holds a boxed int: the runtime type
            // name must be exactly Int32, so a long, a short or a string such as "3" fails even
            // when it could be converted.
            if (!calc.InputSet.ContainsKey("ParentProcessId") || calc.InputSet["ParentProcessId"] == null || calc.InputSet["ParentProcessId"].GetType().Name != "Int32")
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: ParentProcessId"));
                // The first failing key ends validation, so at most one message is added per run,
                // and its text says Missing even when the value is present but of the wrong type.
                return false;
            }
            if (!calc.InputSet.ContainsKey("ASMEVersion") || calc.InputSet["ASMEVersion"] == null || calc.InputSet["ASMEVersion"].GetType().Name != "Int32")
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: ASMEVersion"));
                return false;
            }
            if (!calc.InputSet.ContainsKey("CalcVersion") || calc.InputSet["CalcVersion"] == null || calc.InputSet["CalcVersion"].GetType().Name != "Int32")
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: CalcVersion"));
                return false;
            }
            if (!calc.InputSet.ContainsKey("ISymmetric") || calc.InputSet["ISymmetric"] == null || calc.InputSet["ISymmetric"].GetType().Name != "Int32")
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: ISymmetric"));
                return false;
            }
            // Double checks also require a value above zero; the cast runs only after the
            // type-name test passes, through short-circuit evaluation, so it cannot throw. A boxed
            // int such as 1 fails the type test, and 0.0 or -0.3 fails the range test.
            if (!calc.InputSet.ContainsKey("Poissons") || calc.InputSet["Poissons"] == null || calc.InputSet["Poissons"].GetType().Name != "Double" || (double)calc.InputSet["Poissons"] <= 0)
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: Poissons"));
                return false;
            }
            if (!calc.InputSet.ContainsKey("Emod") || calc.InputSet["Emod"] == null || calc.InputSet["Emod"].GetType().Name != "Double" || (double)calc.InputSet["Emod"] <= 0)
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: Emod"));
                return false;
            }
            if (!calc.InputSet.ContainsKey("ShellId") || calc.InputSet["ShellId"] == null || calc.InputSet["ShellId"].GetType().Name != "Double" || (double)calc.InputSet["ShellId"] <= 0)
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: ShellId"));
                return false;
            }
            if (!calc.InputSet.ContainsKey("ThicknessTe") || calc.InputSet["ThicknessTe"] == null || calc.InputSet["ThicknessTe"].GetType().Name != "Double" || (double)calc.InputSet["ThicknessTe"] <= 0)
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: ThicknessTe"));
                return false;
            }
            if (!calc.InputSet.ContainsKey("InsideDiameter") || calc.InputSet["InsideDiameter"] == null || calc.InputSet["InsideDiameter"].GetType().Name != "Double" || (double)calc.InputSet["InsideDiameter"] <= 0)
            {
                //exception
                calc.Result.Exceptions.Add(new Exception("LineElementCalc Validate Input Failed: Missing: InsideDiameter"));
                return false;
            }

            // All nine required keys passed; the other keys read later, such as ShellThk or the
            // pressures, are not checked here.
            return true;
        }

        /// <summary>
        /// Populate the LineAx dll data members
        /// </summary>
        /// <returns></returns>
        private bool PopulateLineAxDllDataMembers() //Method to populate company DLL data members from the calc root as needed
        {
            // Keys outside ValidateInput's nine are only tested with ContainsKey: an absent key
            // gives 0, but a present null or a value boxed as another type (for example an int 5
            // under LengthFa) throws on unboxing, and the catch below records it.
            try
            {
                //populate shared inputs
                FSE.m_ParentProcessId = this.calc.InputSet.ContainsKey("ParentProcessId") ? (int)this.calc.InputSet["ParentProcessId"] : 0;
                FSE.m_ASMEVersion = this.calc.InputSet.ContainsKey("ASMEVersion") ? (int)this.calc.InputSet["ASMEVersion"] : 0;
                FSE.m_CalcVersion = this.calc.InputSet.ContainsKey("CalcVersion")? (int)this.calc.InputSet["CalcVersion"] :0;
                FSE.m_ISymmetric = this.calc.InputSet.ContainsKey("ISymmetric") ? (int)this.calc.InputSet["ISymmetric"] : 0;

                FSE.m_Ts           = this.calc.InputSet.ContainsKey("ShellThk") ? (double)this.calc.InputSet["ShellThk"] : 0;
                FSE.m_G            = this.calc.InputSet.ContainsKey("ShellId")? (double)this.calc.InputSet["ShellId"]:0;
                FSE.m_Fa           = this.calc.InputSet.ContainsKey("LengthFa")? (double)this.calc.InputSet["LengthFa"]:0;
                FSE.m_Fb           = this.calc.InputSet.ContainsKey("LengthFb")? (double)this.calc.InputSet["LengthFb"]:0;
                FSE.m_Li           = this.calc.InputSet.ContainsKey("LengthLi")? (double)this.calc.InputSet["LengthLi"]:0;
                FSE.m_Lo           = this.calc.InputSet.ContainsKey("LengthLo")? (double)this.calc.InputSet["LengthLo"]:0;
                FSE.m_Ra           = this.calc.InputSet.ContainsKey("RadiusRa")? (double)this.calc.InputSet["RadiusRa"]:0;
                FSE.m_Rb           = this.calc.InputSet.ContainsKey("RadiusRb")? (double)this.calc.InputSet["RadiusRb"]:0;
                FSE.m_Tox          = this.calc.InputSet.ContainsKey("ThicknessTo")? (double)this.calc.InputSet["ThicknessTo"]:0;
                FSE.m_Te           = this.calc.InputSet.ContainsKey("ThicknessTe") ? (double)this.calc.InputSet["ThicknessTe"] : 0;
                FSE.m_ID           = this.calc.InputSet.ContainsKey("InsideDiameter")? (double)this.calc.InputSet["InsideDiameter"]:0;
                FSE.m_Emod         = this.calc.InputSet.ContainsKey("Emod")? (double)this.calc.InputSet["Emod"]:0;
                FSE.m_Pois         = this.calc.InputSet.ContainsKey("Poissons")? (double)this.calc.InputSet["Poissons"]:0;
                FSE.m_Corrosion    = this.calc.InputSet.ContainsKey("Corrosion")? (double)this.calc.InputSet["Corrosion"]:0;

                // Each case sets the solver's run option and only the loads that option uses;
                // solver fields that a case does not assign are not reset here.
                switch (RunOption)
                {
                    case LineElementOptions.ASMEUHX:

                        FSE.m_RunOption     = RUNOPTION.ASMEUHX;
                        FSE.m_Pres_Shellside_MaximumDes  = this.calc.InputSet.ContainsKey("ShellsideDesMaxPres")? (double)this.calc.InputSet["ShellsideDesMaxPres"]:0;
                        // For ASMEUHX only the shell-side design maximum pressure must be
                        // positive. For example, a missing key gives 0, adds "Invalid:
                        // ShellsideDesMaxPres" and returns false; the minimum and operating
                        // pressures and all displacements may be zero or negative.
                        if (FSE.m_Pres_Shellside_MaximumDes <= 0) { this.calc.Result.Exceptions.Add(new Exception("Invalid: ShellsideDesMaxPres")); return false; }
                        FSE.m_Pres_Shellside_MinimumDes  = this.calc.InputSet.ContainsKey("ShellsideDesMinPres")? (double)this.calc.InputSet["ShellsideDesMinPres"]:0;
                        FSE.m_Pres_Shellside             = this.calc.InputSet.ContainsKey("ShellsideOpeMaxPres")? (double)this.calc.InputSet["ShellsideOpeMaxPres"]:0;
                        FSE.m_Pres_ShellsideMinimumOpe   = this.calc.InputSet.ContainsKey("ShellsideOpeMinPres")? (double)this.calc.InputSet["ShellsideOpeMinPres"]:0;
                        FSE.m_Disp_P_Shellside_MaximumDes= this.calc.InputSet.ContainsKey("ShellsideDesMaxDisp")? (double)this.calc.InputSet["ShellsideDesMaxDisp"]:0;
                        FSE.m_Disp_P_Shellside_MinimumDes= this.calc.InputSet.ContainsKey("ShellsideDesMinDisp")? (double)this.calc.InputSet["ShellsideDesMinDisp"]:0;
                        FSE.m_Disp_P_Shellside           = this.calc.InputSet.ContainsKey("ShellsideOpeMaxDisp")? (double)this.calc.InputSet["ShellsideOpeMaxDisp"]:0;
                        FSE.m_Disp_P_Shellside_MinimumOpe= this.calc.InputSet.ContainsKey("ShellsideOpeMinDisp")? (double)this.calc.InputSet["ShellsideOpeMinDisp"]:0;
                        FSE.m_Disp_P_Tubeside_MaximumDes = this.calc.InputSet.ContainsKey("TubesideDesMaxDisp")? (double)this.calc.InputSet["TubesideDesMaxDisp"]:0; 
                        FSE.m_Disp_P_Tubeside_MinimumDes = this.calc.InputSet.ContainsKey("TubesideDesMinDisp")? (double)this.calc.InputSet["TubesideDesMinDisp"]:0; 
                        FSE.m_Disp_P_Tubeside            = this.calc.InputSet.ContainsKey("TubesideOpeMaxDisp")? (double)this.calc.InputSet["TubesideOpeMaxDisp"]:0; 
                        FSE.m_Disp_P_Tubeside_MinimumOpe = this.calc.InputSet.ContainsKey("TubesideOpeMinDisp")? (double)this.calc.InputSet["TubesideOpeMinDisp"]:0; 
                        FSE.m_Disp_T                     = this.calc.InputSet.ContainsKey("ThermalDisplacement")? (double)this.calc.InputSet["ThermalDisplacement"]:0;
                        break;
                    case LineElementOptions.ShellsidePressureOnly:

                        FSE.m_RunOption = RUNOPTION.ShellsidePressureOnly;
                        // Here the design maximum pressure and displacement keys feed the solver's
                        // plain shell-side fields, which under ASMEUHX take the operating maximum
                        // keys instead.
                        FSE.m_Pres_Shellside   = this.calc.InputSet.ContainsKey("ShellsideDesMaxPres")? (double)this.calc.InputSet["ShellsideDesMaxPres"]:0;
                        if (FSE.m_Pres_Shellside <= 0) { this.calc.Result.Exceptions.Add(new Exception("Invalid: ShellsideDesMaxPres")); return false; }
                        FSE.m_Disp_P_Shellside = this.calc.InputSet.ContainsKey("ShellsideDesMaxDisp")? (double)this.calc.InputSet["ShellsideDesMaxDisp"]:0; 
                        break;
                    case LineElementOptions.StiffnessOnly:

                        // No loads are set, and PopulateCalculationRootResults later skips the
                        // stress loop for this option.
                        FSE.m_RunOption = RUNOPTION.StiffnessOnly;
                        break;
                    case LineElementOptions.ThermalDisplacementsOnly:

                        FSE.m_RunOption = RUNOPTION.ThermalDisplacementsOnly;
                        FSE.m_Disp_T   = this.calc.InputSet.ContainsKey("ThermalDisplacement")? (double)this.calc.InputSet["ThermalDisplacement"]:0;
                        // The thermal displacement must be above zero here, so a negative value
                        // that ASMEUHX accepts is rejected for this option.
                        if (FSE.m_Disp_T <= 0) { this.calc.Result.Exceptions.Add(new Exception("Invalid: ThermalDisplacement")); return false; }
                        break;
                    case LineElementOptions.TubesidePressureOnly:

                        FSE.m_RunOption = RUNOPTION.TubesidePressureOnly;
                        // This option sets no tubeside pressure and checks none of the four
                        // displacements, so missing keys pass zeros to the solver.
                        FSE.m_Disp_P_Tubeside_MaximumDes = this.calc.InputSet.ContainsKey("TubesideDesMaxDisp")? (double)this.calc.InputSet["TubesideDesMaxDisp"]:0;  
                        FSE.m_Disp_P_Tubeside_MinimumDes = this.calc.InputSet.ContainsKey("TubesideDesMinDisp")? (double)this.calc.InputSet["TubesideDesMinDisp"]:0; 
                        FSE.m_Disp_P_Tubeside            = this.calc.InputSet.ContainsKey("TubesideOpeMaxDisp")? (double)this.calc.InputSet["TubesideOpeMaxDisp"]:0; 
                        FSE.m_Disp_P_Tubeside_MinimumOpe = this.calc.InputSet.ContainsKey("TubesideOpeMinDisp")? (double)this.calc.InputSet["TubesideOpeMinDisp"]:0; 
                        break;
                    // Reached by UNKNOWN (-1) and by any int cast to LineElementOptions outside 0
                    // to 4.
                    default:
                        this.calc.Result.Exceptions.Add(new Exception("Calculation type not currently supported"));
                        return false;
                }
            }
            catch (System.Exception e)
            {
                // Unboxing failures and errors thrown by the COM property setters land here,
                // ending the run before the solver is called.
                calc.Result.Exceptions.Add(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Run the LineAx Dll Calculation
        /// </summary>
        /// <returns></returns>
        private bool RunLineAxDllCalculation() //Method to call the company DLL. Specific to the company DLL.
        {
            // A zero return hands the decision to GetErrorMessages, which can still fail the run
            // when no components came back.
            if (this.FSE.CalculateBatch() == 0) //no errors
            {
                return GetErrorMessages();
            }
            else if (this.FSE.GetErrorsCount() != 0)
            {
                // On a non-zero return only the first message is recorded (indices are 1-based);
                // if the solver reports no messages, the run fails with nothing added to
                // Exceptions.
                this.calc.Result.Exceptions.Add(new Exception(this.FSE.GetErrorDescription(1)));          
            }

            return false;
        }

        /// <summary>
        /// Get the error messages from the FSE dll after the run
        /// </summary>
        private bool GetErrorMessages()
        {
            // The count is read once, and messages are then visited by 1-based index up to it.
            int ErrorCount = this.FSE.GetErrorsCount();
            // process error messages
            if(this.FSE.GetComponentCount() > 0)
            {
                // With at least one component the run counts as done: only Warning entries are
                // copied, to Warnings, and Error and Unknown entries are dropped. For example,
                // messages Warning, Error and Unknown with 8 components add one warning and return
                // true.
                for (int i = 1; i <= ErrorCount; i++)
                {
                    if (this.FSE.GetErrorSeverity(i) == ERRORSEVERITY.ErrorSeverityWarning)
                    {
                        this.calc.Result.Warnings.Add(new Exception(this.FSE.GetErrorDescription(i)));
                    }
                }
            }
            else
            {
                // With no components only Error entries are copied, to Exceptions, before the run
                // is marked failed; Warning and Unknown entries are skipped.
                for (int i = 1; i <= ErrorCount; i++)
                {
                    if (this.FSE.GetErrorSeverity(i) == ERRORSEVERITY.ErrorSeverityError)
                    {
                        this.calc.Result.Exceptions.Add(new Exception(this.FSE.GetErrorDescription(i)));
                    }
                }
                this.calc.Result.IsSuccess = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Place the results into the calc root
        /// </summary>
        /// <returns></returns>
        private bool PopulateCalculationRootResults() //Method to populate the calc root as needed to return results
        {
            int ScidLoadCaseCount;
            int SCLQty;
            int CurrentSCL = 0;
            int CurrentLoadCase = 0;

            // Each solver component is one load case at one SCL; the count is at least 1 here,
            // because GetErrorMessages would otherwise have failed the run.
            ScidLoadCaseCount = this.FSE.GetComponentCount();
            //get number of SCLs first
            switch (RunOption)
            {
                case LineElementOptions.ASMEUHX: //run and get ALL load cases - so ScidLoadCaseCount/8 for actual loadcases
                    // Integer division: 24 components give 3 SCLs, while fewer than 8 give 0, and
                    // then CurrentSCL never moves off 0 in the loop below.
                    SCLQty = (int)ScidLoadCaseCount / 8;
                    break;
                case LineElementOptions.ShellsidePressureOnly: //Just 1
                case LineElementOptions.ThermalDisplacementsOnly: //Just 1
                case LineElementOptions.TubesidePressureOnly: //Just 1
                    // These options treat each component as its own SCL, so CurrentSCL runs 0, 1,
                    // 2 and so on, wrapping only after the last component.
                    SCLQty = ScidLoadCaseCount;
                    break;
                default:
                    // Reached by StiffnessOnly, whose SCL count is never used because the stress
                    // loop is skipped.
                    SCLQty = ScidLoadCaseCount;
                    break;
            }
            if (RunOption != LineElementOptions.StiffnessOnly)
            {
                // The SCL index comes from position alone, cycling from 0 to SCLQty-1, so the keys
                // line up only if components arrive SCL by SCL within each load case. With SCLQty
                // 3, components 1 to 6 get SCL 0,1,2,0,1,2, while their load cases come from
                // GetComponentLoadCaseID.
                for (int i = 1; i <= ScidLoadCaseCount; i++)
                {
                    // Solver load case ids are shifted down by one, so id 1 becomes LoadCase0 in
                    // the keys.
                    CurrentLoadCase = this.FSE.GetComponentLoadCaseID(i) - 1; //count load cases from 0
                    if (CurrentLoadCase == 0)
                        calc.Result.Resultset.Add("SCLName" + CurrentSCL.ToString(), this.FSE.GetComponentDescription(i));
                    // Four stresses per component, keyed like "LoadCase2-SCL1-M_SE" for load case
                    // id 3 at the second SCL.
                    calc.Result.Resultset.Add("LoadCase" + CurrentLoadCase.ToString() + "-SCL" + CurrentSCL.ToString() + "-M_SE",  this.FSE.GetComponentStressMaxMembraneSE(i));
                    calc.Result.Resultset.Add("LoadCase" + CurrentLoadCase.ToString() + "-SCL" + CurrentSCL.ToString() + "-MB_SE", this.FSE.GetComponentStressMembranePlusBendingSE(i));
                    calc.Result.Resultset.Add("LoadCase" + CurrentLoadCase.ToString() + "-SCL" + CurrentSCL.ToString() + "-M",   this.FSE.GetComponentStressMaxMembrane(i));
                    calc.Result.Resultset.Add("LoadCase" + CurrentLoadCase.ToString() + "-SCL" + CurrentSCL.ToString() + "-MB",  this.FSE.GetComponentStressMembranePlusBending(i));
                    //keep track of SCL
                    if (CurrentSCL < SCLQty - 1)
                        CurrentSCL++;
                    else
                        CurrentSCL = 0;
                }
                // LoadCaseQty is the last component's 0-based load case plus one, so it gives the
                // number of load cases only when the last component carries the highest id; for
                // example, a last id of 8 gives 8.
                calc.Result.Resultset.Add("LoadCaseQty", CurrentLoadCase + 1); //count load cases from 0
                calc.Result.Resultset.Add("SCLQty", SCLQty);

            }
            // Stiffness is stored for every option, and for StiffnessOnly it is the only result
            // added.
            calc.Result.Resultset.Add("Stiffness", this.FSE.m_Stiffness);
            // Success is set true only here; the failing branch of GetErrorMessages sets it false,
            // and other failures leave it unchanged.
            calc.Result.IsSuccess = true;
            return true;
        }

        /// <summary>
        /// Run the calculation
        /// </summary>
        /// <returns></returns>
        public bool RunCalculation()
        {
            // Checked before the try, so a licence exception reaches the caller instead of
            // calc.Result.Exceptions.
            ValidateLicensing(); //Check licensing

            try
            {
                // Order matters: populating relies on ValidateInput's type checks for the nine
                // required keys, the batch needs the populated solver, and the results read
                // components that only a successful batch produced.
                if (!ValidateInput())
                    return false;
                if (!PopulateLineAxDllDataMembers())
                    return false;
                if (!RunLineAxDllCalculation())
                    return false;
                if(!PopulateCalculationRootResults())
                    return false;
            }
            catch (System.Exception e)
            {
                // Catches whatever escapes the steps unhandled, notably COM exceptions from
                // CalculateBatch or the result getters.
                calc.Result.Exceptions.Add(e);
                return false;
            }

            // Reached only when all four steps returned true.
            return true;
        }
        #endregion PrivateMethods

    }
}
