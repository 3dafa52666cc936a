using System;

/// <summary>
/// EN 13445-3 clause 7, shells and heads under internal pressure: cylinders and spheres (7.4),
/// torispherical and ellipsoidal heads (7.5), cones (7.6). Linked components come from the
/// record's 32-bit slots: cylinder +272, cone +280, head +284. Thicknesses are required ones,
/// without the allowance c; analysis thicknesses are the shell's less c.
/// </summary>
unsafe partial class Module1
{
    static byte* EnLinked(StdIntPressureEN* ip, int slot)
    {
        byte* a = (byte*)(nint)(*(int*)((byte*)ip + slot));
        if (a == null)
        {
            fatal_error(966, -1);
        }
        return a;
    }

    /// <summary>
    /// Pressure, design stress and weld factor must be above zero (27); so must the diameter.
    /// Returns the corroded inside diameter and sets the analysis thickness.
    /// </summary>
    static double EnInputs(F23DGeometryShell* sh, StdIntPressureEN* ip, double* ea)
    {
        if (CompareReal(ip->P, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, ip->pId, -1);
        }
        if (CompareReal(ip->f, RelOps.LE, 0.0) != 0 || CompareReal(ip->z, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, ip->fId, -1);
        }
        if (CompareReal(sh->Di, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, sh->DiId, -1);
        }
        *ea = sh->T - ip->c;
        return sh->Di + 2.0 * ip->c;
    }

    /// <summary>
    /// 7.4.2: e = P Di/(2 f z - P), Pmax = 2 f z ea/(Di + ea); valid for e/De up to 0.16.
    /// </summary>
    internal static void IntP_EN_Cyl(StdIntPressureEN* ip)
    {
        double ea;
        double Di = EnInputs((F23DGeometryShell*)EnLinked(ip, 272), ip, &ea);
        double fz = ip->f * ip->z;
        ip->e = ip->P * Di / (2.0 * fz - ip->P);
        ip->Pmax = 2.0 * fz * ea / (Di + ea);
        EnThickLimit(Di, ip);
    }

    /// <summary>
    /// 7.4.3: e = P Di/(4 f z - P), Pmax = 4 f z ea/(Di + ea); valid for e/De up to 0.16.
    /// </summary>
    internal static void IntP_EN_Hemi(StdIntPressureEN* ip)
    {
        double ea;
        double Di = EnInputs(&((F23DGeometryHead*)EnLinked(ip, 284))->shell, ip, &ea);
        double fz = ip->f * ip->z;
        ip->e = ip->P * Di / (4.0 * fz - ip->P);
        ip->Pmax = 4.0 * fz * ea / (Di + ea);
        EnThickLimit(Di, ip);
    }

    /// <summary>
    /// A wall thicker than 0.16 of its outside diameter lies beyond the thin-shell formulae.
    /// A required thickness not above zero (P at or beyond the wall's strength) is fatal.
    /// </summary>
    static void EnThickLimit(double Di, StdIntPressureEN* ip)
    {
        if (CompareReal(ip->e, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, ip->pId, ip->fId, -1);
        }
        if (CompareReal(ip->e / (Di + 2.0 * ip->e), RelOps.GT, 0.16) != 0)
        {
            WarnAndBlinkOpt(ip->limitMsg, ip->pId, -1);
        }
    }

    /// <summary>
    /// 7.6.4 at the large end: e = P Di/(2 f z - P) / cos a, Pmax = 2 f z ea cos a/(Di + ea cos a).
    /// </summary>
    internal static void IntP_EN_Cone(StdIntPressureEN* ip)
    {
        double ea;
        F23DGeometryCone* cone = (F23DGeometryCone*)EnLinked(ip, 280);
        double Di = EnInputs(&cone->body, ip, &ea);
        if (RealInRange(0, 0.0, cone->alpha, 90.0) == 0)
        {
            fatal_error(27, -1);
        }
        double ca = cos(cone->alpha * Math.PI / 180.0);
        double fz = ip->f * ip->z;
        ip->e = ip->P * Di / (2.0 * fz - ip->P) / ca;
        ip->Pmax = 2.0 * fz * ea * ca / (Di + ea * ca);
        if (CompareReal(ip->e, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, ip->pId, ip->fId, -1);
        }
    }

