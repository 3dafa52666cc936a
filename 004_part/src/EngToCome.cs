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
}
