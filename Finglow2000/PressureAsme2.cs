using System;

/// <summary>
/// ASME VIII Div 2: the material of a pressure record, the Part 4.3 internal-pressure design of
/// cylinders, cones, spheres and dished heads, the Part 4.4 external pressure of a cylinder and
/// its allowable compressive stresses, the weld joint efficiency; and the set-up of a Div 1 record.
/// Linked components come from the record's 32-bit slots: cone +320, cylinder +324, head +332.
/// Results go to the record and, through its handles, to the value table in column am.
/// </summary>
unsafe partial class Module1
{
    internal static void IntP_ASME1_Init(StandardPressureAsme1* ip)
    {
        memset(ip, 0, 1568);
    }

    /// <summary>
    /// Table 7.2: examination groups 1a, 1b, 2a and 2b (0 to 3) give 1.0, groups 3a and 3b (4, 5)
    /// give 0.85.
    /// </summary>
    internal static double WeldEff_ASME2(ushort joint)
    {
        if (joint > 5)
        {
            fatal_error(966, -1);
        }
        return joint < 4 ? 1.0 : 0.85;
    }

    /// <summary>
    /// The allowable stress S (+200 hot, +192 cold), the yield Sy (+176 hot, +160 cold) and the
    /// modulus Ey (+216 hot, +208 cold) of the record's material. An allowable not above zero is a
    /// missing input (27) on its field, whose handle is at +252 hot, +250 cold.
    /// </summary>
    internal static void IntP_ASME2_Matl(ushort amHot, StandardPressureAsme2* p)
    {
        byte* m = (byte*)&p->matl;
        int sOff = amHot != 0 ? 200 : 192;
        p->S = *(double*)(m + sOff);
        p->Sy = *(double*)(m + (amHot != 0 ? 176 : 160));
        p->Ey = *(double*)(m + (amHot != 0 ? 216 : 208));
        if (CompareReal(p->S, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, *(ushort*)(m + (amHot != 0 ? 252 : 250)), -1);
        }
    }

    static byte* D2Linked(StandardPressureAsme2* p, int slot)
    {
        byte* a = (byte*)(nint)(*(int*)((byte*)p + slot));
        if (a == null)
        {
            fatal_error(966, -1);
        }
        return a;
    }

    /// <summary>
    /// Corroded inside diameter and thickness of a shell; a diameter not above zero is fatal (27).
    /// </summary>
    static void D2Corroded(F23DGeometryShell* sh, StandardPressureAsme2* p, double* D, double* t)
    {
        if (CompareReal(sh->Di, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, sh->DiId, -1);
        }
        *D = sh->Di + 2.0 * p->corr;
        *t = sh->T - p->corr;
    }

    /// <summary>
    /// 4.3.3: t = D/2 (exp(P/(S E)) - 1); the allowable P = S E ln(1 + 2t/D).
    /// </summary>
    internal static void Cyl_ASME2(StandardPressureAsme2* p)
    {
        double E, D, t;
        double P = SetP_ASME2_Data(&E, p);
        D2Corroded((F23DGeometryShell*)D2Linked(p, 324), p, &D, &t);
        p->tReq = D / 2.0 * (exp(P / (p->S * E)) - 1.0);
        p->mawp = t > 0.0 ? p->S * E * log(1.0 + 2.0 * t / D) : 0.0;
    }

