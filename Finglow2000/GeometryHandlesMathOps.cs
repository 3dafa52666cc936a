/*
 * Resolves ushort handles stored inside geometry, ring and tolerance records into doubles at fixed
 * byte offsets, and copies those handles between records. It also provides guarded exp, square
 * root and divide operations, stress and thermal-expansion formulas, and joint-efficiency
 * bookkeeping. Several pairs share the same offsets: the pointer-copy helpers move exactly the
 * handles that the matching E2kSet routines later resolve, so a copy followed by a resolve gives
 * the target the source's values. Handled errors and failed guards end in fatal_error or
 * F2kMathOpFail.
 */
using System;

internal partial class Module1
{
    internal unsafe static void F23GeometryCylLocPtrs(F23DGeometryShell* cylS, F23DGeometryShell* cylT)
    {
        ushort i = 0;
        do
        {
            // Copies the handles at byte offsets 8 and 10, which are the same two that
            // E2kSetCylLoc resolves into doubles at 48 and 56.
            int index = i * 2 + 8;
            *(ushort*)((byte*)cylT + index) = *(ushort*)((byte*)cylS + index);
            i = (ushort)(i + 1);
        }
        while (i < 2);
    }

    internal unsafe static void F23GeometryPadPtrs(F23DGeometryAnnulus* padS, F23DGeometryAnnulus* padT)
    {
        ushort i = 0;
        do
        {
            // The loop covers offsets 4 and 6, and the two lines after it add 8 and 10. That is
            // the same handle set that E2kSetRingDiaThk reads.
            int index = i * 2 + 4;
            *(ushort*)((byte*)padT + index) = *(ushort*)((byte*)padS + index);
            i = (ushort)(i + 1);
        }
        while (i < 2);
        *(ushort*)((byte*)padT + 8) = *(ushort*)((byte*)padS + 8);
        *(ushort*)((byte*)padT + 10) = *(ushort*)((byte*)padS + 10);
    }

