/*
 * Base configurations with UNKNOWN at -1, so BaseOnly is 0 and the default.
 */
namespace MiriVia.Model.Geometry
{
    public enum BaseConfig
    {
        UNKNOWN = -1,
        BaseOnly,
        BaseWithGussets,
        BaseWithCentredBolts,
        BaseWithGussetsTopRing,
        BaseWithGussetsChairs
    }
}
