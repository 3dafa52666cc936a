/*
 * Weld types with UNKNOWN at -1, so Weld_Type_1 is 0 and Weld_Type_7 is 6.
 */
namespace MiriVia.Model.Geometry
{
    public enum WeldType
    {
        UNKNOWN = -1,
        Weld_Type_1,
        Weld_Type_2,
        Weld_Type_3,
        Weld_Type_4,
        Weld_Type_5,
        Weld_Type_6,
        Weld_Type_7
    }
}
