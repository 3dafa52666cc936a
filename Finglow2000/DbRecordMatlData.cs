/*
 * Reads fixed-size records from a flat file into a record buffer and fills a material record with
 * property values drawn from tables. DbGetRec2 copies record currRec into pRec and reports the
 * outcome through lastError, and the other Db helpers inspect or reset that buffer. For materials,
 * GetMatlData2 loads the base data, then GetMatlRules builds the avail bit mask, and only then can
 * GetMatlTabs read one table value per requested bit. Each value found clears its bit in avail, so
 * the bits left over are the missing properties, which SetMatlError2 reports. The flag and
 * specReal fields carry the current bit and the value just read between these calls.
 */
using System.Security;

using MiriVia;

unsafe partial class Module1
{
    /// <summary>
    /// Returns 1 only when the whole record was read. Each failing stage leaves its own non-zero
    /// code in lastError: the record index is out of range, the seek misses, or the read comes back
    /// short.
    /// </summary>
    internal static ushort DbGetRec2(fDBdef* db)
    {
        int mOffset;

        if (db->currRec < db->numRecs)
        {
            mOffset = DbRecOffset(db->recSize, db->currRec);
            // Origin 0 seeks from the start of the file, so the returned position must equal the
            // computed offset.
            if (_lseek(db->fhnd, mOffset, 0) == mOffset)
            {
                if (_read(db->fhnd, db->pRec, db->recSize) == db->recSize)
                {
                    // A record read from disk is no longer new; DbSetNewRecord sets the flag
                    // again.
                    db->isNew = 0;
                    db->lastError = 0;
                }
                else
                    db->lastError = 997;
            }
            else
                db->lastError = 999;
        }
        else
        {
            db->lastError = 996;
        }
        return (db->lastError == 0 ? (ushort)1 : (ushort)0);
    }
    /// <summary>
    /// A record whose date field is zero counts as new. currRec is then set one past the last
    /// record, which DbGetRec2 rejects with 996, so no stored record can be read back in its place.
    /// </summary>
    internal static ushort DbAmNewRecord(fDBdef* tDb)
    {
        if (DbGetRecTym(tDb) == 0u)
        {
            tDb->currRec = tDb->numRecs;
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// theDate holds a 1-based field number; the field accessors take a 0-based index.
    /// </summary>
    internal static ushort DbGetDateField(fDBdef* tDb) => (ushort)(tDb->theDate - 1);
    internal static uint DbGetRecTym(fDBdef* db)
    {
        return DbGetFieldValL(DbGetDateField(db), db);
    }
    internal static ushort DbIsRecUsed(fDBdef* db)
    {
        ushort I = (ushort)(db->recSize - 4);
        while (true)
        {
            I -= 1;
            if (db->pRec[I] == 0)
            {
                if (I == 0u)
                    return 0;
            }
            else
                break;
        }
        return 1;
    }
    internal static void DbSetNewRecord(fDBdef* db)
    {
        db->isNew = 1;
        memset(db->pRec, 0, 4080);
    }
    /// <summary>
    /// Integer division drops the time of day, and the value is then moved to the middle of that
    /// day. For example, 90000 becomes 86400 + 43200 = 129600. A zero value is kept as zero, so an
    /// unset time stays unset.
    /// </summary>
    internal static uint DbSetDateTimeAsNoon(uint mDate)
    {
        if (mDate > 0u)
            mDate = mDate / 3600u / 24u * 86400u + 43200u;
        return mDate;
    }

    /// <summary>
    /// C# masks the shift count of a uint to its low five bits, so dbNum 32 yields 1, not 0.
    /// </summary>
    internal static uint DbNumMask(ushort dbNum) => 1u << (dbNum);
    internal unsafe static ushort DbRecIsLive(fDBdef* db)
    {
        ushort live;
        // A leading byte of 126 marks the record as not live; any other first byte counts as live.
        if (db->pRec[0] == 126)
            live = 0;
        else
            live = 1;
        return live;
    }
    /// <summary>
    /// Class 0 takes spec data and any other class takes group data. Rules must be read before
    /// tables, because GetMatlTabs masks its requests with the avail bits that GetMatlRules sets.
    /// codeSet2 2 needs no extra step, and unknown code sets end in fatal_error.
    /// </summary>
    internal static ushort GetMatlData2(matl_data* mDat)
    {
        ushort result;
        if (mDat->Class == 0)
            result = GetMatlSpecData(mDat);
        else
            result = GetMatlGroupData(mDat);
        if (result != 0)
        {
            GetMatlRules(mDat);
            GetMatlTabs(mDat);
            switch (mDat->codeSet2)
            {
                case 0:
                    GetMatlBs(mDat);
                    break;
                case 1:
                case 5:
                    GetReD1D2(mDat);
                    break;
                case 2:
                    break;
                default:
                    fatal_error(966, -1);
                    break;
            }
        }
        return result;
    }
    /// <summary>
    /// Only a value above zero counts as found. It clears the bit currently held in flag from avail
    /// and is returned. Otherwise 0.0 is returned and the bit stays set in avail as missing.
    /// </summary>
    internal static double GetMatlChkData(matl_data* mDat)
    {
        double result = 0.0;
        if (CompareReal(mDat->specReal, RelOps.GT, 0.0) != 0)
        {
            mDat->avail &= ~mDat->flag;
            result = mDat->specReal;
        }
        return result;
    }
    /// <summary>
    /// Below T20 the result is val20, from Tmin upward it is valMin, and in between the two values
    /// are interpolated over the temperature range.
    /// </summary>
    internal static double GetMatlTabData2(double Tdt, double T20, double Tmin, double val20, double valMin)
    {
        double result;
        if (CompareReal(Tdt, RelOps.LT, T20) != 0)
            result = val20;
        else if (CompareReal(Tdt, RelOps.LT, Tmin) != 0)
            result = interpolate(0, Tdt, T20, Tmin, val20, valMin);
        else
            result = valMin;
        return result;
    }
    /// <summary>
    /// Only properties that are both requested and still available are fetched. flag walks the
    /// powers of two up to reqdAction, and each requested bit with a table entry stores specReal
    /// into its own field. With 205 (1+4+8+64+128), the fields filled are Smt, A_temp, Sm_temp,
    /// Y_mod and bolt_temp.
    /// </summary>
    internal static void GetMatlTabData(matl_data* mDat, ushort TabType, uint reqdAction)
    {
        reqdAction &= (uint)mDat->avail;
        if (reqdAction != 0u && GetMatlDbUnits(mDat, TabType) != 0)
        {
            mDat->flag = 1;
            if (1u <= reqdAction)
            {
                do
                {
                    if ((mDat->flag & reqdAction) != 0 && GetMatlDbTable(mDat, TabType) != 0)
                    {
                        switch ((uint)mDat->flag)
                        {
                            case 1u:
                                mDat->Smt = GetMatlChkData(mDat);
                                break;
                            case 2u:
                                mDat->Sy = GetMatlChkData(mDat);
                                break;
                            case 4u:
                                mDat->A_temp = GetMatlChkData(mDat);
                                break;
                            case 8u:
                                mDat->Sm_temp = GetMatlChkData(mDat);
                                break;
                            case 16u:
                                // The blend reads A_temp, which table 1 has already filled,
                                // because GetMatlTabs calls table 1 before table 2.
                                if ((mDat->iRule & 1) != 0)
                                    mDat->specReal = Module1.GetMatlTabData2(mDat->Tcrit, mDat->Tref, mDat->Tmin, mDat->A_temp, mDat->specReal);
                                mDat->Su_temp = Module1.GetMatlChkData(mDat);
                                break;
                            case 0x20u:
                                // The blend relies on Sm_temp from table 1 in the same way.
                                if ((mDat->iRule & 1) != 0)
                                    mDat->specReal = Module1.GetMatlTabData2(mDat->Tcrit, mDat->Tref, mDat->Tmin, mDat->Sm_temp, mDat->specReal);
                                mDat->Smt_da = Module1.GetMatlChkData(mDat);
                                break;
                            case 0x40u:
                                mDat->Y_mod = GetMatlChkData(mDat);
                                break;
                            case 0x80u:
                                mDat->bolt_temp = GetMatlChkData(mDat);
                                break;
                            case 0x100u:
                                mDat->Z_fac = GetMatlChkData(mDat);
                                break;
                            case 0x200u:
                                mDat->E_mod = GetMatlChkData(mDat);
                                break;
                            case 0x400u:
                                mDat->K_fac = GetMatlChkData(mDat);
                                break;
                            default:
                                Module1.fatal_error(966, -1);
                                break;
                        }
                    }
                    mDat->flag <<= 1;
                }
                while ((uint)mDat->flag <= reqdAction);
            }
        }
    }
    /// <summary>
    /// The order matters: table 1 supplies A_temp and Sm_temp, which tables 2 and 3 blend into
    /// Su_temp and Smt_da. Mask 768 fetches Z_fac and E_mod, and mask 1024 fetches K_fac.
    /// </summary>
    internal static void GetMatlTabs(matl_data* mDat)
    {
        GetMatlTabData(mDat, 1, 205u);
        GetMatlTabData(mDat, 2, 16u);
        GetMatlTabData(mDat, 3, 32u);
        GetMatlTabData(mDat, 4, 2u);
        GetMatlTabData(mDat, 5, 768u);
        GetMatlTabData(mDat, 6, 1024u);
        Module1.GetFig5_UG28(mDat);
    }
    internal static void GetHighYieldVal(uint mType, matl_data* mDat)
    {
        ushort CEItype = 0;
        double* higherVal = null;
        double* yieldVal = null;
        // mType 8 pairs A_temp with Sm_temp, and mType 32 pairs Su_temp with Smt_da, each with the
        // matching engineering field id.
        switch (mType)
        {
            case 8u:
                CEItype = mDat->ptr.A_temp_id;
                yieldVal = &mDat->A_temp;
                higherVal = &mDat->Sm_temp;
                break;
            case 32u:
                CEItype = mDat->ptr.Su_temp_id;
                yieldVal = &mDat->Su_temp;
                higherVal = &mDat->Smt_da;
                break;
            default:
                fatal_error(966, -1);
                break;
        }
        // When the value in higherVal passes the comparison with yieldVal, it is copied into
        // yieldVal and also pushed to the engineering field CEItype, so both always end up holding
        // the same number.
        if (CompareReal(*(higherVal), RelOps.GT, *(yieldVal)) != 0)
        {
            var data = *(higherVal);
            *(yieldVal) = data;
            E2kSetEngReal(CEItype, data);
        }
    }
    /// <summary>
    /// For example, ReT 300 and mFac 1.5 give 200, and rule bit 4 reduces that to 180. The result
    /// is then passed with Srm to EngMinReal.
    /// </summary>
    internal static double BsCalcHotS(uint myRule, double Srm, double ReT, double mFac)
    {
        var result = ReT / mFac;
        if ((myRule & 4u) != 0u)
            result *= 0.9;
        return EngMinReal(Srm, result);
    }
    /// <summary>
    /// Any other dp sets vSize to 0 and leaves *vPtr unchanged.
    /// </summary>
    internal static void GetMatlDbTable4(ushort dp, ushort* vSize, ushort* vPtr)
    {
        switch (dp)
        {
            case 5:
                *vSize = 30;
                *vPtr = 54;
                break;
            case 6:
                *vSize = 30;
                *vPtr = 39;
                break;
            case 7:
                *vSize = 35;
                *vPtr = 38;
                break;
            default:
                *vSize = 0;
                break;
        }
    }
    /// <summary>
    /// Only thickness below UpLim is handled; otherwise the result is 0 and *reduce is left
    /// untouched. Each started ThkInc step above thkLim takes RedRate off, so with thkLim 16,
    /// ThkInc 10, RedRate 0.5 and thickness 30, the excess of 14 costs two steps, 1.0. The result
    /// is 1 only while the reduced value stays above 0.01.
    /// </summary>
    internal static ushort GetValReduct2(double myThk, double thkLim, double* reduce, double UpLim, double RedRate, double ThkInc)
    {
        ushort result = 0;
        if (CompareReal(myThk, RelOps.LT, UpLim) != 0)
        {
            myThk -= thkLim;
            if (CompareReal(myThk, RelOps.GT, 0.0) != 0)
            {
                do
                {
                    *reduce -= RedRate;
                    myThk -= ThkInc;
                }
                while (CompareReal(myThk, RelOps.GT, 0.0) != 0);
            }

            if (CompareReal(*(reduce), RelOps.GT, 0.01) == 0)
                result = 0;
            else
                result = 1;
        }
        return result;
    }
    /// <summary>
    /// The first band whose upper limit is not below thk supplies the reduction. Above thk2 the
    /// result is 0 and *myReduction is left as it was.
    /// </summary>
    internal static ushort GetValReduct3(double* myReduction, double thk, double thk1, double thk2, double reduce1, double reduce2)
    {
        ushort result = 1;
        if (CompareReal(thk, RelOps.LE, thk1) != 0)
            *myReduction = reduce1;
        else if (CompareReal(thk, RelOps.LE, thk2) != 0)
            *myReduction = reduce2;
        else
            result = 0;
        return result;
    }
    internal static void GetMatlRules(matl_data* mDat)
    {
        switch (mDat->codeSet2)
        {
            case 0:
                GetMatlRulesPD(mDat);
                break;
            case 1:
            case 2:
            case 5:
                break;
            default:
                fatal_error(966, -1);
                break;
        }

        // The optional flags are added after the action code is computed, so a requested value
        // always brings along the value that GetMatlTabData uses with it: Su_temp brings A_temp,
        // Smt_da brings Sm_temp, and Sy brings Smt.
        mDat->avail = (int)GetMatlActionCode(mDat, (uint)mDat->avail);
        SetOptionalFlag(16u, 4u, mDat);
        SetOptionalFlag(32u, 8u, mDat);
        SetOptionalFlag(2u, 1u, mDat);
    }
    /// <summary>
    /// xType is added only when every bit of sType is present.
    /// </summary>
    internal static void SetOptionalFlag(uint sType, uint xType, matl_data* mDat)
    {
        var avail = (uint)mDat->avail;
        if ((avail & sType) == sType)
            mDat->avail = (int)(avail | xType);
    }
    /// <summary>
    /// Groups 8, 9, 16 and 30 count as bolting, and the other groups up to 31 do not. Any group
    /// above 31 reaches fatal_error and then returns 0.
    /// </summary>
    internal static ushort myMatlIsBolting(matl_data* mDat)
    {
        switch (mDat->Group)
        {
            case 8:
            case 9:
            case 16:
            case 30:
                return 1;
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 31:
                break;
            default:
                fatal_error(966, -1);
                break;
        }
        return 0;
    }
    internal static uint GetMatlActionEN(matl_data* mDat, uint action)
    {
        // Bit 2 is kept only for austenitic material that is bolting or has Grp2 of 35 or more.
        if (AmAustenitic(mDat) == 0 || (mDat->Grp2 < 35u && myMatlIsBolting(mDat) == 0))
            action &= 0xFFFFFFFDu;
        // The mask clears bits 8 and 32 together, the same pair as the optional mask 40.
        if (AmAustenitic(mDat) == 0)
            action &= 0xFFFFFFD7u;
        GetMatlActionEnSgNu(mDat);
        // Classes 0 and 1 get the further E-modulus and expansion adjustments.
        if (mDat->Class < 2u)
        {
            action = GetMatlActionEnEmod(action, mDat);
            action = GetMatlActionEnExp(action, mDat);
        }
        return action;
    }
    internal static void GetFig5_UG28(matl_data* mDat)
    {
    }

    /// <summary>
    /// Each bit still set in avail becomes one SetMatlError call. Bits 1, 4, 8, 64 and 128 map to
    /// category 1, bit 2 to 4, 16 to 2, 32 to 3, 256 and 512 to 5, 1024 to 6 and 8192 to 7. Any
    /// other set bit maps to 0, and clear bits produce no call.
    /// </summary>
    internal static void SetMatlError2(matl_data* mDat, ushort mError)
    {
        ushort i = 0;
        do
        {
            var bit = (1u << i) & (uint)mDat->avail;
            if (bit <= 8u)
            {
                switch (bit)
                {
                    case 0u:
                        break;
                    case 1u:
                    case 4u:
                    case 8u:
                        SetMatlError(mDat, 1, mError, 0);
                        break;
                    case 2u:
                        SetMatlError(mDat, 4, mError, 0);
                        break;
                    default:
                        SetMatlError(mDat, 0, mError, 0);
                        break;
                }
            }
            else if (bit > 512u)
            {
                if (bit == 1024u)
                    SetMatlError(mDat, 6, mError, 0);
                else if (bit == 8192u)
                    SetMatlError(mDat, 7, mError, 0);
                else
                    SetMatlError(mDat, 0, mError, 0);
            }
            else if (bit == 512u)
            {
                SetMatlError(mDat, 5, mError, 0);
            }
            else
                switch (bit)
                {
                    case 16u:
                        SetMatlError(mDat, 2, mError, 0);
                        break;
                    case 32u:
                        SetMatlError(mDat, 3, mError, 0);
                        break;
                    case 64u:
                    case 128u:
                        SetMatlError(mDat, 1, mError, 0);
                        break;
                    case 256u:
                        SetMatlError(mDat, 5, mError, 0);
                        break;
                    default:
                        SetMatlError(mDat, 0, mError, 0);
                        break;
                }
            i = (ushort)(i + 1);
        }
        while (i < 32);
    }
    internal static ushort UG28FindA(ushort mPtr, double Temp, double Stress_B, double* Factor_A) => 966;
    internal static ushort UG28FindBE(ushort mPtr, double Temp, double Factor_A, double* Stress_B, double* Mod_E) => 966;
    internal static ushort UG28FindChart(ushort mPtr) => 0;
    internal static ushort UG28FindChart2(ushort mPtr) => 0;
    internal static ushort UG28GetA(ushort Ptr, ushort C_ptr, double Stress_B, double* Factor_A) => 0;
    internal static double UG28GetB(ushort Ptr, ushort C_ptr, double Factor_A) => 0;
    /// <summary>
    /// Returns 1 only when every bit in mBits lies inside the optional mask. With codeSet2 0 the
    /// mask is 40, so mBits 8 gives 1 but mBits 9 gives 0; an empty mBits also gives 1. Bolting
    /// material under codeSet2 2, and code sets 1 and 5, have no optional bits.
    /// </summary>
    internal static ushort IsMatlPropOptional(uint mBits, matl_data* mDat)
    {
        uint optionalMask;
        switch (mDat->codeSet2)
        {
            case 0:
                optionalMask = 40u;
                break;
            case 2:
                if (myMatlIsBolting(mDat) != 0)
                    return 0;
                optionalMask = 2u;
                break;
            case 1:
            case 5:
                return 0;
            default:
                fatal_error(966, -1);
                return 0;
        }

        if ((~optionalMask & mBits) == 0u)
            return 1;
        return 0;
    }
}
