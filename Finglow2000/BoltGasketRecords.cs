using System.Runtime.InteropServices;

/// <summary>
/// Bolt set of a flange or tubesheet joint: standard, size, bolt circle range, diameter and hole.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 224)]
internal unsafe struct F23Dbolt
{
    [FieldOffset(88)] internal double PcdMax;
    [FieldOffset(104)] internal double Clearance;
    [FieldOffset(136)] internal double BoltHole;
}

/// <summary>
/// Gasket: type, confinement and pass flags, mean diameter input, the annulus and its two rings.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 456)]
internal unsafe struct F23Dgasket
{
    [FieldOffset(6)] internal ushort Type;
    [FieldOffset(6)] internal ushort agsco;
    [FieldOffset(6)] internal ushort matlId;
    [FieldOffset(10)] internal ushort PassPart;
    [FieldOffset(12)] internal ushort PassMode;
    [FieldOffset(12)] internal ushort guideRing;
    [FieldOffset(14)] internal ushort Location;
    [FieldOffset(18)] internal ushort LabelEditId;
    [FieldOffset(20)] internal ushort EditBoxId;
    [FieldOffset(22)] internal ushort AreaEditBoxId;
    [FieldOffset(32)] internal double PCD;
    [FieldOffset(40)] internal double OdOff;
    [FieldOffset(80)] internal double MinId;
    [FieldOffset(88)] internal double MaxOd;
    [FieldOffset(96)] internal F23DGeometryAnnulus ann;
    [FieldOffset(216)] internal F23DGeometryAnnulus ID2;
    [FieldOffset(336)] internal F23DGeometryAnnulus ID1;
}

/// <summary>
/// Facing of a flange or tubesheet face: face type, base and facing diameters with their field ids,
/// heights and the step deductions of a tubesheet side.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 184)]
internal unsafe struct F23Dfacing
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct SidePart
    {
        [FieldOffset(0)] internal double postTube;
    }

    [FieldOffset(0)] internal ushort FaceIn;
    [FieldOffset(2)] internal ushort HtLabelYdgId;
    [FieldOffset(4)] internal ushort HtEditBoxId;
    [FieldOffset(16)] internal double BaseID;
    [FieldOffset(24)] internal double BaseOD;
    [FieldOffset(40)] internal double FaceHt;
    [FieldOffset(48)] internal double GasketWd;
    [FieldOffset(56)] internal double TtlHeight;
    [FieldOffset(64)] internal double EffOD;
    [FieldOffset(72)] internal double VolOD;
    [FieldOffset(80)] internal double PassOD;
    [FieldOffset(92)] internal ushort CwLabelEditId;
    [FieldOffset(94)] internal ushort CwEditBoxId;
    [FieldOffset(104)] internal double FaceID;
    [FieldOffset(112)] internal double FaceOD;
    [FieldOffset(128)] internal double FaceErosnAllow;
    [FieldOffset(144)] internal SidePart sidePart;
    [FieldOffset(152)] internal double sumOfSteps;
    [FieldOffset(160)] internal double stepEF;
    [FieldOffset(168)] internal double stepNEF;
    [FieldOffset(176)] internal double stepBE;
}

/// <summary>
/// Engineering data of a gasket; +584 holds the gasket factor m.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 592)]
internal unsafe struct E2kGasket
{
}

/// <summary>
/// Gasket data read from the database; +16 holds the user bits.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal unsafe struct GasketReadData
{
    [FieldOffset(16)] internal int sBits;
}

/// <summary>
/// EN 1591 gasket tables: counts, and the per plate/tube/shell and bolt tables of multipliers and
/// thicknesses.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4320)]
internal unsafe struct GasketReadDataEN1591
{
    [FieldOffset(102)] internal ushort numPlateMat;
    [FieldOffset(104)] internal ushort numShellMat;
    [FieldOffset(106)] internal ushort numTubeOD;
    [FieldOffset(108)] internal ushort numBoltDiams;
    [FieldOffset(110)] internal ushort numTotBoltQty;
    [FieldOffset(112)] internal ushort numBoltMat;
    [FieldOffset(264)] internal fixed double colMulOD_EN[4 * 12];
    [FieldOffset(648)] internal fixed double prothruThkOD_EN[12 * 4 * 8];
    [FieldOffset(3760)] internal fixed double colMulTube_EN_TS[5];
    [FieldOffset(3800)] internal fixed double prothruThkShell[5];
    [FieldOffset(3840)] internal fixed double prothruThkTube[5];
    [FieldOffset(3880)] internal fixed double colMulCHTS_EN_TS[5];
    [FieldOffset(4120)] internal fixed double colMulCHBL_EN_TS[5 * 5];
}

/// <summary>
/// One entry of the gasket menu (60 bytes each).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 60)]
internal unsafe struct GasketMenuData
{
    [FieldOffset(2)] internal ushort mnuOrder;
}