    /// <summary>
    /// 4.3.4: at the large end t = D/(2 cos a) (exp(P/(S E)) - 1); allowable P = S E ln(1 + 2t cos a/D).
    /// The rules hold for half apex angles up to 60 degrees; beyond that a warning.
    /// </summary>
    internal static void Cone_ASME2(StandardPressureAsme2* p)
    {
        double E, D, t;
        double P = SetP_ASME2_Data(&E, p);
        F23DGeometryCone* cone = (F23DGeometryCone*)D2Linked(p, 320);
        D2Corroded(&cone->body, p, &D, &t);
        if (RealInRange(0, 0.0, cone->alpha, 90.0) == 0)
        {
            fatal_error(27, -1);
        }
        if (CompareReal(cone->alpha, RelOps.GT, 60.0) != 0)
        {
            WarnAndBlinkOpt(p->limitMsg, p->pId, -1);
        }
        double ca = cos(cone->alpha * Math.PI / 180.0);
        p->tReq = D / (2.0 * ca) * (exp(P / (p->S * E)) - 1.0);
        p->mawp = t > 0.0 ? p->S * E * log(1.0 + 2.0 * t * ca / D) : 0.0;
    }

    /// <summary>
    /// The cone between its two junctions must hold the decay length sqrt(R t / cos a) of each end,
    /// measured along the cone; a shorter cone warns.
    /// </summary>
    internal static void ConeMinLen_ASME2(StandardPressureAsme2* p)
    {
        F23DGeometryCone* cone = (F23DGeometryCone*)D2Linked(p, 320);
        double a = cone->alpha * Math.PI / 180.0;
        double t = cone->body.T - p->corr;
        double rL = (cone->body.Di + 2.0 * p->corr) / 2.0;
        double rS = (cone->DiSmall + 2.0 * p->corr) / 2.0;
        p->coneLenMin = ConeASME1_Len(rL / cos(a), t) + ConeASME1_Len(rS / cos(a), t);
        E2kSetEngRealPlus(p->coneLenId, p->am, p->coneLenMin);
        if (CompareReal((rL - rS) / sin(a), RelOps.LT, p->coneLenMin) != 0)
        {
            WarnAndBlinkOpt(p->coneLenMsg, p->coneLenId, -1);
        }
    }

    /// <summary>
    /// 4.3.5: t = D/2 (exp(0.5 P/(S E)) - 1); the allowable P = 2 S E ln(1 + 2t/D).
    /// </summary>
    internal static void Hemi_ASME2(StandardPressureAsme2* p)
    {
        double E, D, t;
        double P = SetP_ASME2_Data(&E, p);
        D2Corroded(&((F23DGeometryHead*)D2Linked(p, 332))->shell, p, &D, &t);
        p->tReq = D / 2.0 * (exp(0.5 * P / (p->S * E)) - 1.0);
        p->mawp = t > 0.0 ? 2.0 * p->S * E * log(1.0 + 2.0 * t / D) : 0.0;
    }

    /// <summary>
    /// 4.3.7: an ellipsoidal head of k = D/(2h) is the torispherical head of knuckle
    /// r = D (0.5/k - 0.08) and crown L = D (0.44 k + 0.02); k must lie within 1.7 and 2.2.
    /// </summary>
    internal static void Elips2Tori_ASME2(StandardPressureAsme2* p)
    {
        F23DGeometryHead* hd = (F23DGeometryHead*)D2Linked(p, 332);
        double k = hd->crown;
        if (CompareReal(k, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, hd->ratioId, -1);
        }
        if (RealInRange(1, 1.7, k, 2.2) == 0)
        {
            WarnAndBlinkOpt(p->limitMsg, hd->ratioId, -1);
        }
        double D = hd->shell.Di + 2.0 * p->corr;
        p->req = D * (0.5 / k - 0.08);
        p->Leq = D * (0.44 * k + 0.02);
    }

    /// <summary>
    /// Crown and knuckle radius, corroded: the ellipsoidal heads' equivalent, else the head's own.
    /// </summary>
    static void D2ToriRadii(StandardPressureAsme2* p, F23DGeometryHead* hd, double* L, double* r)
    {
        if (hd->type == 4 || hd->type == 5)
        {
            *L = p->Leq;
            *r = p->req;
        }
        else
        {
            *L = hd->crown + p->corr;
            *r = hd->knuckle + p->corr;
        }
        if (CompareReal(*L, RelOps.LE, 0.0) != 0 || CompareReal(*r, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, hd->ratioId, hd->knuckleId, -1);
        }
    }

