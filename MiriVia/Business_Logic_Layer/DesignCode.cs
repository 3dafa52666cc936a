/*
 * Design codes passed to ASMEApp14Calculation; ASMEVIII_Div1 is 0 and the default.
 */
namespace MiriVia.Business_Logic_Layer
{
    public enum DesignCode
    {
        ASMEVIII_Div1,
        ASMEVIII_Div2,
        PD5500,
        EN13445
    }
}
