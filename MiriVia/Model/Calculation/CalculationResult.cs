/*
 * Holds a calculation's outcome: a success flag, lists of errors and warnings as exceptions, and
 * named result values keyed by string.
 */
using System;
using System.Collections.Generic;

namespace MiriVia.Model.Calculation
{
    public class CalculationResult
    {
        public bool IsSuccess { get; set; }
        public List<Exception> Exceptions { get; set; }
        public List<Exception> Warnings { get; set; }
        public Dictionary<string, object> Resultset { get; set; }

        /// <summary>
        /// Creating all three collections here lets callers add to them at once without null
        /// checks; IsSuccess is left false.
        /// </summary>
        public CalculationResult()
        {
            Warnings = new List<Exception>();
            Exceptions = new List<Exception>();
            Resultset = new Dictionary<string, object>();
        }
    }
}
