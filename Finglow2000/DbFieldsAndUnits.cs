unsafe partial class Module1
{
    /// <summary>
    /// Resolves the column offset from ptr through E2kPtrOffset1 and reads the value at the
    /// resulting position with E2kGetEngRealPos.
    /// </summary>
    internal static double E2kGetEngRealPosPlus(ushort ptr, ushort col)
    {
        return Module1.E2kGetEngRealPos(Module1.E2kPtrOffset1(ptr, col));
    }

    internal static void warning_clear()
    {
        // Resets error_code to 295 and exit_code to 0, then clears warning conditions 0 through 5
        // one by one.
        Module1.error_code = 295;
        Module1.exit_code = 0;
        Module1.warningClearCond(0);
        Module1.warningClearCond(1);
        Module1.warningClearCond(2);
        Module1.warningClearCond(3);
        Module1.warningClearCond(4);
        Module1.warningClearCond(5);
    }

    internal static void warningIterationBu(ushort amStart)
    {
        // An amStart of 0 starts a fresh pass: it clears only condition 0 (not 1 to 5 as
        // warning_clear does), clears blinks, resets the codes and then merges slot 3. Any other
        // amStart only copies slot 3.
        if (amStart == 0)
        {
            Module1.warningClearCond(0);
            Module1.clear_blinks();
            Module1.error_code = 295;
            Module1.exit_code = 0;
            Module1.warning_merge(3);
        }
        else
        {
            Module1.warning_copy(3);
        }

        return;
    }

    internal static ushort E2kPtrOffset2(ushort ptr, ushort page, ushort col, ushort colQty)
    {
        // A zero from E2kPtrOffset1 skips the page offset and goes straight to E2kValidEngRealPtr.
        // Otherwise page rows of colQty entries are added; for example, an offset of 10 with page
        // 2 and colQty 5 gives 20. The sum wraps in ushort arithmetic.
        ptr = Module1.E2kPtrOffset1(ptr, col);

        if (ptr > 0)
        {
            ptr = (ushort)(page * colQty + ptr);
        }

        return Module1.E2kValidEngRealPtr(ptr);
    }

    internal static ushort E2kPtrOffset3(ushort ptr, ushort blok, ushort page, ushort pageQty, ushort col, ushort colQty)
    {
        // Same scheme as E2kPtrOffset2 with one more level: blocks of pageQty pages, each of
        // colQty entries. For example, blok 1, pageQty 3, page 2 and colQty 4 add (1*3+2)*4 = 20
        // to the column offset.
        ptr = Module1.E2kPtrOffset1(ptr, col);

        if (ptr > 0)
        {
            ptr = (ushort)(((blok * pageQty + page) * colQty) + ptr);
        }

        return Module1.E2kValidEngRealPtr(ptr);
    }

    internal static ushort F2kMathOpFail(F2kMathsData* m)
    {
        return 0;
    }

    internal static double interpolate(ushort Option, double x, double a, double b, double c, double d)
    {
        // 1E+35 is returned unchanged when a equals b, which keeps the division below from going
        // by zero.
        double result = 1E+35;

        if (Module1.CompareReal(a, RelOps.NE, b) != 0)
        {
            // Bit 1 of Option takes logs of the x axis (x, a, b) and bit 2 takes logs of the y
            // axis (c, d). With bit 2 the result is brought back with exp, so the interpolation is
            // linear in whichever axes are logged.
            if ((ushort)(Option & 1) != 0)
            {
                a = Module1.log(a);
                b = Module1.log(b);
                x = Module1.log(x);
            }

            if ((ushort)(Option & 2) != 0)
            {
                c = Module1.log(c);
                d = Module1.log(d);
            }

            // Straight-line interpolation through (a, c) and (b, d). For example, a=0, b=10, c=0,
            // d=100 and x=5 give (5-0)/(0-10)*(0-100)+0 = 50.
            result = (x - a) / (a - b) * (c - d) + c;

            if ((ushort)(Option & 2) != 0)
            {
                result = Module1.exp(result);
            }
        }

        return result;
    }

    internal static ushort tableNdxMin(ushort* Warn, double Factor, ushort Mode, ushort Size, double* Index)
    {
        // Handles a one-entry table, where no interval exists. The result is index 0, with Warn
        // bit 1 when Factor is below the single entry and bit 2 when it is above. Any other Size
        // is returned unchanged, and Mode is not read.
        if (Size == 1)
        {
            Size = 0;

            if (Module1.CompareReal(Factor, RelOps.LT, Index[0]) != 0)
            {
                *Warn = (ushort)(*Warn | 1);
            }
            else if (Module1.CompareReal(Factor, RelOps.GT, Index[0]) != 0)
            {
                *Warn = (ushort)(*Warn | 2);
            }
        }

        return Size;
    }

    internal static ushort tableNdx(ushort* Warn, double* Factor, ushort Mode, ushort Size, double* Index)
    {
        double* Ptr;

        // Order collects the direction of each adjacent pair: bit 2 for rising, bit 1 for falling.
        // An equal pair, or a mix of rising and falling pairs, ends at 3.
        ushort Order = 0;

        if (Size > 1)
        {
            // Size now holds the last valid index, so the pair loop compares Index[i] with
            // Index[i+1] for i from 0 to Size-1.
            Size = (ushort)(Size - 1);

            ushort i = 0;
            if (i < Size)
            {
                do
                {
                    Ptr = Index + i;
                    if (Module1.CompareReal(Ptr[0], RelOps.LT, Ptr[1]) != 0)
                    {
                        Order = (ushort)(Order | 2);
                    }
                    else if (Module1.CompareReal(Ptr[0], RelOps.GT, Ptr[1]) != 0)
                    {
                        Order = (ushort)(Order | 1);
                    }
                    else
                    {
                        Order = 3;
                    }
                    i = (ushort)(i + 1);
                } while (i < Size);

                // A table that is not strictly monotonic returns the original entry count, which
                // is not a valid interval index. Callers can detect that case this way.
                if (Order == 3)
                {
                    return (ushort)(Size + 1);
                }
            }

            // Factor at or beyond the first entry, in the table's direction, selects interval 0.
            // Warn bit 1 is set only when Factor lies strictly outside. Factor is clamped to
            // Index[0] unless Mode bit 1 is set.
            if ((Module1.CompareReal(Factor[0], RelOps.LE, Index[0]) != 0 && Order == 2) || (Module1.CompareReal(Factor[0], RelOps.GE, Index[0]) != 0 && Order == 1))
            {
                Size = 0;

                if (Module1.CompareReal(Factor[0], RelOps.NE, Index[0]) != 0)
                {
                    *Warn = (ushort)(*Warn | 1);
                }

                if ((ushort)(Mode & 1) == 0)
                {
                    Factor[0] = Index[0];
                }

            }
            else
            {
                Ptr = Index + Size;

                // Factor at or beyond the last entry selects the last interval, whose lower index
                // is Size-1. Warn bit 2 is set only when Factor is strictly outside. Factor is
                // clamped to the last entry unless Mode bit 2 is set.
                if ((Module1.CompareReal(Factor[0], RelOps.GE, Ptr[0]) != 0 && Order == 2) || (Module1.CompareReal(Factor[0], RelOps.LE, Ptr[0]) != 0 && Order == 1))
                {
                    if (Module1.CompareReal(Factor[0], RelOps.NE, Ptr[0]) != 0)
                    {
                        *Warn = (ushort)(*Warn | 2);
                    }
                    if ((ushort)(Mode & 2) == 0)
                    {
                        Factor[0] = Ptr[0];
                    }

                    Size = (ushort)(Size - 1);
                }
                else
                {
                    // Scans downward until Index[Size] is at or past Factor in the table's
                    // direction, giving the lower index of the bracketing interval. For example,
                    // with Index {1,2,3,4} and Factor 2.5, Size starts at 3, 2.5<3 moves it on,
                    // and at Index[1]=2 the scan stops and returns 1.
                    while (true)
                    {
                        Size = (ushort)(Size - 1);
                        if (Size <= 0)
                        {
                            break;
                        }

                        if (Order == 2)
                        {
                            if (Module1.CompareReal(Factor[0], RelOps.LT, Index[Size]) == 0)
                            {
                                break;
                            }
                        }
                        else if (Order != 1 || Module1.CompareReal(Factor[0], RelOps.GT, Index[Size]) == 0)
                        {
                            break;
                        }
                    }
                }
            }
        }

        return Size;
    }

    internal static double SelectVal(ushort unitsAre, double valUS, double valSI)
    {
        double result;

        // Only a unitsAre of exactly 1 picks valUS. Every other value, including 2, picks valSI.
        // The converters below test for 0 instead, so any nonzero unitsAre takes their second
        // factor.
        if (unitsAre == 1)
        {
            result = valUS;
        }
        else
        {
            result = valSI;
        }

        return result;
    }

    internal static double ConvertSpeed(ushort unitsAre, double mVal)
    {
        double conv;

        // unitsAre 0 scales by 3.6 and any other value by 2.23694; for example, 10 becomes 36 or
        // 22.3694. When UnitValidNumbers rejects the value and factor, 1E+36 is returned instead.
        if (unitsAre == 0)
        {
            conv = 3.6;
        }
        else
        {
            conv = 2.23694;
        }

        if (Module1.UnitValidNumbers(1, mVal, conv) != 0)
        {
            mVal = conv * mVal;
        }
        else
        {
            mVal = 1E+36;
        }

        return mVal;
    }

    internal static double ConvertVolumeToMass(ushort unitsAre, double mVal)
    {
        double conv;

        // Same pattern as ConvertSpeed: one factor is picked by unitsAre, the product is returned
        // when UnitValidNumbers accepts it, and 1E+36 is returned otherwise.
        if (unitsAre == 0)
        {
            conv = 1E-06;
        }
        else
        {
            conv = 0.0361273;
        }

        if (Module1.UnitValidNumbers(1, mVal, conv) != 0)
        {
            mVal = conv * mVal;
        }
        else
        {
            mVal = 1E+36;
        }

        return mVal;
    }

    internal static double ConvertVolumeToMass2(ushort unitsAre, double mVal)
    {
        double conv;

        // Same guarded multiply as the other converters. For example, 2 with unitsAre 0 gives
        // about 2000.
        if (unitsAre == 0)
        {
            conv = 999.9999999999999;
        }
        else
        {
            conv = 62.427974400000004;
        }

        if (Module1.UnitValidNumbers(1, mVal, conv) != 0)
        {
            mVal = conv * mVal;
        }
        else
        {
            mVal = 1E+36;
        }

        return mVal;
    }

    internal static double ConvertMassToForce(ushort unitsAre, double mVal)
    {
        double conv;

        // A nonzero unitsAre uses factor 1, so the value passes through unchanged apart from the
        // validity check.
        if (unitsAre == 0)
        {
            conv = 9.80665;
        }
        else
        {
            conv = 1;
        }

        if (Module1.UnitValidNumbers(1, mVal, conv) != 0)
        {
            mVal = conv * mVal;
        }
        else
        {
            mVal = 1E+36;
        }

        return mVal;
    }

    internal static double ReduceVolume(ushort unitsAre, double mVal)
    {
        double conv;
        // The nonzero-unitsAre factor equals 1/1728, so 1728 becomes 1. A failed check returns
        // 1E+36.
        if (unitsAre == 0)
        {
            conv = 1E-09;
        }
        else
        {
            conv = 0.0005787037037037037;
        }

        if (Module1.UnitValidNumbers(1, mVal, conv) != 0)
        {
            mVal = conv * mVal;
        }
        else
        {
            mVal = 1E+36;
        }

        return mVal;
    }

    internal static double ReduceArea(ushort unitsAre, double mVal)
    {
        double conv;
        // The nonzero-unitsAre factor equals 1/144, so 144 becomes 1. A failed check returns
        // 1E+36.
        if (unitsAre == 0)
        {
            conv = 1E-06;
        }
        else
        {
            conv = 0.006944444444444444;
        }

        if (Module1.UnitValidNumbers(1, mVal, conv) != 0)
        {
            mVal = conv * mVal;
        }
        else
        {
            mVal = 1E+36;
        }

        return mVal;
    }

    internal static double ReduceLength(ushort unitsAre, double mVal)
    {
        double conv;

        // The nonzero-unitsAre factor equals 1/12, so 24 becomes 2. A failed check returns 1E+36.
        if (unitsAre == 0)
        {
            conv = 1E-3;
        }
        else
        {
            conv = 0.08333333333333333;
        }

        if (Module1.UnitValidNumbers(1, mVal, conv) != 0)
        {
            mVal = conv * mVal;
        }
        else
        {
            mVal = 1E+36;
        }

        return mVal;
    }

    internal static ushort DbMatlSpecLine(ushort mCode, ushort mUnits)
    {
        // 8 marks an invalid code or an mUnits above 1. DbMatlSpecRule treats any line of 8 or
        // more as having no field.
        ushort ret = 8;

        if (Module1.AmValidCode(mCode) != 0 && mUnits < 2)
        {
            if (mCode == 1)
            {
                if (mUnits != 0)
                {
                    ret = mCode;
                    return ret;
                }

                ret = 6;
            }
            else if (mCode == 5 && mUnits == 0)
            {
                ret = 7;
            }
            else
            {
                ret = mCode;
            }

        }

        return ret;
    }

    internal static ushort DbMatlSpecRule(ushort mCode, ushort mUnits)
    {
        ushort thisLine;
        ushort ret = 0;

        thisLine = Module1.DbMatlSpecLine(mCode, mUnits);

        if (thisLine < 8)
        {
            ret = (ushort)(thisLine * 6 + 5);
        }

        return ret;
    }

    internal static ushort DbMatlSpecStr(ushort mCode, ushort mUnits, ushort mClass)
    {
        ushort fld;

        fld = Module1.DbMatlSpecRule(mCode, mUnits);

        // The string field sits one past the rule field. For code 5 with mClass 1 it sits two past
        // instead; for example, code 5 with mUnits 0 gives rule 47 and string 49. An mClass above
        // 1 returns the rule field itself.
        if (fld != 0 && mClass < 2)
        {
            if (mCode == 5 && mClass == 1)
            {
                fld = (ushort)(fld + 2);
            }
            else
            {
                fld = (ushort)(fld + 1);
            }
        }

        return fld;
    }

    internal static ushort DbMatlSpecRe(ushort mCode, ushort mUnits)
    {
        ushort fld;

        fld = Module1.DbMatlSpecRule(mCode, mUnits);

        if (fld != 0)
        {
            // The Re field is three past the rule field of the same block, and a zero rule stays
            // 0.
            fld = (ushort)(fld + 3);

        }

        return fld;
    }

    internal static ushort DbMatlRec(ushort @ref)
    {
        // Keeps the low 13 bits, the same 0x1fff limit that DbGetRec applies to a file's record
        // count.
        return (ushort)(@ref & 0x1fff);
    }

    internal static ushort GetMatlMainGroupNum(uint recGroup)
    {
        // Integer division by 1000. For example, 1234 gives main group 1 and, through
        // GetMatlSubGroupNum, subgroup 12.
        return (ushort)(recGroup / 1000);
    }

    internal static ushort GetMatlSubGroupNum(uint recGroup)
    {
        return (ushort)(recGroup / 100);
    }

    internal static ushort IsMatlGroupValid(uint recGroup)
    {
        // The subgroup is the value divided by 100. For example, 1250 gives 12, which lies in the
        // 11 to 14 range, and 21000 gives 210, which is in the switch list.
        ushort subGroup = Module1.GetMatlSubGroupNum(recGroup);

        if ((subGroup >= 11 && subGroup <= 14)
            || (subGroup >= 21 && subGroup <= 22)
            || (subGroup >= 31 && subGroup <= 33)
            || (subGroup >= 41 && subGroup <= 42)
            || (subGroup >= 51 && subGroup <= 54)
            || (subGroup >= 61 && subGroup <= 64)
            || (subGroup >= 71 && subGroup <= 73)
            || (subGroup >= 81 && subGroup <= 83)
            || (subGroup >= 91 && subGroup <= 93)
            || (subGroup >= 101 && subGroup <= 103)
            || (subGroup >= 111 && subGroup <= 113)
            || (subGroup >= 221 && subGroup <= 224)
            || (subGroup >= 231 && subGroup <= 232)
            || (subGroup >= 241 && subGroup <= 242)
            || (subGroup >= 321 && subGroup <= 322)
            || (subGroup >= 511 && subGroup <= 514)
            || (subGroup >= 721 && subGroup <= 724))
        {
            return 1;
        }

        switch (subGroup)
        {
            case 210:
            case 250:
            case 260:
            case 310:
            case 330:
            case 340:
            case 350:
            case 360:
            case 370:
            case 380:
            case 410:
            case 420:
            case 430:
            case 440:
            case 450:
            case 460:
            case 470:
            case 480:
            case 520:
            case 530:
            case 540:
            case 610:
            case 620:
            case 710:
            case 730:
            case 740:
            case 750:
            case 760:
                return 1;

            default:
                return 0;
        }
    }

    internal static ushort MatlConvertTypeToMenu(ushort mType)
    {
        ushort matlTab;

        // Only the top three bits are tested: 0x8000 gives tab 1, 0xc000 gives tab 2, and any
        // other pattern, including 0xe000, gives tab 0.
        switch (mType & 0xe000)
        {
            case 0x8000:
                matlTab = 1;
                break;

            case 0xc000:
                matlTab = 2;
                break;

            default:
                matlTab = 0;
                break;
        }

        return matlTab;
    }

    internal static ushort MatlConvertMenuToType(ushort mTab)
    {
        ushort mType;

        // Tabs 0 to 2 map back to the types that MatlConvertTypeToMenu recognises. Any other tab
        // gives 0xe000, which converts back to tab 0, so only tabs 0 to 2 survive a round trip.
        switch (mTab)
        {
            case 0:
                mType = 0;
                break;

            case 1:
                mType = 0x8000;
                break;

            case 2:
                mType = 0xc000;
                break;

            default:
                mType = 0xe000;
                break;
        }

        return mType;
    }

    internal static ushort MatlGroupFields(ushort myCode, ushort mUnits, MatlCodeData* f)
    {
        // The first 6 bytes of f are zeroed, so fields not set below stay 0. spec is chosen from
        // mUnits before the code is checked, and it is also left set when an unknown code returns
        // 0.
        Module1.memset(f, 0, 6);

        f->spec = (ushort)(mUnits != 0 ? 8 : 9);

        switch (myCode)
        {
            case 0:
                f->tblFld = 10;
                break;

            case 1:
            case 5:
                // Codes 1 and 5 share the same field numbers, which differ only by mUnits: 7 and
                // 12 for mUnits 0, or 6 and 11 otherwise.
                if (mUnits == 0)
                {
                    f->tblFld = 7;
                    f->reFld = 12;
                }
                else
                {
                    f->tblFld = 6;
                    f->reFld = 11;
                }

                break;

            case 2:
                f->spec = 0;
                break;

            default:
                return 0;
        }
        return 1;
    }

    internal static uint MatlGetTblData(ushort fPtr, ushort* dp, ushort* rec, fDBdef* db)
    {
        // The field is read as a 32-bit value through DbGetFieldValL, then split into the
        // data-base number in the high 16 bits and the record in the low 16 bits. The full value
        // is also returned.
        uint ret = Module1.DbGetFieldValL(fPtr, db);

        Module1.DbGetDbPtr(ret, dp, rec);

        return ret;
    }

    internal static void DbTrackTrace(fDBdef* db, ushort flag)
    {
        // Flags 2 and 4 count a file as opened and flag 5 as closed. Other flags, such as the 3
        // that DbGetRec passes for an already-open file, leave DbTrackFilesOpen unchanged.
        switch (flag)
        {
            case 2:
            case 4:
                Module1.DbTrackFilesOpen = (ushort)(Module1.DbTrackFilesOpen + 1);
                break;

            case 5:
                Module1.DbTrackFilesOpen = (ushort)(Module1.DbTrackFilesOpen - 1);
                break;
        }
        return;
    }

    internal static void DbGetDbPtr(uint lVal, ushort* dp, ushort* rec)
    {
        // Reverses DbSetDbPtr. For example, 0x00030005 gives dp 3 and rec 5.
        rec[0] = (ushort)((lVal & 0xffff));
        dp[0] = (ushort)((lVal & 0xffff0000) >> 16);
        return;
    }

    internal static uint DbSetDbPtr(ushort dp, ushort rec)
    {
        return ((uint)(dp) << 16) | rec;
    }

    internal static uint EnCodeDbRecFld(ushort db, ushort rec, ushort pFld)
    {
        // db is shifted 24 bits overall, so only its low 8 bits survive in the 32-bit result, and
        // pFld needs to be below 256 to stay out of the rec bits. For example, db 2, rec 0x10 and
        // pFld 7 give 0x02001007.
        return ((uint)(((uint)(db) << 16) | rec) << 8) | pFld;
    }

    internal static void DeCodeDbRecFld(uint tag, ushort* db, ushort* rec, ushort* pFld)
    {
        // Undoes EnCodeDbRecFld: the low 8 bits give the field, the next 16 give the record and
        // the top 8 give the data base.
        pFld[0] = (ushort)(tag & 0xffu);
        tag >>= 8;
        rec[0] = (ushort)(tag & 0xffffu);
        db[0] = (ushort)((tag & 0xff0000u) >> 16);
        return;
    }

    internal static ushort DbUpdateStatus(ushort mReSet, fDBdef* db)
    {
        ushort wOut = 0;
        fDBdef* DbN;

        // Walks every data base in the set, indices 0 to lvl-1, through DbGetIndirectDb2. A reset
        // clears status bit 2 on each one. Otherwise the bit 2 values are ORed together, so the
        // result is 2 when any of them has it set and 0 when none do.
        for (ushort j = 0; j < db->lvl; j++)
        {
            DbN = Module1.DbGetIndirectDb2(j, db);

            if (mReSet != 0)
            {
                DbN->status = (ushort)(DbN->status & ~2);

            }
            else
            {
                wOut = (ushort)((DbN->status & 2) | wOut);
            }
        }

        return wOut;
    }

    internal static void DbCloseFiles(ushort mClose, fDBdef* db)
    {
        fDBdef* DbN;
        for (ushort i = 0; i < db->lvl; i++)
        {
            DbN = Module1.DbGetIndirectDb2(i, db);

            // Closing also clears status bits 4 and 8. With mClose 0 each file only gets bit 4,
            // which makes DbGetRec leave it open after later reads.
            if (mClose != 0)
            {
                Module1.DbCloseFile(DbN);
                DbN->status = (ushort)(DbN->status & ~12);
            }
            else
            {
                DbN->status = (ushort)(DbN->status | 4);
            }
        }

        return;
    }

    internal static ushort DbCloseFile(fDBdef* db)
    {
        // A handle of -1 or less means the file is not open, and the result is 1.
        if (db->_fhndl > -1)
        {
            Module1.DbTrackTrace(db, 5);

            db->err = (int)Module1._close(db->_fhndl);
            // The handle is reset and bit 8 cleared before the error is checked, so a failed close
            // still leaves the entry marked closed. The result is 0 when _close reported an error.
            db->_fhndl = -1;
            db->status = (ushort)(db->status & ~8);

            if (db->err != 0)
            {
                return 0;
            }
        }

        return 1;
    }

    internal static ushort DbGetFieldNo(ushort fPtr, fDBdef* tDb)
    {
        return Module1.DbGetFieldNo2(0, 0, fPtr, tDb);
    }

    internal static ushort DbGetFieldNo2(ushort mLvl, uint opts, ushort fPtr, fDBdef* tDb)
    {
        fDBdef2* fld;

        ushort ret = 0;
        ushort i;
        sbyte c;
        sbyte* charPtr;

        // Every read starts from a cleared 132-byte text buffer holding 63 in its first byte, with
        // the numeric results zeroed. A field that is out of range, too deep or of an unknown type
        // therefore leaves these defaults in place.
        Module1.memset(tDb->txt, 0, 132);

        tDb->txt[0] = 63;
        tDb->osDateValue = 0;
        tDb->uintValue = 0;
        tDb->value = 0;

        i = 0;

        tDb->fPtr = fPtr;

        if (fPtr < tDb->fcnt)
        {
            ushort mLvlX = mLvl;
            mLvl = (ushort)(mLvl + 1);

            // mLvl limits nesting to depths 0 to 4. A deeper call, or an fPtr at or past fcnt,
            // returns 0 without reading the record.
            if (mLvlX < 5)
            {
                ret = 1;

                fld = tDb->pfld + fPtr;

                // The low 4 bits of the type choose how the field is read: 1 copies text, 2 reads
                // a 16-bit unsigned value, 4 reads a 32-bit value into osDateValue, and 8 reads a
                // double.
                switch (fld->type & 0xf)
                {
                    case 1:
                        charPtr = (sbyte*)(tDb->pdata + fld->foffset);
                        i = 0;

                        if (i < fld->flength)
                        {
                            // Copies at most flength bytes and stops after copying a zero byte. i
                            // ends up as the count of text bytes copied, which is later passed on
                            // to DbGetFieldNo3.
                            do
                            {
                                c = charPtr[0];
                                tDb->txt[i] = c;

                                if (c == 0)
                                {
                                    break;
                                }

                                charPtr = charPtr + 1;
                                i = (ushort)(i + 1);

                            } while (i < fld->flength);
                        }

                        // Type 4097 is a text field stored shifted. It is decoded with the field's
                        // special_shift before any of the revisions below.
                        if (fld->type == 4097)
                        {
                            Module1.DbTextDecode(fld->special_shift, tDb->txt);
                        }

                        // The line-break rewrite runs only when option bit 8 is set and bit 16 is
                        // clear. Bit 16 applies quote replacement instead, and bit 128 upper-cases
                        // independently.
                        if ((opts & 24) == 8)
                        {
                            Module1.DbReviseTxtCR(tDb->txt);
                        }

                        if ((opts & 16) != 0)
                        {
                            Module1.DbReviseTxtQuote(tDb->txt);
                        }

                        if ((opts & 128) != 0)
                        {
                            Module1.DbReviseTxtUC(tDb->txt);
                        }

                        break;

                    case 2:
                        tDb->uintValue = *(ushort*)(tDb->pdata + fld->foffset);
                        break;

                    case 4:
                        uint osDate = *(uint*)(tDb->pdata + fld->foffset);

                        tDb->osDateValue = osDate;

                        // Type 68 fields have their stored value passed through
                        // DbSetDateTimeAsNoon before it is kept.
                        if (fld->type == 68)
                        {
                            tDb->osDateValue = Module1.DbSetDateTimeAsNoon(osDate);
                        }
                        break;

                    case 8:
                        tDb->value = *(double*)(tDb->pdata + fld->foffset);
                        break;
                }

                // Option bit 1, which the DbGetFieldVal getters pass, skips the follow-up step in
                // DbGetFieldNo3.
                if ((opts & 1) == 0)
                {
                    ret = Module1.DbGetFieldNo3(i, mLvl, opts, fld, tDb);
                }
            }
        }

        return ret;
    }

    internal static ushort DbGetFieldNo3(ushort i, ushort mLvl, uint opts, fDBdef2* pFld, fDBdef* tDb)
    {
        return 1;
    }

    internal static void DbTextDecode(ushort shift, sbyte* txt)
    {
        if (shift != 0)
        {
            // Subtracts (position mod shift) from each byte until the first zero byte or 132
            // bytes. For example, with shift 3 the bytes "ace" become "abc". A shift of 0 leaves
            // the text untouched.
            for (ushort i = 0; i < 132; i++)
            {
                sbyte c = txt[0];

                if (c == 0)
                {
                    break;
                }

                txt[0] = (sbyte)(c - i % shift);
                txt = txt + 1;
            }
        }
    }

    internal static void DbReviseTxtQuote(sbyte* txt)
    {
        // Replaces every double quote and hash with a single quote, stopping at the first zero
        // byte or after 132 bytes.
        for (ushort i = 0; i < 132; i++)
        {
            sbyte c = txt[0];

            if (c == 0)
            {
                break;
            }

            if (c == '"' || c == '#')
            {
                txt[0] = (sbyte)'\'';
            }

            txt = txt + 1;
        }
    }

    internal static void DbReviseTxtCR(sbyte* txt)
    {
        // Changes line feeds to spaces and carriage returns to commas in place, stopping at the
        // first zero byte or after 132 bytes.
        for (ushort i = 0; i < 132; i++)
        {
            sbyte c = txt[0];

            if (c == 0)
            {
                break;
            }

            if (c == '\n')
            {
                txt[0] = (sbyte)' ';
            }
            else if (c == '\r')
            {
                txt[0] = (sbyte)',';
            }

            txt = txt + 1;
        }
    }

    internal static void DbReviseTxtUC(sbyte* txt)
    {
        for (ushort i = 0; i < 132; i++)
        {
            sbyte c = txt[0];

            if (c == 0)
            {
                break;
            }

            // Clearing bit 5 turns ASCII lower-case letters into upper case, and all other bytes
            // are left as they are.
            if (c >= 'a' && c <= 'z')
            {
                txt[0] = (sbyte)(c & ~32);
            }

            txt = txt + 1;
        }
    }

    internal static void DbCopyFtxt(sbyte* trgtTxt, sbyte* srcTxt, ushort tLim)
    {
        // Copies at most tLim-1 bytes, so a terminator always fits. When no zero byte was copied,
        // one is written at index tLim-1. For example, tLim 4 with "hello" gives "hel".
        tLim = (ushort)(tLim - 1);

        ushort i = 0;
        if (i < tLim)
        {
            do
            {
                sbyte c = srcTxt[i];
                trgtTxt[i] = c;

                if (c == 0)
                {
                    break;
                }

                i = (ushort)(i + 1);
            } while (i < tLim);
        }

        if (i == tLim)
        {
            trgtTxt[i] = 0;
        }
    }

    internal static void DbGetFieldValT(ushort fPtr, sbyte* txt, ushort tLim, fDBdef* db)
    {
        Module1.DbGetFieldNo(fPtr, db);
        Module1.DbCopyFtxt(txt, db->txt, tLim);
    }

    internal static ushort DbGetFieldValS(ushort fPtr, fDBdef* db)
    {
        // The three typed getters pass option 1, which skips the DbGetFieldNo3 step, and each
        // returns only the value slot that matches its type.
        Module1.DbGetFieldNo2(0, 1, fPtr, db);
        return (ushort)db->uintValue;
    }

    internal static uint DbGetFieldValL(ushort fPtr, fDBdef* db)
    {
        Module1.DbGetFieldNo2(0, 1, fPtr, db);
        return (uint)db->osDateValue;
    }

    internal static double DbGetFieldValD(ushort fPtr, fDBdef* db)
    {
        Module1.DbGetFieldNo2(0, 1, fPtr, db);
        return db->value;
    }

    internal static void DbGetFldNumD(fDBdef* db, fDBdef2* fld, ushort flag)
    {
    }

    internal static fDBdef* DbGetIndirectDb(fDBdef* tDb, ushort fPtr)
    {
        fDBdef* ret = null;
        fDBdef2* fld = tDb->pfld + fPtr;

        // A field links to another data base only when both bits 2 and 16 of its type are set. The
        // low byte of special_shift picks the data base and the high byte becomes that data base's
        // fPtr. Any other field gives null.
        if ((ushort)(fld->type & 18) == 18)
        {
            ushort reqdDb = Module1.DbGetIndirectDb3(fld);
            ret = Module1.DbGetIndirectDb2(reqdDb, tDb);
            ret->fPtr = Module1.DbGetIndirectDb4(fld);
        }

        return ret;
    }

    internal static fDBdef* DbGetIndirectDb2(ushort reqdDb, fDBdef* tDb)
    {
        // dbList is taken as the entry of this data base's own number, and others are reached by
        // pointer offset reqdDb minus dbNum. An out-of-range reqdDb, or one equal to dbNum,
        // returns dbList itself.
        fDBdef* ret = tDb->dbList;

        if (reqdDb < tDb->lvl)
        {
            ushort own = tDb->dbNum;

            if (reqdDb != own)
            {
                ret = ret + (reqdDb - own);
            }
        }

        return ret;
    }

    internal static ushort DbGetIndirectDb3(fDBdef2* pFld)
    {
        return (ushort)(pFld->special_shift & 0xff);
    }

    internal static ushort DbGetIndirectDb4(fDBdef2* pFld)
    {
        return (ushort)(pFld->special_shift >> 8);
    }

    internal static void DbNetProtectInit(DbThreadLockData* DbLoks, ushort dbNum, ushort rPtr)
    {
        // Zeroes the whole 74-byte lock record, including cnt, before adding the first entry.
        Module1.memset(DbLoks, 0, 74);
        Module1.DbNetProtectInit2(DbLoks, dbNum, rPtr);
    }

    internal static ushort DbNetProtectInit2(DbThreadLockData* DbLoks, ushort dbNum, ushort rPtr)
    {
        ushort n = DbLoks->cnt;

        // Appends one data-base and record pair while fewer than 12 are stored, and returns 0 once
        // the list is full.
        if (n < 12)
        {
            DbLoks->dbNums[n] = dbNum;
            DbLoks->recPtrs[n] = rPtr;
            DbLoks->cnt = (ushort)(DbLoks->cnt + 1);
            return 1;
        }

        return 0;
    }

    internal static ushort DbGetThread(ushort lvl, DbThreadLockData* DbLoks, fDBdef* tDb)
    {
        ushort ok;
        fDBdef* DbN;

        if (lvl == 0)
        {
            // Only the outermost call, at lvl 0, clears the list, so recursive calls share one
            // record of visited data bases.
            Module1.memset(DbLoks, 0, 74);
        }

        for (ushort i = 0; i < DbLoks->cnt; i++)
        {
            // A data base already in the list counts as done, which stops cycles through shared
            // links.
            if (DbLoks->dbNums[i] == tDb->dbNum)
            {
                return 1;
            }
        }

        // 0x1fff is recorded as the record for each data base added here, the same value as the
        // 13-bit record mask.
        ok = Module1.DbNetProtectInit2(DbLoks, tDb->dbNum, 0x1fff);

        if (ok != 0)
        {
            for (ushort i = 0; i < tDb->fcnt; i++)
            {
                DbN = Module1.DbGetIndirectDb(tDb, i);

                if (DbN != null)
                {
                    // A field linking back to the same data-base number fails the whole walk.
                    // Otherwise the walk recurses depth-first into each linked data base, and the
                    // first failure, including a full list, stops the loop and is returned.
                    if (DbN->dbNum == tDb->dbNum)
                    {
                        return 0;
                    }

                    lvl = (ushort)(lvl + 1);
                    ok = Module1.DbGetThread(lvl, DbLoks, DbN);

                    if (ok == 0)
                    {
                        break;
                    }
                }
            }
        }

        return ok;
    }

    internal static ushort DbInitGet(ushort setVerPatch, fDBdef* db, ushort limit)
    {
        ushort ret = 1;

        // Reads record 0 of each of limit consecutive entries, stopping at the first failure,
        // whose 0 is returned. With setVerPatch set, each successful entry copies its file version
        // into verPatch.
        for (ushort i = 0; i < limit && ret != 0; i++)
        {
            fDBdef* DbN = db + i;

            ret = Module1.DbGetRecNo(0, DbN);

            if (ret != 0 && setVerPatch != 0)
            {
                DbN->verPatch = DbN->fileVersion;
            }
        }

        return ret;
    }

    internal static ushort DbInitSetFname(fDBdef* db, sbyte* fPath, ushort fNum)
    {
        Module1.FsCopy(db->fname, fPath, 256);

        // The path is copied into fname first, and DbInitSetFname2 then works on that copy.
        // Success is reported only when its result is below the 256-byte buffer size.
        return (ushort)(Module1.DbInitSetFname2(db->fname, fNum) < 256 ? 1 : 0);
    }

    internal static int DbRecOffset(ushort rlen, ushort rec)
    {
        // Skips the 8-byte file header. For example, record 3 of 40-byte records starts at byte
        // 128.
        return rlen * rec + 8;
    }

    internal static ushort DbGetRecNo(ushort rec, fDBdef* db)
    {
        // The record number is stored on db so that DbGetRec2 can read it from there.
        db->recNo = rec;
        return Module1.DbGetRec(db);
    }

    internal static ushort DbGetRec(fDBdef* db)
    {
        ushort ret = 0;

        // A closed file is opened and its header checked first. An already-open file is read
        // directly and only traced with flag 3, which leaves the open count unchanged.
        if (db->_fhndl < 0)
        {
            db->err = Module1._sopen_s(&db->_fhndl, db->fname, 32768, 32, 384);

            if (db->err == 0)
            {
                Module1.DbTrackTrace(db, 2);

                // The 8-byte header is 2 bytes file version, 2 bytes record count and 4 bytes
                // stamp. The record count must fit in 13 bits (at most 0x1fff) and the version
                // must match the expected one, or the file is closed again, the error is set to
                // 997 and no record is read.
                if (Module1._read(db->_fhndl, &db->fileVersion, 2) == 2
                    && Module1._read(db->_fhndl, &db->recCount, 2) == 2
                    && Module1._read(db->_fhndl, &db->fileStamp, 4) == 4
                    && db->recCount <= 0x1fff
                    && db->fileVersion == db->version)
                {
                    ret = Module1.DbGetRec2(db);
                }
                else
                {
                    Module1.DbCloseFile(db);
                    db->err = 997;
                }
            }
        }
        else
        {
            Module1.DbTrackTrace(db, 3);
            ret = Module1.DbGetRec2(db);
        }

        // Past the header, the file is closed only when no error occurred and status bit 4 is
        // clear.
        // DbCloseFiles(0, ...) sets bit 4 to keep files open across calls.
        if (db->err == 0 && (ushort)(db->status & 4) == 0)
        {
            if (Module1.DbCloseFile(db) == 0)
            {
                ret = 0;
            }
        }

        return ret;
    }
}
