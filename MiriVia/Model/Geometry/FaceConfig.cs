/*
 * Face configurations with a -1 null entry; Raised is 0 and the default.
 */
namespace MiriVia.Model.Geometry
{
    public enum FaceConfig
    {
        FaceConfigNULL = -1,
        Raised,
        Flat,
        Recessed
    }

}