    /// <summary>
    /// 7.6.1: the rules hold for half apex angles up to 75 degrees and e cos a/Dc at least 0.001.
    /// </summary>
    internal static void IntP_EN_ConeChk(StdIntPressureEN* ip)
    {
        F23DGeometryCone* cone = (F23DGeometryCone*)EnLinked(ip, 280);
        double ca = cos(cone->alpha * Math.PI / 180.0);
        double ea = cone->body.T - ip->c;
        if (CompareReal(cone->alpha, RelOps.GT, 75.0) != 0 || CompareReal(ea * ca / (cone->body.Di + 2.0 * ip->c + ea * ca), RelOps.LT, 0.001) != 0)
        {
            WarnAndBlinkOpt(ip->limitMsg, cone->body.TId, -1);
        }
    }

    /// <summary>
    /// 7.5.4: an ellipsoidal head of K = Di/(2 hi) is the torispherical head of knuckle
    /// r = Di (0.5/K - 0.08) and crown R = Di (0.44 K + 0.02); K must lie within 1.7 and 2.2.
    /// </summary>
    internal static void IntP_EN_ConvertEllips2Tori(StdIntPressureEN* ip)
    {
        F23DGeometryHead* hd = (F23DGeometryHead*)EnLinked(ip, 284);
        double K = hd->crown;
        if (CompareReal(K, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, hd->ratioId, -1);
        }
        if (RealInRange(0, 1.7, K, 2.2) == 0)
        {
            WarnAndBlinkOpt(ip->limitMsg, hd->ratioId, -1);
        }
        double Di = hd->shell.Di + 2.0 * ip->c;
        ip->req = Di * (0.5 / K - 0.08);
        ip->Req = Di * (0.44 * K + 0.02);
    }

    /// <summary>
    /// Crown and knuckle radius, corroded: the ellipsoidal heads' equivalent, else the head's own.
    /// </summary>
    static F23DGeometryHead* EnToriRadii(StdIntPressureEN* ip, double* R, double* r)
    {
        F23DGeometryHead* hd = (F23DGeometryHead*)EnLinked(ip, 284);
        if (hd->type == 4 || hd->type == 5)
        {
            *R = ip->Req;
            *r = ip->req;
        }
        else
        {
            *R = hd->crown + ip->c;
            *r = hd->knuckle + ip->c;
        }
        if (CompareReal(*R, RelOps.LE, 0.0) != 0 || CompareReal(*r, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, hd->ratioId, hd->knuckleId, -1);
        }
        return hd;
    }

    /// <summary>
    /// 7.5.3.5: the knuckle factor beta for a thickness e, from Y = min(e/R, 0.04), Z = log10(1/Y)
    /// and X = r/Di, interpolated between the curves of X = 0.06, 0.1 and 0.2.
    /// </summary>
    static double EnToriBeta(double e, double R, double r, double Di)
    {
        double Y = EngMinReal(e / R, 0.04);
        double Z = log10(1.0 / Y);
        double X = EngMaxReal(EngMinReal(r / Di, 0.2), 0.06);
        double N = 1.006 - 1.0 / (6.2 + pow(90.0 * Y, 4.0));
        double b06 = N * (-0.3635 * Z * Z * Z + 2.2124 * Z * Z - 3.2937 * Z + 1.8873);
        double b1 = N * (-0.1833 * Z * Z * Z + 1.0383 * Z * Z - 1.2943 * Z + 0.837);
        double b2 = EngMaxReal(0.95 * (0.56 - 1.94 * Y - 82.5 * Y * Y), 0.5);
        return X <= 0.1 ? 25.0 * ((0.1 - X) * b06 + (X - 0.06) * b1) : 10.0 * ((0.2 - X) * b1 + (X - 0.1) * b2);
    }

    /// <summary>
    /// The buckling stress of the knuckle, fb = Rp0.2/T / 1.5; the yield must be given (27).
    /// </summary>
    static double EnToriFb(StdIntPressureEN* ip)
    {
        if (CompareReal(ip->ReT, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, ip->reId, -1);
        }
        return ip->ReT / 1.5;
    }

