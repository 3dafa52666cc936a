using System;

internal partial class Module1
{
    /// <summary>
    /// Sorts the material into an action group and sets the maximum temperature for it. The checks
    /// run in a fixed order and the first match wins. A material in groups 1-4 returns 1 even if
    /// its type is 53 or 54. Unmatched materials return 0 and leave *maxTemp unchanged.
    /// </summary>
    internal static unsafe ushort GetMatlActionEnGrp(matl_data* mDat, double* maxTemp)
    {
        ushort group = *(ushort*)((nint)mDat + 56);
        if (group >= 1 && group <= 4)
        {
            *maxTemp = 600.0;
            return 1;
        }

        ushort type = *(ushort*)((nint)mDat + 58);
        switch (type)
        {
            case 51:
            case 52:
                *maxTemp = 600.0;
                return 1;
            case 53:
            case 54:
                *maxTemp = 600.0;
                return 2;
        }

        if (group == 6 || group == 7)
        {
            *maxTemp = 600.0;
            return 2;
        }

        switch (type)
        {
            case 81:
            case 82:
                *maxTemp = 800.0;
                return 3;
            case 91:
                *maxTemp = 700.0;
                return 4;
            case 101:
                *maxTemp = 300.0;
                return 5;
            case 102:
                *maxTemp = 300.0;
                return 6;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Computes c0 + c1*T + c2*T². With c0=100, c1=-0.1, c2=0.0001 and T=200, the result is 100 -
    /// 20 + 4 = 84.
    /// </summary>
    internal static unsafe double GetMatlActionEnPoly(double c0, double c1, double c2, double degC) => c1 * degC + c0 + c2 * degC * degC;

    internal static unsafe void SetMatlError2(matl_data* mDat, ushort mError)
    {
        ushort i = 0;
        do
        {
            // Isolates one bit of the first int of mDat per pass, so each case value is a single
            // bit. Bits 11, 12 and 14-31 fall to the default and report code 0. A clear bit
            // reports nothing.
            uint bit = (1u << i) & (uint)(*(int*)mDat);
            switch (bit)
            {
                case 0:
                    break;
                case 1:
                case 4:
                case 8:
                case 64:
                case 128:
                    SetMatlError(mDat, 1, mError, 0);
                    break;
                case 2:
                    SetMatlError(mDat, 4, mError, 0);
                    break;
                case 16:
                    SetMatlError(mDat, 2, mError, 0);
                    break;
                case 32:
                    SetMatlError(mDat, 3, mError, 0);
                    break;
                case 256:
                case 512:
                    SetMatlError(mDat, 5, mError, 0);
                    break;
                case 1024:
                    SetMatlError(mDat, 6, mError, 0);
                    break;
                case 8192:
                    SetMatlError(mDat, 7, mError, 0);
                    break;
                default:
                    SetMatlError(mDat, 0, mError, 0);
                    break;
            }

            ++i;
        } while (i < 32);
    }

    internal static unsafe uint GetMatlActionCode(matl_data* mDat, uint action)
    {
        // Standard codes 0, 1 and 5 pass the action through unchanged. Code 2 adjusts it, and any
        // other code is fatal.
        switch (*(ushort*)((nint)mDat + 60))
        {
            case 0:
            case 1:
            case 5:
                break;
            case 2:
            {
                action = GetMatlActionEN(mDat, action);
                break;
            }
            default:
            {
                fatal_error(966, -1);
                break;
            }
        }

        return action;
    }

    internal static unsafe ushort IsMatlPropOptional(uint mBits, matl_data* mDat)
    {
        ushort result;
        switch (*(ushort*)((nint)mDat + 60))
        {
            case 0:
                // Optional only when mBits holds nothing besides bits 8 and 32. An empty mBits
                // also counts as optional.
                result = (ushort)((~40u & mBits) == 0 ? 1 : 0);
                break;
            case 1:
            {
                result = 0;
                break;
            }
            case 2:
            {
                if (myMatlIsBolting(mDat) != 0)
                {
                    result = 0;
                    break;
                }

                // Only bit 2 may be optional here, and never for bolting.
                result = (ushort)((~2u & mBits) == 0 ? 1 : 0);
                break;
            }
            case 5:
            {
                result = 0;
                break;
            }
            default:
            {
                fatal_error(966, -1);
                result = 0;
                break;
            }
        }

        return result;
    }

    internal static unsafe ushort myMatlGetSetData(uint mAction, double** mEngReal, matl_data* mDat)
    {
        ushort result = 0;
        // mAction is expected to be a single bit. Bits 1-64 map through mAction-1 to the cases
        // 0,1,3,...,63. A value of 0 wraps to uint.MaxValue and hits the fatal default.
        if (mAction <= 128)
        {
            if (mAction != 128)
            {
                switch (unchecked(mAction - 1))
                {
                    case 0:
                    {
                        result = *(ushort*)((nint)mDat + 238);
                        *(int*)mEngReal = unchecked((int)((nint)mDat + 144));
                        break;
                    }
                    case 1:
                    {
                        result = *(ushort*)((nint)mDat + 240);
                        *(int*)mEngReal = unchecked((int)((nint)mDat + 152));
                        break;
                    }
                    case 3:
                    {
                        result = *(ushort*)((nint)mDat + 242);
                        *(int*)mEngReal = unchecked((int)((nint)mDat + 160));
                        break;
                    }
                    case 7:
                    {
                        result = *(ushort*)((nint)mDat + 244);
                        *(int*)mEngReal = unchecked((int)((nint)mDat + 168));
                        break;
                    }
                    case 15:
                    {
                        result = *(ushort*)((nint)mDat + 246);
                        *(int*)mEngReal = unchecked((int)((nint)mDat + 176));
                        break;
                    }
                    case 31:
                    {
                        result = *(ushort*)((nint)mDat + 248);
                        *(int*)mEngReal = unchecked((int)((nint)mDat + 184));
                        break;
                    }
                    case 63:
                    {
                        result = *(ushort*)((nint)mDat + 250);
                        *(int*)mEngReal = unchecked((int)((nint)mDat + 192));
                        break;
                    }
                    default:
                    {
                        fatal_error(966, -1);
                        break;
                    }
                }
            }
            else
            {
                result = *(ushort*)((nint)mDat + 252);
                *(int*)mEngReal = unchecked((int)((nint)mDat + 200));
            }
        }
        else if (mAction <= 2048)
        {
            switch (mAction)
            {
                // These bits are accepted but have no stored field. The result stays 0 and
                // *mEngReal is left untouched.
                case 2048:
                    break;
                case 256:
                {
                    result = *(ushort*)((nint)mDat + 254);
                    *(int*)mEngReal = unchecked((int)((nint)mDat + 208));
                    break;
                }
                case 512:
                {
                    result = *(ushort*)((nint)mDat + 256);
                    *(int*)mEngReal = unchecked((int)((nint)mDat + 216));
                    break;
                }
                case 1024:
                {
                    result = *(ushort*)((nint)mDat + 258);
                    *(int*)mEngReal = unchecked((int)((nint)mDat + 224));
                    break;
                }
                default:
                {
                    fatal_error(966, -1);
                    break;
                }
            }
        }
        else
        {
            switch (mAction)
            {
                // Also accepted with no field: the result is 0 and *mEngReal is not written.
                case 4096:
                case 8192:
                    break;
                case 16384:
                {
                    result = *(ushort*)((nint)mDat + 236);
                    *(int*)mEngReal = unchecked((int)((nint)mDat + 128));
                    break;
                }
                default:
                {
                    fatal_error(966, -1);
                    break;
                }
            }
        }

        return result;
    }

    internal static unsafe void myMatlMaxVersusMin(matl_data* mDat, uint action)
    {
        // Each mask pairs two adjacent property bits. Every pair that is present in action is
        // checked independently.
        myMatlMaxVersusMin2(192, mDat, action);
        myMatlMaxVersusMin2(3, mDat, action);
        myMatlMaxVersusMin2(20, mDat, action);
        myMatlMaxVersusMin2(40, mDat, action);
        myMatlMaxVersusMin2(12, mDat, action);
        myMatlMaxVersusMin2(48, mDat, action);
        myMatlMaxVersusMin2(768, mDat, action);
    }

    internal static unsafe void myMatlMaxVersusMin2(uint aMask, matl_data* mDat, uint action)
    {
        ushort numPtr = 0;
        ushort denPtr = 0;
        double numVal = 0.0;
        double denVal = 0.0;
        ushort index = *(ushort*)((nint)mDat + 10);
        ushort checkIt = (ushort)((index != 0) ? 1 : 0);
        switch (aMask)
        {
            case 40:
            {
                numPtr = *(ushort*)((nint)mDat + 244);
                denPtr = *(ushort*)((nint)mDat + 248);
                numVal = *(double*)((nint)mDat + 168);
                denVal = *(double*)((nint)mDat + 184);
                break;
            }
            case 3:
            {
                numPtr = *(ushort*)((nint)mDat + 238);
                denPtr = *(ushort*)((nint)mDat + 240);
                numVal = *(double*)((nint)mDat + 144);
                denVal = *(double*)((nint)mDat + 152);
                break;
            }
            case 12:
            {
                numPtr = *(ushort*)((nint)mDat + 244);
                denPtr = *(ushort*)((nint)mDat + 242);
                numVal = *(double*)((nint)mDat + 168);
                denVal = *(double*)((nint)mDat + 160);
                break;
            }
            case 20:
            {
                numPtr = *(ushort*)((nint)mDat + 242);
                denPtr = *(ushort*)((nint)mDat + 246);
                numVal = *(double*)((nint)mDat + 160);
                denVal = *(double*)((nint)mDat + 176);
                break;
            }
            case 48:
            {
                numPtr = *(ushort*)((nint)mDat + 248);
                denPtr = *(ushort*)((nint)mDat + 246);
                numVal = *(double*)((nint)mDat + 184);
                denVal = *(double*)((nint)mDat + 176);
                break;
            }
            case 192:
            {
                numPtr = *(ushort*)((nint)mDat + 250);
                denPtr = *(ushort*)((nint)mDat + 252);
                numVal = *(double*)((nint)mDat + 192);
                denVal = *(double*)((nint)mDat + 200);
                break;
            }
            case 768:
            {
                numPtr = *(ushort*)((nint)mDat + 254);
                denPtr = *(ushort*)((nint)mDat + 256);
                numVal = *(double*)((nint)mDat + 208);
                denVal = *(double*)((nint)mDat + 216);
                // The 768 pair is checked only when the index is 2. Every other pair is checked
                // for any nonzero index.
                checkIt = (ushort)((index == 2) ? 1 : 0);
                break;
            }
            default:
            {
                fatal_error(966, -1);
                break;
            }
        }

        if (checkIt == 0)
        {
            return;
        }

        // Reports the pair only when both bits of aMask are requested and the divisor passes its
        // CompareReal test. The ratio of the two values is then tested against 0.9.
        if ((aMask & action) == aMask && CompareReal(denVal, 2, 0.0) != 0 && CompareReal(numVal / denVal, 4, 0.9) != 0)
        {
            fatal_error(1292, numPtr, denPtr, -1);
        }
    }

    internal static unsafe void CopyMatlData(matl_data* mSrc, matl_data* mTrg, uint myAction)
    {
        if ((myAction & 1024) != 0)
        {
            double action3 = *(double*)((nint)mSrc + 224);
            *(double*)((nint)mTrg + 224) = action3;
            // Only this property is scaled by 1E+06 before it goes to the engineering store. The
            // other two are passed as stored.
            E2kSetEngReal(*(ushort*)((nint)mTrg + 258), action3 * 1E+06);
        }

        if ((myAction & 256) != 0)
        {
            double action2 = *(double*)((nint)mSrc + 208);
            *(double*)((nint)mTrg + 208) = action2;
            E2kSetEngReal(*(ushort*)((nint)mTrg + 254), action2);
        }

        if ((myAction & 512) != 0)
        {
            double action = *(double*)((nint)mSrc + 216);
            *(double*)((nint)mTrg + 216) = action;
            E2kSetEngReal(*(ushort*)((nint)mTrg + 256), action);
        }

        // The mask equals ~1792, so any bit outside 256, 512 and 1024 is fatal. This runs after
        // the copies are done.
        if ((myAction & 4294965503) > 0)
        {
            fatal_error(966, -1);
        }
    }

    /// <summary>
    /// The mask equals ~690, which clears bits 2, 16, 32, 128 and 512 and keeps every other
    /// requested action.
    /// </summary>
    internal static uint GetColdMatlAction(uint hotAction) => hotAction & 4294966605;

    internal static unsafe ushort AmCarbonSteel(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        switch (ix)
        {
            case 1:
            case 2:
            case 11:
            {
                return 1;
            }
            default:
            {
                return 0;
            }
        }
    }

    internal static unsafe ushort AmSteel(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        bool flag;
        if (ix < 1 || ix > 7)
        {
            switch (ix)
            {
                case 9:
                case 11:
                    flag = true;
                    break;
                default:
                {
                    flag = false;
                    break;
                }
            }
        }
        else
        {
            flag = true;
        }

        return (ushort)(flag ? 1 : 0);
    }

    internal static unsafe ushort AmAustenitic(matl_data* m) => (ushort)((*(ushort*)((nint)m + 56) == 8) ? 1 : 0);

    internal static unsafe ushort AmDuplex(matl_data* m) => (ushort)((*(ushort*)((nint)m + 56) == 10) ? 1 : 0);

    internal static unsafe ushort AmAluminium(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        ushort result;
        if (ix >= 21 && ix <= 26)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe ushort AmConsideredNickel(matl_data* m)
    {
        ushort result;
        // Requires standard 0, type 82 and bit 4 of the flags at 96.
        if (*(ushort*)((nint)m + 60) == 0 && *(ushort*)((nint)m + 58) == 82 && (ushort)(*(ushort*)((nint)m + 96) & 4) != 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe ushort AmCopper(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        ushort result;
        if (ix >= 31 && ix <= 38)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe ushort AmNickel(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        ushort result;
        if (ix >= 41 && ix <= 48)
        {
            result = 1;
        }
        else if (AmConsideredNickel(m) != 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe ushort AmNickelHighAllow(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        ushort result;
        if (ix >= 45 && ix <= 48)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe ushort AmNickelLowAllow(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        ushort result;
        if (ix >= 41 && ix <= 44)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe ushort AmTitanium(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        ushort result;
        if (ix >= 51 && ix <= 54)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static unsafe ushort AmZirconum(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        ushort result;
        if (ix >= 61 && ix <= 62)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    internal static ushort E2kValidEngRealPtr(ushort ptr)
    {
        // Valid pointers are 0 through 5631.
        if (ptr >= 5632)
        {
            fatal_error(966, -1);
        }

        return ptr;
    }

    internal static unsafe double E2kGetEngRealZeroOK(ushort ptr) => E2kGetEngRealValue(0, ptr);

    internal static unsafe double E2kGetEngRealPos(ushort ptr)
    {
        double engRealValue = E2kGetEngRealValue(0, ptr);
        // Raises error 27 for the pointer when the value fails the CompareReal test against zero.
        if (CompareReal(engRealValue, 5, 0.0) != 0)
        {
            fatal_error(27, ptr, -1);
        }

        return engRealValue;
    }

    internal static unsafe double E2kGetEngReal(ushort ptr) => E2kGetEngRealValue(1, ptr);

    internal static ushort E2kPtrOffset1(ushort ptr, ushort col)
    {
        ptr = E2kValidEngRealPtr(ptr);
        // A zero pointer stays zero and is not offset. The result is validated again, so ptr+col
        // must also stay below 5632.
        if (ptr > 0)
        {
            ptr = (ushort)(ptr + col);
        }

        return E2kValidEngRealPtr(ptr);
    }

    internal static ushort ConvertOdId2Noid(ushort sVal)
    {
        ushort result;
        if (sVal == 0)
        {
            result = 2;
        }
        else
        {
            result = 1;
        }

        // Maps 0 to 2 and any other value to 1.
        sVal = result;
        return sVal;
    }

    internal static unsafe double DS_BoltA1(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
    {
        // Bits 1, 4, 64 and 128 (197) are always added to the caller's extra actions before the
        // data is read.
        myMatlData(dCase, m, mPtr, xtraAction | 197, mTemp, nomDia, nomDia);
        // The result is 0.9 times the property at 160. A value of 200 gives 180.
        return *(double*)((nint)m + 160) * 0.9;
    }

    /// <summary>
    /// Case 0 uses the p_fT value as it is. Any other case uses 0.9 times p_re20; for example, 250
    /// gives 225.
    /// </summary>
    internal static double DS_ASME1(ushort test_case, int p_re20, int p_fT) => (test_case == 0) ? E2kGetEngRealPos((ushort)p_fT) : (E2kGetEngRealPos((ushort)p_re20) * 0.9);

    internal static unsafe double DS_BoltA2(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
    {
        myMatlData(dCase, m, mPtr, xtraAction | 197, mTemp, nomDia, nomDia);
        // The result is 1.43 times the property at 192. A value of 100 gives 143.
        return *(double*)((nint)m + 192) * 1.43;
    }

    internal static unsafe void GetShellStressA1(F23DGeometryNoz* nozl, CombinedDat* CombData)
    {
        double num = DS_ASME1(*(ushort*)((nint)CombData + 2), *(ushort*)((nint)CombData + 410), *(ushort*)((nint)CombData + 420));
        *(double*)((nint)CombData + 368) = num;
        *(double*)((nint)CombData + 160) = num;
        // Plane types 0-3 need only the shell stress above. Types 4-7 also load two values whose
        // source depends on the test case. Any other type is fatal.
        switch (*(ushort*)((nint)nozl + 16))
        {
            case 0:
            case 1:
            case 2:
            case 3:
            {
                break;
            }
            case 4:
            case 5:
            case 6:
            case 7:
            {
                if (*(ushort*)((nint)CombData + 2) == 0)
                {
                    *(double*)((nint)CombData + 344) = E2kGetEngRealPos(*(ushort*)((nint)CombData + 414));
                    *(double*)((nint)CombData + 384) = E2kGetEngRealPos(*(ushort*)((nint)CombData + 424));
                }
                else
                {
                    *(double*)((nint)CombData + 344) = E2kGetEngRealPos(*(ushort*)((nint)CombData + 410));
                    *(double*)((nint)CombData + 384) = E2kGetEngRealPos(*(ushort*)((nint)CombData + 422));
                }

                break;
            }
            default:
            {
                fatal_error(966, -1);
                break;
            }
        }
    }

    internal static unsafe void rad_dist(ushort getRadial, ushort s, double dia, double h, F23DGeometryNoz* nozl, NozlDat* NozD, double* xx, double* yy) => off_dist1(getRadial, s, dia, h, 0.0, nozl, NozD, xx, yy);

    internal static unsafe void off_dist(ushort getRadial, ushort s, double dia, double h, F23DGeometryNoz* nozl, NozlDat* NozD, double* xx, double* yy)
    {
        double offset = *(double*)((nint)NozD + 16);
        off_dist1(getRadial, s, dia, h, offset, nozl, NozD, xx, yy);
    }

    internal static unsafe ushort EffectiveNozzle(uint mCase, ushort p, ushort s, F23DGeometryNoz* nNozl, F23DGeometryNoz* cNozl, NozlDat* NozD, F23DGeometryShell* n, double* nDlim)
    {
        // n is cleared first, so any field a branch leaves unset reads as zero in
        // F23DGeometryNoidSet.
        memset(n, 0, 144);
        // Returns 0 with a zero limit unless every bit of mCase is set in the nozzle's mask.
        if ((*(int*)((nint)nNozl + 2576) & (int)mCase) != (int)mCase)
        {
            *nDlim = 0.0;
            return 0;
        }

        // The index p*2+s selects one of two side-by-side double arrays, at byte 1272 and at byte
        // 192 (24*8). For p=1, s=0 the index is 2, so the offsets are 1288 and 208.
        double maxLower = *(double*)((nint)NozD + ((int)(p * 2 + s) * 8) + 1272) - *(double*)((nint)NozD + ((int)(p * 2 + s) + 24) * 8);
        *nDlim = maxLower;
        // Doubles half the value at 7496 plus the margin, giving a diameter. With a value of 100
        // and a margin of 10, the result is (50+10)*2 = 120.
        double num = (*(double*)((nint)cNozl + 7496) * 0.5 + maxLower) * 2.0;
        *nDlim = num;
        // Each recognised mCase fills fields 24 and 32 of n from different sources. An unknown
        // mCase is fatal, and n stays zeroed apart from the limit.
        if (mCase == 16777216)
        {
            if (CompareReal(num, 4, *(double*)((nint)nNozl + 7792)) != 0 && CompareReal(*(double*)((nint)NozD + 328), 4, 1.0) != 0)
            {
                maxLower = *nDlim;
                // Pulls the limit back by the excess over the value at 7792, scaled by (1-f)*2.
                // With limit 120, value 100 and f 0.75: 120 - (100-120)*0.5*0.5 = 125. The next
                // line then floors the result at the value at 7496.
                num = maxLower - (*(double*)((nint)nNozl + 7792) - maxLower) * 0.5 * ((1.0 - *(double*)((nint)NozD + 328)) * 2.0);
                *nDlim = num;
                num = EngMaxReal(num, *(double*)((nint)cNozl + 7496));
                *nDlim = num;
            }

            *(double*)((nint)n + 24) = EngMinReal(num, *(double*)((nint)nNozl + 7792));
            *(double*)((nint)n + 32) = *(double*)((nint)cNozl + 7496);
        }
        else
        {
            // Caps the limit by the value at 40 of NozD before the case-specific fields are set.
            num = EngMinReal(num, *(double*)((nint)NozD + 40));
            *nDlim = num;
            if (mCase != 8388608)
            {
                if (mCase != 33554432)
                {
                    fatal_error(966, -1);
                }
                else
                {
                    *(double*)((nint)n + 24) = EngMinReal(num, *(double*)((nint)cNozl + 7936));
                    *(double*)((nint)n + 32) = *(double*)((nint)cNozl + 7944);
                }
            }
            else
            {
                *(double*)((nint)n + 24) = EngMinReal(num, *(double*)((nint)cNozl + 7792));
                *(double*)((nint)n + 32) = *(double*)((nint)NozD + 352) * 2.0 + *(double*)((nint)cNozl + 7496);
            }
        }

        return (ushort)((F23DGeometryNoidSet(3, n) == 0) ? 1 : 0);
    }

    internal static unsafe double GetMaxThkTx(F23DGeometryNoz* corNozl, NozlDat* NozD)
    {
        // Half the difference between the value at 40 of NozD and the value at 7496 gives a radial
        // thickness. The result is capped by the value at 7808.
        double maxLower = (*(double*)((nint)NozD + 40) - *(double*)((nint)corNozl + 7496)) * 0.5;
        return EngMinReal(maxLower, *(double*)((nint)corNozl + 7808));
    }

    /// <summary>
    /// True only on the last plane and on the side recorded at offset 12 of NozD.
    /// </summary>
    internal static unsafe ushort amCombinedSide(ushort p, ushort s, F23DGeometryNoz* Nozl, NozlDat* NozD) => (ushort)((p == NozlPlaneQty(Nozl) && s == *(ushort*)((nint)NozD + 12)) ? 1 : 0);

    internal static unsafe void StartUpFlatCov(F23DGeometryNoz* NewNozl, NozlDat* NozD, CombinedDat* CombData)
    {
        ushort side = 0;
        int acnValue = acn;
        do
        {
            // NozD holds two consecutive 2040-byte side blocks. Each block is zeroed before its
            // fields are set, so the zeroing must come first.
            NozlDat* local = (NozlDat*)((nint)NozD + side * 2040);
            memset(local, 0, 2040);
            *(short*)((nint)local + 14) = 1;
            *(int*)((nint)NozD + side * 2040) = acnValue;
            ++side;
        } while (side < 2);

        // CombData is cleared before the flags are set. A geometry value of 1 therefore leaves the
        // flag at offset 4 at 0.
        memset(CombData, 0, 448);
        switch (*(ushort*)((nint)NewNozl + 1524))
        {
            case 0:
            case 2:
                *(short*)((nint)CombData + 4) = 1;
                break;
            case 1:
                break;
            default:
            {
                fatal_error(966, -1);
                break;
            }
        }

        double* local2 = (double*)((nint)CombData + 56);
        ushort opt = E2kPressIntExt(1, local2);
        *(ushort*)((nint)CombData + 6) = opt;
        // When the option is set, only the magnitude of the pressure is kept.
        if (opt != 0)
        {
            *local2 = fabs(*local2);
        }

        // Runs last, after the pressure and flags are in place.
        StartUpTestP(CombData, 0);
    }
}
