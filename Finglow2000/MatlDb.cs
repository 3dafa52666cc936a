using System;
using System.IO;
using System.Numerics;
using System.Runtime.InteropServices;

/// <summary>
/// The materials database (dbNN.dat in the data folder beside the program) and the routines that
/// read a material from it: its spec or group record, the rules of its code, its property tables
/// at the design conditions, and the properties a code takes from formulas instead of tables.
/// db00 holds the field tables of the others, db01 the spec records (class 0), db02 the group
/// records (class 1 and 2), db05 to db07 the property-against-temperature tables.
/// </summary>
unsafe partial class Module1
{
    internal const ushort MatlDbVersion = 1;
    internal const ushort MatlDbCount = 8;
    internal const ushort MatlDbSpec = 1;
    internal const ushort MatlDbGroup = 2;

    /// <summary>
    /// Warnings 900 to 907 report a property missing at the design conditions, by the kind that
    /// SetMatlError2 gives it.
    /// </summary>
    internal const ushort MatlMissingWarn = 900;

    /// <summary>
    /// Bits read at room temperature (20 °C, 70 °F); the others are read at the design
    /// temperature: 1 Rm, 4 Re or Rp0.2, 8 Rp1.0, 64 design stress, 256 elastic modulus.
    /// </summary>
    internal const uint MatlColdBits = 1u | 4u | 8u | 64u | 256u;

    internal static fDBdef* MatlDbSet;

    /// <summary>
    /// EN 13445-3 Annex O polynomials c0 + c1·t + c2·t² (t in °C) of the action groups that
    /// GetMatlActionEnGrp gives: elastic modulus in N/mm² and mean linear expansion 20 °C to t in
    /// 1/K, for group 1 (ferritic steels) and group 3 (austenitic steels). Groups without
    /// coefficients here take these properties from the tables.
    /// </summary>
    private static readonly double[][] MatlEnEmod = { null, new[] { 213.16e3, -6.91e1, -1.824e-2 }, null, new[] { 201.66e3, -84.8, 0.0 } };
    private static readonly double[][] MatlEnExp = { null, new[] { 11.1e-6, 7.2e-9, -3.9e-12 }, null, new[] { 15.13e-6, 7.93e-9, -3.33e-12 } };

    /// <summary>
    /// Specific gravity of the same groups (EN 13445-3 Annex O); Poisson's ratio is 0.3 for both.
    /// </summary>
    private static readonly double[] MatlEnSg = { 0.0, 7.85, 0.0, 7.93 };

    /// <summary>
    /// Opens the set of material databases in a folder: db00's field tables give the fields and
    /// record size of the others. Returns 0 when db00 cannot be read.
    /// </summary>
    internal static ushort MatlDbInit(string folder)
    {
        fDBdef* set = (fDBdef*)NativeMemory.AllocZeroed(MatlDbCount, (nuint)sizeof(fDBdef));
        fDBdef2* flds = (fDBdef2*)NativeMemory.AllocZeroed(MatlDbCount * 128, (nuint)sizeof(fDBdef2));
        sbyte* path = stackalloc sbyte[256];
        FsStringToChar(folder, path, 256);
        for (ushort i = 0; i < MatlDbCount; i++)
        {
            fDBdef* db = set + i;
            db->version = MatlDbVersion;
            db->_fhndl = -1;
            db->pdata = (byte*)NativeMemory.AllocZeroed(4080);
            db->lvl = MatlDbCount;
            db->dbNum = i;
            db->dbList = db;
            db->pfld = flds + i * 128;
            DbInitSetFname(db, path, i);
        }

        // db00: five 16-bit fields (database, type, offset, length, shift) and the 4-byte stamp.
        for (ushort k = 0; k < 5; k++)
        {
            set->pfld[k].type = 2;
            set->pfld[k].foffset = (ushort)(k * 2);
        }
        set->fcnt = 5;
        set->recSize = 14;
        DbCloseFiles(0, set);
        ushort ok = DbGetRecNo(0, set);
        for (ushort r = 0; ok != 0 && r < set->recCount; r++)
        {
            DbGetRecNo(r, set);
            ushort n = DbGetFieldValS(0, set);
            if (n == 0 || n >= MatlDbCount || set[n].fcnt >= 128)
                continue;
            fDBdef* db = set + n;
            fDBdef2* f = db->pfld + db->fcnt++;
            f->type = DbGetFieldValS(1, set);
            f->foffset = DbGetFieldValS(2, set);
            f->flength = DbGetFieldValS(3, set);
            f->special_shift = DbGetFieldValS(4, set);
            // Text takes its length, a number the width its type names (2, 4 or 8 bytes).
            int size = (f->type & 0xf) == 1 ? f->flength : f->type & 0xe;
            db->recSize = (ushort)Math.Max(db->recSize, f->foffset + size + 4);
        }
        DbCloseFiles(1, set);
        if (ok == 0)
            return 0;
        MatlDbSet = set;
        return 1;
    }

