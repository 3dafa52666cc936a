using System;

/// <summary>
/// Routines that the engine calls and that later work writes; until then each says so.
/// </summary>
unsafe partial class Module1
{
    internal static ushort GetMatlSpecData(matl_data* mDat) => throw new NotSupportedException();
    internal static ushort GetMatlGroupData(matl_data* mDat) => throw new NotSupportedException();
    internal static ushort GetMatlDbUnits(matl_data* mDat, ushort TabType) => throw new NotSupportedException();
    internal static ushort GetMatlDbTable(matl_data* mDat, ushort TabType) => throw new NotSupportedException();
    internal static void GetMatlRulesPD(matl_data* mDat) => throw new NotSupportedException();
    internal static void GetMatlBs(matl_data* mDat) => throw new NotSupportedException();
    internal static void GetReD1D2(matl_data* mDat) => throw new NotSupportedException();
    internal static void GetMatlActionEnSgNu(matl_data* mDat) => throw new NotSupportedException();
    internal static uint GetMatlActionEnEmod(uint action, matl_data* mDat) => throw new NotSupportedException();
    internal static uint GetMatlActionEnExp(uint action, matl_data* mDat) => throw new NotSupportedException();
    internal static void SetRmDtMenu(matl_data* m) => throw new NotSupportedException();
    internal static void SetReP1Menu(matl_data* m) => throw new NotSupportedException();
    internal static void myMatlData(ushort dCase, matl_data* m, ushort mPtr, uint action, double temp, double nomDia1, double nomDia2) => throw new NotSupportedException();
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
}