    /// <summary>
    /// 4.3.6.1 steps 2 to 10: the allowable pressure of a torispherical head of thickness t, the
    /// lesser of the knuckle's Pck/1.5 (elastic Peth against the yield Py = C3 t/(C2 Rth (Rth/(2r) - 1)))
    /// and the crown's 2 S E/(L/t + 0.5).
    /// </summary>
    static double D2ToriPa(double t, double D, double L, double r, double S, double E, double C3, double Ey)
    {
        double beta = acos((0.5 * D - r) / (L - r));
        double phi = sqrt(L * t) / r;
        double Rth = phi < beta ? (0.5 * D - r) / cos(beta - phi) + r : 0.5 * D;
        double rd = r / D;
        double C1 = rd <= 0.08 ? 9.31 * rd - 0.086 : 0.692 * rd + 0.605;
        double C2 = rd <= 0.08 ? 1.25 : 1.46 - 2.6 * rd;
        double Peth = C1 * Ey * t * t / (C2 * Rth * (0.5 * Rth - r));
        double Py = C3 * t / (C2 * Rth * (0.5 * Rth / r - 1.0));
        double G = Peth / Py;
        double Pck = G > 1.0 ? (0.77508 * G - 0.20354 * G * G + 0.019274 * G * G * G) / (1.0 + 0.19014 * G - 0.089534 * G * G + 0.0093965 * G * G * G) * Py : Peth;
        return EngMinReal(Pck / 1.5, 2.0 * S * E / (L / t + 0.5));
    }

    /// <summary>
    /// The least thickness up to hi whose allowable pressure pa reaches P, found by halving.
    /// </summary>
    static double D2SolveThk(Func<double, double> pa, double P, double hi)
    {
        double lo = 0.0;
        for (int i = 0; i < 200; i++)
        {
            double mid = 0.5 * (lo + hi);
            if (pa(mid) < P)
            {
                lo = mid;
            }
            else
            {
                hi = mid;
            }
        }
        return hi;
    }

    /// <summary>
    /// 4.3.6: C3 is the yield Sy (an allowable governed by time-independent properties); the
    /// required thickness is the least whose allowable pressure reaches P.
    /// </summary>
    internal static void Tori_ASME2(StandardPressureAsme2* p)
    {
        double E, D, t, L, r;
        double P = SetP_ASME2_Data(&E, p);
        F23DGeometryHead* hd = (F23DGeometryHead*)D2Linked(p, 332);
        D2Corroded(&hd->shell, p, &D, &t);
        D2ToriRadii(p, hd, &L, &r);
        D2CheckMatl(1, p);
        double C3 = p->Sy;
        double S = p->S, Ey = p->Ey, e = E, d = D, l = L, k = r;
        p->tReq = D2SolveThk(x => D2ToriPa(x, d, l, k, S, e, C3, Ey), P, 0.5 * D);
        p->mawp = t > 0.0 ? D2ToriPa(t, D, L, r, S, E, C3, Ey) : 0.0;
    }

    /// <summary>
    /// 4.3.6.1: the rules hold for 0.7 &lt;= L/D &lt;= 1.0, r/D &gt;= 0.06 and 20 &lt;= L/t &lt;= 2000;
    /// outside them a warning. Then the thickness check of the head.
    /// </summary>
    internal static void ToriCheck_ASME2(StandardPressureAsme2* p)
    {
        double D, t, L, r;
        F23DGeometryHead* hd = (F23DGeometryHead*)D2Linked(p, 332);
        D2Corroded(&hd->shell, p, &D, &t);
        D2ToriRadii(p, hd, &L, &r);
        if (RealInRange(1, 0.7, L / D, 1.0) == 0 || CompareReal(r / D, RelOps.LT, 0.06) != 0 || t <= 0.0 || RealInRange(1, 20.0, L / t, 2000.0) == 0)
        {
            WarnAndBlinkOpt(p->limitMsg, hd->ratioId, hd->knuckleId, hd->shell.TId, -1);
        }
        CheckThk_ASME2(p->headAddr + 40, p);
    }

