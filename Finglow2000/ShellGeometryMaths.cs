/*
 * Geometry and numeric helpers for shell parts. Nearly every check goes through
 * RawCompare/CompareReal, which treat values within 1e-7 as equal. The geometry routines read and
 * write fields of shell, head, cone and hub blocks through fixed pointer offsets, and return
 * ushort status codes where 0 lets the caller carry on. F23DGeometryHeads runs the cylinder steps
 * (Noid, then CylWtVol) before the head-specific volume and the weld add-on. F2kMathsOk fills a
 * shared F2kMathsData block and dispatches guarded math operations on it. The E2kTrap routines
 * turn nonzero status codes into fatal_error calls.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Maps a status code from disk geometry to a fatal_error call, taking the arguments from fixed
    /// ushort words of the disk block. Every call ends its argument list with -1, so keep -1 last
    /// when adding values.
    /// </summary>
    internal static unsafe void E2kTrapDiskErrors(ushort ret, F23DGeometryAnnulus* mDisk)
    {
        switch (ret)
        {
            case 0:
                {
                    break;
                }

            case 18:
            // Code 18 first raises its own error from words 4, 38 and 39. If fatal_error returns,
            // it then runs the branch shared with 25, so code 18 can yield two calls.
            case 25:
                {
                    if (ret == 18)
                    {
                        fatal_error(1292, *((ushort*)mDisk + 4), *((ushort*)mDisk + 38), *((ushort*)mDisk + 39), -1);
                    }

                    // A nonzero word 36 selects the longer 413 form, which adds words 41, 40, 38
                    // and 39.
                    if (*((ushort*)mDisk + 36) != 0)
                    {
                        fatal_error(413, *((ushort*)mDisk + 2), *((ushort*)mDisk + 3), *((ushort*)mDisk + 5), *((ushort*)mDisk + 41), *((ushort*)mDisk + 40), *((ushort*)mDisk + 38), *((ushort*)mDisk + 39), -1);
                    }
                    else
                    {
                        fatal_error(1292, *((ushort*)mDisk + 2), *((ushort*)mDisk + 3), *((ushort*)mDisk + 5), -1);
                    }

                    break;
                }

            case 24:
                {
                    if (*((ushort*)mDisk + 36) != 0)
                    {
                        fatal_error(413, *((ushort*)mDisk + 4), *((ushort*)mDisk + 41), *((ushort*)mDisk + 40), *((ushort*)mDisk + 38), *((ushort*)mDisk + 39), -1);
                    }
                    else
                    {
                        fatal_error(27, *((ushort*)mDisk + 4), -1);
                    }

                    break;
                }

            // Any code not listed, including ones added elsewhere later, falls to the generic 966
            // error.
            default:
                {
                    fatal_error(966, -1);
                    break;
                }
        }
    }

    /// <summary>
    /// Cone counterpart of E2kTrapDiskErrors. Each handled status code reports its own set of words
    /// from the cone block, 0 reports nothing, and unlisted codes give 966.
    /// </summary>
    internal static unsafe void E2kTrapConeErrors(ushort ret, F23DGeometryCone* mCone)
    {
        switch (ret)
        {
            case 0:
                {
                    break;
                }

            case 3:
                {
                    // Word 196 plays the part that word 36 plays for disks: when it is nonzero,
                    // the 413 form with four extra words is used.
                    if (*((ushort*)mCone + 196) != 0)
                    {
                        fatal_error(413, *((ushort*)mCone + 56), *((ushort*)mCone + 256), *((ushort*)mCone + 156), *((ushort*)mCone + 201), *((ushort*)mCone + 200), *((ushort*)mCone + 198), *((ushort*)mCone + 199), -1);
                    }
                    else
                    {
                        fatal_error(27, *((ushort*)mCone + 56), *((ushort*)mCone + 256), *((ushort*)mCone + 156), -1);
                    }

                    break;
                }

            case 4:
                {
                    fatal_error(886, *((ushort*)mCone + 56), *((ushort*)mCone + 256), *((ushort*)mCone + 156), -1);
                    break;
                }

            case 5:
                {
                    fatal_error(27, *((ushort*)mCone + 54), *((ushort*)mCone + 55), *((ushort*)mCone + 254), *((ushort*)mCone + 255), -1);
                    break;
                }

            case 8:
                {
                    fatal_error(130, *((ushort*)mCone + 464), -1);
                    break;
                }

            case 9:
                {
                    fatal_error(120, *((ushort*)mCone + 481), -1);
                    break;
                }

            case 11:
                {
                    fatal_error(1292, *((ushort*)mCone + 124), -1);
                    break;
                }

            case 14:
                {
                    fatal_error(1292, *((ushort*)mCone + 52), *((ushort*)mCone + 253), -1);
                    break;
                }

            case 18:
                {
                    fatal_error(1292, *((ushort*)mCone + 56), *((ushort*)mCone + 256), *((ushort*)mCone + 156), *((ushort*)mCone + 198), *((ushort*)mCone + 199), -1);
                    break;
                }

            default:
                {
                    fatal_error(966, -1);
                    break;
                }
        }
    }

    /// <summary>
    /// Pushes the three doubles at offsets 3 to 5 of the shell to E2kSetEngReal, each keyed by the
    /// ushort word at offset 6, 7 or 8 in the same order.
    /// </summary>
    internal static unsafe void E2kUpdateDiaThk(F23DGeometryShell* cyl)
    {
        E2kSetEngReal((ushort)*((ushort*)cyl + 6), *((double*)cyl + 3));
        E2kSetEngReal((ushort)*((ushort*)cyl + 7), *((double*)cyl + 4));
        E2kSetEngReal((ushort)*((ushort*)cyl + 8), *((double*)cyl + 5));
    }

    /// <summary>
    /// Runs Noid first. CylWtVol only runs when Noid returns 0, so a failed diameter/thickness
    /// setup never reaches the weight and volume step.
    /// </summary>
    internal static unsafe ushort F23DGeometryCylinder(F23DGeometryData* v, F23DGeometryShell* cyl)
    {
        ushort ret;
        ret = F23DGeometryNoid(v, cyl);
        if (ret == 0)
            ret = F23DGeometryCylWtVol(v, cyl);
        return ret;
    }

    /// <summary>
    /// The cylinder data of a head is embedded starting at double offset 5 of the head block, so
    /// the shell routines work on it in place. Word 0 of the head selects the end shape; an unknown
    /// value returns 1 after the cylinder step has already run.
    /// </summary>
    internal static unsafe ushort F23DGeometryHeads(F23DGeometryData* v, F23DGeometryHead* hd)
    {
        ushort ret;
        ret = F23DGeometryCylinder(v, (F23DGeometryShell*)((double*)hd + 5));
        if (ret == 0)
        {
            // Each shape routine returns early on failure, which skips the add-on adjustment
            // below.
            switch (*((ushort*)hd + 0))
            {
                case 3:
                    {
                        ret = F23DGeometryHemiWtVol(v, hd);
                        if (ret != 0)
                        {
                            return ret;
                        }

                        break;
                    }

                case 4:
                case 5:
                    {
                        ret = F23DGeometryEllipsWtVol(v, hd);
                        if (ret != 0)
                        {
                            return ret;
                        }

                        break;
                    }

                case 6:
                case 7:
                    {
                        ret = F23DGeometryToriWtVol(v, hd);
                        if (ret != 0)
                        {
                            return ret;
                        }

                        break;
                    }

                default:
                    {
                        return 1;
                    }
            }

            // Now add volume of WELD add-on. Add on comes last, so we modulate
            // the OuterDia of the head here.
            *((double*)hd + 3) = *((double*)hd + 14) + *((double*)hd + 3);
            *((double*)hd + 4) = *((double*)hd + 15) + *((double*)hd + 4);
        }

        return ret;
    }

    /// <summary>
    /// Tests bit value 4 of the configuration word. For example, cConf 6 gives (6 &amp; 4) &gt;&gt;
    /// 2 = 1.
    /// </summary>
    internal static ushort F23DGeometryConeHasKnuckle_Le(ushort cConf)
    {
        ushort hasKnuckleLe;
        hasKnuckleLe = (ushort)((cConf & 4) >> 2);
        return hasKnuckleLe;
    }

    /// <summary>
    /// Tests bit value 2. For example, cConf 6 gives (6 &amp; 2) &gt;&gt; 1 = 1, and cConf 4 gives
    /// 0.
    /// </summary>
    internal static ushort F23DGeometryConeHasKnuckle_Se(ushort cConf)
    {
        ushort hasKnuckleSe;
        hasKnuckleSe = (ushort)((cConf & 2) >> 1);
        return hasKnuckleSe;
    }


    /// <summary>
    /// Returns 2 when bit value 32 of word 0 is set, and 1 otherwise; no other value is produced.
    /// </summary>
    internal static unsafe ushort F23DGeometryGetConeType(F23DGeometryCone* cone)
    {
        ushort coneType;
        if ((*((ushort*)cone + 0) & 32) != 0)
        {
            coneType = 2;
        }
        else
        {
            coneType = 1;
        }

        return coneType;
    }

    /// <summary>
    /// Valid only when strictly between 1 and 89 beyond the 1e-7 tolerance, because canEqualLimits
    /// is 0. So 89.0 itself is rejected and 45 is accepted.
    /// </summary>
    internal static ushort F23DGeometryConeApexValid(double hApexD)
    {
        ushort apexValid;
        if (RealInRange(0, 1.0, hApexD, 89.0) == 0)
        {
            apexValid = 0;
        }
        else
        {
            apexValid = 1;
        }

        return apexValid;
    }

    /// <summary>
    /// Classifies double 1 of the hub against doubles 5 and 6. Above double 5 gives 0. Otherwise,
    /// not below double 6 (within tolerance) gives 2. Anything else gives 1.
    /// </summary>
    internal static unsafe ushort F23DGeometryHubSide(F23DGeometryHub* hub)
    {
        ushort side;
        if (CompareReal(*((double*)hub + 1), RelOps.GT, *((double*)hub + 5)) != 0)
        {
            side = 0;
        }
        else if (CompareReal(*((double*)hub + 1), RelOps.LT, *((double*)hub + 6)) == 0)
        {
            side = 2;
        }
        else
        {
            side = 1;
        }

        return side;
    }

    /// <summary>
    /// Fills cVol[0] and cVol[1] from the shell doubles at offsets 3 and 4, both with the length at
    /// offset 8, and stops at the first nonzero status. On failure cVol[1] may be left unset.
    /// </summary>
    internal static unsafe ushort F23DGeometryCylVol(F23DGeometryData* v, double* cVol, F23DGeometryShell* cyl)
    {
        ushort cVolPtr, ret = 0;
        for (cVolPtr = 0; cVolPtr <= 1; cVolPtr++)
        {
            ret = F23DGeometryCylVol2(v, *((double*)cyl + 3 + cVolPtr), *((double*)cyl + 8), ((double*)cVol) + cVolPtr);
            if (ret != 0)
            {
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Needs cVol[0] &gt;= cVol[1]. The difference is converted to a weight using sg, and only then
    /// is cVol[1] converted to a volume. Because &amp;&amp; short-circuits, the weight conversion
    /// is skipped when the order check fails; either failure returns 23.
    /// </summary>
    internal static unsafe ushort F23DConvertVols(F23DGeometryData* v, double* cVol, double sg, double* vol, double* wt)
    {
        if (CompareReal(cVol[0], RelOps.GE, cVol[1]) != 0 && F23DConvertVolToWt(v, cVol[0] - cVol[1], sg, wt) == 0)
        {
            return (ushort)F23DConvertVolToVol(v, cVol[1], vol);
        }

        return 23;
    }

    /// <summary>
    /// Wraps *ang into one cycle of the period held at double offset 2 of v, converting degrees to
    /// radians first and back afterwards when amRadians is 0. Both loops share the budget of 10, so
    /// at most 9 adjustments happen in total. The returned counter is 0 when that budget ran out.
    /// </summary>
    internal static unsafe ushort F23DGeometryModulateAngle(ushort amRadians, F23DGeometryData* v, double* ang)
    {
        ushort counter = 10;
        double fltAng;

        //* Is it in degrees?
        if (amRadians == 0)
        {
            // atan(1) is pi/4, so dividing by 45 gives pi/180, the degree-to-radian factor.
            fltAng = atan(1.0) / 45.0;
            *ang = *ang * fltAng;
        }

        // Remove  any Pi2 excess
        if (CompareReal(*ang, RelOps.GE, *((double*)v + 2)) != 0)
        {
            do
            {
                counter -= 1;
                if (counter == 0)
                    break;
                // For example, with a period of 2*pi, an input of 7*pi becomes 5*pi and then 3*pi
                // before the loop exits at pi.
                fltAng = *ang - *((double*)v + 2);
                *ang = fltAng;
            }
            while (CompareReal(fltAng, RelOps.GE, *((double*)v + 2)) != 0);
        }

        // Add any Pi2 additions
        if (CompareReal(*ang, RelOps.LT, 0.0) != 0)
        {
            do
            {
                counter -= 1;
                if (counter == 0)
                    break;
                fltAng = *((double*)v + 2) + *ang;
                *ang = fltAng;
            }
            while (CompareReal(fltAng, RelOps.LT, 0.0) != 0);
        }

        // For those on the edge, meaning 360.0001 Then they 
        // become 0 or 1e-7 of first cycle.
        if (CompareReal(*ang, RelOps.EQ, 0.0) != 0)
        {
            *ang = 0.0;
        }

        // If degrees
        if (amRadians == 0)
        {
            // ToDegrees
            fltAng = 45.0 / atan(1.0);
            *ang = *ang * fltAng;
        }

        // Returns the adjustments left. 10 means none were needed, and 0 means the value may still
        // lie outside the cycle.
        return counter;
    }

    /// <summary>
    /// Word 0 of the shell selects how diameters and thickness are set. Mode 0 first fills doubles
    /// 3 and 5 from GetPipeSchedule, using word 3 of v and words 1 and 2 of the shell, then
    /// finishes as mode 1. Modes 1 to 3 pass straight to F23DGeometryNoidSet.
    /// </summary>
    internal static unsafe ushort F23DGeometryNoid(F23DGeometryData* v, F23DGeometryShell* cyl)
    {
        ushort ret = 2;
        switch (*((ushort*)cyl + 0))
        {
            case 0:
                {
                    // When GetPipeSchedule returns 0, ret keeps its initial 2, so an unknown
                    // schedule reports 2 rather than the default 1.
                    if (GetPipeSchedule(*((ushort*)v + 3), *((ushort*)cyl + 1), *((ushort*)cyl + 2), (double*)((double*)cyl + 3), (double*)((double*)cyl + 5)) != 0)
                    {
                        ret = F23DGeometryNoidSet((ushort)1, (F23DGeometryShell*)cyl);
                    }

                    break;
                }

            case 1:
            case 2:
            case 3:
                {
                    ret = F23DGeometryNoidSet((ushort)*((ushort*)cyl + 0), (F23DGeometryShell*)cyl);
                    break;
                }

            default:
                {
                    ret = 1;
                    break;
                }
        }

        return ret;
    }

    /// <summary>
    /// Derives wall thickness from dia[0] and dia[1]. Outer must exceed inner beyond tolerance, and
    /// inner must be positive unless amSolid. For example, 100 and 80 give a thickness of 10.
    /// Otherwise returns 5 and leaves thk unchanged.
    /// </summary>
    internal static unsafe ushort F23DGeometryOdId(ushort amSolid, double* dia, double* thk)
    {
        if (CompareReal(*((double*)dia + 0), RelOps.LE, *((double*)dia + 1)) == 0)
        {
            if (amSolid != 0 || CompareReal(*((double*)dia + 1), RelOps.LE, 0.0) == 0)
            {
                *((double*)thk + 0) = (*((double*)dia + 0) - *((double*)dia + 1)) * 0.5;
                return 0;
            }
        }

        return 5;
    }

    /// <summary>
    /// Only noid 2 yields flush side 1; every other value, including unknown ones, yields 0.
    /// </summary>
    internal static ushort F23DGetFlushSide(ushort noid)
    {
        ushort flushSide;
        switch (noid)
        {
            case 2:
                {
                    flushSide = 1;
                    break;
                }

            default:
                {
                    flushSide = 0;
                    break;
                }
        }

        return flushSide;
    }

    /// <summary>
    /// Derives the missing diameter from thk: mPtr 0 computes dia[1] from dia[0], and mPtr 1
    /// computes dia[0] from dia[1]. A non-positive thk returns 3 before anything is written, and an
    /// unknown mPtr returns 1.
    /// </summary>
    internal static unsafe ushort F23DGeometryOid(ushort amSolid, ushort mPtr, double* dia, double thk)
    {
        double* diaPtr;
        if (CompareReal(thk, RelOps.LE, 0.0) != 0)
        {
            return 3;
        }
        else
        {
            switch (mPtr)
            {
                case 0:
                    {
                        diaPtr = ((double*)dia + 1);
                        diaPtr[0] = *((double*)dia + 0) - (double)(thk * 2.0);
                        break;
                    }

                case 1:
                    {
                        diaPtr = ((double*)dia + 1);
                        dia[0] = (double)(thk * 2.0) + diaPtr[0];
                        break;
                    }

                default:
                    {
                        return 1;
                    }
            }

            // Accepts the pair only when outer exceeds inner and inner is positive (or amSolid).
            // For example, outer 100 with thk 60 gives inner -20 and returns 5 for a hollow shell,
            // but the computed value stays stored.
            if (CompareReal(*((double*)dia + 0), RelOps.LE, *((double*)diaPtr + 0)) == 0)
            {
                if (CompareReal(*((double*)diaPtr + 0), RelOps.LE, 0.0) == 0 || amSolid != 0)
                {
                    return 0;
                }
            }

            return 5;
        }
    }

    /// <summary>
    /// Returns 1 only for a non-null shell whose double 5 is positive and whose double 3 exceeds
    /// double 4. Double 4 must also be positive unless word 3 is nonzero.
    /// </summary>
    internal static unsafe ushort F23DGeometryCylValid(F23DGeometryShell* cyl)
    {
        if (cyl != null && CompareReal(*((double*)cyl + 5), RelOps.GT, 0.0) != 0 && CompareReal(*((double*)cyl + 3), RelOps.GT, *((double*)cyl + 4)) != 0)
        {
            if ((int)*((ushort*)cyl + 3) != 0 || CompareReal(*((double*)cyl + 4), RelOps.GT, 0.0) != 0)
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// loc1 and loc2 are stored before validation, so they persist even when 15 is returned. The
    /// length at double 8 is written only when both pass RealValidInput. For example, 10 and 4 give
    /// 6.
    /// </summary>
    internal static unsafe ushort F23DGeometrySetLength(ushort canBzero, double loc1, double loc2, F23DGeometryShell* cyl)
    {
        double len;
        ushort retCode = 15;
        *((double*)cyl + 6) = loc1;
        *((double*)cyl + 7) = loc2;

        if (RealValidInput(loc1) != 0 && RealValidInput(loc2) != 0)
        {
            len = fabs(loc1 - loc2);
            *((double*)cyl + 8) = len;
            // A zero length passes only when canBzero is nonzero.
            if (canBzero != 0 || CompareReal(len, RelOps.GT, 0.0) != 0)
            {
                retCode = 0;
            }
        }

        return retCode;
    }

    /// <summary>
    /// Copies words 6, 7 and 8 from cylS to cylT. These are the same words E2kUpdateDiaThk pairs
    /// with doubles 3 to 5.
    /// </summary>
    internal static unsafe void F23GeometryCylDiaPtrs(F23DGeometryShell* cylS, F23DGeometryShell* cylT)
    {
        int ptr;
        ptr = 0;
        while (ptr < 2)
        {
            *((ushort*)cylT + 6 + ptr) = *((ushort*)cylS + 6 + ptr);
            ptr += 1;
        }

        *((ushort*)cylT + 8) = *((ushort*)cylS + 8);
    }

    /// <summary>
    /// The block is zeroed first, so a zero operand leaves its log10 slot (doubles 4 and 5) at 0.
    /// Those slots hold log10 of each operand's magnitude; with the value slots (doubles 1 and 2)
    /// they let each operation check range before computing. Either operand at 1e36 or beyond fails
    /// outright. The result goes in double 3. f2kmathcnt counts every call.
    /// </summary>
    internal static unsafe ushort F2kMathsOk(uint action, double val1, double val2, F2kMathsData* m)
    {
        ushort ret;
        memset(m, 0, 80);
        f2kmathcnt = (ushort)(f2kmathcnt + 1);
        *((int*)m + 0) = (int)action;
        *((double*)m + 1) = val1;
        *((double*)m + 2) = val2;
        if (val1 != 0.0)
        {
            *((double*)m + 4) = Math.Log10(Math.Abs(val1));
        }

        if (val2 != 0.0)
        {
            *((double*)m + 5) = Math.Log10(Math.Abs(val2));
        }

        if (Math.Abs(*((double*)m + 4)) < 36.0 && Math.Abs(*((double*)m + 5)) < 36.0)
        {
            switch (*((int*)m + 0))
            {
                case 1:
                    {
                        ret = F2kMathOpMulti(m);
                        break;
                    }

                case 2:
                    {
                        ret = F2kMathOpDivide(m);
                        break;
                    }

                // Action 4 squares val1 by copying it and its log into the second operand slots
                // before multiplying.
                case 4:
                    {
                        *((double*)m + 2) = *((double*)m + 1);
                        *((double*)m + 5) = *((double*)m + 4);
                        ret = F2kMathOpMulti(m);
                        break;
                    }

                case 8:
                    {
                        ret = F2kMathOpSqrt(m);
                        break;
                    }

                case 16:
                case 32:
                case 64:
                    {
                        ret = F2kMathOpSinCosTan(m);
                        break;
                    }

                case 128:
                case 256:
                    {
                        ret = F2kMathOpLog(m);
                        break;
                    }

                case 1024:
                    {
                        ret = F2kMathOpArcTan2(m);
                        break;
                    }

                case 512:
                    {
                        ret = F2kMathOpArcTan(m);
                        break;
                    }

                case 2048:
                case 4096:
                    {
                        ret = F2kMathOpArcSinCos(m);
                        break;
                    }

                case 16384:
                    {
                        ret = F2kMathOpPow(m);
                        break;
                    }

                case 8192:
                    {
                        ret = F2kMathOpExp(m);
                        break;
                    }

                default:
                    {
                        ret = F2kMathOpFail(m);
                        break;
                    }
            }
        }
        else
        {
            ret = F2kMathOpFail(m);
        }

        return ret;
    }

    /// <summary>
    /// 0 to the power 0, and 0 to a negative power, fail. 0 to a positive power gives 0. A zero
    /// exponent gives 1. A non-positive base with a non-integer exponent fails.
    /// </summary>
    internal static unsafe ushort F2kMathOpPow(F2kMathsData* m)
    {
        double a = Math.Abs(*((double*)m + 1));
        double b = Math.Abs(*((double*)m + 2));
        if (a == 0.0)
        {
            if (b == 0.0)
            {
                return F2kMathOpFail(m);
            }

            if (*((double*)m + 2) <= 0.0)
            {
                return F2kMathOpFail(m);
            }
            else
            {
                // Put in Zero
                *((double*)m + 3) = 0.0;
            }

            return 1;
        }

        if (b != 0.0)
        {
            if (!(*((double*)m + 1) > 0.0) && Math.Floor(b) != b)
            {
                return F2kMathOpFail(m);
            }

            // The log10 of the result's magnitude is log10|base| times the exponent, checked
            // against 36 using |exponent|. For example, 10^5 gives 1*5 = 5 and is computed, while
            // 0.001^-20 gives -3*20 = -60, whose magnitude 60 fails.
            a = *((double*)m + 4) * b; // to validate range
            if (Math.Abs(a) < 36.0)
            {
                *((double*)m + 3) = Math.Pow(*((double*)m + 1), *((double*)m + 2));
            }
            else
            {
                return F2kMathOpFail(m);
            }
        }
        else
        {
            // Put in 1
            *((double*)m + 3) = 1.0;
        }

        return 1;
    }

    /// <summary>
    /// Non-positive arguments fail for both logs. Action 128 gives the natural log and 256 gives
    /// base 10.
    /// </summary>
    internal static unsafe ushort F2kMathOpLog(F2kMathsData* m)
    {
        double v1 = *((double*)m + 1);
        if (v1 > 0.0)
        {
            switch (*((int*)m + 0))
            {
                case 128:
                    {
                        *((double*)m + 3) = Math.Log(v1);
                        break;
                    }

                case 256:
                    {
                        *((double*)m + 3) = Math.Log10(v1);
                        break;
                    }

                default:
                    {
                        return F2kMathOpFail(m);
                    }
            }

            return 1;
        }
        else
        {
            return F2kMathOpFail(m);
        }
    }

    /// <summary>
    /// val1 is passed as the y argument and val2 as x. No operand checks are made beyond those in
    /// F2kMathsOk.
    /// </summary>
    internal static unsafe ushort F2kMathOpArcTan2(F2kMathsData* m)
    {
        *((double*)m + 3) = Math.Atan2(*((double*)m + 1), *((double*)m + 2));
        return 1;
    }

    /// <summary>
    /// A zero argument is special-cased to exactly 0.
    /// </summary>
    internal static unsafe ushort F2kMathOpArcTan(F2kMathsData* m)
    {
        double v1 = *((double*)m + 1);
        if (v1 != 0.0)
        {
            *((double*)m + 3) = Math.Atan(v1);
        }
        else
        {
            *((double*)m + 3) = 0.0;
        }

        return 1;
    }

    /// <summary>
    /// Arguments outside [-1, 1] fail, because asin and acos are undefined there.
    /// </summary>
    internal static unsafe ushort F2kMathOpArcSinCos(F2kMathsData* m)
    {
        if (Math.Abs(*((double*)m + 1)) <= 1.0)
        {
            switch (*((int*)m + 0))
            {
                case 2048:
                    {
                        *((double*)m + 3) = Math.Asin(*((double*)m + 1));
                        break;
                    }

                case 4096:
                    {
                        *((double*)m + 3) = Math.Acos(*((double*)m + 1));
                        break;
                    }

                default:
                    {
                        return F2kMathOpFail(m);
                    }
            }

            return 1;
        }
        else
        {
            return F2kMathOpFail(m);
        }
    }

    /// <summary>
    /// Angle magnitudes above 1e6 fail before sin, cos or tan is taken.
    /// </summary>
    internal static unsafe ushort F2kMathOpSinCosTan(F2kMathsData* m)
    {
        if (Math.Abs(*((double*)m + 1)) <= 1000000.0)
        {
            switch (*((int*)m + 0))
            {
                case 16:
                    {
                        *((double*)m + 3) = Math.Sin(*((double*)m + 1));
                        break;
                    }

                case 32:
                    {
                        *((double*)m + 3) = Math.Cos(*((double*)m + 1));
                        break;
                    }

                case 64:
                    {
                        *((double*)m + 3) = Math.Tan(*((double*)m + 1));
                        break;
                    }

                default:
                    {
                        return F2kMathOpFail(m);
                    }
            }

            return 1;
        }
        else
        {
            return F2kMathOpFail(m);
        }
    }

    /// <summary>
    /// The result is preset to 0, so a zero operand succeeds with 0. The summed log10 magnitudes
    /// predict the product's size. For example, 1e20*1e20 gives 40 and fails. A sum at -36 or below
    /// keeps the 0 and still returns 1.
    /// </summary>
    internal static unsafe ushort F2kMathOpMulti(F2kMathsData* m)
    {
        double diff;
        *((double*)m + 3) = 0.0;
        if (*((double*)m + 1) != 0.0 && *((double*)m + 2) != 0.0)
        {
            diff = *((double*)m + 5) + *((double*)m + 4);
            if (Math.Abs(diff) < 36.0)
            {
                *((double*)m + 3) = *((double*)m + 2) * *((double*)m + 1);
            }
            else if (diff > 0.0)
            {
                // check overflow 
                return F2kMathOpFail(m);
            }
        }

        return 1;
    }

    /// <summary>
    /// Values within 1e-7 of zero compare as 1 (equal), so zero counts as the same sign as
    /// anything. For example, -5 and 3 give 0, and 0 and -5 give 1.
    /// </summary>
    internal static ushort F2KMathSameSign(double rVal1, double rVal2)
    {
        ushort v1Compare, v2Compare, ret;
        v1Compare = RawCompare(rVal1, 0.0);
        v2Compare = RawCompare(rVal2, 0.0);
        if (v1Compare == v2Compare || v1Compare == 1 || v2Compare == 1)
        {
            ret = 1;
        }
        else
        {
            ret = 0;
        }

        return ret;
    }

    /// <summary>
    /// goodCompare is a bitmask tested against RawCompare's 1/2/4 result, so a mask can accept more
    /// than one outcome.
    /// </summary>
    internal static ushort CompareReal(double rVal1, ushort goodCompare, double rVal2)
    {
        ushort compareRes;
        if ((RawCompare(rVal1, rVal2) & goodCompare) != 0)
        {
            compareRes = 1;
        }
        else
        {
            compareRes = 0;
        }

        return compareRes;
    }

    /// <summary>
    /// Returns 1 when within 1e-7, 2 when rVal1 is greater, and 4 when it is less. These are single
    /// bits, so they can be combined as masks.
    /// </summary>
    internal static ushort RawCompare(double rVal1, double rVal2)
    {
        ushort compareValue;
        compareValue = (ushort)1;
        if (Math.Abs(rVal1 - rVal2) > 1e-07)
        {
            if (rVal1 > rVal2)
            {
                compareValue = (ushort)2;
            }
            else
            {
                compareValue = (ushort)4;
            }
        }

        return compareValue;
    }

    /// <summary>
    /// Rejects magnitudes above 9.9e35.
    /// </summary>
    internal static ushort RealValidInput(double rVal)
    {
        ushort validReal;
        if (Math.Abs(rVal) > 9.9e+35)
        {
            validReal = 0;
        }
        else
        {
            validReal = 1;
        }

        return validReal;
    }

    /// <summary>
    /// Halves the value and checks whether the half is whole within tolerance. For example, 4 gives
    /// 2 = floor(2), which is even, while 3 gives 1.5 against 1, and 4.2 gives 2.1 against 2, so
    /// both return 0.
    /// </summary>
    internal static ushort RealEven(double rVal)
    {
        double intpart, temp;
        ushort isEven;
        temp = rVal * 0.5;
        intpart = Math.Floor(temp);
        isEven = CompareReal(temp, RelOps.EQ, intpart);
        return isEven;
    }

    /// <summary>
    /// Works whichever limit is larger: igLim records the direction from lim1 to lim2, and rVal
    /// must follow that same direction on both sides. For example, with limits 1 and 89 and rVal
    /// 45, all three compares give 4, so the result is 1. Equal limits give 0 unless an equal match
    /// is allowed.
    /// </summary>
    internal static ushort RealInRange(ushort canEqualLimits, double lim1, double rVal, double lim2)
    {
        ushort igLim, lim1Compare, lim2Compare;
        igLim = RawCompare(lim1, lim2);
        lim1Compare = RawCompare(lim1, rVal);
        lim2Compare = RawCompare(rVal, lim2);
        // Only the exact value 1 enables inclusive limits.
        if (canEqualLimits == 1)
        {
            if (lim1Compare == 1 || lim2Compare == 1)
            {
                return 1;
            }
        }

        if (lim1Compare == igLim && lim2Compare == igLim && igLim != 1)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Within tolerance the values count as equal and val2 is returned.
    /// </summary>
    internal static double EngMaxReal(double val1, double val2)
    {
        if (CompareReal(val1, RelOps.GT, val2) != 0)
        {
            return val1;
        }
        else
        {
            return val2;
        }
    }

    internal static double EngMinReal(double val1, double val2)
    {
        if (CompareReal(val1, RelOps.LT, val2) != 0)
        {
            return val1;
        }
        else
        {
            return val2;
        }
    }

    /// <summary>
    /// Halves round down: 2.5 gives floor(2.999999) = 2, while 2.6 gives 3.
    /// </summary>
    internal static double EngNearestInt(double val)
    {
        return Math.Floor(val + 0.499999);
    }

    internal static unsafe void F2kSwapShorts(ushort* sVal1, ushort* sVal2)
    {
        ushort tempShort = *sVal1;
        *sVal1 = *sVal2;
        *sVal2 = tempShort;
    }

    internal static unsafe void F2kSwapDoubles(double* rVal1, double* rVal2)
    {
        double tempReal = *rVal1;
        *rVal1 = *rVal2;
        *rVal2 = tempReal;
    }


}