    internal unsafe static void E2kTrapShellErrors(ushort ret, F23DGeometryShell* cyl)
    {
        // Code 0 returns quietly, and any unlisted code reaches the default report. Each
        // fatal_error call ends its argument list with -1, after the shell's handles taken from
        // the offsets that suit that code.
        switch (ret)
        {
            case 0:
                break;
            case 2:
                fatal_error(2038, -1);
                break;
            case 3:
                // A nonzero ushort at offset 96 chooses the longer report, which carries five
                // extra handles. Otherwise only the handle at 16 is reported.
                if (*(ushort*)((byte*)cyl + 96) != 0)
                {
                    fatal_error(413, *(ushort*)((byte*)cyl + 16), *(ushort*)((byte*)cyl + 106), *(ushort*)((byte*)cyl + 104), *(ushort*)((byte*)cyl + 100), *(ushort*)((byte*)cyl + 102), -1);
                }
                else
                {
                    fatal_error(1292, *(ushort*)((byte*)cyl + 16), -1);
                }
                break;
            case 5:
                fatal_error(1358, *(ushort*)((byte*)cyl + 12), *(ushort*)((byte*)cyl + 14), *(ushort*)((byte*)cyl + 16), -1);
                break;
            case 15:
                fatal_error(1292, *(ushort*)((byte*)cyl + 8), *(ushort*)((byte*)cyl + 10), -1);
                break;
            case 18:
                fatal_error(1292, *(ushort*)((byte*)cyl + 16), *(ushort*)((byte*)cyl + 100), *(ushort*)((byte*)cyl + 102), -1);
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }

    internal unsafe static void E2kSetDiaThk(F23DGeometryShell* cyl)
    {
        // Handles at 12 and 14 become doubles at 24 and 32, and the handle at 16 becomes the
        // double at 40. CylZmod later reads offset 24.
        ushort i = 0;
        do
        {
            *(double*)((byte*)cyl + i * 8 + 24) = E2kGetEngReal(*(ushort*)((byte*)cyl + i * 2 + 12));
            i = (ushort)(i + 1);
        }
        while (i < 2);
        *(double*)((byte*)cyl + 40) = E2kGetEngReal(*(ushort*)((byte*)cyl + 16));
    }

    internal unsafe static void E2kSetCylLoc(F23DGeometryShell* cyl)
    {
        ushort i = 0;
        do
        {
            *(double*)((byte*)cyl + i * 8 + 48) = E2kGetEngReal(*(ushort*)((byte*)cyl + i * 2 + 8));
            i = (ushort)(i + 1);
        }
        while (i < 2);
    }


    internal unsafe static void E2kGetReducts2(F23DGeometryTolCor* red)
    {
        *(double*)((byte*)red + 16) = E2kGetEngReal(*(ushort*)((byte*)red + 4));
        *(double*)((byte*)red + 24) = E2kGetEngReal(*(ushort*)((byte*)red + 6));
        *(double*)((byte*)red + 32) = E2kGetEngReal(*(ushort*)((byte*)red + 8));
        *(double*)((byte*)red + 40) = E2kGetEngReal(*(ushort*)((byte*)red + 10));
    }

    internal unsafe static void E2kSetRingDiaThk(F23DGeometryAnnulus* mRing)
    {
        ushort i = 0;
        do
        {
            // slot runs 2 and 3, so handles at 4 and 6 land in doubles at 16 and 24. After the
            // loop the handles at 8 and 10 go to 40 and 32, which swaps their order.
            int slot = i + 2;
            *(double*)((byte*)mRing + slot * 8) = E2kGetEngReal(*(ushort*)((byte*)mRing + slot * 2));
            i = (ushort)(i + 1);
        }
        while (i < 2);
        *(double*)((byte*)mRing + 40) = E2kGetEngReal(*(ushort*)((byte*)mRing + 8));
        *(double*)((byte*)mRing + 32) = E2kGetEngReal(*(ushort*)((byte*)mRing + 10));
    }

    internal unsafe static double CylZmod(F23DGeometryShell* cyl)
    {
        // Divides CylImod by half the double at offset 24, so E2kSetDiaThk must have filled it
        // first. For example, imod 2500 with 100 at offset 24 gives 2500 / 50 = 50.
        double imod = CylImod(cyl);
        double halfDia = *(double*)((byte*)cyl + 24) * 0.5;
        return imod / halfDia;
    }

    internal unsafe static void E2kSetOutputPgColQty(ushort colQty, ushort pIndx, EngPageData* ePg)
    {
        if (EngPageSetOutColQty(colQty, pIndx, ePg) == 0)
        {
            fatal_error(1196, -1);
        }
    }

    internal unsafe static ushort F2kMathOpExp(F2kMathsData* m)
    {
        // Only operands with magnitude below 80 are evaluated. For example, 2.0 stores about 7.389
        // at offset 24 and returns 1, while 90 or -90 goes to F2kMathOpFail.
        if (fabs(*(double*)((byte*)m + 8)) < 80.0)
        {
            *(double*)((byte*)m + 24) = Math.Exp(*(double*)((byte*)m + 8));
            return 1;
        }
        return F2kMathOpFail(m);
    }

    internal unsafe static ushort F2kMathOpSqrt(F2kMathsData* m)
    {
        double operand = *(double*)((byte*)m + 8);
        // Zero is accepted and stores 0. Any negative operand fails, as does NaN, because the
        // comparison is false for it.
        if (operand >= 0.0)
        {
            *(double*)((byte*)m + 24) = Math.Sqrt(operand);
            return 1;
        }
        return F2kMathOpFail(m);
    }

    internal unsafe static ushort F2kMathOpDivide(F2kMathsData* m)
    {
        // A zero divisor clears the int at offset 0 and then falls through to F2kMathOpFail
        // instead of returning.
        if (*(double*)((byte*)m + 16) == 0.0)
        {
            *(int*)m = 0;
        }
        else
        {
            // A zero numerator yields 0 without the decades check.
            if (*(double*)((byte*)m + 8) == 0.0)
            {
                *(double*)((byte*)m + 24) = 0.0;
                return 1;
            }
            // The gap between the doubles at 32 and 40 must be under 36 in magnitude. For example,
            // 5 and -2 give 7, so the quotient is stored; a gap of 40 fails.
            double decades = *(double*)((byte*)m + 32) - *(double*)((byte*)m + 40);
            if (fabs(decades) < 36.0)
            {
                *(double*)((byte*)m + 24) = *(double*)((byte*)m + 8) / *(double*)((byte*)m + 16);
                return 1;
            }
        }
        return F2kMathOpFail(m);
    }

    internal static double EngMaxAbsReal(double s1, double s2)
    {
        // Both signs are removed before EngMaxReal compares, so -7 competes as 7.
        return EngMaxReal(fabs(s1), fabs(s2));
    }

    /// <summary>
    /// Clears six result doubles at 400 to 440 before the helper calls. The calls then run in a
    /// fixed order: D2ExtSetMx, D2SetCompFhe, then the four AllowCmpS routines.
    /// </summary>
    internal unsafe static void D2CompStrSetUp(StandardPressureAsme2* p)
    {
        *(double*)((byte*)p + 432) = 0.0;
        *(double*)((byte*)p + 440) = 0.0;
        *(double*)((byte*)p + 400) = 0.0;
        *(double*)((byte*)p + 408) = 0.0;
        *(double*)((byte*)p + 424) = 0.0;
        *(double*)((byte*)p + 416) = 0.0;
        D2ExtSetMx(p);
        D2SetCompFhe(p);
        AllowCmpS_4_4_12_2_a(p);
        AllowCmpS_4_4_12_2_b(p);
        AllowCmpS_4_4_12_2_c(p);
        AllowCmpS_4_4_12_2_d(p);
        // Each handle comes from a 38-byte-stride table indexed by the ushort at 1036. For
        // example, index 2 reads offset 2*38+762 = 838. The second call's (index+20)*38 equals
        // index*38+760.
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 762), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 360));
        E2kSetEngRealPlus(*(ushort*)((byte*)p + (*(ushort*)((byte*)p + 1036) + 20) * 38), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 368));
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 764), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 488));
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 752), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 464));
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 788), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 472));
    }

    internal unsafe static ushort D2LowAlloySteel(matl_data* m)
    {
        // ushort element 28 is byte offset 56. Values 1 to 5 and 11 return 1, so 4 gives 1 while 0
        // or 6 gives 0.
        ushort classCode = ((ushort*)m)[28];
        if ((classCode < 1 || classCode > 5) && classCode != 11)
        {
            return 0;
        }
        return 1;
    }

    internal unsafe static ushort D2QuechTempSteel(matl_data* m)
    {
        ushort result;
        // Only class code 3 returns 1.
        if (((ushort*)m)[28] == 3)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal unsafe static void OutputMinJointEff(MultiJointEff* j)
    {
        ushort i = 0;
        do
        {
            ushort* effHandle = (ushort*)((byte*)j + i * 2 + 22);
            double storedEff = E2kGetEngReal(*effHandle);
            // A stored zero counts as unset, so it is always replaced. Otherwise the smaller value
            // wins: stored 0.85 against a candidate of 0.7 becomes 0.7.
            if (CompareReal(storedEff, RelOps.EQ, 0.0) != 0 || CompareReal(*(double*)((byte*)j + i * 8 + 48), RelOps.LT, storedEff) != 0)
            {
                E2kSetEngReal(*effHandle, *(double*)((byte*)j + i * 8 + 48));
            }
            i = (ushort)(i + 1);
        }
        while (i < 2);
    }

    internal unsafe static void CopyJointEff(double* src, double* trg)
    {
        ushort i = 0;
        do
        {
            int index = i * 8;
            *(double*)((byte*)trg + index) = *(double*)((byte*)src + index);
            i = (ushort)(i + 1);
        }
        while (i < 2);
    }

    internal unsafe static void GetJointEffASME2(MultiJointEff* j)
    {
        ushort i = 0;
        // WeldEff_ASME2(0) is evaluated once and written to both slots at 48 and 56.
        double val = WeldEff_ASME2(0);
        do
        {
            *(double*)((byte*)j + i * 8 + 48) = val;
            i = (ushort)(i + 1);
        }
        while (i < 2);
    }

    internal static double DS_ASME1(ushort test_case, int p_re20, int p_fT)
    {
        double stress;
        if (test_case != 0)
        {
            // The int arguments are truncated to ushort, so 65537 becomes handle 1. A nonzero
            // test_case scales its value by 0.9.
            stress = E2kGetEngRealPos(unchecked((ushort)p_re20)) * 0.9;
        }
        else
        {
            stress = E2kGetEngRealPos(unchecked((ushort)p_fT));
        }
        return stress;
    }

    internal unsafe static double DS_BoltA2(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
    {
        // xtraAction always has the bits of 197 set. The double at offset 192 is read only after
        // myMatlData returns.
        myMatlData(dCase, m, mPtr, xtraAction | 197u, mTemp, nomDia, nomDia);
        return *(double*)((byte*)m + 192) * 1.43;
    }

    internal unsafe static double select_stress(ushort count, double* vals, double* max_tens, double* max_comp)
    {
        *max_comp = 0.0;
        *max_tens = 0.0;
        double* stress;
        do
        {
            // Walks vals from the last element down to index 0.
            count = unchecked((ushort)(count - 1));
            stress = (double*)((byte*)vals + count * 8);
            // Both limits start at 0, so only positives can raise max_tens and only negatives can
            // lower max_comp. The else keeps one value from updating both.
            if (CompareReal(*stress, RelOps.GT, *max_tens) != 0)
            {
                *max_tens = *stress;
            }
            else if (CompareReal(*stress, RelOps.LT, *max_comp) != 0)
            {
                *max_comp = *stress;
            }
        }
        while (count != 0);
        double compMagnitude = fabs(*max_comp);
        *max_comp = compMagnitude;
        // For vals {30, -50, 10}, max_tens is 30 and max_comp becomes 50 after the sign is
        // removed. EngMaxReal then receives 30 and 50.
        return EngMaxReal(*max_tens, compMagnitude);
    }

    internal static double calc_exp(ushort i, double sigma_s, double temp_s, double sigma_t, double temp_t, double length)
    {
        double roomTemp = GetRoomTemp(1);
        // Each term is that part's expansion from room temperature. For example, room 20, s at 120
        // with 1.2e-5 and t at 70 with 1.0e-5 give 1.2e-3 - 5e-4 = 7e-4.
        double diffExp = (temp_s - roomTemp) * sigma_s - (temp_t - roomTemp) * sigma_t;
        // Stores the length-scaled value under handle 755 (7e-4 * 1000 = 0.7) but returns the
        // unscaled difference.
        E2kSetEngRealPlus(755, i, diffExp * length);
        return diffExp;
    }

    internal static double calc_pe(double diff_exp, double dia_D1, double es, double mod_Es, double factor_J, double fac_JKF)
    {
        // For example, J 1, Es 200000, es 10, diff 7e-4, D1 1010 and JKF 1 give 5600 / 1000 = 5.6.
        return factor_J * 4.0 * mod_Es * es * diff_exp / ((dia_D1 - es) * fac_JKF);
    }
}