    /// <summary>
    /// Database dp of the material set, opened from the data folder beside the program on first
    /// use.
    /// </summary>
    internal static fDBdef* MatlDb(ushort dp)
    {
        if (MatlDbSet == null)
            MatlDbInit(Path.Combine(AppContext.BaseDirectory, "data"));
        if (MatlDbSet == null || dp >= MatlDbSet->lvl)
            return null;
        return DbGetIndirectDb2(dp, MatlDbSet);
    }

    /// <summary>
    /// Reads record rec of database dp; null when it is not there or not live.
    /// </summary>
    private static fDBdef* MatlDbRecord(ushort dp, ushort rec)
    {
        fDBdef* db = MatlDb(dp);
        if (db == null)
            return null;
        // A failed read leaves the file open (DbGetRec closes only after a good one).
        if (DbGetRecNo(rec, db) == 0)
        {
            DbCloseFile(db);
            return null;
        }
        return DbRecIsLive(db) != 0 ? db : null;
    }

    private static ushort MatlDbHasText(ushort fPtr, fDBdef* db)
    {
        sbyte* txt = stackalloc sbyte[32];
        DbGetFieldValT(fPtr, txt, 32, db);
        return (ushort)(txt[0] != 0 ? 1 : 0);
    }

    /// <summary>
    /// The fields that spec and group records share: Group, EN group and subgroup, elongation.
    /// </summary>
    private static void MatlDbHeader(matl_data* mDat, fDBdef* db)
    {
        mDat->Group = DbGetFieldValS(1, db);
        mDat->GrpEN = DbGetFieldValS(2, db);
        mDat->SubGrpEN = DbGetFieldValS(3, db);
        mDat->Grp2 = DbGetFieldValS(4, db);
    }

    /// <summary>
    /// A material of class 0 is found when its spec record holds a spec for the code set and
    /// units; the record gives the groups and the rule bits of that code.
    /// </summary>
    internal static ushort GetMatlSpecData(matl_data* mDat)
    {
        ushort str = DbMatlSpecStr(mDat->codeSet2, mDat->units, mDat->Class);
        fDBdef* db = MatlDbRecord(MatlDbSpec, mDat->matlRec);
        if (str == 0 || db == null || MatlDbHasText(str, db) == 0)
            return 0;
        MatlDbHeader(mDat, db);
        mDat->iRule = DbGetFieldValS(DbMatlSpecRule(mDat->codeSet2, mDat->units), db);
        return 1;
    }

    /// <summary>
    /// A group material is found when the code set has group fields and the group record holds
    /// the spec text of the units (code 2 has none to hold).
    /// </summary>
    internal static ushort GetMatlGroupData(matl_data* mDat)
    {
        MatlCodeData f;
        if (MatlGroupFields(mDat->codeSet2, mDat->units, &f) == 0)
            return 0;
        fDBdef* db = MatlDbRecord(MatlDbGroup, mDat->matlRec);
        if (db == null || (f.spec != 0 && MatlDbHasText(f.spec, db) == 0))
            return 0;
        MatlDbHeader(mDat, db);
        mDat->iRule = 0;
        return 1;
    }

