/*
 * Bolt series choices; ISO_Metric_Series is 0 and the default.
 */
namespace MiriVia.Model.Geometry
{
    public enum BltType
    {
        ISO_Metric_Series,
        Inch_Series,
        User_Defined
    }


}
