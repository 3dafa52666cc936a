/*
 * Facing types with a -1 null entry; Type_1AB is 0 and the default, and Type_Metal_Metal is 9.
 */
namespace MiriVia.Model.Geometry
{
    public enum FaceType
    {
        FaceTypeNULL = -1,
        Type_1AB,
        Type_1CD,
        Type_2,
        Type_3,
        Type_4,
        Type_5,
        Type_RTJ,
        Type_ORing,
        Type_FullFace,
        Type_Metal_Metal
    }

}
