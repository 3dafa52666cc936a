using System.Runtime.InteropServices;

/// <summary>
/// ASME VIII Div 1 UW-12 weld input (units, flags, radiography and joint types, D, t) and the long
/// and circumferential joint efficiencies out.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe struct ASME8Div1WeldData
{
}

/// <summary>
/// Pair of joint efficiencies (+48, +56) with their output handles (+22, +24).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 64)]
internal unsafe struct MultiJointEff
{
}

/// <summary>
/// Pressure space: load type and, at +88, the 32-bit address of its geometry data.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 96)]
internal unsafe struct PressureSpace
{
    [FieldOffset(0)] internal ushort pressLoadType;
    [FieldOffset(88)] internal int geomDataAddr;

    internal F23DGeometryData* geomData
    {
        get => (F23DGeometryData*)(nint)geomDataAddr;
        set => geomDataAddr = (int)(nint)value;
    }
}

/// <summary>
/// ASME VIII Div 1 pressure record: pressure, E, junction handles, 32-bit addresses of the linked
/// components (+376…+400) and the external-pressure block (+1320…+1567).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1568)]
internal unsafe struct StandardPressureAsme1
{
    [FieldOffset(2)] internal ushort rtd;
    [FieldOffset(4)] internal ushort q1;
    [FieldOffset(6)] internal ushort q0;
}

/// <summary>
/// ASME VIII Div 2 pressure record: pressure, E, 32-bit addresses of the linked components
/// (+320…+344), compressive stress results and the output handles per material.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1520)]
internal unsafe struct StandardPressureAsme2
{
    [FieldOffset(0)] internal ushort Pspace;
    [FieldOffset(2)] internal ushort Qspace;
    [FieldOffset(4)] internal ushort Caprab;
    [FieldOffset(6)] internal ushort SYprime;
    // Messages of the warnings and handles of the fields: thinner than required, outside a
    // clause's range of validity, cone too short, external pressure above the allowable.
    [FieldOffset(8)] internal ushort thinMsg;
    [FieldOffset(10)] internal ushort tReqId;
    [FieldOffset(12)] internal ushort mawpId;
    [FieldOffset(14)] internal ushort limitMsg;
    [FieldOffset(16)] internal ushort pId;
    [FieldOffset(18)] internal ushort coneLenMsg;
    [FieldOffset(22)] internal ushort coneLenId;
    [FieldOffset(24)] internal ushort stressId;
    [FieldOffset(26)] internal short matlPart;
    [FieldOffset(28)] internal ushort extMsg;
    [FieldOffset(30)] internal ushort am;
    [FieldOffset(32)] internal ushort tExtId;
    [FieldOffset(34)] internal ushort paExtId;
    [FieldOffset(40)] internal double Pd;
    // Material at design conditions (IntP_ASME2_Matl): allowable stress, yield and modulus.
    [FieldOffset(48)] internal double S;
    [FieldOffset(56)] internal double Sy;
    [FieldOffset(64)] internal double Ey;
    [FieldOffset(72)] internal double corr;
    [FieldOffset(80)] internal double tReq;
    [FieldOffset(88)] internal double mawp;
    // Crown and knuckle radius of the torispherical equivalent of an ellipsoidal head.
    [FieldOffset(96)] internal double Leq;
    [FieldOffset(104)] internal double E;
    [FieldOffset(112)] internal double req;
    [FieldOffset(120)] internal double crownStress;
    [FieldOffset(128)] internal double coneLenMin;
    [FieldOffset(136)] internal double Mx;
    [FieldOffset(144)] internal double PaExt;
    [FieldOffset(152)] internal double tExt;
    // Unsupported length of the cylinder under external pressure; 0 takes the shell's length.
    [FieldOffset(160)] internal double Lext;
    [FieldOffset(320)] internal int coneAddr;
    [FieldOffset(324)] internal int cylAddr;
    [FieldOffset(332)] internal int headAddr;
    [FieldOffset(360)] internal double Fhe;
    [FieldOffset(368)] internal double Fha;
    [FieldOffset(400)] internal double Fxe;
    [FieldOffset(408)] internal double Fve;
    [FieldOffset(416)] internal double FicH;
    [FieldOffset(424)] internal double FicX;
    [FieldOffset(432)] internal double FicB;
    [FieldOffset(440)] internal double FicV;
    [FieldOffset(464)] internal double Fba;
    [FieldOffset(472)] internal double Fva;
    [FieldOffset(488)] internal double Fxa;
    [FieldOffset(1036)] internal ushort matlNum;
    [FieldOffset(1040)] internal matl_data matl;
}

/// <summary>
/// PD 5500 pressure record: handles, allowable stress, minimum thickness and 32-bit addresses of
/// the linked components (+144…+168).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 656)]
internal unsafe struct StandardPressurePD5500
{
}

/// <summary>
/// EN 13445 internal-pressure record: junction results, output handles and 32-bit addresses of the
/// linked components (+272…+296).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 304)]
internal unsafe struct StdIntPressureEN
{
    // Messages of the warnings and handles of the fields, as in the Div 2 record.
    [FieldOffset(0)] internal ushort thinMsg;
    [FieldOffset(2)] internal ushort eId;
    [FieldOffset(4)] internal ushort pmaxId;
    [FieldOffset(6)] internal ushort limitMsg;
    [FieldOffset(8)] internal ushort pId;
    [FieldOffset(10)] internal ushort fId;
    [FieldOffset(12)] internal ushort reId;
    [FieldOffset(24)] internal double P;
    [FieldOffset(32)] internal double f;
    [FieldOffset(40)] internal double z;
    [FieldOffset(48)] internal double c;
    // Yield strength at the design temperature, for the knuckle buckling stress fb.
    [FieldOffset(56)] internal double ReT;
    [FieldOffset(64)] internal double e;
    [FieldOffset(72)] internal double Pmax;
    [FieldOffset(80)] internal double es;
    [FieldOffset(88)] internal double ey;
    [FieldOffset(96)] internal double eb;
    [FieldOffset(104)] internal double beta;
    // Crown and knuckle radius of the torispherical equivalent of an ellipsoidal head.
    [FieldOffset(112)] internal double Req;
    [FieldOffset(120)] internal double req;
    [FieldOffset(272)] internal int cylAddr;
    [FieldOffset(280)] internal int coneAddr;
    [FieldOffset(284)] internal int headAddr;
}
