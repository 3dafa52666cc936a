using System.Runtime.InteropServices;

/// <summary>
/// A material in memory: availability bits, group codes, property values (+128..+224) and the
/// engineering handle of each value (+236..+258). Also embedded in mTestGroup at +64.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 260)]
internal unsafe struct matl_data
{
    [FieldOffset(0)] internal int avail;
    [FieldOffset(4)] internal int flag;
    [FieldOffset(8)] internal ushort Group;
    [FieldOffset(12)] internal ushort Class;
    [FieldOffset(14)] internal ushort iRule;
    [FieldOffset(16)] internal ushort units;
    [FieldOffset(18)] internal ushort matlRec;
    [FieldOffset(20)] internal ushort tblDp;
    [FieldOffset(22)] internal ushort tblRec;
    [FieldOffset(24)] internal ushort tblUnits;
    [FieldOffset(44)] internal ushort Grp2;
    // Not cast (rule bit 2 clear): EN 13445 takes the rules of rolled and forged steels.
    [FieldOffset(46)] internal ushort wrought;
    [FieldOffset(56)] internal ushort matl_no;
    [FieldOffset(56)] internal ushort GrpEN;
    [FieldOffset(56)] internal ushort matlStrId;
    [FieldOffset(58)] internal ushort SubGrpEN;
    [FieldOffset(60)] internal ushort codeSet2;
    [FieldOffset(64)] internal double specReal;
    [FieldOffset(72)] internal double Tcrit;
    [FieldOffset(80)] internal double Tref;
    [FieldOffset(88)] internal double Tmin;
    [FieldOffset(104)] internal double Sg;
    [FieldOffset(112)] internal double Nu;
    [FieldOffset(128)] internal double Allow;
    [FieldOffset(144)] internal double Smt;
    [FieldOffset(152)] internal double Sy;
    [FieldOffset(160)] internal double A_temp;
    [FieldOffset(168)] internal double Sm_temp;
    [FieldOffset(176)] internal double Su_temp;
    [FieldOffset(184)] internal double Smt_da;
    [FieldOffset(192)] internal double Y_mod;
    [FieldOffset(200)] internal double bolt_temp;
    [FieldOffset(208)] internal double Z_fac;
    [FieldOffset(216)] internal double E_mod;
    [FieldOffset(224)] internal double K_fac;
    [FieldOffset(236)] internal MatlPropIds ptr;
}

/// <summary>
/// Engineering handles of the twelve material values, in the order of the values.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct MatlPropIds
{
    [FieldOffset(0)] internal ushort Allow_id;
    [FieldOffset(2)] internal ushort Smt_id;
    [FieldOffset(4)] internal ushort Sy_id;
    [FieldOffset(6)] internal ushort A_temp_id;
    [FieldOffset(8)] internal ushort Sm_temp_id;
    [FieldOffset(10)] internal ushort Su_temp_id;
    [FieldOffset(12)] internal ushort Smt_da_id;
    [FieldOffset(14)] internal ushort Y_mod_id;
    [FieldOffset(16)] internal ushort bolt_temp_id;
    [FieldOffset(18)] internal ushort Z_fac_id;
    [FieldOffset(20)] internal ushort E_mod_id;
    [FieldOffset(22)] internal ushort K_fac_id;
}

/// <summary>
/// An EN 13445 test group: case, hot flag, warning ids and outputs, with its matl_data at +64.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 324)]
internal unsafe struct mTestGroup
{
}

/// <summary>
/// Field numbers of a material's group record: its spec text, its table of type 1 and its Re.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 6)]
internal unsafe struct MatlCodeData
{
    [FieldOffset(0)] internal ushort spec;
    [FieldOffset(2)] internal ushort tblFld;
    [FieldOffset(4)] internal ushort reFld;
}

