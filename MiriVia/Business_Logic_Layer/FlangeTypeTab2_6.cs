/*
 * Flange types taken by CalcMomentArmsTab2_6; Integral is 0 and the default.
 */
namespace MiriVia.Business_Logic_Layer
{
    public enum FlangeTypeTab2_6
    {
        Integral,
        Loose,
        Lap
    }
}