    /// <summary>
    /// The field of the material's record that points at its table of type TabType: per code line
    /// in a spec record (from field 53, six a line), only tblFld (type 1) in a group record.
    /// </summary>
    private static ushort MatlTblField(matl_data* mDat, ushort TabType, ushort* dp)
    {
        if (mDat->Class == 0)
        {
            *dp = MatlDbSpec;
            ushort line = DbMatlSpecLine(mDat->codeSet2, mDat->units);
            return (ushort)(line < 8 ? 53 + line * 6 + TabType - 1 : 0);
        }
        MatlCodeData f;
        *dp = MatlDbGroup;
        MatlGroupFields(mDat->codeSet2, mDat->units, &f);
        return (ushort)(TabType == 1 ? f.tblFld : 0);
    }

    /// <summary>
    /// Finds the material's table of type TabType and notes where it is and its units (0 °C and
    /// N/mm², 1 °F and psi); 0 when the material has no such table.
    /// </summary>
    internal static ushort GetMatlDbUnits(matl_data* mDat, ushort TabType)
    {
        ushort src, dp, rec, vSize, vPtr;
        ushort fld = MatlTblField(mDat, TabType, &src);
        fDBdef* db = fld != 0 ? MatlDbRecord(src, mDat->matlRec) : null;
        if (db == null)
            return 0;
        MatlGetTblData(fld, &dp, &rec, db);
        GetMatlDbTable4(dp, &vSize, &vPtr);
        fDBdef* tDb = vSize != 0 ? MatlDbRecord(dp, rec) : null;
        if (tDb == null || DbGetFieldValS(1, tDb) == 0)
            return 0;
        mDat->tblDp = dp;
        mDat->tblRec = rec;
        mDat->tblUnits = DbGetFieldValS(0, tDb);
        return 1;
    }

    /// <summary>
    /// Temperature from one unit system to the other: 0 °C, 1 °F.
    /// </summary>
    internal static double MatlConvertTemp(ushort fromUnits, ushort toUnits, double t)
    {
        if (fromUnits == toUnits)
            return t;
        return fromUnits == 0 ? t * 1.8 + 32.0 : (t - 32.0) / 1.8;
    }

    /// <summary>
    /// The property of bit flag from the table GetMatlDbUnits found, into specReal: the table
    /// holds n temperatures and a row of n values for each bit of its mask. Cold bits are read at
    /// room temperature, the others at Tcrit; below the first temperature (kept in Tmin) the
    /// first value stands, between two the value is interpolated, beyond the last there is none.
    /// </summary>
    internal static ushort GetMatlDbTable(matl_data* mDat, ushort TabType)
    {
        ushort vSize, vPtr;
        uint bit = (uint)mDat->flag;
        fDBdef* db = MatlDbRecord(mDat->tblDp, mDat->tblRec);
        GetMatlDbTable4(mDat->tblDp, &vSize, &vPtr);
        if (db == null)
            return 0;
        uint mask = DbGetFieldValS(2, db);
        ushort n = DbGetFieldValS(1, db);
        ushort row = (ushort)(vPtr + n * (BitOperations.PopCount(mask & (bit - 1)) + 1));
        if ((mask & bit) == 0 || row + n > vPtr + vSize)
            return 0;
        double t = (bit & MatlColdBits) != 0 ? GetRoomTemp((ushort)(mDat->tblUnits == 0 ? 1 : 0)) : MatlConvertTemp(mDat->units, mDat->tblUnits, mDat->Tcrit);
        double t0 = DbGetFieldValD(vPtr, db);
        double v = DbGetFieldValD(row, db);
        mDat->Tmin = MatlConvertTemp(mDat->tblUnits, mDat->units, t0);
        if (CompareReal(t, RelOps.GT, t0) != 0)
        {
            ushort i = 1;
            while (i < n && CompareReal(DbGetFieldValD((ushort)(vPtr + i), db), RelOps.LT, t) != 0)
                i++;
            if (i == n)
                return 0;
            double t1 = DbGetFieldValD((ushort)(vPtr + i - 1), db), t2 = DbGetFieldValD((ushort)(vPtr + i), db);
            v = interpolate(0, t, t1, t2, DbGetFieldValD((ushort)(row + i - 1), db), DbGetFieldValD((ushort)(row + i), db));
        }
        if (mDat->tblUnits != mDat->units)
            v = bit == 1024u ? MatlConvertExp(mDat->tblUnits, v) : ConvertReal(36, mDat->tblUnits, mDat->units, v);
        mDat->specReal = v;
        return 1;
    }

