using System;

/// <summary>
/// Routines that the engine calls and that later work writes; until then each says so.
/// </summary>
unsafe partial class Module1
{
    internal static void IntP_ASME1_Init(StandardPressureAsme1* ip) => throw new NotSupportedException();
    internal static void IntP_ASME2_Matl(ushort amHot, StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void Cyl_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void Cone_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void Hemi_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void Elips2Tori_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void Tori_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void ToriCheck_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void CalcDishStress_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void ConeMinLen_ASME2(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void CheckThk_ASME2(int shell, StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void D2CheckExtPCyl(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void D2AllowCylExtP(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void D2ExtSetMx(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void D2SetCompFhe(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void AllowCmpS_4_4_12_2_a(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void AllowCmpS_4_4_12_2_b(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void AllowCmpS_4_4_12_2_c(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static void AllowCmpS_4_4_12_2_d(StandardPressureAsme2* p) => throw new NotSupportedException();
    internal static double WeldEff_ASME2(ushort joint) => throw new NotSupportedException();
    internal static void IntP_EN_Cyl(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_Cone(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_ConeChk(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_Hemi(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_ConvertEllips2Tori(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_Tori(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_ToriPmax(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_ToriChk(StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void IntP_EN_ThkChk(F23DGeometryShell* shell, StdIntPressureEN* ip) => throw new NotSupportedException();
    internal static void FSEStressCheck(F23FSEData* p, int nRods) => throw new NotSupportedException();
    internal static void getBoltStress(ushort amTestCond, ushort dCase, ushort pTS) => throw new NotSupportedException();
    internal static void calcBoltingAndEdgeBend(ushort dCase, ushort pTS, double* mom_op, double* mom_20) => throw new NotSupportedException();
}
