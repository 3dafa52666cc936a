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
    [FieldOffset(26)] internal short matlPart;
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
}