    /// <summary>
    /// An expansion coefficient per degree of one unit system into the other.
    /// </summary>
    private static double MatlConvertExp(ushort fromUnits, double v) => fromUnits == 0 ? v / 1.8 : v * 1.8;

    /// <summary>
    /// PD 5500 takes the design strengths (64 at room, 128 at design temperature) from the
    /// tensile strength and the yield (Rp1.0 for austenitic steels), so those are wanted too.
    /// </summary>
    internal static void GetMatlRulesPD(matl_data* mDat)
    {
        uint yield = AmAustenitic(mDat) != 0 ? 8u : 4u;
        if ((mDat->avail & 64) != 0)
            mDat->avail |= (int)(1u | yield);
        if ((mDat->avail & 128) != 0)
            mDat->avail |= (int)(1u | yield << 2);
    }

    /// <summary>
    /// PD 5500 design strengths not found in a table: min(Rm/2.35, ReT/1.5) (austenitic Rm/2.5
    /// and Rp1.0), bolting min(Rm/4, ReT/3); BsCalcHotS applies the rule bits.
    /// </summary>
    internal static void GetMatlBs(matl_data* mDat)
    {
        ushort aust = AmAustenitic(mDat);
        double srm, fac = 1.5;
        if (myMatlIsBolting(mDat) != 0)
        {
            srm = mDat->Smt / 4.0;
            fac = 3.0;
        }
        else
            srm = mDat->Smt / (aust != 0 ? 2.5 : 2.35);
        mDat->Y_mod = MatlBsSet(mDat, 64u, aust != 0 ? 8u : 4u, srm, aust != 0 ? mDat->Sm_temp : mDat->A_temp, fac, mDat->Y_mod);
        mDat->bolt_temp = MatlBsSet(mDat, 128u, aust != 0 ? 32u : 16u, srm, aust != 0 ? mDat->Smt_da : mDat->Su_temp, fac, mDat->bolt_temp);
    }

    private static double MatlBsSet(matl_data* mDat, uint bit, uint yieldBit, double srm, double reT, double fac, double was)
    {
        if ((mDat->avail & bit) == 0 || (mDat->avail & (1u | yieldBit)) != 0)
            return was;
        mDat->flag = (int)bit;
        mDat->specReal = BsCalcHotS(mDat->iRule, srm, reT, fac);
        return GetMatlChkData(mDat);
    }

    /// <summary>
    /// ASME VIII-1 and VIII-2: a room-temperature yield (bit 4) that no table gave is the Re of
    /// the material's code line (reFld of a group record).
    /// </summary>
    internal static void GetReD1D2(matl_data* mDat)
    {
        if ((mDat->avail & 4) == 0)
            return;
        ushort fld;
        fDBdef* db;
        if (mDat->Class == 0)
        {
            fld = DbMatlSpecRe(mDat->codeSet2, mDat->units);
            db = MatlDbRecord(MatlDbSpec, mDat->matlRec);
        }
        else
        {
            MatlCodeData f;
            MatlGroupFields(mDat->codeSet2, mDat->units, &f);
            fld = f.reFld;
            db = MatlDbRecord(MatlDbGroup, mDat->matlRec);
        }
        if (db == null || fld == 0)
            return;
        mDat->flag = 4;
        mDat->specReal = DbGetFieldValD(fld, db);
        mDat->A_temp = GetMatlChkData(mDat);
    }

    /// <summary>
    /// Specific gravity and Poisson's ratio of the material's EN 13445 action group.
    /// </summary>
    internal static void GetMatlActionEnSgNu(matl_data* mDat)
    {
        double maxTemp;
        ushort g = GetMatlActionEnGrp(mDat, &maxTemp);
        if (g < MatlEnSg.Length && MatlEnSg[g] != 0.0)
        {
            mDat->Sg = MatlEnSg[g];
            mDat->Nu = 0.3;
        }
    }