    /// <summary>
    /// Membrane stress of the crown at the design pressure, P (L/t + 0.5) / (2 E).
    /// </summary>
    internal static void CalcDishStress_ASME2(StandardPressureAsme2* p)
    {
        double E, D, t, L, r;
        double P = SetP_ASME2_Data(&E, p);
        F23DGeometryHead* hd = (F23DGeometryHead*)D2Linked(p, 332);
        D2Corroded(&hd->shell, p, &D, &t);
        D2ToriRadii(p, hd, &L, &r);
        if (CompareReal(t, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, hd->shell.TId, -1);
        }
        p->crownStress = P * (L / t + 0.5) / (2.0 * E);
        E2kSetEngRealPlus(p->stressId, p->am, p->crownStress);
    }

    /// <summary>
    /// Outputs the required thickness and the allowable pressure, then checks the shell at the
    /// 32-bit address against the required thickness plus the corrosion allowance.
    /// </summary>
    internal static void CheckThk_ASME2(int shell, StandardPressureAsme2* p)
    {
        F23DGeometryShell* sh = (F23DGeometryShell*)(nint)shell;
        E2kSetEngRealPlus(p->tReqId, p->am, p->tReq);
        E2kSetEngRealPlus(p->mawpId, p->am, p->mawp);
        E2kMinThkCheck(p->thinMsg, sh->TId, p->tReqId, 0, p->pId, 0, 0, sh, p->tReq, p->corr);
    }

    /// <summary>
    /// Yield (and, with needE, modulus) of the record's material must be above zero (27); the
    /// handles of the cold and hot yield are at +242 and +246 of the material, of the cold and hot
    /// modulus at +254 and +256.
    /// </summary>
    static void D2CheckMatl(ushort needE, StandardPressureAsme2* p)
    {
        byte* m = (byte*)&p->matl;
        if (CompareReal(p->Sy, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, *(ushort*)(m + 242), *(ushort*)(m + 246), -1);
        }
        if (needE != 0 && CompareReal(p->Ey, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, *(ushort*)(m + 254), *(ushort*)(m + 256), -1);
        }
    }

    /// <summary>
    /// The cylinder under external pressure: outside diameter, corroded thickness and the
    /// unsupported length (the record's, else the shell's), each above zero (27).
    /// </summary>
    static F23DGeometryShell* D2ExtCyl(StandardPressureAsme2* p, double* Do, double* t, double* L)
    {
        F23DGeometryShell* sh = (F23DGeometryShell*)D2Linked(p, 324);
        *Do = sh->Do;
        *t = sh->T - p->corr;
        *L = CompareReal(p->Lext, RelOps.GT, 0.0) != 0 ? p->Lext : sh->Length;
        if (CompareReal(*Do, RelOps.LE, 0.0) != 0 || CompareReal(*t, RelOps.LE, 0.0) != 0 || CompareReal(*L, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, sh->DoId, sh->TId, -1);
        }
        D2CheckMatl(1, p);
        return sh;
    }

    /// <summary>
    /// 4.4.5.1 holds for Do/t up to 2000; beyond that a warning.
    /// </summary>
    internal static void D2CheckExtPCyl(StandardPressureAsme2* p)
    {
        double Do, t, L;
        F23DGeometryShell* sh = D2ExtCyl(p, &Do, &t, &L);
        if (CompareReal(Do / t, RelOps.GT, 2000.0) != 0)
        {
            WarnAndBlinkOpt(p->limitMsg, sh->DoId, sh->TId, -1);
        }
    }

