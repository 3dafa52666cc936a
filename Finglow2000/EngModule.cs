using System;

/// <summary>
/// One line of an input page: its text, the quantity that ConvertReal converts its values by
/// (NoQuantity for a plain number) and the engine routine that gives its default, if it has one.
/// </summary>
internal sealed class EngInputLine
{
    internal readonly string Text;
    internal readonly ushort Quantity;
    internal readonly Func<ushort, double> Default;

    internal EngInputLine(string text, ushort quantity, Func<ushort, double> defaultOf = null)
    {
        Text = text;
        Quantity = quantity;
        Default = defaultOf;
    }
}

/// <summary>
/// The module being worked on: its row of the module table, the units of its values (0 SI, 1 US
/// customary) and its input page. A line's value in a column is held in the table of engineering
/// values, at the handle that E2kPtrOffset3 gives for the module (block), the line (page) and the
/// column.
/// </summary>
unsafe partial class Module1
{
    internal const ushort NoQuantity = 65535;
    internal const ushort EngPageLines = 24;
    internal const ushort EngPageCols = 8;

    /// <summary>The input page of every module of the table: pressure and lengths, then the joint efficiency.</summary>
    internal static readonly EngInputLine[] engInputLines =
    {
        new EngInputLine("Design pressure", 36),
        new EngInputLine("Inside diameter", 0),
        new EngInputLine("Nominal thickness", 0),
        new EngInputLine("Corrosion allowance", 0),
        new EngInputLine("Joint efficiency", NoQuantity, JointEffDefault),
    };

    internal static ushort engModule;
    internal static ushort engUnits;
    internal static EngPageData* engPages;

    /// <summary>
    /// Makes module myModuleNum the current one, with one input page of one column in use (at most
    /// EngPageCols). Returns 0, and changes nothing, when the module table has no such module.
    /// </summary>
    internal static ushort EngSetModule(ushort myModuleNum)
    {
        if (engPages == null)
        {
            engPages = (EngPageData*)HeapAlloc(null, 8, (uint)sizeof(EngPageData));
        }
        ModuleData m = default;
        if (GetModuleData(myModuleNum, &m) == 0)
        {
            return 0;
        }
        engModule = myModuleNum;
        memset(engPages, 0, (uint)sizeof(EngPageData));
        engPages->inpPageQty = 1;
        engPages->input.maxQty = 1;
        engPages->InColMax[0] = EngPageCols;
        EngPageSetOutCol(0, 1, engPages);
        return 1;
    }

    /// <summary>The handle of a line's value in a column of the current module.</summary>
    internal static ushort EngInputPtr(ushort line, ushort col)
    {
        return E2kPtrOffset3(1, engModule, line, EngPageLines, col, EngPageCols);
    }

    /// <summary>The efficiency of a shell without welded seams (UW-12), in the given units.</summary>
    internal static double JointEffDefault(ushort units)
    {
        ASME8Div1WeldData w = default;
        *(ushort*)&w = units;
        F23Div1WeldFactors(&w);
        return *(double*)((nint)(&w) + 32);
    }

    /// <summary>
    /// Converts the current module's input values (the columns in use) to the other units through
    /// ConvertReal; unset values (0) and plain numbers stay. A value that ConvertReal cannot convert
    /// (1E+36) leaves every value and the units as they were, and 0 is returned; else the units
    /// change and 1 is returned.
    /// </summary>
    internal static int ConvertEngReals()
    {
        ushort toUnits = (ushort)(engUnits == 0 ? 1 : 0);
        ushort cols = EngPageGetInpColQty(0, engPages);
        int lineQty = engInputLines.Length;
        double[] converted = new double[lineQty * cols];
        for (ushort line = 0; line < lineQty; line++)
        {
            for (ushort col = 0; col < cols; col++)
            {
                double value = E2kGetEngRealZeroOK(EngInputPtr(line, col));
                ushort quantity = engInputLines[line].Quantity;
                if (value != 0.0 && quantity != NoQuantity)
                {
                    value = ConvertReal(quantity, engUnits, toUnits, value);
                    if (value >= 1E+36)
                    {
                        return 0;
                    }
                }
                converted[line * cols + col] = value;
            }
        }
        for (ushort line = 0; line < lineQty; line++)
        {
            for (ushort col = 0; col < cols; col++)
            {
                E2kSetEngReal(EngInputPtr(line, col), converted[line * cols + col]);
            }
        }
        engUnits = toUnits;
        return 1;
    }

    /// <summary>
    /// Puts the current module's input values back to unset (0), then lets the default routines fill
    /// the lines that have one. The warnings and marked fields of the old values go.
    /// </summary>
    internal static void SetDefaults()
    {
        ushort cols = EngPageGetInpColQty(0, engPages);
        for (ushort line = 0; line < engInputLines.Length; line++)
        {
            for (ushort col = 0; col < cols; col++)
            {
                E2kSetEngReal(EngInputPtr(line, col), 0.0);
                if (engInputLines[line].Default != null)
                {
                    E2kSetEngReal(EngInputPtr(line, col), engInputLines[line].Default(engUnits));
                }
            }
        }
        warningClearCond(0);
        clear_blinks();
    }
}
