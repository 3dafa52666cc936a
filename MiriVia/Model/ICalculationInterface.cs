/*
 * Internal contract implemented by LineElementCalc, whose RunCalculation returns whether the whole
 * run succeeded.
 */
namespace MiriVia.Model
{
    interface ICalculationInterface
    {
        bool RunCalculation();
    }
}
