using System;
using System.Collections.Generic;

/// <summary>
/// A fatal input error: the calculation ends here. Msg is the message number; Fields are the
/// handles of the input fields to mark.
/// </summary>
internal class EngFatalError : Exception
{
    internal readonly int Msg;
    internal readonly int[] Fields;

    internal EngFatalError(int msg, int[] fields) : base("Fatal engine error " + msg)
    {
        Msg = msg;
        Fields = fields;
    }
}

/// <summary>
/// The table of engineering values behind the ushort handles, and the engine's messages: fatal
/// errors, warnings in six condition slots (slot 0 is the current one) and blinking fields.
/// </summary>
unsafe partial class Module1
{
    internal static readonly double[] engReal = new double[5632];
    internal static ushort error_code = 295;
    internal static ushort exit_code;
    internal static ushort f2kmathcnt;
    internal static ushort DbTrackFilesOpen;
    internal static readonly List<ushort>[] warnings = { new(), new(), new(), new(), new(), new() };
    internal static readonly HashSet<ushort> blinks = new();

    /// <summary>
    /// Mode 0 is the zero-ok read, mode 1 the plain one; both return the stored value, zero
    /// included, since callers of the plain read (E2kSetErrMsg, OutputMinJointEff) take 0 as unset.
    /// </summary>
    internal static double E2kGetEngRealValue(ushort mode, ushort ptr)
    {
        return engReal[E2kValidEngRealPtr(ptr)];
    }

    internal static void E2kSetEngReal(ushort ptr, double value)
    {
        engReal[E2kValidEngRealPtr(ptr)] = value;
    }

    /// <summary>
    /// Handles run until -1; handle 0 names no field.
    /// </summary>
    private static List<int> FieldList(int[] fields)
    {
        List<int> list = new List<int>();
        foreach (int f in fields)
        {
            if (f == -1)
                break;
            list.Add(f);
        }
        return list;
    }

    internal static void fatal_error(int msg, params int[] fields)
    {
        List<int> list = FieldList(fields);
        foreach (int f in list)
            blink_on((ushort)f);
        error_code = (ushort)msg;
        ExitEngModule(msg, list.ToArray());
    }

    internal static void ExitEngModule(int code, int[] fields = null)
    {
        exit_code = 2;
        throw new EngFatalError(code, fields ?? Array.Empty<int>());
    }

    internal static void warning_message(ushort msg)
    {
        if (!warnings[0].Contains(msg))
            warnings[0].Add(msg);
    }

    internal static void WarnAndBlink(int msg, params int[] fields)
    {
        warning_message((ushort)msg);
        foreach (int f in FieldList(fields))
            blink_on((ushort)f);
    }

    /// <summary>
    /// As WarnAndBlink, for a warning that a record may leave unset (message 0).
    /// </summary>
    internal static void WarnAndBlinkOpt(int msg, params int[] fields)
    {
        if (msg != 0)
            WarnAndBlink(msg, fields);
    }

    internal static void blink_on(ushort ptr)
    {
        if (ptr != 0)
            blinks.Add(ptr);
    }

    internal static void clear_blinks() => blinks.Clear();

    internal static ushort warning_condition() => (ushort)(warnings[0].Count != 0 ? 1 : 0);

    internal static void warningClearCond(ushort slot) => warnings[slot].Clear();

    /// <summary>
    /// Keeps the current warnings in a slot.
    /// </summary>
    internal static void warning_copy(ushort slot)
    {
        warnings[slot].Clear();
        warnings[slot].AddRange(warnings[0]);
    }

    /// <summary>
    /// Adds the warnings kept in a slot to the current ones.
    /// </summary>
    internal static void warning_merge(ushort slot)
    {
        foreach (ushort msg in warnings[slot].ToArray())
            warning_message(msg);
    }

    /// <summary>
    /// Units 0 are SI (mm, N/mm²), 1 US customary (in, psi). Quantity 0 is a length, 36 a pressure.
    /// A quantity without a factor, or a value out of range, gives 1E+36.
    /// </summary>
    internal static double ConvertReal(ushort quantity, ushort fromUnits, ushort toUnits, double value)
    {
        double factor;
        switch (quantity)
        {
            case 0: factor = 25.4; break;
            case 36: factor = 0.006894757293168361; break;
            default: return 1E+36;
        }
        if (fromUnits == toUnits)
            return value;
        ushort amMultiply = (ushort)(fromUnits != 0 ? 1 : 0);
        if (UnitValidNumbers(amMultiply, value, factor) == 0)
            return 1E+36;
        return amMultiply != 0 ? value * factor : value / factor;
    }

    /// <summary>
    /// Room temperature on a temperature scale: 1 is Celsius (20, as calc_exp's example has it),
    /// any other Fahrenheit (70).
    /// </summary>
    internal static double GetRoomTemp(ushort scale) => scale == 1 ? 20.0 : 70.0;

    /// <summary>
    /// Writes sVal in decimal, zero-padded to mZeroPad digits, into at most mLim - 1 characters;
    /// returns the length written.
    /// </summary>
    internal static ushort FsSprintLong(sbyte* rText, ushort mLim, int mZeroPad, int sVal)
    {
        string text = sVal < 0 ? "-" + (-(long)sVal).ToString().PadLeft(mZeroPad, '0') : sVal.ToString().PadLeft(mZeroPad, '0');
        FsStringToChar(text, rText, mLim);
        return FsLen(rText, mLim);
    }

    internal static ushort FsSprintLongHex(sbyte* rText, ushort mLim, ushort mZeroPad, ushort mPrefix, uint sVal)
    {
        string text = (mPrefix != 0 ? "0x" : "") + sVal.ToString("X").PadLeft(mZeroPad, '0');
        FsStringToChar(text, rText, mLim);
        return FsLen(rText, mLim);
    }

    /// <summary>
    /// Appends the file name of database fNum (dbNN.dat) to the folder already in fname; returns
    /// the new length.
    /// </summary>
    internal static ushort DbInitSetFname2(sbyte* fname, ushort fNum)
    {
        string folder = new string(fname);
        if (folder.Length > 0 && !folder.EndsWith("/") && !folder.EndsWith("\\"))
            folder += "/";
        string path = folder + "db" + fNum.ToString("D2") + ".dat";
        FsStringToChar(path, fname, 256);
        return (ushort)path.Length;
    }

    /// <summary>
    /// Reports a missing material property: kind (0 to 7) picks the property, so the warning is
    /// mError + kind, and fld is the field to mark.
    /// </summary>
    internal static void SetMatlError(matl_data* mDat, ushort kind, ushort mError, ushort fld)
    {
        WarnAndBlink(mError + kind, fld, -1);
    }

    /// <summary>
    /// The minimum-thickness check of a shell: a shell thinner than minThk plus the allowance warns
    /// with warnNo (and optWarnNo, where set) and marks the thickness fields.
    /// </summary>
    internal static void E2kMinThkCheck(ushort warnNo, ushort thkPtr, ushort minPtr, ushort optWarnNo, ushort ptr1, ushort ptr2, ushort ptr3, F23DGeometryShell* shell, double minThk, double allowance)
    {
        if (CompareReal(shell->T, RelOps.LT, minThk + allowance) != 0)
        {
            WarnAndBlink(warnNo, thkPtr, minPtr, ptr1, ptr2, ptr3, -1);
            WarnAndBlinkOpt(optWarnNo, -1);
        }
    }
}
