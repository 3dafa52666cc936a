using System.Collections.Generic;
using MiriVia.Model.Calculation;

namespace MiriVia.Model
{
    /// <summary>
    /// One calculation: its named inputs (boxed values) and the result the calculator fills.
    /// </summary>
    public class Calculation_Root
    {
        public Dictionary<string, object> InputSet { get; set; } = new Dictionary<string, object>();
        public CalculationResult Result { get; set; } = new CalculationResult();
    }
}