    /// <summary>
    /// 7.5.3.2: the crown es = P R/(2 f z - 0.5 P), the knuckle against yield ey = beta P
    /// (0.75 R + 0.2 Di)/f (beta taken at ey itself) and against buckling
    /// eb = (0.75 R + 0.2 Di) (P/(111 fb) (Di/r)^0.825)^(1/1.5); e is the greatest.
    /// </summary>
    internal static void IntP_EN_Tori(StdIntPressureEN* ip)
    {
        double R, r, ea;
        F23DGeometryHead* hd = EnToriRadii(ip, &R, &r);
        double Di = EnInputs(&hd->shell, ip, &ea);
        double P = ip->P, f = ip->f;
        double k = 0.75 * R + 0.2 * Di;
        ip->es = P * R / (2.0 * f * ip->z - 0.5 * P);
        double ey = ip->es;
        for (int i = 0; i < 100; i++)
        {
            ey = EnToriBeta(ey, R, r, Di) * P * k / f;
        }
        ip->ey = ey;
        ip->beta = EnToriBeta(ey, R, r, Di);
        ip->eb = k * pow(P / (111.0 * EnToriFb(ip)) * pow(Di / r, 0.825), 1.0 / 1.5);
        ip->e = EngMaxReal(EngMaxReal(ip->es, ip->ey), ip->eb);
        if (CompareReal(ip->es, RelOps.LE, 0.0) != 0)
        {
            fatal_error(27, ip->pId, ip->fId, -1);
        }
    }

    /// <summary>
    /// 7.5.3.6: Pmax is the least of Ps = 2 f z ea/(R + 0.5 ea), Py = f ea/(beta (0.75 R + 0.2 Di))
    /// and Pb = 111 fb (ea/(0.75 R + 0.2 Di))^1.5 (r/Di)^0.825, beta taken at ea.
    /// </summary>
    internal static void IntP_EN_ToriPmax(StdIntPressureEN* ip)
    {
        double R, r, ea;
        F23DGeometryHead* hd = EnToriRadii(ip, &R, &r);
        double Di = EnInputs(&hd->shell, ip, &ea);
        if (CompareReal(ea, RelOps.LE, 0.0) != 0)
        {
            ip->Pmax = 0.0;
            return;
        }
        double k = 0.75 * R + 0.2 * Di;
        double Ps = 2.0 * ip->f * ip->z * ea / (R + 0.5 * ea);
        double Py = ip->f * ea / (EnToriBeta(ea, R, r, Di) * k);
        double Pb = 111.0 * EnToriFb(ip) * pow(ea / k, 1.5) * pow(r / Di, 0.825);
        ip->Pmax = EngMinReal(EngMinReal(Ps, Py), Pb);
    }

    /// <summary>
    /// 7.5.3.1: the rules hold for r up to 0.2 Di and at least 0.06 Di and 2 e, e up to 0.08 De,
    /// ea at least 0.001 De and R up to De; outside them a warning.
    /// </summary>
    internal static void IntP_EN_ToriChk(StdIntPressureEN* ip)
    {
        double R, r;
        F23DGeometryHead* hd = EnToriRadii(ip, &R, &r);
        double Di = hd->shell.Di + 2.0 * ip->c;
        double ea = hd->shell.T - ip->c;
        double De = Di + 2.0 * ea;
        if (CompareReal(r, RelOps.GT, 0.2 * Di) != 0 || CompareReal(r, RelOps.LT, 0.06 * Di) != 0 || CompareReal(r, RelOps.LT, 2.0 * ip->e) != 0
            || CompareReal(ip->e, RelOps.GT, 0.08 * De) != 0 || CompareReal(ea, RelOps.LT, 0.001 * De) != 0 || CompareReal(R, RelOps.GT, De) != 0)
        {
            WarnAndBlinkOpt(ip->limitMsg, hd->ratioId, hd->knuckleId, hd->shell.TId, -1);
        }
    }

    /// <summary>
    /// Outputs the required thickness and Pmax, then checks the shell against the required
    /// thickness plus the allowance c.
    /// </summary>
    internal static void IntP_EN_ThkChk(F23DGeometryShell* shell, StdIntPressureEN* ip)
    {
        E2kSetEngRealPlus(ip->eId, 0, ip->e);
        E2kSetEngRealPlus(ip->pmaxId, 0, ip->Pmax);
        E2kMinThkCheck(ip->thinMsg, shell->TId, ip->eId, 0, ip->pId, 0, 0, shell, ip->e, ip->c);
    }
}