    /// <summary>
    /// 4.4.5.1 step 2: Fhe = 1.6 Ch Ey t/Do, Ch by the range of Mx = L/sqrt(Ro t).
    /// </summary>
    static double D2Fhe(double Mx, double Do, double t, double Ey)
    {
        double ch;
        if (Mx >= 2.0 * pow(Do / t, 0.94))
        {
            ch = 0.55 * t / Do;
        }
        else if (Mx > 13.0)
        {
            ch = 1.12 * pow(Mx, -1.058);
        }
        else if (Mx > 1.5)
        {
            ch = 0.92 / (Mx - 0.579);
        }
        else
        {
            ch = 1.0;
        }
        return 1.6 * ch * Ey * t / Do;
    }

    /// <summary>
    /// 4.4.5.1 step 3: the inelastic buckling stress from the elastic one.
    /// </summary>
    static double D2FicHoop(double Fhe, double Sy)
    {
        double g = Fhe / Sy;
        if (g >= 2.439)
        {
            return Sy;
        }
        return g > 0.552 ? 0.7 * Sy * pow(g, 0.4) : Fhe;
    }

    /// <summary>
    /// 4.4.2: the design factor, 2.0 up to Fic = 0.55 Sy, 2.407 - 0.741 Fic/Sy up to Sy, then 1.667.
    /// </summary>
    static double D2DesignFactor(double Fic, double Sy)
    {
        if (Fic <= 0.55 * Sy)
        {
            return 2.0;
        }
        return Fic < Sy ? 2.407 - 0.741 * Fic / Sy : 1.667;
    }

    /// <summary>
    /// 4.4.5.1 step 5: Pa = 2 Fha t/Do with Fha = Fic/FS.
    /// </summary>
    static double D2CylPa(double t, double Do, double L, double Sy, double Ey)
    {
        double Fic = D2FicHoop(D2Fhe(L / sqrt(0.5 * Do * t), Do, t, Ey), Sy);
        return 2.0 * Fic / D2DesignFactor(Fic, Sy) * t / Do;
    }

    /// <summary>
    /// The allowable external pressure of the cylinder and the least thickness that holds the
    /// design pressure; an allowable below it warns.
    /// </summary>
    internal static void D2AllowCylExtP(StandardPressureAsme2* p)
    {
        double Do, t, L, E;
        F23DGeometryShell* sh = D2ExtCyl(p, &Do, &t, &L);
        double P = SetP_ASME2_Data(&E, p);
        double Sy = p->Sy, Ey = p->Ey, d = Do, l = L;
        p->PaExt = D2CylPa(t, Do, L, Sy, Ey);
        p->tExt = D2SolveThk(x => D2CylPa(x, d, l, Sy, Ey), P, 0.5 * Do);
        E2kSetEngRealPlus(p->paExtId, p->am, p->PaExt);
        E2kSetEngRealPlus(p->tExtId, p->am, p->tExt);
        if (CompareReal(p->PaExt, RelOps.LT, P) != 0)
        {
            WarnAndBlinkOpt(p->extMsg, p->paExtId, sh->TId, -1);
        }
    }

    internal static void D2ExtSetMx(StandardPressureAsme2* p)
    {
        double Do, t, L;
        D2ExtCyl(p, &Do, &t, &L);
        p->Mx = L / sqrt(0.5 * Do * t);
    }

    internal static void D2SetCompFhe(StandardPressureAsme2* p)
    {
        double Do, t, L;
        D2ExtCyl(p, &Do, &t, &L);
        p->Fhe = D2Fhe(p->Mx, Do, t, p->Ey);
    }

    /// <summary>
    /// 4.4.12.2 (a), external pressure alone: Fha = Fic/FS from Fhe.
    /// </summary>
    internal static void AllowCmpS_4_4_12_2_a(StandardPressureAsme2* p)
    {
        p->FicH = D2FicHoop(p->Fhe, p->Sy);
        p->Fha = p->FicH / D2DesignFactor(p->FicH, p->Sy);
    }

