/*
 * Diameter kinds with a -1 null entry; External is 0 and the default.
 */
namespace MiriVia.Model.Geometry
{
    public enum DiaType
    {
        DiaTypeNULL = -1,
        External,
        Internal,
        NominalBore
    }

}
