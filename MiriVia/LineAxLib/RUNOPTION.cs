/*
 * Int-backed enum selecting the value written to ISimple3.m_RunOption; TypeIdentifier ties it to
 * its type-library enum for type equivalence.
 */
using System.Runtime.InteropServices;

namespace LineAxLib
{
    [TypeIdentifier("e4d474aa-aa0f-43bc-8547-c84cf00e5676", "LineAxLib.RUNOPTION")]
    public enum RUNOPTION : int
    {
        Default = 0,
        ASMEUHX = 1,
        StiffnessOnly = 2,
        ThermalDisplacementsOnly = 3,
        ShellsidePressureOnly = 4,
        TubesidePressureOnly = 5
    }
}