    /// <summary>
    /// 4.4.12.2 (b), axial compression alone: Fxe = Cx Ey t/Do, and Fxa the lesser of the yield
    /// form (Sy up to Do/t 135, 466 Sy/(331 + Do/t) up to 600, 0.5 Sy beyond) and Fxe, over FS.
    /// </summary>
    internal static void AllowCmpS_4_4_12_2_b(StandardPressureAsme2* p)
    {
        double Do, t, L;
        D2ExtCyl(p, &Do, &t, &L);
        double dt = Do / t, Sy = p->Sy;
        double c = p->Mx <= 1.5 ? 2.64 : p->Mx < 15.0 ? 3.13 / pow(p->Mx, 0.42) : 1.0;
        double Cx = dt < 1247.0 ? EngMinReal(409.0 * c / (389.0 + dt), 0.9) : 0.25 * c;
        p->Fxe = Cx * p->Ey * t / Do;
        double yld = dt <= 135.0 ? Sy : dt < 600.0 ? 466.0 * Sy / (331.0 + dt) : 0.5 * Sy;
        p->FicX = EngMinReal(yld, p->Fxe);
        p->Fxa = p->FicX / D2DesignFactor(p->FicX, Sy);
    }

    /// <summary>
    /// 4.4.12.2 (c), bending: Fxa for Do/t above 135, 466 Sy/(331 + Do/t)/FS from 100, and below
    /// 100 by g = Sy Do/(Ey t): (1.4 - 2.9 g) Sy/FS below g = 0.11, 1.081 Sy/FS from it.
    /// </summary>
    internal static void AllowCmpS_4_4_12_2_c(StandardPressureAsme2* p)
    {
        double Do, t, L;
        D2ExtCyl(p, &Do, &t, &L);
        double dt = Do / t, Sy = p->Sy;
        if (dt > 135.0)
        {
            p->FicB = p->FicX;
            p->Fba = p->Fxa;
            return;
        }
        double g = Sy * dt / p->Ey;
        p->FicB = dt >= 100.0 ? 466.0 * Sy / (331.0 + dt) : g < 0.11 ? (1.4 - 2.9 * g) * Sy : 1.081 * Sy;
        p->Fba = p->FicB / D2DesignFactor(EngMinReal(p->FicB, Sy), Sy);
    }

    /// <summary>
    /// 4.4.12.2 (d), shear: Fve = av Cv Ey t/Do and Fva = nv Fve/FS, nv by Fve against 0.577 Sy.
    /// </summary>
    internal static void AllowCmpS_4_4_12_2_d(StandardPressureAsme2* p)
    {
        double Do, t, L;
        D2ExtCyl(p, &Do, &t, &L);
        double dt = Do / t, Mx = p->Mx;
        double Cv;
        if (Mx <= 1.5)
        {
            Cv = 4.454;
        }
        else if (Mx < 26.0)
        {
            Cv = 9.64 / (Mx * Mx) * sqrt(1.0 + 0.0239 * Mx * Mx * Mx);
        }
        else if (Mx < 4.347 * dt)
        {
            Cv = 1.492 / sqrt(Mx);
        }
        else
        {
            Cv = 0.716 * sqrt(t / Do);
        }
        double av = dt <= 500.0 ? 0.8 : 1.389 - 0.218 * log10(dt);
        p->Fve = av * Cv * p->Ey * t / Do;
        double Fvy = 0.577 * p->Sy;
        double ratio = p->Fve / Fvy;
        double nv = ratio <= 0.48 ? 1.0 : ratio < 1.7 ? 0.43 / ratio + 0.1 : 0.6 / ratio;
        p->FicV = nv * p->Fve;
        p->Fva = p->FicV / D2DesignFactor(p->FicV, p->Sy);
    }
}
