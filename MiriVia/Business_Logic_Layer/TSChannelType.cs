/*
 * Channel shapes taken by CalcFactorBetaC, CalcDelta, CalcZetaC and related helpers.
 */
namespace MiriVia.Business_Logic_Layer
{
    public enum TSChannelType
    {
        Cylindrical,
        Hemispherical,
        Conical
    }

  

}
