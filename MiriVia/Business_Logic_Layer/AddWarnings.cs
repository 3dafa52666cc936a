/*
 * Adds an exception to a result's warnings unless one already there repeats its text, so the same
 * warning is listed only once.
 */
using System;
using System.Linq;
using MiriVia.Model.Calculation;

namespace MiriVia.Business_Logic_Layer
{
    public class AddWarnings
    {
        public void AddWarning(CalculationResult Result, Exception wTxt)
        {
            foreach (var warn in Result.Warnings)
            {
                // The test is a substring match on the full ToString text, so a new warning is
                // skipped when any existing one contains it.
                if (warn.ToString().Contains(wTxt.ToString()))
                {
                    return;
                }
            }
            Result.Warnings.Add(wTxt);
        }
    }
}
