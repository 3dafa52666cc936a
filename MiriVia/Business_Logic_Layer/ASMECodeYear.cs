/*
 * Code years whose member values equal the year numbers, so int years cast directly.
 */
namespace MiriVia.Business_Logic_Layer
{
    public enum ASMECodeYear
    {
        Year_2021 = 2021,
        Year_2023 = 2023
    }
}
