// Stand-in for the LineAx solver (the maker's COM server, CLSID E7A8CDAF-9A5B-4385-A207-6C9A31FF5D9A,
// interface LineAxLib.ISimple3), which is outside code that can't be had here. It keeps every input
// set on it; CalculateBatch checks them and, for each load case of the run option and each stress
// classification line (SCL) of a flanged-and-flued joint, computes membrane and membrane-plus-bending
// stresses (stress intensity, and equivalent "SE" stress) and the axial stiffness with thin-shell
// formulas: two annular plates (beam strips, clamped-guided) between the shell and the outer cylinder.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LineAxLib
{
    [Guid("E7A8CDAF-9A5B-4385-A207-6C9A31FF5D9A")]
    internal class LineAxSolver : Simple3
    {
        public int m_ParentProcessId { private get; set; }
        public int m_ASMEVersion { get; set; }
        public int m_CalcVersion { get; set; }
        public int m_ISymmetric { get; set; }
        public double m_G { get; set; }
        public double m_Ra { get; set; }
        public double m_Rb { get; set; }
        public double m_ID { get; set; }
        public double m_Te { get; set; }
        public double m_Lo { get; set; }
        public double m_Li { get; set; }
        public double m_Emod { get; set; }
        public double m_Pois { get; set; }
        public double m_Tox { get; set; }
        public double m_Ts { get; set; }
        public double m_Fa { get; set; }
        public double m_Fb { get; set; }
        public double m_Disp_T { get; set; }
        public double m_Disp_P_Shellside { get; set; }
        public double m_Corrosion { get; set; }
        public double m_Pres_Shellside { get; set; }
        public double m_Stiffness { get; set; }
        public double m_Disp_P_Tubeside { get; set; }
        public RUNOPTION m_RunOption { get; set; }
        public double m_Pres_Shellside_MinimumDes { get; set; }
        public double m_Disp_P_Shellside_MinimumDes { get; set; }
        public double m_Pres_Shellside_MaximumDes { get; set; }
        public double m_Disp_P_Shellside_MaximumDes { get; set; }
        public double m_Disp_P_Tubeside_MinimumDes { get; set; }
        public double m_Disp_P_Tubeside_MaximumDes { get; set; }
        public double m_Pres_ShellsideMinimumOpe { get; set; }
        public double m_Disp_P_Shellside_MinimumOpe { get; set; }
        public double m_Disp_P_Tubeside_MinimumOpe { get; set; }

        private static readonly string[] SCLNames = { "Shell", "Inner knuckle", "Outer knuckle", "Outer cylinder" };
        private readonly List<(ERRORSEVERITY Severity, string Text)> messages = new List<(ERRORSEVERITY, string)>();
        // One component per SCL and load case: load case ID (from 1), SCL, M, MB, M_SE, MB_SE.
        private readonly List<(int LoadCase, int SCL, double M, double MB, double MSE, double MBSE)> components = new List<(int, int, double, double, double, double)>();

        public int CalculateBatch()
        {
            messages.Clear();
            components.Clear();
            double c = m_Corrosion, ts = m_Ts - c, te = m_Te - c, to = m_Tox - c;
            double a = m_G / 2 + m_Ts, b = m_ID / 2 + c, w = b - a - m_Ra - m_Rb;
            Check(m_Emod > 0, "Elastic modulus must be positive");
            Check(m_Pois > 0 && m_Pois < 0.5, "Poisson's ratio must lie between 0 and 0.5");
            Check(m_G > 0, "Shell inside diameter must be positive");
            Check(ts > 0, "Shell thickness less corrosion must be positive");
            Check(te > 0, "Joint thickness less corrosion must be positive");
            Check(to > 0, "Outer cylinder thickness less corrosion must be positive");
            Check(c >= 0 && m_Ra >= 0 && m_Rb >= 0 && m_Fa >= 0 && m_Fb >= 0 && m_Li >= 0 && m_Lo >= 0, "Lengths, radii and corrosion must not be negative");
            Check(w > 0, "Joint inside diameter leaves no flat flange between the knuckles");
            // Each load case is (shellside pressure, axial displacement of the joint).
            List<(double P, double D)> cases = new List<(double, double)>();
            switch (m_RunOption)
            {
                case RUNOPTION.ASMEUHX:
                    // Four design cases, then four operating cases, which add the thermal displacement.
                    cases.Add((m_Pres_Shellside_MaximumDes, m_Disp_P_Shellside_MaximumDes));
                    cases.Add((m_Pres_Shellside_MinimumDes, m_Disp_P_Shellside_MinimumDes));
                    cases.Add((0, m_Disp_P_Tubeside_MaximumDes));
                    cases.Add((0, m_Disp_P_Tubeside_MinimumDes));
                    cases.Add((m_Pres_Shellside, m_Disp_P_Shellside + m_Disp_T));
                    cases.Add((m_Pres_ShellsideMinimumOpe, m_Disp_P_Shellside_MinimumOpe + m_Disp_T));
                    cases.Add((0, m_Disp_P_Tubeside + m_Disp_T));
                    cases.Add((0, m_Disp_P_Tubeside_MinimumOpe + m_Disp_T));
                    break;
                case RUNOPTION.StiffnessOnly: cases.Add((0, 1)); break;   // unit displacement
                case RUNOPTION.ThermalDisplacementsOnly: cases.Add((0, m_Disp_T)); break;
                case RUNOPTION.ShellsidePressureOnly: cases.Add((m_Pres_Shellside, m_Disp_P_Shellside)); break;
                case RUNOPTION.TubesidePressureOnly:
                    // One case: the tubeside displacement of largest size.
                    double d = 0;
                    foreach (double x in new[] { m_Disp_P_Tubeside_MaximumDes, m_Disp_P_Tubeside_MinimumDes, m_Disp_P_Tubeside, m_Disp_P_Tubeside_MinimumOpe })
                        if (Math.Abs(x) > Math.Abs(d)) d = x;
                    cases.Add((0, d));
                    break;
                default: Check(false, "No run option set"); break;
            }
            if (messages.Count > 0)
                return messages.Count;
            if (w < 4 * te)
                messages.Add((ERRORSEVERITY.ErrorSeverityWarning, "Flat flange is short against its thickness: thin-plate results are approximate"));

            double E = m_Emod, nu = m_Pois, rs = m_G / 2 + c + ts / 2, ro = b + to / 2;
            double D = E * te * te * te / (12 * (1 - nu * nu));
            // One annular plate as a clamped-guided strip of span w at its mean radius, in series
            // with the straight flanges, the inner shell length Li and the outer cylinder Lo.
            double kPlate = 2 * Math.PI * (a + b) / 2 * 12 * D / (w * w * w);
            double compliance = 2 / kPlate + 2 * (m_Fa / (2 * Math.PI * a * te) + m_Fb / (2 * Math.PI * b * te)) / E
                + m_Lo / (E * 2 * Math.PI * ro * to) + m_Li / (E * 2 * Math.PI * rs * ts);
            m_Stiffness = 1 / compliance;
            double[] thk = { ts, te, te, to };
            for (int lc = 0; lc < cases.Count; lc++)
            {
                double p = cases[lc].P, F = m_Stiffness * cases[lc].D;
                // Edge moment per unit length of the plate: pressure on a clamped strip plus the
                // plate's share of the displacement; the shells at its edges carry the same moment.
                double Me = p * w * w / 12 + 6 * D * (F / kPlate) / (w * w);
                double Rin = a + m_Ra, Rout = b - m_Rb;
                double[] meridional =
                {
                    F / (2 * Math.PI * rs * ts) + p * (m_G / 2 + c) * (m_G / 2 + c) / (2 * rs * ts),
                    F / (2 * Math.PI * Rin * te) + p * m_Ra * (2 * Rin + m_Ra) / (2 * te * (Rin + m_Ra)),
                    F / (2 * Math.PI * Rout * te) + p * m_Rb * (2 * Rout + m_Rb) / (2 * te * (Rout + m_Rb)),
                    F / (2 * Math.PI * ro * to) + p * (b * b - a * a) / (2 * ro * to),
                };
                double[] hoop = { p * (m_G / 2 + c) / ts, p * m_Ra / (2 * te), p * m_Rb / (2 * te), p * b / to };
                for (int s = 0; s < SCLNames.Length; s++)
                {
                    double sm = meridional[s], sh = hoop[s], sb = 6 * Me / (thk[s] * thk[s]);
                    components.Add((lc + 1, s,
                        Intensity(sm, sh), Math.Max(Intensity(sm + sb, sh), Intensity(sm - sb, sh)),
                        Equivalent(sm, sh), Math.Max(Equivalent(sm + sb, sh), Equivalent(sm - sb, sh))));
                }
            }
            return 0;
        }

        private void Check(bool ok, string text)
        {
            if (!ok) messages.Add((ERRORSEVERITY.ErrorSeverityError, text));
        }

        private static double Intensity(double s1, double s2) => Math.Max(Math.Max(Math.Abs(s1), Math.Abs(s2)), Math.Abs(s1 - s2));

        private static double Equivalent(double s1, double s2) => Math.Sqrt(s1 * s1 - s1 * s2 + s2 * s2);

        public int GetErrorsCount() => messages.Count;
        public ERRORSEVERITY GetErrorSeverity(int index) => messages[index - 1].Severity;
        public string GetErrorDescription(int index) => messages[index - 1].Text;
        public int GetComponentCount() => components.Count;
        public int GetComponentLoadCaseID(int index) => components[index - 1].LoadCase;
        public string GetComponentDescription(int index) => SCLNames[components[index - 1].SCL];
        public double GetComponentStressMaxMembrane(int index) => components[index - 1].M;
        public double GetComponentStressMembranePlusBending(int index) => components[index - 1].MB;
        public double GetComponentStressMaxMembraneSE(int index) => components[index - 1].MSE;
        public double GetComponentStressMembranePlusBendingSE(int index) => components[index - 1].MBSE;
    }
}
