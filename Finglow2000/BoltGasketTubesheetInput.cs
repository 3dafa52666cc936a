internal partial class Module1
{
    /// ===================================================+
    ///   Half it                                          |
    /// ===================================================+
    internal static double half_it(double val)
    {
        // Only strictly positive values are halved; zero and negative values come back unchanged,
        // so 3.0 gives 1.5 while -2.0 stays -2.0.
        if (CompareReal(val, RelOps.GT, 0.0) != 0)
        {
            val = val * 0.5;
        }

        return val;
    }
    /// F23Dbolt.Init----------------------------------------------+
    ///  Initialize bolt data storage with standard defaults.	|
    /// ------------------------------------------------------------+
    internal static unsafe void InitBolt(F23Dbolt* b)
    {
        // Clears the first 224 bytes of the record, then sets PcdMax very high. Because
        // SetBoltPcdMax only ever lowers PcdMax, the first real limit passed to it after init is
        // always taken.
        memset(b, 0, 224U);
        (*b).PcdMax = 1.0E+35;
    }                                             

    internal static unsafe ushort ChkBoltHole(F23DGeometryData* v, F23Dbolt* b)
    {
        double hmin, hmax;

        hmin = (*b).Clearance;
        // The upper bound is the clearance plus an allowance that SelectVal picks from 0.25 or 6.0
        // by GeometryUnit. For example, clearance 1.0 with the 6.0 allowance gives hmax 7.0.
        hmax = SelectVal((*v).GeometryUnit, 0.25, 6.0) + hmin;
        // Returns 0 only when both tests fail, meaning the hole is larger than the clearance and
        // no larger than hmax. With hmax 7.0, a hole of 5.0 passes, while a hole of 1.0 or 8.0
        // returns 5.
        if (CompareReal((*b).BoltHole, RelOps.LE, hmin) == 0 && CompareReal((*b).BoltHole, RelOps.GT, hmax) == 0)
        {
            return 0;
        }

        return 5;
    }


    /// F23Dbolt.PcdSetMax/F23Dbolt.PcdSetMin
    /// ============================================+
    ///  Sets Boltset PcdMax                        |
    /// ============================================+
    internal static unsafe void SetBoltPcdMax(F23Dbolt* aBolt, double maxPCD)
    {
        // Only lowers the stored limit, so repeated calls keep the smallest maxPCD seen. A value
        // equal to or above the current PcdMax is ignored.
        if (CompareReal(maxPCD, RelOps.LT, (*aBolt).PcdMax) != 0)
        {
            (*aBolt).PcdMax = maxPCD;
        }

        return;
    }

    /// <summary>
    /// Widens the gasket's allowed band: MinId keeps the smaller of itself and dia[0], and MaxOd
    /// keeps the larger of itself and dia[1]. dia must therefore point at two consecutive doubles.
    /// </summary>
    internal static unsafe void GasketFacingValidDias2(F23Dgasket* aGask, double* dia)
    {
        (*aGask).MinId = EngMinReal((*aGask).MinId, *dia);
        (*aGask).MaxOd = EngMaxReal((*aGask).MaxOd, *(dia + 1));
    }


    /// I_GetFacingDeductions---------------------------------+
    /// returns the facing dimensions						 |
    /// -----------------------------------------------------+
    internal static unsafe ushort GetFacingDeductions(ushort canHavePass, F23Dfacing* face, F23Dgasket* aGask)
    {
        ushort rslt;
        double height;
        (*face).VolOD = (*face).PassOD = (*face).EffOD;
        (*face).TtlHeight = 0.0;
        // A pass-partition validation failure is returned unchanged, after PassOD, VolOD and
        // TtlHeight have already been reset. Gaskets that are not edge-bend type skip the switch
        // and return 0 with PassOD and VolOD equal to EffOD.
        rslt = GasketValidPassPart(aGask);
        if (rslt != 0)
        {
            return rslt;
        }
        if (GasketIsEdgeBendType(aGask) != 0)
        {
            if (canHavePass == 1 && (*aGask).PassPart == 0)
            {
                // For a face that may carry a pass partition and a gasket without one, the
                // confined face raises PassOD to at least FaceHt.
                if (IsThisTheInternConfFace(face, aGask) != 0)
                {
                    (*face).PassOD = EngMaxReal((*face).EffOD, (*face).FaceHt);
                }  
            }

            // FaceIn selects how TtlHeight is built. Values 0, 1 and 2 are handled; any other
            // value returns error 1, with PassOD and VolOD possibly already changed above.
            switch ((*face).FaceIn)
            {
                case 0:
                    (*face).TtlHeight = (*face).GasketWd + (*face).FaceErosnAllow + (*face).FaceHt;
                    // Tongue-and-groove gaskets widen both PassOD and VolOD by the erosion
                    // allowance. For example, EffOD 200 and allowance 3 gives 203.
                    if (GasketIsTandGtype(aGask) == 1)
                    {
                        height = (*face).FaceErosnAllow + (*face).EffOD;
                        (*face).PassOD = height;
                        (*face).VolOD = height;
                    }
                    break;

                case 1:
                    (*face).TtlHeight = (*face).GasketWd + (*face).FaceHt;
                    break;

                // Height here is the larger of erosion allowance and gasket width, not their sum.
                // Non-flat gaskets stop after that step.
                case 2:
                    (*face).TtlHeight = EngMaxReal((*face).FaceErosnAllow, (*face).GasketWd);
                    if (GasketIsFlatType(aGask) == 0)
                    {
                        break;
                    }
                    // A flat tongue-and-groove gasket only raises PassOD, and only under the same
                    // pass condition as above. Other flat gaskets widen both PassOD and VolOD by
                    // the erosion allowance.
                    if (GasketIsTandGtype(aGask) != 0)
                    {
                        if (canHavePass == 1 && (*aGask).PassPart == 0)
                        {
                            (*face).PassOD = EngMaxReal((*face).EffOD, (*face).FaceErosnAllow);
                        }
                        break;
                    }
                    height = (*face).FaceErosnAllow + (*face).EffOD;
                    (*face).PassOD = height;
                    (*face).VolOD = height;
                    break;

                default:
                    return 1;
            }
        }
        return 0;
    }

    internal static unsafe void FacingSetDefaultDias(F23Dfacing* face, F23Dgasket* aGask)
    {
        ushort i;
        // The pointers treat CwLabelEditId, FaceID, HtLabelYdgId and BaseID each as the first of
        // two entries. The index-1 accesses in the loops below rely on the second field lying
        // directly after each one in memory.
        ushort* faceIds = &(*face).CwLabelEditId;
        double* faceDias = &(*face).FaceID;
        ushort* baseIds = &(*face).HtLabelYdgId;
        double* baseDias = &(*face).BaseID;
        // Gasket types 3 and any type outside 0–9 leave the face fields untouched.
        switch((*aGask).Type)
        {
            case 0:
            case 4:
            case 5:
            // With FaceIn 1, the inner face id and diameter are taken from the base.
            if((*face).FaceIn == 1)
            {
                (*face).CwLabelEditId = (*face).HtLabelYdgId;
                (*face).FaceID = (*face).BaseID;
            }
            // The outer id and diameter are copied from the base except on the internally confined
            // face of an internally confined gasket, where the face keeps its own.
            if(IsGasketInternallyConfined(aGask) != 0)
            {
                if(IsThisTheInternConfFace(face, aGask) == 0)
                {
                    (*face).CwEditBoxId = (*face).HtEditBoxId;
                    (*face).FaceOD = (*face).BaseOD;
                }
            } else
            {
                (*face).CwEditBoxId = (*face).HtEditBoxId;
                (*face).FaceOD = (*face).BaseOD;
            }
            break;
            case 1:
            case 2:
            if((*face).FaceIn == 1)
            {
                for(i = 0; i < 2; i++)
                {
                    faceIds[i] = baseIds[i];
                    faceDias[i] = baseDias[i];
                }
            }
            break;
            case 3:
            break;
            case 6:
            // Both face ids get the gasket's single LabelEditId, while the two diameters come from
            // ann.Do and the field after it.
            for(i = 0; i < 2; i++)
            {
                faceIds[i] = (*aGask).LabelEditId;
                faceDias[i] = (&(*aGask).ann.Do)[i];
            }
            break;
            case 7:
            // FaceIn 2 takes ids and diameters from the gasket's annulus record; any other FaceIn
            // copies the base pair.
            if((*face).FaceIn == 2)
            {
                for(i = 0; i < 2; i++)
                {
                    faceIds[i] = (&(*aGask).ann.Part)[i];
                    faceDias[i] = (&(*aGask).ann.Do)[i];
                }
            } else
            {
                for(i = 0; i < 2; i++)
                {
                    faceIds[i] = baseIds[i];
                    faceDias[i] = baseDias[i];
                }
            }
            break;
            case 8:
            case 9:
            for (i = 0; i < 2; i++)
            {
                faceIds[i] = baseIds[i];
                faceDias[i] = baseDias[i];
            }
            break;
        }
    }

    internal static unsafe ushort SetChkGasketInput(ushort designOpts, F23DGeometryData* v, F23Dgasket* aGask)
    {
        ushort designOpt;
        ushort cond = 0;
        double td, tw;
        (*aGask).ann.Est.Nseg = 3;
        // A flat gasket needs a positive width, or error 24 is returned.
        if(GasketIsFlatType(aGask) != 0 && CompareReal((*aGask).ann.W, RelOps.LE, 0.0) != 0)
        {
            return 24;
        }
        if(GasketHasMeanDiaInput(aGask) != 0)
        {
            // Bit 16 of designOpts selects the branch that only checks entered values instead of
            // deriving geometry through F23DGeometryDisk.
            designOpt = (ushort)(designOpts & 16U);
            if(designOpt == 0)
            {
                (*aGask).ann.Do = (*aGask).PCD + (*aGask).OdOff;
                td = (*aGask).OdOff;
                (*aGask).ann.Di = (*aGask).PCD - td;
                tw = (*aGask).ann.W;
                (*aGask).ann.W = td;
                cond = F23DGeometryDisk(v, &(*aGask).ann);
                if(cond != 0)
                {
                    return cond;
                }
                (*aGask).ann.W = tw;
            } else
            {
                if(CompareReal((*aGask).OdOff, RelOps.LE, 0.0) != 0)
                {
                    return 25;
                }
            }
        } else
        {
            designOpt = (ushort)(designOpts & 16U);
            if(designOpt == 0)
            {
                cond = F23DGeometryDisk(v, &(*aGask).ann);
                if(cond != 0)
                {
                    return cond;
                }
            }
            else if(CompareReal((*aGask).ann.T, RelOps.LE, 0.0) != 0)
            {
                return 25;
            }
        }
        // The two rings are built around the annulus: ID2 starts at ann.Do and ID1 ends at ann.Di,
        // each with half the annulus width. For example, W 10 gives each ring width 5.
        if(designOpt == 0)
        {
            (*aGask).ID2.Est.Nseg = 3;
            (*aGask).ID1.Est.Nseg = 3;
            (*aGask).ID2.Di = (*aGask).ann.Do;
            td = (*aGask).ann.W * 0.5;
            (*aGask).ID1.W = td;
            (*aGask).ID2.W = td;
            (*aGask).ID1.Do = (*aGask).ann.Di;
            switch((*aGask).PassMode)
            {
                // PassMode 0 collapses ID1 to zero span and thickness, so only ID2 is computed.
                // PassMode 1 collapses both rings, and PassMode 2 computes both with ID2 first.
                case 0:
                (*aGask).ID1.Di = (*aGask).ann.Di;
                (*aGask).ID1.T = 0.0;
                cond = F23DGeometryDisk(v, &(*aGask).ID2);
                break;
                case 1:
                (*aGask).ID2.Do = (*aGask).ann.Do;
                (*aGask).ID2.T = 0.0;
                (*aGask).ID1.Di = (*aGask).ann.Di;
                (*aGask).ID1.T = 0.0;
                break;
                case 2:
                cond = F23DGeometryDisk(v, &(*aGask).ID2);
                if(cond != 0)
                {
                    return cond;
                }
                cond = F23DGeometryDisk(v, &(*aGask).ID1);
                break;
                default:
                return 1;
            }
        } else
        {
            (*aGask).ID2.Est.Nseg = 2;
            (*aGask).ID1.Est.Nseg = 1;
            switch((*aGask).PassMode)
            {
                case 0:
                (*aGask).ID1.T = 0.0;
                if(CompareReal((*aGask).ID2.T, RelOps.LE, 0.0) != 0)
                {
                    return 25;
                }
                break;
                case 1:
                (*aGask).ID1.T = 0.0;
                (*aGask).ID2.T = 0.0;
                break;
                case 2:
                if(CompareReal((*aGask).ID2.T, RelOps.LE, 0.0) != 0)
                {
                    return 25;
                }
                if(CompareReal((*aGask).ID1.T, RelOps.LE, 0.0) != 0)
                {
                    return 25;
                }
                break;
                default:
                return 1;
            }
        }

        // Returns the last disk-call result. That is 0 in PassMode 1 and in check-only mode.
        return cond;
    }

    internal static unsafe void ChkErrorGasket(ushort ret, F23Dgasket* aGask)
    {
        if(ret == 0)
        {
            return;
        }
        // The tests are not else-if chained, so code 24 reaches all three fatal_error calls in
        // turn, 25 reaches the last two, and any other non-zero code reaches only 966. Each
        // argument list ends with -1.
        if(ret == 24)
        {
            fatal_error(27, (*aGask).ann.SubPart, (*aGask).EditBoxId, -1);
        }
        if(ret == 24 || ret == 25)
        {
            fatal_error(1292, (*aGask).ann.Part, (*aGask).ann.Chapter, (*aGask).ann.EditBoxId, (*aGask).LabelEditId, (*aGask).EditBoxId, (*aGask).ID2.Part, (*aGask).ID2.EditBoxId, (*aGask).ID1.Chapter, (*aGask).ID1.EditBoxId, -1);
        }
        fatal_error(966, -1);
    }

    internal static unsafe void ChkErrorFacing(ushort ret, F23Dgasket* aGask, F23Dfacing* faceA, F23Dfacing* faceB)
    {
        ushort item;
        int stage;
        // Report item 3364 is used unless the gasket's Location is 2, in which case 3424 is used.
        item = ((*aGask).Location != 2) ? (ushort)3364 : (ushort)3424;
        // Each return code maps to a starting stage, and every stage at or above it is reported.
        // For example, ret 20 gives stage 3, which reports the item, then the area message, then
        // 966. Unknown codes give stage 5 and report only 966.
        switch(ret)
        {
            case 0:
            return;
            case 24:
            stage = 0;
            break;
            case 25:
            stage = 1;
            break;
            case 6:
            stage = 2;
            break;
            case 20:
            stage = 3;
            break;
            case 15:
            stage = 4;
            break;
            default:
            stage = 5;
            break;
        }
        if(stage <= 0)
        {
            fatal_error(27, (*aGask).ann.SubPart, -1);
        }
        if(stage <= 1)
        {
            fatal_error(1292, (*aGask).ann.Part, (*aGask).ann.Chapter, (*aGask).ann.EditBoxId, (*aGask).LabelEditId, (*aGask).EditBoxId, (*aGask).ID2.Part, (*aGask).ID2.EditBoxId, (*aGask).ID1.Chapter, (*aGask).ID1.EditBoxId, -1);
        }
        if(stage <= 2)
        {
            fatal_error(1292, (*aGask).ann.Part, (*aGask).ann.Chapter, (*aGask).ann.EditBoxId, (*aGask).LabelEditId, (*aGask).EditBoxId, (*faceA).CwLabelEditId, (*faceA).CwEditBoxId, (*faceA).HtLabelYdgId, (*faceA).HtEditBoxId, (*faceB).CwLabelEditId, (*faceB).CwEditBoxId, (*faceB).HtLabelYdgId, (*faceB).HtEditBoxId, -1);
        }
        if(stage <= 3)
        {
            fatal_error(item, -1);
        }
        if(stage <= 4)
        {
            fatal_error(1292, (*aGask).ann.Chapter, (*aGask).AreaEditBoxId, -1);
        }
        fatal_error(966, -1);
    }

    /// TSchkLocThkShell-------------------------------------+
    ///  uses two shell to check tubesheet thickness,       +
    ///  two connecting shells differ by thickness;         +
    ///  one has fixed diameter/radius                      |
    /// ====================================================+
    internal static unsafe ushort TSchkLocThkShell(F23Dtubesheet* TS, F23DGeometryShell* AdjSh, F23DGeometryShell* MidSh)
    {
        // The unbraced outer if governs the whole inner if/else, so all checks apply only to a
        // welded shell with SkOutIn 0; otherwise 0 is returned. A thinner or equal adjacent shell
        // returns 4.
        if(ShellIsWelded(TS) != 0 && (*TS).SkOutIn == 0)
            if (CompareReal((*AdjSh).T, RelOps.GT, (*MidSh).T) != 0)    /* tubesheet junct must be a step */
            {
                // Four times the thickness step must not exceed DeltaRTS. For example, thicknesses
                // 12 and 10 give dm 8, which with DeltaRTS 6 returns 15.
                double dm = ((*AdjSh).T - (*MidSh).T) * 4.0;
                if (CompareReal(dm, RelOps.GT, (*AdjSh).DeltaRTS) != 0)
                {
                    return 15;
                }
            }
            else
            {
                return 4;
            }

        return 0;
    }


    internal static unsafe void TSsetDiaWldChWldSh(F23Dtubesheet* TS, F23DGeometryShell* AdjCh,
    F23DGeometryShell* AdjSh)
    {
        // Only when both channel and shell are welded is DiaMax set, to the larger of the two
        // inside diameters.
        if(ChannelIsWelded(TS) != 0 && ShellIsWelded(TS) != 0)
        {
            (*TS).DiaMax = EngMaxReal((*AdjCh).Di, (*AdjSh).Di);
        }
    }

    internal static unsafe ushort ChannelIsBolted(F23Dtubesheet* TS)
    {
        // Mounted 0 bolts both sides, 1 bolts only the channel, 2 bolts only the shell, and any
        // other value welds both sides.
        switch((*TS).Mounted)
        {
            case 0:
            case 1:
            return 1;
            default:
            return 0;
        }
    }

    internal static unsafe ushort ChannelIsWelded(F23Dtubesheet* TS)
    {
        return (ChannelIsBolted(TS) == 0) ? (ushort)1 : (ushort)0;
    }

    internal static unsafe ushort ShellIsBolted(F23Dtubesheet* TS)
    {
        switch((*TS).Mounted)
        {
            case 0:
            case 2:
            return 1;
            default:
            return 0;
        }
    }

    internal static unsafe ushort ShellIsWelded(F23Dtubesheet* TS)
    {
        return (ShellIsBolted(TS) == 0) ? (ushort)1 : (ushort)0;
    }


    /// TSBundleIDOD-----------------------------------------+
    /// checks dimensions of the tube bundle                +
    /// =====================================================
    internal static unsafe ushort BundleDiaLenChk(F23DtubeBundle* bundle)
    {
        double diff;
        double cnt;
        ushort ret;
        F23DGeometryShell* tubeShell;
        // The tube count from TsQuantity times the tube size To must leave a positive remainder of
        // Ds. For example, Ds 500, To 20 and count 3 leaves 440; zero or less returns 15.
        cnt = TsQuantity((*bundle).TubeNumAlgo);
        diff = (*bundle).Ds - (*bundle).To * cnt;
        if(CompareReal(diff, RelOps.LE, 0.0) != 0)
        {
            return 15;
        }
        // Tadj is set up from Ds by the geometry calls, and any error from them is passed through.
        tubeShell = &(*bundle).Tadj;
        ret = F23DGeometrySetLength(0, 0.0, (*bundle).Ds, tubeShell);
        if(ret != 0)
        {
            return ret;
        }
        ret = F23DGeometryNoidSet(1, tubeShell);
        if(ret != 0)
        {
            return ret;
        }
        // After setup, the order Tadj.Di < Ps < Tts must hold, or error 6 is returned.
        if(CompareReal((*bundle).Ps, RelOps.LE, (*bundle).Tadj.Di) != 0 || CompareReal((*bundle).Tts, RelOps.LE, (*bundle).Ps) != 0)
        {
            return 6;
        }
        return 0;
    }

    internal static unsafe ushort LengthTStoBend(F23DtubeBundle* bundle, F23Dtubesheet* TSnew, F23DGeometryTolCor* red,
    double* len)
    {
        *len = 0.0;
        double eadd;
        // The deduction is the ring extension plus To, and adds TubewallExtPrOut when bit 4 of
        // red.u is set.
        eadd = (*TSnew).TubewallExtRingOut + (*bundle).To;
        if ((ushort)((*red).u & 4U) != 0)
        {
            eadd = (*red).TubewallExtPrOut + eadd;
        }

        double ul;
        // len is written even when the result is not positive and 15 is returned. For example, Tl
        // 3000, ring 10 and To 20 gives 2970.
        ul = (*bundle).Tl - eadd;
        *len = ul;
        return (CompareReal(ul, RelOps.LE, 0.0) != 0) ? (ushort)15 : (ushort)0;
    }


    internal static unsafe ushort LengthOverTS(F23DtubeBundle* bundle, F23DGeometryTolCor* red, double* len)
    {
        *len = 0.0;
        double eadd;
        eadd = (*bundle).To;
        if ((ushort)((*red).u & 4U) != 0)
        {
            eadd = (*red).TubewallExtPrOut + eadd;
        }

        double ul;
        // The deduction is applied at both ends. For example, Tl 3000, To 20 and a flagged
        // extension of 5 gives 3000 - 50 = 2950.
        ul = (*bundle).Tl - eadd * 2.0;
        *len = ul;
        return (CompareReal(ul, RelOps.LE, 0.0) != 0) ? (ushort)15 : (ushort)0;
    }

    internal static unsafe ushort LengthInsideTS(F23DtubeBundle* bundle, F23Dtubesheet* TS, double* len)
    {
        ushort ret;
        // Uses the tubesheet's own RedExt, and on failure len keeps the non-positive length from
        // LengthOverTS.
        ret = LengthOverTS(bundle, &(*TS).RedExt, len);
        if(ret != 0)
        {
            return ret;
        }
        double ul;
        // Removes the ring extension at both ends, so 2950 with ring 10 gives 2930.
        ul = *len - (*TS).TubewallExtRingOut * 2.0;
        *len = ul;
        return (CompareReal(ul, RelOps.LE, 0.0) != 0) ? (ushort)15 : (ushort)0;
    }
}