    /// <summary>
    /// One property from an Annex O polynomial at temperature t (in the material's units), if the
    /// group has one and t is within its range; the bit is then no longer wanted from a table.
    /// </summary>
    private static uint MatlEnPolySet(uint action, uint bit, double[][] coef, matl_data* mDat, double t, double* slot)
    {
        double maxTemp;
        ushort g = GetMatlActionEnGrp(mDat, &maxTemp);
        double degC = MatlConvertTemp(mDat->units, 0, t);
        if ((action & bit) == 0 || g >= coef.Length || coef[g] == null || CompareReal(degC, RelOps.GT, maxTemp) != 0)
            return action;
        double v = GetMatlActionEnPoly(coef[g][0], coef[g][1], coef[g][2], degC);
        *slot = bit == 1024u ? (mDat->units == 0 ? v : MatlConvertExp(0, v)) : ConvertReal(36, 0, mDat->units, v);
        return action & ~bit;
    }

    /// <summary>
    /// EN 13445: elastic modulus at room (256) and design temperature (512) from Annex O.
    /// </summary>
    internal static uint GetMatlActionEnEmod(uint action, matl_data* mDat)
    {
        action = MatlEnPolySet(action, 256u, MatlEnEmod, mDat, mDat->Tref, &mDat->Z_fac);
        return MatlEnPolySet(action, 512u, MatlEnEmod, mDat, mDat->Tcrit, &mDat->E_mod);
    }

    /// <summary>
    /// EN 13445: mean linear expansion 20 °C to design temperature (1024) from Annex O.
    /// </summary>
    internal static uint GetMatlActionEnExp(uint action, matl_data* mDat) =>
        MatlEnPolySet(action, 1024u, MatlEnExp, mDat, mDat->Tcrit, &mDat->K_fac);

    /// <summary>
    /// The design stress rests on Rm at design temperature: its field shows it.
    /// </summary>
    internal static void SetRmDtMenu(matl_data* m) => E2kSetEngReal(m->ptr.Sy_id, m->Sy);

    /// <summary>
    /// The design stress rests on Rp1.0 (austenitic steels): its fields show it.
    /// </summary>
    internal static void SetReP1Menu(matl_data* m)
    {
        E2kSetEngReal(m->ptr.Sm_temp_id, m->Sm_temp);
        E2kSetEngReal(m->ptr.Smt_da_id, m->Smt_da);
    }

    /// <summary>
    /// One material for one design case: mPtr is its database reference (menu tab in the top
    /// bits, record in the low 13), temp the design temperature in the units already set in m.
    /// The properties of action are loaded, those found shown in their fields, and those still
    /// missing that the code neither drops nor holds optional are reported (warnings 900 to 907).
    /// It is wrought unless its code line's rule bit 2 marks a cast steel. A reference that is not
    /// a material of the code set is fatal. dCase and the nominal diameters select nothing in the
    /// plain database, whose values do not vary with them.
    /// </summary>
    internal static void myMatlData(ushort dCase, matl_data* m, ushort mPtr, uint action, double temp, double nomDia1, double nomDia2)
    {
        double* slot;
        m->Class = MatlConvertTypeToMenu(mPtr);
        m->matlRec = DbMatlRec(mPtr);
        m->avail = (int)action;
        m->iRule = 0;
        m->Tcrit = temp;
        m->Tref = GetRoomTemp((ushort)(m->units == 0 ? 1 : 0));
        for (uint bit = 1; bit <= 1024u; bit <<= 1)
        {
            if ((action & bit) != 0)
            {
                myMatlGetSetData(bit, &slot, m);
                *slot = 0.0;
            }
        }
        if (GetMatlData2(m) == 0)
            fatal_error(966, -1);
        m->wrought = (ushort)((m->iRule & 2) == 0 ? 1 : 0);
        uint missing = 0;
        for (uint bit = 1; bit <= 1024u; bit <<= 1)
        {
            if ((action & bit) == 0)
                continue;
            if ((m->avail & bit) != 0)
            {
                if (IsMatlPropOptional(bit, m) == 0)
                    missing |= bit;
                continue;
            }
            ushort id = myMatlGetSetData(bit, &slot, m);
            if (id != 0 && *slot != 0.0)
                E2kSetEngReal(id, bit == 1024u ? *slot * 1000000.0 : *slot);
        }
        m->avail = (int)missing;
        if (missing != 0)
            SetMatlError2(m, MatlMissingWarn);
        myMatlMaxVersusMin(m, action & ~missing);
    }
}
