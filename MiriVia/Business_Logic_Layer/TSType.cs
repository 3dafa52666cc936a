/*
 * Tubesheet kinds passed to CalcTau; Fixed is 0 and the default.
 */
namespace MiriVia.Business_Logic_Layer
{
    public enum TSType
    {
        Fixed, 
        U_Tube,
        Floating
    }
}