/// <summary>
/// A database file: its header, handle, record buffer, last field read and its place in the
/// contiguous set of databases.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 536)]
internal unsafe struct fDBdef
{
    [FieldOffset(0)] internal ushort version;
    [FieldOffset(2)] internal ushort verPatch;
    [FieldOffset(4)] internal ushort fileVersion;
    [FieldOffset(6)] internal ushort recCount;
    [FieldOffset(6)] internal ushort numRecs;
    [FieldOffset(8)] internal uint fileStamp;
    [FieldOffset(12)] internal ushort recSize;
    [FieldOffset(14)] internal ushort recNo;
    [FieldOffset(14)] internal ushort currRec;
    [FieldOffset(16)] internal int _fhndl;
    [FieldOffset(16)] internal int fhnd;
    [FieldOffset(20)] internal int err;
    [FieldOffset(20)] internal int lastError;
    [FieldOffset(24)] internal byte* pdata;
    [FieldOffset(24)] internal byte* pRec;
    [FieldOffset(32)] internal ushort isNew;
    [FieldOffset(34)] internal ushort theDate;
    [FieldOffset(36)] internal ushort status;
    [FieldOffset(38)] internal ushort fPtr;
    [FieldOffset(40)] internal ushort fcnt;
    [FieldOffset(42)] internal ushort lvl;
    [FieldOffset(44)] internal ushort dbNum;
    [FieldOffset(48)] internal fDBdef2* pfld;
    [FieldOffset(56)] internal fDBdef* dbList;
    [FieldOffset(64)] internal double value;
    [FieldOffset(72)] internal uint osDateValue;
    [FieldOffset(76)] internal uint uintValue;
    [FieldOffset(80)] internal fixed sbyte txt[132];
    [FieldOffset(242)] internal fixed ushort FIELDS[16];
    [FieldOffset(280)] internal fixed sbyte fname[256];
}

/// <summary>
/// A field of a database record: type, offset and length in the record, and text shift or link.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal unsafe struct fDBdef2
{
    [FieldOffset(0)] internal ushort type;
    [FieldOffset(2)] internal ushort foffset;
    [FieldOffset(4)] internal ushort flength;
    [FieldOffset(6)] internal ushort special_shift;
}

/// <summary>
/// The databases reached from one database (at most 12) and a record for each.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 74)]
internal unsafe struct DbThreadLockData
{
    [FieldOffset(0)] internal ushort cnt;
    [FieldOffset(2)] internal fixed ushort dbNums[12];
    [FieldOffset(26)] internal fixed uint recPtrs[12];
}

/// <summary>
/// A row of the module table: module number, group, value, string id, six ids and three values.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
internal unsafe struct ModuleData
{
}

/// <summary>
/// The input and output pages: columns and maximum columns per page, the input and output page
/// lists and the type of each page.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 970)]
internal unsafe struct EngPageData
{
    [FieldOffset(0)] internal EngPageCols @out;
    [FieldOffset(320)] internal fixed ushort InColMax[80];
    [FieldOffset(480)] internal EngPageList input;
    [FieldOffset(640)] internal ushort inpPageQty;
    [FieldOffset(642)] internal EngPageList outData;
    [FieldOffset(642)] internal fixed ushort outPgN[80];
    [FieldOffset(642)] internal fixed ushort OutPage[80];
    [FieldOffset(802)] internal ushort outPageQty;
    [FieldOffset(802)] internal ushort OutPageMax;
    [FieldOffset(810)] internal fixed ushort InPageType[80];
}

/// <summary>
/// Columns in use and maximum columns of each page.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 480)]
internal unsafe struct EngPageCols
{
    [FieldOffset(0)] internal fixed ushort colQty[80];
    [FieldOffset(320)] internal fixed ushort maxQty[80];
}

/// <summary>
/// A list of pages and its length.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 162)]
internal unsafe struct EngPageList
{
    [FieldOffset(0)] internal fixed ushort pg[80];
    [FieldOffset(160)] internal ushort maxQty;
}

/// <summary>
/// The common menu tables: menu strings and the menu of each gasket item (gasket * 30 + item).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 98342)]
internal unsafe struct CommonEngData
{
    [FieldOffset(45860)] internal fixed ushort MENUSCRN[600];
    [FieldOffset(92342)] internal fixed ushort MENUTYP[3000];
}

/// <summary>
/// One maths operation: action, two operands, result and the log10 of each operand.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 80)]
internal unsafe struct F2kMathsData
{
}

/// <summary>
/// Comparison codes of CompareReal.
/// </summary>
internal static class RelOps
{
    internal const ushort EQ = 1;
    internal const ushort GT = 2;
    internal const ushort GE = 3;
    internal const ushort LT = 4;
    internal const ushort LE = 5;
    internal const ushort NE = 6;
}
