/*
 * XrayType choices with UNKNOWN at -1; Full is 0 and the default.
 */
namespace MiriVia.Model.Geometry
{
    public enum XrayType
    {
        UNKNOWN = -1,
        Full,
        Spot,
        None
    }
}
