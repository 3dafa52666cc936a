using System;

internal partial class Module1
{
    internal unsafe static void F23GeometryCylLocPtrs(F23DGeometryShell* cylS, F23DGeometryShell* cylT)
    {
        ushort i = 0;
        do
        {
            int index = i * 2 + 8;
            *(ushort*)((byte*)cylT + index) = *(ushort*)((byte*)cylS + index);
            i = (ushort)(i + 1);
        }
        while (i < 2);
    }

    /// <summary>
    /// Copies the four handles at offsets 4 to 10, which are the ones E2kSetRingDiaThk reads.
    /// </summary>
    internal unsafe static void F23GeometryPadPtrs(F23DGeometryAnnulus* padS, F23DGeometryAnnulus* padT)
    {
        ushort i = 0;
        do
        {
            int index = i * 2 + 4;
            *(ushort*)((byte*)padT + index) = *(ushort*)((byte*)padS + index);
            i = (ushort)(i + 1);
        }
        while (i < 2);
        *(ushort*)((byte*)padT + 8) = *(ushort*)((byte*)padS + 8);
        *(ushort*)((byte*)padT + 10) = *(ushort*)((byte*)padS + 10);
    }

    /// <summary>
    /// Code 0 means no error, and any code without a case raises 966. Every fatal_error argument
    /// list in this file ends with -1.
    /// </summary>
    internal unsafe static void E2kTrapShellErrors(ushort ret, F23DGeometryShell* cyl)
    {
        switch (ret)
        {
            case 0:
                break;
            case 2:
                fatal_error(2038, -1);
                break;
            case 3:
                // A nonzero flag at offset 96 selects the longer 413 report, which carries four
                // more handles.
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

    /// <summary>
    /// Codes 3, 5 and 18 are reported through the shell embedded at offset 40 of the head.
    /// </summary>
    internal unsafe static void E2kTrapHeadErrors(ushort ret, F23DGeometryHead* mHead)
    {
        switch (ret)
        {
            case 0:
                break;
            case 2:
                fatal_error(2038, -1);
                break;
            case 3:
            case 5:
            case 18:
                E2kTrapShellErrors(ret, (F23DGeometryShell*)((byte*)mHead + 40));
                break;
            case 8:
                fatal_error(1292, *(ushort*)((byte*)mHead + 186), -1);
                break;
            case 9:
                fatal_error(1292, *(ushort*)((byte*)mHead + 184), -1);
                break;
            case 10:
                // The first field of the embedded shell chooses the message: 100 when it is 2, 99
                // otherwise.
                if (*(ushort*)((byte*)mHead + 40) == 2)
                {
                    fatal_error(100, *(ushort*)((byte*)mHead + 6), *(ushort*)((byte*)mHead + 4), -1);
                }
                else
                {
                    fatal_error(99, *(ushort*)((byte*)mHead + 6), *(ushort*)((byte*)mHead + 4), -1);
                }
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }

    internal unsafe static void E2kTrapDiskErrors(ushort ret, F23DGeometryAnnulus* mDisk)
    {
        switch (ret)
        {
            case 0:
                break;
            case 24:
                if (*(ushort*)((byte*)mDisk + 72) != 0)
                {
                    fatal_error(413, *(ushort*)((byte*)mDisk + 8), *(ushort*)((byte*)mDisk + 82), *(ushort*)((byte*)mDisk + 80), *(ushort*)((byte*)mDisk + 76), *(ushort*)((byte*)mDisk + 78), -1);
                }
                else
                {
                    fatal_error(27, *(ushort*)((byte*)mDisk + 8), -1);
                }
                break;
            // Code 18 issues its own 1292 report first, then shares the code 25 handling.
            case 18:
            case 25:
                if (ret == 18)
                {
                    fatal_error(1292, *(ushort*)((byte*)mDisk + 8), *(ushort*)((byte*)mDisk + 76), *(ushort*)((byte*)mDisk + 78), -1);
                }
                if (*(ushort*)((byte*)mDisk + 72) != 0)
                {
                    fatal_error(413, *(ushort*)((byte*)mDisk + 4), *(ushort*)((byte*)mDisk + 6), *(ushort*)((byte*)mDisk + 10), *(ushort*)((byte*)mDisk + 82), *(ushort*)((byte*)mDisk + 80), *(ushort*)((byte*)mDisk + 76), *(ushort*)((byte*)mDisk + 78), -1);
                }
                else
                {
                    fatal_error(1292, *(ushort*)((byte*)mDisk + 4), *(ushort*)((byte*)mDisk + 6), *(ushort*)((byte*)mDisk + 10), -1);
                }
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }

    internal unsafe static void E2kTrapConeErrors(ushort ret, F23DGeometryCone* mCone)
    {
        switch (ret)
        {
            case 0:
                break;
            case 3:
                if (*(ushort*)((byte*)mCone + 392) != 0)
                {
                    fatal_error(413, *(ushort*)((byte*)mCone + 112), *(ushort*)((byte*)mCone + 512), *(ushort*)((byte*)mCone + 312), *(ushort*)((byte*)mCone + 402), *(ushort*)((byte*)mCone + 400), *(ushort*)((byte*)mCone + 396), *(ushort*)((byte*)mCone + 398), -1);
                }
                else
                {
                    fatal_error(27, *(ushort*)((byte*)mCone + 112), *(ushort*)((byte*)mCone + 512), *(ushort*)((byte*)mCone + 312), -1);
                }
                break;
            case 4:
                fatal_error(886, *(ushort*)((byte*)mCone + 112), *(ushort*)((byte*)mCone + 512), *(ushort*)((byte*)mCone + 312), -1);
                break;
            case 5:
                fatal_error(27, *(ushort*)((byte*)mCone + 108), *(ushort*)((byte*)mCone + 110), *(ushort*)((byte*)mCone + 508), *(ushort*)((byte*)mCone + 510), -1);
                break;
            case 8:
                fatal_error(130, *(ushort*)((byte*)mCone + 928), -1);
                break;
            case 9:
                fatal_error(120, *(ushort*)((byte*)mCone + 962), -1);
                break;
            case 11:
                fatal_error(1292, *(ushort*)((byte*)mCone + 248), -1);
                break;
            case 14:
                fatal_error(1292, *(ushort*)((byte*)mCone + 104), *(ushort*)((byte*)mCone + 506), -1);
                break;
            case 18:
                fatal_error(1292, *(ushort*)((byte*)mCone + 112), *(ushort*)((byte*)mCone + 512), *(ushort*)((byte*)mCone + 312), *(ushort*)((byte*)mCone + 396), *(ushort*)((byte*)mCone + 398), -1);
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }

    /// <summary>
    /// Maps the handles at offsets 12, 14 and 16 to the doubles at 24, 32 and 40. E2kUpdateDiaThk
    /// writes back with the same mapping, so the two must change together.
    /// </summary>
    internal unsafe static void E2kSetDiaThk(F23DGeometryShell* cyl)
    {
        ushort i = 0;
        do
        {
            *(double*)((byte*)cyl + i * 8 + 24) = E2kGetEngReal(*(ushort*)((byte*)cyl + i * 2 + 12));
            i = (ushort)(i + 1);
        }
        while (i < 2);
        *(double*)((byte*)cyl + 40) = E2kGetEngReal(*(ushort*)((byte*)cyl + 16));
    }

    /// <summary>
    /// The handles at offsets 8 and 10 go to the doubles at 48 and 56; F23GeometryCylLocPtrs copies
    /// these same two handles.
    /// </summary>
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

    internal unsafe static void E2kUpdateDiaThk(F23DGeometryShell* cyl)
    {
        E2kSetEngReal(*(ushort*)((byte*)cyl + 12), *(double*)((byte*)cyl + 24));
        E2kSetEngReal(*(ushort*)((byte*)cyl + 14), *(double*)((byte*)cyl + 32));
        E2kSetEngReal(*(ushort*)((byte*)cyl + 16), *(double*)((byte*)cyl + 40));
    }


    /// <summary>
    /// The handles at offsets 4 to 10 fill the doubles at 16 to 40 in order.
    /// </summary>
    internal unsafe static void E2kGetReducts2(F23DGeometryTolCor* red)
    {
        *(double*)((byte*)red + 16) = E2kGetEngReal(*(ushort*)((byte*)red + 4));
        *(double*)((byte*)red + 24) = E2kGetEngReal(*(ushort*)((byte*)red + 6));
        *(double*)((byte*)red + 32) = E2kGetEngReal(*(ushort*)((byte*)red + 8));
        *(double*)((byte*)red + 40) = E2kGetEngReal(*(ushort*)((byte*)red + 10));
    }

    /// <summary>
    /// The handles at 4 and 6 go to the doubles at 16 and 24, but the last pair is crossed: 8 goes
    /// to 40 and 10 goes to 32.
    /// </summary>
    internal unsafe static void E2kSetRingDiaThk(F23DGeometryAnnulus* mRing)
    {
        ushort i = 0;
        do
        {
            int num = i + 2;
            *(double*)((byte*)mRing + num * 8) = E2kGetEngReal(*(ushort*)((byte*)mRing + num * 2));
            i = (ushort)(i + 1);
        }
        while (i < 2);
        *(double*)((byte*)mRing + 40) = E2kGetEngReal(*(ushort*)((byte*)mRing + 8));
        *(double*)((byte*)mRing + 32) = E2kGetEngReal(*(ushort*)((byte*)mRing + 10));
    }

    /// <summary>
    /// Returns CylImod divided by half the value at offset 24, which E2kSetDiaThk fills from the
    /// handle at offset 12. A zero there gives infinity or NaN, not an exception.
    /// </summary>
    internal unsafe static double CylZmod(F23DGeometryShell* cyl)
    {
        double num = CylImod(cyl);
        double num2 = *(double*)((UIntPtr*)((long)cyl + 24L)) * 0.5;
        return num / num2;
    }

    /// <summary>
    /// A zero return from EngPageSetOutColQty is treated as failure.
    /// </summary>
    internal unsafe static void E2kSetOutputPgColQty(ushort colQty, ushort pIndx, EngPageData* ePg)
    {
        if (EngPageSetOutColQty(colQty, pIndx, ePg) == 0)
        {
            fatal_error(1196, -1);
        }
    }

    /// <summary>
    /// Clears the 80-byte block, then stores the action, both operands and the log10 of each
    /// nonzero magnitude. A zero operand keeps the log of 0 left by the memset, so it always passes
    /// the decade check.
    /// </summary>
    internal unsafe static ushort F2kMathsOk(uint action, double val1, double val2, F2kMathsData* m)
    {
        memset((void*)m, 0, 80u);
        f2kmathcnt = (ushort)(f2kmathcnt + 1);
        *(int*)m = (int)action;
        *(double*)((byte*)m + 8) = val1;
        *(double*)((byte*)m + 16) = val2;
        if (val1 != 0.0)
        {
            *(double*)((byte*)m + 32) = log10(fabs(val1));
        }
        if (val2 != 0.0)
        {
            *(double*)((byte*)m + 40) = log10(fabs(val2));
        }
        // Both operands must stay below 36 decades. Example: 1e35 has log 35 and passes, while
        // 1e36 has log 36 and fails. RealValidInput's 9.9e35 limit (log about 35.996) keeps every
        // accepted input inside this check.
        if (fabs(*(double*)((byte*)m + 32)) < 36.0 && fabs(*(double*)((byte*)m + 40)) < 36.0)
        {
            switch ((uint)*(int*)m)
            {
                case 1U:
                    return F2kMathOpMulti(m);
                case 2U:
                    return F2kMathOpDivide(m);
                // Squaring reuses the multiply path. The first operand and its log are copied into
                // the second slot, so the decade check covers the product.
                case 4U:
                    *(double*)((byte*)m + 16) = *(double*)((byte*)m + 8);
                    *(double*)((byte*)m + 40) = *(double*)((byte*)m + 32);
                    return F2kMathOpMulti(m);
                case 8U:
                    return F2kMathOpSqrt(m);
                case 16U:
                case 32U:
                case 64U:
                    return F2kMathOpSinCosTan(m);
                case 128U:
                case 256U:
                    return F2kMathOpLog(m);
                case 512U:
                    return F2kMathOpArcTan(m);
                case 1024U:
                    return F2kMathOpArcTan2(m);
                case 2048U:
                case 4096U:
                    return F2kMathOpArcSinCos(m);
                case 8192U:
                    return F2kMathOpExp(m);
                case 16384U:
                    return F2kMathOpPow(m);
                default:
                    return F2kMathOpFail(m);
            }
        }
        return F2kMathOpFail(m);
    }

    /// <summary>
    /// With a zero base, 0^0 and 0^negative fail and 0^positive gives 0. A negative base needs a
    /// whole-number exponent. A nonzero base with a zero exponent gives 1.
    /// </summary>
    internal unsafe static ushort F2kMathOpPow(F2kMathsData* m)
    {
        double num = fabs(*(double*)((byte*)m + 8));
        double num2 = fabs(*(double*)((byte*)m + 16));
        if (num == 0.0)
        {
            if (num2 == 0.0)
            {
                return F2kMathOpFail(m);
            }
            if (*(double*)((byte*)m + 16) <= 0.0)
            {
                return F2kMathOpFail(m);
            }
            *(double*)((byte*)m + 24) = 0.0;
            return 1;
        }
        if (num2 != 0.0)
        {
            if (!(*(double*)((byte*)m + 8) > 0.0) && Math.Floor(num2) != num2)
            {
                return F2kMathOpFail(m);
            }
            // The result's decade is log10|base| times |exponent|, so negative exponents are
            // bounded the same way as positive ones. Example: 2^100 gives about 30.1 and is
            // computed, while 10^-40 gives 40 and fails.
            double val = *(double*)((byte*)m + 32) * num2;
            if (fabs(val) < 36.0)
            {
                *(double*)((byte*)m + 24) = Math.Pow(*(double*)((byte*)m + 8), *(double*)((byte*)m + 16));
                return 1;
            }
            return F2kMathOpFail(m);
        }
        *(double*)((byte*)m + 24) = 1.0;
        return 1;
    }

    internal unsafe static ushort F2kMathOpExp(F2kMathsData* m)
    {
        // The limit of 80 keeps e^x below about 5.5e34, inside the 1e36 range the other operations
        // allow.
        if (fabs(*(double*)((byte*)m + 8)) < 80.0)
        {
            *(double*)((byte*)m + 24) = Math.Exp(*(double*)((byte*)m + 8));
            return 1;
        }
        return F2kMathOpFail(m);
    }

    internal unsafe static ushort F2kMathOpLog(F2kMathsData* m)
    {
        double num = *(double*)((byte*)m + 8);
        if (num > 0.0)
        {
            switch ((uint)*(int*)m)
            {
                case 128U:
                    *(double*)((byte*)m + 24) = Math.Log(num);
                    return 1;
                case 256U:
                    *(double*)((byte*)m + 24) = log10(num);
                    return 1;
                default:
                    return F2kMathOpFail(m);
            }
        }
        return F2kMathOpFail(m);
    }

    internal unsafe static ushort F2kMathOpArcTan2(F2kMathsData* m)
    {
        *(double*)((byte*)m + 24) = Math.Atan2(*(double*)((byte*)m + 8), *(double*)((byte*)m + 16));
        return 1;
    }

    internal unsafe static ushort F2kMathOpArcTan(F2kMathsData* m)
    {
        double num = *(double*)((byte*)m + 8);
        if (num != 0.0)
        {
            *(double*)((byte*)m + 24) = Math.Atan(num);
        }
        else
        {
            *(double*)((byte*)m + 24) = 0.0;
        }
        return 1;
    }

    internal unsafe static ushort F2kMathOpArcSinCos(F2kMathsData* m)
    {
        if (fabs(*(double*)((byte*)m + 8)) <= 1.0)
        {
            switch ((uint)*(int*)m)
            {
                case 2048U:
                    *(double*)((byte*)m + 24) = Math.Asin(*(double*)((byte*)m + 8));
                    return 1;
                case 4096U:
                    *(double*)((byte*)m + 24) = Math.Acos(*(double*)((byte*)m + 8));
                    return 1;
                default:
                    return F2kMathOpFail(m);
            }
        }
        return F2kMathOpFail(m);
    }

    internal unsafe static ushort F2kMathOpSinCosTan(F2kMathsData* m)
    {
        // Arguments larger than 1e6 in magnitude are refused rather than reduced.
        if (fabs(*(double*)((byte*)m + 8)) <= 1E+06)
        {
            switch ((uint)*(int*)m)
            {
                case 16U:
                    *(double*)((byte*)m + 24) = Math.Sin(*(double*)((byte*)m + 8));
                    return 1;
                case 32U:
                    *(double*)((byte*)m + 24) = Math.Cos(*(double*)((byte*)m + 8));
                    return 1;
                case 64U:
                    *(double*)((byte*)m + 24) = Math.Tan(*(double*)((byte*)m + 8));
                    return 1;
                default:
                    return F2kMathOpFail(m);
            }
        }
        return F2kMathOpFail(m);
    }

    internal unsafe static ushort F2kMathOpSqrt(F2kMathsData* m)
    {
        double num = *(double*)((byte*)m + 8);
        if (num >= 0.0)
        {
            *(double*)((byte*)m + 24) = Math.Sqrt(num);
            return 1;
        }
        return F2kMathOpFail(m);
    }

    /// <summary>
    /// Unlike multiply, both very large and very small quotients fail here: 1e20 / 1e-20 differs by
    /// 40 decades and fails. A zero divisor sets the action code to 0 before failing. A zero
    /// dividend returns 0 without the decade test.
    /// </summary>
    internal unsafe static ushort F2kMathOpDivide(F2kMathsData* m)
    {
        if (*(double*)((byte*)m + 16) == 0.0)
        {
            *(int*)m = 0;
        }
        else
        {
            if (*(double*)((byte*)m + 8) == 0.0)
            {
                *(double*)((byte*)m + 24) = 0.0;
                return 1;
            }
            double val = *(double*)((byte*)m + 32) - *(double*)((byte*)m + 40);
            if (fabs(val) < 36.0)
            {
                *(double*)((byte*)m + 24) = *(double*)((byte*)m + 8) / *(double*)((byte*)m + 16);
                return 1;
            }
        }
        return F2kMathOpFail(m);
    }

    /// <summary>
    /// The product's decade is the sum of the operand decades. A sum of 36 or more fails. A sum of
    /// -36 or less leaves the result at 0 and still reports success. Example: 1e-20 * 1e-20 gives
    /// -40 and a result of 0, while 1e20 * 1e20 gives 40 and fails.
    /// </summary>
    internal unsafe static ushort F2kMathOpMulti(F2kMathsData* m)
    {
        *(double*)((byte*)m + 24) = 0.0;
        if (*(double*)((byte*)m + 8) != 0.0 && *(double*)((byte*)m + 16) != 0.0)
        {
            double val = *(double*)((byte*)m + 40) + *(double*)((byte*)m + 32);
            if (fabs(val) < 36.0)
            {
                *(double*)((byte*)m + 24) = *(double*)((byte*)m + 16) * *(double*)((byte*)m + 8);
            }
            else if (val > 0.0)
            {
                return F2kMathOpFail(m);
            }
        }
        return 1;
    }

    /// <summary>
    /// Returns 0 only when one value is above zero and the other below. A value within 1e-07 of
    /// zero counts as matching either sign.
    /// </summary>
    internal static ushort F2KMathSameSign(double rVal1, double rVal2)
    {
        ushort num = RawCompare(rVal1, 0.0);
        ushort num2 = RawCompare(rVal2, 0.0);
        ushort result;
        if (num != num2 && num != 1 && num2 != 1)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// goodCompare is a mask of RawCompare flags: 3 means greater-or-equal, 5 less-or-equal, 6
    /// not-equal. Example: CompareReal(1.00000005, 1, 1.0) returns 1.
    /// </summary>
    internal static ushort CompareReal(double rVal1, ushort goodCompare, double rVal2)
    {
        uint num = RawCompare(rVal1, rVal2);
        ushort result;
        if ((num & (uint)goodCompare) != 0U)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns bit flags that callers can OR into a test mask: 1 when the values lie within 1e-07
    /// of each other, 2 when rVal1 is larger, 4 when it is smaller. The tolerance is absolute, so
    /// any two values below about 1e-07 read as equal.
    /// </summary>
    internal static ushort RawCompare(double rVal1, double rVal2)
    {
        ushort num = 1;
        if (fabs(rVal1 - rVal2) > 1e-07)
        {
            int num2;
            if (rVal1 > rVal2)
            {
                num2 = 2;
            }
            else
            {
                num2 = 4;
            }
            num = (ushort)num2;
        }
        return num;
    }

    /// <summary>
    /// Magnitudes up to and including 9.9e35 are accepted.
    /// </summary>
    internal static unsafe ushort RealValidInput(double rVal)
    {
        if (fabs(rVal) > 9.9E+35)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// A value is even when half of it equals its floor within 1e-07. Example: 4 gives 2 against 2
    /// and returns 1, 3 gives 1.5 against 1 and returns 0, and 4.1 also returns 0.
    /// </summary>
    internal static ushort RealEven(double rVal)
    {
        double num = rVal * 0.5;
        double num2 = Math.Floor(num);
        return CompareReal(num, 1, num2);
    }

    /// <summary>
    /// The limits may come in either order: rVal is inside when it stands to both limits in the
    /// same direction as lim1 stands to lim2. Example: (0, 5, 10) and (10, 5, 0) both give 1. When
    /// the limits coincide the result is 0, unless canEqualLimits is 1 and rVal equals one of them
    /// within 1e-07.
    /// </summary>
    internal static ushort RealInRange(ushort canEqualLimits, double lim1, double rVal, double lim2)
    {
        ushort num = RawCompare(lim1, lim2);
        ushort num2 = RawCompare(lim1, rVal);
        ushort num3 = RawCompare(rVal, lim2);
        if (canEqualLimits == 1 && (num2 == 1 || num3 == 1))
        {
            return 1;
        }
        if (num2 != num || num3 != num || num == 1)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Returns val1 only when it exceeds val2 by more than 1e-07, so ties go to val2.
    /// </summary>
    internal static double EngMaxReal(double val1, double val2)
    {
        if (CompareReal(val1, 2, val2) == 0)
        {
            return val2;
        }
        return val1;
    }

    internal static double EngMinReal(double val1, double val2)
    {
        if (CompareReal(val1, 4, val2) == 0)
        {
            return val2;
        }
        return val1;
    }

    internal static double EngMaxAbsReal(double s1, double s2)
    {
        double num = fabs(s1);
        double num2 = fabs(s2);
        return EngMaxReal(num, num2);
    }

    /// <summary>
    /// Exact halves round toward negative infinity: 2.5 gives 2, -2.5 gives -3, and 2.6 gives 3.
    /// </summary>
    internal static double EngNearestInt(double val)
    {
        return Math.Floor(val + 0.499999);
    }

    internal unsafe static void F2kSwapShorts(ushort* sVal1, ushort* sVal2)
    {
        ushort num = *sVal1;
        *sVal1 = *sVal2;
        *sVal2 = num;
    }

    internal unsafe static void F2kSwapDoubles(double* rVal1, double* rVal2)
    {
        double num = *(double*)((UIntPtr*)rVal1);
        *(double*)((UIntPtr*)rVal1) = *(double*)((UIntPtr*)rVal2);
        *(double*)((UIntPtr*)rVal2) = num;
    }

    /// <summary>
    /// The flag at offset 26 is set after the memset, which would otherwise wipe it.
    /// </summary>
    internal unsafe static void D2InitData(StandardPressureAsme2* p)
    {
        memset((void*)p, 0, 1520u);
        *(short*)((byte*)p + 26) = 1;
    }

    /// <summary>
    /// Material data is loaded first, so every geometry routine below sees it. Types 4 and 5 run
    /// Elips2Tori_ASME2 before the torispherical steps that types 6 and 7 run directly.
    /// </summary>
    internal unsafe static void IntP_ASME2_Data(ushort amHot, ushort type, StandardPressureAsme2* p)
    {
        IntP_ASME2_Matl(amHot, p);
        switch (type)
        {
            case 0:
                Cyl_ASME2(p);
                CylCheck_ASME2(p);
                break;
            case 1:
                Cone_ASME2(p);
                ConeCheck_ASME2(p);
                break;
            case 2:
                WarnAndBlinkOpt(*(ushort*)((byte*)p + 20), -1);
                Cone_ASME2(p);
                ConeCheck_ASME2(p);
                break;
            case 3:
                Hemi_ASME2(p);
                HemiCheck_ASME2(p);
                break;
            case 4:
            case 5:
                Elips2Tori_ASME2(p);
                Tori_ASME2(p);
                ToriCheck_ASME2(p);
                CalcDishStress_ASME2(p);
                break;
            case 6:
            case 7:
                Tori_ASME2(p);
                ToriCheck_ASME2(p);
                CalcDishStress_ASME2(p);
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }

    internal unsafe static void CylCheck_ASME2(StandardPressureAsme2* p)
    {
        CheckThk_ASME2(*(int*)((byte*)p + 324), p);
    }

    internal unsafe static void ConeCheck_ASME2(StandardPressureAsme2* p)
    {
        ConeMinLen_ASME2(p);
        CheckThk_ASME2(*(int*)((byte*)p + 320) + 296, p);
    }

    internal unsafe static void HemiCheck_ASME2(StandardPressureAsme2* p)
    {
        CheckThk_ASME2(*(int*)((byte*)p + 332) + 40, p);
    }

    internal unsafe static void D2ExtMinTmaxPCyl2(StandardPressureAsme2* p)
    {
        D2CheckExtPCyl(p);
        D2AllowCylExtP(p);
    }

    internal unsafe static void D2CalcAnnex3D4(StandardPressureAsme2* p)
    {
        fatal_error(966, -1);
    }

    /// <summary>
    /// A value at offset 40 more than 1e-07 below zero forces E to 1.0; otherwise E comes from
    /// offset 104. The magnitude is returned either way, so -0.5 gives E = 1 and returns 0.5.
    /// </summary>
    internal unsafe static double SetP_ASME2_Data(double* E, StandardPressureAsme2* p)
    {
        if (CompareReal(*(double*)((byte*)p + 40), 4, 0.0) != 0)
        {
            *E = 1.0;
        }
        else
        {
            *E = *(double*)((byte*)p + 104);
        }
        return fabs(*(double*)((byte*)p + 40));
    }

    /// <summary>
    /// Returns 1 only when all four values are nonzero.
    /// </summary>
    internal unsafe static ushort Cone_ASME2_JuncDataAvailable(StandardPressureAsme2* p)
    {
        ushort result;
        if (*(int*)((byte*)p + 324) != 0 && *(int*)((byte*)p + 328) != 0 && *(int*)((byte*)p + 340) != 0 && *(int*)((byte*)p + 344) != 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// The six results are zeroed first, so any that the clause routines below leave unset read as
    /// zero. The output handles come from a 38-byte record chosen by the index at offset 1036.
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
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 762), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 360));
        // (index + 20) * 38 equals index * 38 + 760, which is the same record as the neighbouring
        // lines; index 1 gives 798.
        E2kSetEngRealPlus(*(ushort*)((byte*)p + (*(ushort*)((byte*)p + 1036) + 20) * 38), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 368));
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 764), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 488));
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 752), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 464));
        E2kSetEngRealPlus(*(ushort*)((byte*)p + *(ushort*)((byte*)p + 1036) * 38 + 788), *(ushort*)((byte*)p + 30), *(double*)((byte*)p + 472));
    }

    /// <summary>
    /// The class code is the 29th ushort of the record. Codes 1 to 5, or 11, count as low alloy.
    /// </summary>
    internal unsafe static ushort D2LowAlloySteel(matl_data* m)
    {
        ushort num = ((ushort*)m)[28];
        if ((num < 1 || num > 5) && num != 11)
        {
            return 0;
        }
        return 1;
    }

    internal unsafe static ushort D2HighAlloySteel(matl_data* m)
    {
        ushort num = ((ushort*)m)[28];
        if (num != 6 && num != 7 && num != 9)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Code 3 is also counted as low alloy by D2LowAlloySteel.
    /// </summary>
    internal unsafe static ushort D2QuechTempSteel(matl_data* m)
    {
        ushort result;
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

    /// <summary>
    /// For each of the two entries, the stored value is replaced when it is zero or above the
    /// computed value. The output therefore keeps the minimum, with a stored zero treated as unset.
    /// </summary>
    internal unsafe static void OutputMinJointEff(MultiJointEff* j)
    {
        ushort i = 0;
        do
        {
            MultiJointEff* ptr = (MultiJointEff*)((byte*)j + i * 2 + 22);
            double engReal = E2kGetEngReal(*(ushort*)ptr);
            if (CompareReal(engReal, 1, 0.0) != 0 || CompareReal(*(double*)((byte*)j + i * 8 + 48), 4, engReal) != 0)
            {
                E2kSetEngReal(*(ushort*)ptr, *(double*)((byte*)j + i * 8 + 48));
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

    /// <summary>
    /// Both entries receive the same WeldEff_ASME2(0) value.
    /// </summary>
    internal unsafe static void GetJointEffASME2(MultiJointEff* j)
    {
        ushort i = 0;
        double val = WeldEff_ASME2(0);
        do
        {
            *(double*)((byte*)j + i * 8 + 48) = val;
            i = (ushort)(i + 1);
        }
        while (i < 2);
    }

    /// <summary>
    /// 197 is always ORed into the caller's flags. The result is 0.9 times the value at offset 160,
    /// so 200 gives 180.
    /// </summary>
    internal unsafe static double DS_BoltA1(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
    {
        myMatlData(dCase, m, mPtr, xtraAction | 197u, mTemp, nomDia, nomDia);
        return *(double*)((byte*)m + 160) * 0.9;
    }

    /// <summary>
    /// The int arguments are cut to their low 16 bits to form handles. A nonzero test_case gives
    /// 0.9 times the first handle's value.
    /// </summary>
    internal static double DS_ASME1(ushort test_case, int p_re20, int p_fT)
    {
        double num;
        if (test_case != 0)
        {
            num = E2kGetEngRealPos(unchecked((ushort)p_re20)) * 0.9;
        }
        else
        {
            num = E2kGetEngRealPos(unchecked((ushort)p_fT));
        }
        return num;
    }

    /// <summary>
    /// The result is 1.43 times the value at offset 192, so 100 gives 143.
    /// </summary>
    internal unsafe static double DS_BoltA2(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
    {
        myMatlData(dCase, m, mPtr, xtraAction | 197u, mTemp, nomDia, nomDia);
        return *(double*)((byte*)m + 192) * 1.43;
    }

    /// <summary>
    /// count must be at least 1, and the loop runs from the last value down to the first. A value
    /// counts as tension only if it is above the current maximum, which starts at 0. Otherwise it
    /// counts as compression if it is below the current minimum. Example: {50, -80, 30} gives
    /// max_tens 50, max_comp 80 and a return of 80.
    /// </summary>
    internal unsafe static double select_stress(ushort count, double* vals, double* max_tens, double* max_comp)
    {
        *max_comp = 0.0;
        *max_tens = 0.0;
        double* ptr;
        do
        {
            count = unchecked((ushort)(count - 1));
            ptr = (double*)((byte*)vals + count * 8);
            if (CompareReal(*ptr, 2, *max_tens) != 0)
            {
                *max_tens = *ptr;
            }
            else if (CompareReal(*ptr, 4, *max_comp) != 0)
            {
                *max_comp = *ptr;
            }
        }
        while (count != 0);
        // max_comp is returned as a magnitude, so callers never see the sign of the compressive
        // value.
        double num2 = fabs(*max_comp);
        *max_comp = num2;
        return EngMaxReal(*max_tens, num2);
    }

    /// <summary>
    /// When test is nonzero and stress is below 90% of yield, the ratio is above 1; otherwise it is
    /// 1. Example: stress 100 and yield 200 give 180 / 100 = 1.8.
    /// </summary>
    internal static double dead_test_rat(ushort test, double stress, double yield)
    {
        double result = 1.0;
        if (test != 0)
        {
            yield *= 0.9;
            if (CompareReal(stress, 4, yield) != 0)
            {
                result = yield / stress;
            }
        }
        return result;
    }

    /// <summary>
    /// This is the difference between the two free expansions, each measured from room temperature.
    /// Example: room 20, temp_s 120, sigma_s 1.2e-5, temp_t 70, sigma_t 1.6e-5 gives 1.2e-3 -
    /// 0.8e-3 = 4e-4. The value stored for output is scaled by length; the returned value is not.
    /// </summary>
    internal static double calc_exp(ushort i, double sigma_s, double temp_s, double sigma_t, double temp_t, double length)
    {
        double roomTemp = GetRoomTemp(1);
        double num = (temp_s - roomTemp) * sigma_s - (temp_t - roomTemp) * sigma_t;
        E2kSetEngRealPlus(755, i, num * length);
        return num;
    }

    /// <summary>
    /// diff_exp is the unscaled value that calc_exp returns. dia_D1 must differ from es and fac_JKF
    /// must be nonzero, otherwise the double division yields infinity or NaN.
    /// </summary>
    internal static double calc_pe(double diff_exp, double dia_D1, double es, double mod_Es, double factor_J, double fac_JKF)
    {
        return factor_J * 4.0 * mod_Es * es * diff_exp / ((dia_D1 - es) * fac_JKF);
    }
}
