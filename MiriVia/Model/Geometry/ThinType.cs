/*
 * ThinType choices with UNKNOWN at -1; Absolute is 0 and the default.
 */
namespace MiriVia.Model.Geometry
{
    public enum ThinType
    {
        UNKNOWN = -1,
        Absolute,
        Percentage
    }
}
