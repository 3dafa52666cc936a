/*
 * Gathers several groups of helpers on Module1 that keep no state of their own. A dispatcher reads
 * a StandardPressureAsme2 record through raw byte offsets and sends it to the calculation and
 * check routines for one head type. Other helpers read and clamp per-page column counts in an
 * EngPageData block, hold a fixed 16-entry module table with a lookup by module number, handle
 * nul-terminated byte strings, and write ratios and extreme values into engineering output slots.
 * The string routines share one convention: limit is the buffer size, at most limit - 1 characters
 * are examined or kept, and a search that finds nothing returns limit itself.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Applies the material data first, then runs the type-specific calculation followed by its
    /// matching check, so each check sees the results its calculation has just stored in p. Any
    /// type outside 0 to 7 raises fatal error 966.
    /// </summary>
    internal static unsafe void IntP_ASME2_Data(ushort amHot, ushort type, StandardPressureAsme2* p)
    {
        IntP_ASME2_Matl(amHot, p);

        switch (type)
        {
            case 2:
            case 1:
                // Types 1 and 2 share the Cone_ASME2 path, and only type 2 first raises an
                // optional warning keyed on the ushort at offset 20.
                if (type == 2)
                {
                    WarnAndBlinkOpt(*(ushort*)((nint)p + 20), -1);
                }
                Cone_ASME2(p);
                ConeCheck_ASME2(p);
                break;
            case 4:
            case 5:
            case 7:
            case 6:
                // Types 4 to 7 share the Tori_ASME2 path and all end with CalcDishStress_ASME2;
                // only 4 and 5 first run Elips2Tori_ASME2.
                if (type == 4 || type == 5)
                {
                    Elips2Tori_ASME2(p);
                }
                Tori_ASME2(p);
                ToriCheck_ASME2(p);
                CalcDishStress_ASME2(p);
                break;
            case 3:
                Hemi_ASME2(p);
                HemiCheck_ASME2(p);
                break;
            case 0:
                Cyl_ASME2(p);
                CylCheck_ASME2(p);
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }

    /// <summary>
    /// Passes the int at offset 324 unchanged as the first argument of CheckThk_ASME2, whereas the
    /// cone and hemi checks add 296 and 40 to their own fields.
    /// </summary>
    internal static unsafe void CylCheck_ASME2(StandardPressureAsme2* p)
    {
        CheckThk_ASME2(*(int*)((nint)p + 324), p);
    }

    /// <summary>
    /// ConeMinLen_ASME2 runs before the thickness check; the value given to CheckThk_ASME2 is the
    /// int at offset 320 plus 296, so 10 becomes 306.
    /// </summary>
    internal static unsafe void ConeCheck_ASME2(StandardPressureAsme2* p)
    {
        ConeMinLen_ASME2(p);
        CheckThk_ASME2(*(int*)((nint)p + 320) + 296, p);
    }

    internal static unsafe void HemiCheck_ASME2(StandardPressureAsme2* p)
    {
        CheckThk_ASME2(*(int*)((nint)p + 332) + 40, p);
    }

    internal static unsafe void D2ExtMinTmaxPCyl2(StandardPressureAsme2* p)
    {
        D2CheckExtPCyl(p);
        D2AllowCylExtP(p);
    }

    internal static unsafe void D2CalcAnnex3D4(StandardPressureAsme2* p)
    {
        // Always ends in fatal error 966, the same code IntP_ASME2_Data raises for an unrecognised
        // type.
        fatal_error(966, -1);
    }

    /// <summary>
    /// Returns the absolute value of the double at offset 40. E is set to 1.0 whenever
    /// CompareReal(value, RelOps.LT, 0.0) reports a hit, and otherwise to the stored factor at offset 104.
    /// </summary>
    internal static unsafe double SetP_ASME2_Data(double* E, StandardPressureAsme2* p)
    {
        // Example: a stored value of -2.5 gives E = 1.0 and a return of 2.5, while 2.5 gives E
        // equal to the factor at offset 104 and the same return.
        if (CompareReal(*(double*)((nint)p + 40), RelOps.LT, 0.0) != 0)
        {
            *E = 1.0;
        }
        else
        {
            *E = *(double*)((nint)p + 104);
        }
        return fabs(*(double*)((nint)p + 40));
    }

    internal static unsafe ushort Cone_ASME2_JuncDataAvailable(StandardPressureAsme2* p)
    {
        ushort result;
        // Returns 1 only when all four ints, at offsets 324, 328, 340 and 344, are non-zero; a
        // single zero among them gives 0. Offset 324 is also the field CylCheck_ASME2 passes to
        // CheckThk_ASME2.
        if (*(int*)((nint)p + 324) != 0 && *(int*)((nint)p + 328) != 0 && *(int*)((nint)p + 340) != 0 && *(int*)((nint)p + 344) != 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal static unsafe ushort D2HighAlloySteel(matl_data* m)
    {
        ushort matlNum = m->matl_no;
        ushort result;
        // Material numbers 6, 7 and 9 give 1; every other value, 0 included, gives 0.
        switch (matlNum)
        {
            case 6:
            case 7:
            case 9:
                result = 1;
                break;
            default:
                result = 0;
                break;
        }
        return result;
    }

    internal static unsafe ushort EngPageGetInpColMax(ushort pIndx, EngPageData* ePg)
    {
        ushort result = 0;
        // An index at or past inpPageQty yields 0 without touching the tables.
        if (pIndx < ePg->inpPageQty)
        {
            // Two-step lookup: the ushort at offset 480 + 2 * pIndx names a page, and that page's
            // entry in the ushort table at offset 320 is returned; OR-ing into a zero result is a
            // plain assignment. Example: pIndx 1 with 3 stored at offset 482 returns the ushort at
            // offset 326.
            result |= *(ushort*)((nint)ePg + *(ushort*)((nint)ePg + pIndx * 2 + 480) * 2 + 320);
        }
        return result;
    }

    internal static unsafe ushort EngPageGetOutColQty(ushort pIndx, EngPageData* ePg)
    {
        ushort maxCol, qty, pg;
        ushort result = 0;
        if (pIndx < ePg->outPageQty)
        {
            pg = ePg->outPgN[pIndx];
            qty = *(ushort*)((nint)ePg + pg * 2);
            maxCol = *(ushort*)((nint)ePg + pg * 2 + 320);
            ushort smaller;
            // Returns the smaller of the page's stored column count, from the ushort table at
            // offset 0, and its maximum, from the table at offset 320; a stored 12 with maximum 8
            // gives 8. Indexes at or past outPageQty give 0.
            if (qty >= maxCol)
            {
                smaller = maxCol;
            }
            else
            {
                smaller = qty;
            }
            result = smaller;
        }
        return result;
    }

    internal static unsafe ushort EngPageSetOutColQty(ushort colQty, ushort pIndx, EngPageData* ePg)
    {
        // A zero colQty or an index at or past outPageQty is refused with 0 and changes nothing;
        // otherwise the return is 1 even when EngPageSetOutCol clamps the count.
        if (colQty > 0 && pIndx < ePg->outPageQty)
        {
            EngPageSetOutCol(ePg->outPgN[pIndx], colQty, ePg);
            return 1;
        }
        return 0;
    }

    internal static unsafe void EngPageSetOutCol(ushort pg, ushort colQty, EngPageData* ePg)
    {
        ushort maxCol = *(ushort*)((nint)ePg + pg * 2 + 320);
        // Clamps to the page's maximum from the table at offset 320: colQty 12 with maximum 8
        // stores 8, and colQty 5 stores 5. pg is used as given; EngPageSetOutColQty takes it from
        // outPgN after checking the index.
        if (colQty < maxCol)
        {
            *(ushort*)((nint)ePg + pg * 2) = colQty;
        }
        else
        {
            *(ushort*)((nint)ePg + pg * 2) = maxCol;
        }
    }

    internal static ushort AmValidCode(ushort mCode)
    {
        // Codes 0, 1, 2 and 5 are accepted; 3, 4 and anything else give 0.
        switch (mCode)
        {
            case 0:
            case 1:
            case 2:
            case 5:
                return 1;
            case 3:
            case 4:
            default:
                return 0;
        }
    }

    internal static ushort GetStatus(ushort mStatus, ushort vmask)
    {
        // Returns 1 only when every bit of vmask is also set in mStatus: mStatus 0x0B with vmask
        // 0x03 gives 1, but with vmask 0x05 gives 0 because bit 2 is clear. A vmask of 0 always
        // gives 1.
        ushort result = (ushort)((ushort)(mStatus & vmask) == vmask ? 1 : 0);
        return result;
    }

    /// <summary>
    /// Fills the 56-byte ModuleData at m with the descriptor stored under table position
    /// myIndexPos, 0 to 15, and returns 1; any other position returns 0 with m already zeroed.
    /// </summary>
    internal static unsafe ushort SetModuleData(ushort myIndexPos, ModuleData* m)
    {
        // Zeroing first means every field a case leaves alone reads as 0: the ints at offsets 20
        // and 24 for every position but 0, and all three doubles for position 11.
        memset((void*)m, 0, 56);

        // The short at offset 0 is the module number GetModuleData matches on. It equals the
        // position for 0 to 10, while positions 11 to 15 hold module numbers 15, 11, 12, 13 and
        // 14. In every case that sets them, the double at offset 40 is four fifths of the one at
        // offset 32, for example 400.0 and 320.0.
        switch (myIndexPos)
        {
            case 0:
                *(short*)((nint)m + 0) = 0;
                *(short*)((nint)m + 2) = 0;
                *(short*)((nint)m + 6) = 335;
                // Position 0 puts the same value in all six ints from offset 8 to 28, while the
                // other positions fill only offsets 8, 12, 16 and 28.
                for (ushort i = 0; i < 6; i++)
                {
                    *(int*)((nint)m + i * 4 + 8) = 371004;
                }
                *(double*)((nint)m + 32) = 400.0;
                *(double*)((nint)m + 40) = 320.0;
                *(double*)((nint)m + 48) = 10.0;
                break;
            case 1:
                *(short*)((nint)m + 0) = 1;
                *(short*)((nint)m + 2) = 1;
                *(short*)((nint)m + 6) = 9;
                *(int*)((nint)m + 8) = 993876;
                *(int*)((nint)m + 12) = 994717;
                *(int*)((nint)m + 16) = 998548;
                *(int*)((nint)m + 28) = 996707;
                *(double*)((nint)m + 32) = 400.0;
                *(double*)((nint)m + 40) = 320.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 2:
                *(short*)((nint)m + 0) = 2;
                *(short*)((nint)m + 2) = 1;
                *(short*)((nint)m + 6) = 10;
                *(int*)((nint)m + 8) = 709375;
                *(int*)((nint)m + 12) = 714875;
                *(int*)((nint)m + 16) = 737192;
                *(int*)((nint)m + 28) = 717123;
                *(double*)((nint)m + 32) = 500.0;
                *(double*)((nint)m + 40) = 400.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 3:
                *(short*)((nint)m + 0) = 3;
                *(short*)((nint)m + 2) = 2;
                *(short*)((nint)m + 6) = 11;
                *(int*)((nint)m + 8) = 917748;
                *(int*)((nint)m + 12) = 922760;
                *(int*)((nint)m + 16) = 948731;
                *(int*)((nint)m + 28) = 922761;
                *(double*)((nint)m + 32) = 500.0;
                *(double*)((nint)m + 40) = 400.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 4:
                *(short*)((nint)m + 0) = 4;
                *(short*)((nint)m + 2) = 4;
                *(short*)((nint)m + 6) = 12;
                *(int*)((nint)m + 8) = 463825;
                *(int*)((nint)m + 12) = 434723;
                *(int*)((nint)m + 16) = 445873;
                *(int*)((nint)m + 28) = 434724;
                *(double*)((nint)m + 32) = 400.0;
                *(double*)((nint)m + 40) = 320.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 5:
                *(short*)((nint)m + 0) = 5;
                *(short*)((nint)m + 2) = 2;
                *(short*)((nint)m + 6) = 13;
                *(int*)((nint)m + 8) = 110265;
                *(int*)((nint)m + 12) = 756768;
                *(int*)((nint)m + 16) = 110267;
                *(int*)((nint)m + 28) = 756769;
                *(double*)((nint)m + 32) = 400.0;
                *(double*)((nint)m + 40) = 320.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 6:
                *(short*)((nint)m + 0) = 6;
                *(short*)((nint)m + 2) = 2;
                *(short*)((nint)m + 6) = 14;
                *(int*)((nint)m + 8) = 241357;
                *(int*)((nint)m + 12) = 113168;
                *(int*)((nint)m + 16) = 241358;
                *(int*)((nint)m + 28) = 113169;
                *(double*)((nint)m + 32) = 400.0;
                *(double*)((nint)m + 40) = 320.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 7:
                *(short*)((nint)m + 0) = 7;
                *(short*)((nint)m + 2) = 3;
                *(short*)((nint)m + 6) = 15;
                *(int*)((nint)m + 8) = 583251;
                *(int*)((nint)m + 12) = 583252;
                *(int*)((nint)m + 16) = 583253;
                *(int*)((nint)m + 28) = 583255;
                *(double*)((nint)m + 32) = 400.0;
                *(double*)((nint)m + 40) = 320.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 8:
                *(short*)((nint)m + 0) = 8;
                *(short*)((nint)m + 2) = 3;
                *(short*)((nint)m + 6) = 16;
                *(int*)((nint)m + 8) = 791267;
                *(int*)((nint)m + 12) = 802076;
                *(int*)((nint)m + 16) = 791268;
                *(int*)((nint)m + 28) = 802077;
                *(double*)((nint)m + 32) = 300.0;
                *(double*)((nint)m + 40) = 240.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 9:
                *(short*)((nint)m + 0) = 9;
                *(short*)((nint)m + 2) = 6;
                *(short*)((nint)m + 6) = 17;
                *(int*)((nint)m + 8) = 116437;
                *(int*)((nint)m + 12) = 131662;
                *(int*)((nint)m + 16) = 116438;
                *(int*)((nint)m + 28) = 131663;
                *(double*)((nint)m + 32) = 500.0;
                *(double*)((nint)m + 40) = 400.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 10:
                *(short*)((nint)m + 0) = 10;
                *(short*)((nint)m + 2) = 6;
                *(short*)((nint)m + 6) = 3354;
                *(int*)((nint)m + 8) = 633599;
                *(int*)((nint)m + 12) = 658725;
                *(int*)((nint)m + 16) = 633600;
                *(int*)((nint)m + 28) = 658726;
                *(double*)((nint)m + 32) = 400.0;
                *(double*)((nint)m + 40) = 320.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 11:
                *(short*)((nint)m + 0) = 15;
                *(short*)((nint)m + 2) = 6;
                *(short*)((nint)m + 6) = 3355;
                *(int*)((nint)m + 8) = 660599;
                *(int*)((nint)m + 12) = 660725;
                *(int*)((nint)m + 16) = 660600;
                *(int*)((nint)m + 28) = 660726;
                break;
            case 12:
                *(short*)((nint)m + 0) = 11;
                *(short*)((nint)m + 2) = 3;
                *(short*)((nint)m + 6) = 19;
                *(int*)((nint)m + 8) = 42193;
                *(int*)((nint)m + 12) = 888099;
                *(int*)((nint)m + 16) = 42194;
                *(int*)((nint)m + 28) = 888100;
                *(double*)((nint)m + 32) = 200.0;
                *(double*)((nint)m + 40) = 160.0;
                *(double*)((nint)m + 48) = 3.0;
                break;
            case 13:
                *(short*)((nint)m + 0) = 12;
                *(short*)((nint)m + 2) = 5;
                *(short*)((nint)m + 6) = 20;
                *(int*)((nint)m + 8) = 496649;
                *(int*)((nint)m + 12) = 499429;
                *(int*)((nint)m + 16) = 496650;
                *(int*)((nint)m + 28) = 499430;
                *(double*)((nint)m + 32) = 600.0;
                *(double*)((nint)m + 40) = 480.0;
                *(double*)((nint)m + 48) = 6.0;
                break;
            case 14:
                *(short*)((nint)m + 0) = 13;
                *(short*)((nint)m + 2) = 4;
                *(short*)((nint)m + 6) = 21;
                *(int*)((nint)m + 8) = 367926;
                *(int*)((nint)m + 12) = 367927;
                *(int*)((nint)m + 16) = 367929;
                *(int*)((nint)m + 28) = 367928;
                *(double*)((nint)m + 32) = 600.0;
                *(double*)((nint)m + 40) = 480.0;
                *(double*)((nint)m + 48) = 6.0;
                break;
            case 15:
                *(short*)((nint)m + 0) = 14;
                *(short*)((nint)m + 2) = 7;
                *(short*)((nint)m + 6) = 22;
                *(int*)((nint)m + 8) = 387939;
                *(int*)((nint)m + 12) = 397240;
                *(int*)((nint)m + 16) = 387940;
                *(int*)((nint)m + 28) = 397241;
                *(double*)((nint)m + 32) = 500.0;
                *(double*)((nint)m + 40) = 400.0;
                *(double*)((nint)m + 48) = 6.0;
                break;
            default:
                return 0;  // FALSE
        }

        // Derives the short at offset 4 from the short at offset 2 set above: 1 to 7 map to 200,
        // 220, 260, 500, 1350, 530 and 300. Anything else gets 100, and that includes 0, since 0 -
        // 1 is -1 here. Position 0 therefore ends with 100 and position 13 with 1350.
        switch (*(ushort*)((nint)m + 2) - 1)
        {
            case 0:
                *(short*)((nint)m + 4) = 200;
                break;
            case 1:
                *(short*)((nint)m + 4) = 220;
                break;
            case 2:
                *(short*)((nint)m + 4) = 260;
                break;
            case 3:
                *(short*)((nint)m + 4) = 500;
                break;
            case 4:
                *(short*)((nint)m + 4) = 1350;
                break;
            case 5:
                *(short*)((nint)m + 4) = 530;
                break;
            case 6:
                *(short*)((nint)m + 4) = 300;
                break;
            default:
                *(short*)((nint)m + 4) = 100;
                break;
        }
        return 1;  // TRUE
    }

    /// <summary>
    /// Linear search over positions 0 to 15 that refills m on each try until its module number
    /// matches, so GetModuleData(15) stops at position 11. On a miss it returns 0 and m is left
    /// holding position 15's data, module 14.
    /// </summary>
    internal static unsafe ushort GetModuleData(ushort myModuleNum, ModuleData* m)
    {
        ushort i = 0;
        while (SetModuleData(i, m) == 0 || *(ushort*)((nint)m + 0) != myModuleNum)
        {
            ++i;
            if (i >= 16)
            {
                return 0;  // FALSE
            }
        }
        return 1;  // TRUE
    }

    /// <summary>
    /// Appends txt2 to the nul-terminated txt in a buffer of limit bytes and keeps at most limit -
    /// 1 characters. It returns the length the joined text would have had untruncated, so a return
    /// above limit - 1 shows that text was cut.
    /// </summary>
    internal static unsafe ushort FsCat(sbyte* txt, sbyte* txt2, ushort limit)
    {
        // Adding 0xFFFF wraps to limit - 1 in 16 bits, so a limit of 0 becomes 65535; FsLen uses
        // the same step.
        limit = (ushort)(limit + 0xFFFF);
        ushort j;
        sbyte* src;
        ushort count = 0;
        j = 0;
        if (*txt != 0)
        {
            while (*(sbyte*)((nint)txt + j) != 0)
            {
                ++j;
            }
        }
        if (*txt2 != 0)
        {
            src = txt2;
            while (true)
            {
                // Positions past limit - 1 are skipped but still counted, so j keeps growing to
                // the full combined length.
                if (j < limit)
                {
                    *(sbyte*)((nint)txt + j) = *src;
                }
                j = (ushort)(j + 1);
                count = (ushort)(count + 1);
                src = (sbyte*)((nint)txt2 + count);
                if (*src == 0)
                {
                    break;
                }
            }
        }
        // Example with limit 8, txt "abc" and txt2 "defgh": limit becomes 7, and d to g land at 3
        // to 6. The h is counted but not stored, so j ends at 8. The nul goes at 7, leaving
        // "abcdefg" and returning 8.
        ushort end;
        if (j >= limit)
        {
            end = limit;
        }
        else
        {
            end = j;
        }
        *(sbyte*)((nint)txt + end) = 0;
        return j;
    }

    internal static unsafe short FsComp(sbyte* txt1, sbyte* txt2)
    {
        return FsComp2(txt1, txt2, 0);
    }

    /// <summary>
    /// Mask 32 folds only ASCII a to z to upper case before comparing, and every other byte
    /// compares as it is, so "a" orders below "_" here but above it in FsComp.
    /// </summary>
    internal static unsafe short FsCompi(sbyte* txt1, sbyte* txt2)
    {
        return FsComp2(txt1, txt2, 32);
    }

    /// <summary>
    /// Compares byte by byte as unsigned values after FsMaskCase and returns -1, 0 or 1. The first
    /// differing byte decides, and a string that is a prefix of the other orders first because its
    /// nul is lower. Example with mask 32: "abc" against "ABD" matches on A and B, then C below D
    /// gives -1.
    /// </summary>
    internal static unsafe short FsComp2(sbyte* txt1, sbyte* txt2, byte mask)
    {
        byte t2;
        byte t1 = FsMaskCase(txt1, mask);
        txt1 = (sbyte*)((nint)txt1 + 1);
        t2 = FsMaskCase(txt2, mask);
        txt2 = (sbyte*)((nint)txt2 + 1);
        if (t1 <= t2)
        {
            while (true)
            {
                if (t1 < t2)
                {
                    return -1;
                }
                if (t1 == 0 && t2 == 0)
                {
                    break;
                }
                t1 = FsMaskCase(txt1, mask);
                txt1 = (sbyte*)((nint)txt1 + 1);
                t2 = FsMaskCase(txt2, mask);
                txt2 = (sbyte*)((nint)txt2 + 1);
                if (t1 > t2)
                {
                    return 1;
                }
            }
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Compares like FsComp2 but skips bytes 1 to 32 in either string, so "A B" and "ab" compare
    /// equal when ignoreCase is non-zero. The bytes are compared as signed values, so bytes 128 to
    /// 255 order below ASCII here and are never skipped.
    /// </summary>
    internal static unsafe short FsCompW(ushort ignoreCase, sbyte* txt1, sbyte* txt2)
    {
        byte mask;
        if (ignoreCase == 0)
        {
            mask = 0;
        }
        else
        {
            mask = 32;
        }
        sbyte t2, t1;
        while (true)
        {
            t1 = (sbyte)FsMaskCase(txt1, mask);
            txt1 = (sbyte*)((nint)txt1 + 1);
            // Skipping a byte of txt1 re-enters the loop before txt2 is read, so each string
            // advances past its own blanks independently.
            if (t1 > 0)
            {
                if (FsVisable(t1) == 0)
                {
                    continue;
                }
            }
            do
            {
                t2 = (sbyte)FsMaskCase(txt2, mask);
                txt2 = (sbyte*)((nint)txt2 + 1);
            }
            while (t2 > 0 && FsVisable(t2) == 0);
            if (t1 > t2)
            {
                return 1;
            }
            if (t1 >= t2)
            {
                if (t1 != 0 || t2 != 0)
                {
                    continue;
                }
                return 0;
            }
            break;
        }
        return -1;
    }

    /// <summary>
    /// Copies at most limit - 1 characters, as measured by FsLen, and always writes the nul after
    /// them, so txtT needs room for len + 1 bytes. With limit 4, "hello" stores "hel" and returns
    /// 3.
    /// </summary>
    internal static unsafe ushort FsCopy(sbyte* txtT, sbyte* txtS, ushort limit)
    {
        ushort i;
        ushort len = FsLen(txtS, limit);
        i = 0;
        if (0 < len)
        {
            while (true)
            {
                *(sbyte*)((nint)txtT + i) = *((sbyte*)txtS + i);
                i = (ushort)(i + 1);
                if (i >= len)
                {
                    break;
                }
            }
        }
        *(sbyte*)((nint)txtT + len) = 0;
        return len;
    }

    /// <summary>
    /// Counts leading bytes 1 to 32, then slides the rest of the string, nul included, left by that
    /// count: "  ab" becomes "ab", and a string made only of such bytes becomes empty. Bytes 128 to
    /// 255 stop the scan because the test is on the unsigned value.
    /// </summary>
    internal static unsafe void FsDelLead(sbyte* txt, ushort limit)
    {
        sbyte* p;
        ushort count = 0;
        p = txt;
        sbyte ch = *txt;
        if (ch != 0)
        {
            while ((byte)ch <= 32)
            {
                count = (ushort)(count + 1);
                p = (sbyte*)((nint)p + 1);
                ch = *p;
                if (ch == 0)
                {
                    break;
                }
            }
            if (count != 0)
            {
                p = txt;
                do
                {
                    ch = *((sbyte*)((nint)p + count));
                    *p = ch;
                    p = (sbyte*)((nint)p + 1);
                }
                while (ch != 0);
            }
        }
    }

    /// <summary>
    /// Returns the index of the first ch within the first FsLen(txt, limit) characters. It returns
    /// limit when ch is absent, when the text is empty, or when ch is 0, since the nul lies outside
    /// the searched range.
    /// </summary>
    internal static unsafe ushort FsFindCh(sbyte ch, sbyte* txt, ushort limit)
    {
        ushort i;
        ushort len = FsLen(txt, limit);
        i = 0;
        if (0 < len)
        {
            while (*(sbyte*)((nint)txt + i) != ch)
            {
                i = (ushort)(i + 1);
                if (i >= len)
                {
                    return limit;
                }
            }
            return i;
        }
        return limit;
    }

    /// <summary>
    /// Slides a window of the search length along inText. For each window it writes a nul at the
    /// window's end, compares the window with searchStr using FsCompi or FsComp, then puts the
    /// saved byte back, so inText must be writable and is briefly altered. Example: "cd" in "abcde"
    /// tries "ab", "bc", then "cd" and returns 2.
    /// </summary>
    internal static unsafe ushort FsFindStr(ushort ignoreCase, sbyte* searchStr, sbyte* inText, ushort limit)
    {
        ushort j;
        ushort lenSearch = FsLen(searchStr, limit);
        sbyte* p;
        short comp;
        ushort lenText = FsLen(inText, limit);
        if (lenSearch <= lenText)
        {
            j = 0;
            while (true)
            {
                p = (sbyte*)((nint)inText + lenSearch);
                ushort prevLen;
                sbyte saved = *p;
                *p = 0;
                if (ignoreCase != 0)
                {
                    comp = FsCompi(searchStr, (sbyte*)((nint)inText + j));
                }
                else
                {
                    comp = FsComp(searchStr, (sbyte*)((nint)inText + j));
                }
                *p = saved;
                if (comp == 0)
                {
                    break;
                }
                j = (ushort)(j + 1);
                prevLen = lenSearch;
                lenSearch = (ushort)(lenSearch + 1);

                // Stops with limit once the window's end has reached lenText without a match; a
                // search string longer than inText never enters the loop.
                if (prevLen >= lenText)
                {
                    return limit;
                }
            }
            return j;
        }
        return limit;
    }

    /// <summary>
    /// Scans from the position FsLen returns down to 0, so the first byte tested is the nul or the
    /// byte at the length cap. Searching "a.b.c" for '.' gives 3, and a miss gives limit.
    /// </summary>
    internal static unsafe ushort FsFindChRev(sbyte ch, sbyte* txt, ushort limit)
    {
        ushort i = FsLen(txt, limit);
        ushort prev;
        do
        {
            if (*(sbyte*)((nint)txt + i) == ch)
            {
                return i;
            }
            prev = i;
            i = (ushort)(i - 1);
        }
        while (prev != 0);
        return limit;
    }

    /// <summary>
    /// Counts characters before the nul but stops at limit - 1, so FsLen("hello", 4) is 3. A limit
    /// of 1 gives 0, and a limit of 0 wraps to a cap of 65535.
    /// </summary>
    internal static unsafe ushort FsLen(sbyte* txt, ushort limit)
    {
        ushort i = 0;
        limit = (ushort)(limit + 0xFFFF);
        if (0 < limit)
        {
            while (*(sbyte*)((nint)txt + i) != 0)
            {
                i = (ushort)(i + 1);
                if (i >= limit)
                {
                    break;
                }
            }
        }
        return i;
    }

    internal static unsafe byte FsMaskCase(sbyte* txt, byte mask)
    {
        int result;

        // Only ASCII lower-case letters are masked, so with mask 32 'a' (97) becomes 'A' (65).
        // Every other byte, digits and upper case included, comes back unchanged, and mask 0
        // changes nothing.
        if (FsCharType(1, *txt) != 0)
        {
            result = (int)((~mask) & *txt);
        }
        else
        {
            result = *txt;
        }
        return (byte)result;
    }

    /// <summary>
    /// Returns the index of the first byte above 32 within the FsLen range, so "  x" gives 2. It
    /// returns limit when the text is empty or has no such byte.
    /// </summary>
    internal static unsafe ushort FsPrn(sbyte* txt, ushort limit)
    {
        ushort i;
        ushort len = FsLen(txt, limit);
        i = 0;
        if (0 < len)
        {
            while (FsVisable(*((sbyte*)((nint)txt + i))) == 0)
            {
                i = (ushort)(i + 1);
                if (i >= len)
                {
                    return limit;
                }
            }
            return i;
        }
        return limit;
    }

    /// <summary>
    /// Cuts trailing bytes 1 to 32 by writing a nul over each and returns the new length: "ab  "
    /// becomes "ab" with 2, and an all-blank string becomes empty with 0.
    /// </summary>
    internal static unsafe ushort FsTrail(sbyte* txt, ushort limit)
    {
        ushort i = FsLen(txt, limit);
        if (i > 0)
        {
            sbyte* p = (sbyte*)((nint)txt + i);
            while (FsVisable(*(sbyte*)((nint)p - 1)) == 0)
            {
                i = (ushort)(i - 1);
                p = (sbyte*)((nint)txt + i);
                *p = 0;
                if (i <= 0)
                {
                    break;
                }
            }
        }
        return i;
    }

    internal static ushort FsVisable(sbyte ch)
    {
        // Any byte above 32 counts as visible, bytes 128 to 255 included; space and control bytes
        // do not.
        return (ushort)((byte)ch > 32 ? 1 : 0);
    }

    internal static ushort FsCharType(ushort charType, sbyte ch)
    {
        // charType is a bit set: 1 tests ASCII a to z, 2 tests A to Z and 4 tests 0 to 9, and a
        // match on any requested class gives 1. Each test shifts the byte so the class start wraps
        // to 0 and compares it with the class width: 'a' is 97 and 97 + 159 is 256, which is 0 as
        // a byte, while 'z' gives 25.
        if ((byte)(ch + 159) <= 25u && (ushort)(charType & 1) != 0 ||
            (byte)(ch + 191) <= 25u && (ushort)(charType & 2) != 0 ||
            (byte)(ch + 208) <= 9u && (ushort)(charType & 4) != 0)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Lower-cases the whole string, then raises the first byte if it is a letter, so "hELLO"
    /// becomes "Hello". Only ASCII letters change.
    /// </summary>
    internal static unsafe void FsCapsCase(sbyte* txt)
    {
        FsLowerCase(txt);
        if (FsCharType(1, *txt) != 0)
        {
            *txt -= 32;
        }
    }

    internal static unsafe void FsLowerCase(sbyte* txt)
    {
        sbyte* p = txt;
        // An empty string is left alone; otherwise each A to Z gains 32, which moves it to a to z.
        if (*txt != 0)
        {
            while (true)
            {
                if (FsCharType(2, *p) != 0)
                {
                    *p += 32;
                }
                p = (sbyte*)((nint)p + 1);
                if (*p == 0)
                {
                    break;
                }
            }
        }
    }

    internal static unsafe void FsUpperCase(sbyte* txt)
    {
        sbyte* p = txt;
        // Mirror of FsLowerCase: an empty string is left alone, and each a to z loses 32.
        if (*txt != 0)
        {
            while (true)
            {
                if (FsCharType(1, *p) != 0)
                {
                    *p -= 32;
                }
                p = (sbyte*)((nint)p + 1);
                if (*p == 0)
                {
                    break;
                }
            }
        }
    }

    internal static unsafe ushort FsSprintShort(sbyte* rText, ushort mLim, int mZeroPad, ushort sVal)
    {
        // Widens sVal and hands it to FsSprintLong with the same buffer, limit and padding
        // arguments.
        return FsSprintLong(rText, mLim, mZeroPad, sVal);
    }

    internal static unsafe ushort FsSprintShortHex(sbyte* rText, ushort mLim, ushort mZeroPad, ushort mPrefix, ushort sVal)
    {
        return FsSprintLongHex(rText, mLim, mZeroPad, mPrefix, sVal);
    }

    /// <summary>
    /// Overwrites the first ch in txt with the digit for sVal, so "v#" with '#' and 7 becomes "v7".
    /// Only values 0 to 9 produce a digit, and nothing changes when ch is absent.
    /// </summary>
    internal static unsafe void FsTextNumber(sbyte ch, ushort sVal, sbyte* txt, ushort limit)
    {
        ushort i = FsFindCh(ch, txt, limit);
        if (i < limit)
        {
            *(sbyte*)((nint)txt + i) = (sbyte)((sbyte)sVal + 48);
        }
    }

    internal static unsafe ushort FsCompAlNumCopy(ushort p, sbyte* numText, sbyte* sText)
    {
        // Stores one byte at position p and returns p + 1 while p is below 127. From 127 on, the
        // byte is dropped and p comes back unchanged, so at most positions 0 to 126 are ever
        // written.
        if (p < 127)
        {
            *(sbyte*)((nint)numText + p) = *sText;
            p = (ushort)(p + 1);
        }
        return p;
    }

    internal static void warning_ok_chk(ushort mOK)
    {
        // The warning is shown only when exit_code is 1 and warning_condition() returns 0.
        if (exit_code == 1 && warning_condition() == 0)
        {
            warning_message(mOK);
        }
    }

    internal static unsafe void f_nfg(_iobuf* Fp)
    {
        // Closes Fp before raising fatal error 5.
        fclose(Fp);
        fatal_error(5, -1);
    }

    internal static unsafe int _matherr(_exception* Except)
    {
        // Passes the int stored 4 bytes into the exception record to ExitEngModule, then returns
        // 0.
        ExitEngModule(*(int*)((nint)Except + 4));
        return 0;
    }

    /// <summary>
    /// Stores the ratio as a percentage, rounded up when amStressRatio is set and down otherwise.
    /// For example, 0.8312 becomes 84 rounded up or 83 rounded down. A percentage within the
    /// tolerance of CompareReal (1e-07) of a whole number is that number.
    /// </summary>
    internal static void E2kOutputRatio(ushort amStressRatio, ushort ePtr, double mRatio)
    {
        mRatio *= 100.0;
        double rounded;
        if (amStressRatio != 0)
        {
            rounded = ceil(mRatio - 1e-07);
        }
        else
        {
            rounded = floor(mRatio + 1e-07);
        }
        E2kSetEngReal(ePtr, rounded);
    }

    /// <summary>
    /// Warns when CompareReal(mRatio, RelOps.GT, 1.0) reports a hit. The output is updated, and mRatio
    /// returned, only when mRatio passes the same test against prevRatio. This lets a running value
    /// be passed back in across several calls.
    /// </summary>
    internal static double E2kOutputRatioCheck(ushort amStressRatio, ushort pW1, ushort pW2, ushort pAct, ushort pAll, ushort pRat, double mRatio, double prevRatio)
    {
        if (CompareReal(mRatio, RelOps.GT, 1.0) != 0)
        {
            WarnAndBlink(pW1, pW2, pAct, pAll, pRat, -1);
        }
        // Example: prevRatio 0.9 and mRatio 1.05 trigger the warning, write 105 when amStressRatio
        // is set, and return 1.05. A later call with 0.95 and that 1.05 neither warns nor writes,
        // and returns 1.05.
        if (CompareReal(mRatio, RelOps.GT, prevRatio) != 0)
        {
            E2kOutputRatio(amStressRatio, pRat, mRatio);
            return mRatio;
        }
        return prevRatio;
    }

    internal static ushort E2kSetEngRealPlus(ushort ptr, ushort col, double rVal)
    {
        ptr = E2kPtrOffset1(ptr, col);
        // A resolved pointer of 0 means there is no slot: nothing is written and 0 is returned for
        // the caller to test. The Plus2 and Plus3 variants follow the same rule with more index
        // arguments.
        if (ptr != 0)
        {
            E2kSetEngReal(ptr, rVal);
        }
        return ptr;
    }

    internal static ushort E2kSetEngRealPlus2(ushort ptr, ushort page, ushort col, ushort colQty, double rVal)
    {
        ptr = E2kPtrOffset2(ptr, page, col, colQty);
        if (ptr != 0)
        {
            E2kSetEngReal(ptr, rVal);
        }
        return ptr;
    }

    internal static ushort E2kSetEngRealPlus3(ushort ptr, ushort blok, ushort page, ushort pageQty, ushort col, ushort colQty, double rVal)
    {
        ptr = E2kPtrOffset3(ptr, blok, page, pageQty, col, colQty);
        if (ptr != 0)
        {
            E2kSetEngReal(ptr, rVal);
        }
        return ptr;
    }

    internal static void E2kSetErrMsg(ushort maxReqd, ushort ptr, double rVal)
    {
        double current = E2kGetEngReal(ptr);
        // maxReqd 1 keeps the largest value seen. maxReqd 0 keeps the smallest, treating a current
        // 0 as unset, and any other maxReqd writes nothing. With maxReqd 0, a current 0 and rVal 5
        // stores 5, a later 3 replaces it, and a later 4 does not.
        if ((maxReqd == 1 && CompareReal(rVal, RelOps.GT, current) != 0) ||
            (maxReqd == 0 && (CompareReal(current, RelOps.EQ, 0.0) != 0 || CompareReal(rVal, RelOps.LT, current) != 0)))
        {
            E2kSetEngReal(ptr, rVal);
        }
    }

    internal static double E2kGetEngRealPlus(ushort ptr, ushort col)
    {
        return E2kGetEngReal(E2kPtrOffset1(ptr, col));
    }
}
