/*
 * Run options with explicit values; ASMEUHX is 0 and the default, while UNKNOWN (-1) is rejected
 * by LineElementCalc.
 */
namespace MiriVia.Business_Logic_Layer
{
    public enum LineElementOptions
    {
        UNKNOWN = -1,
        ASMEUHX = 0,
        ShellsidePressureOnly = 1,
        StiffnessOnly = 2,
        ThermalDisplacementsOnly = 3,
        TubesidePressureOnly = 4
    }
}
