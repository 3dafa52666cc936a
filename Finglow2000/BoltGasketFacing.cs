internal partial class Module1
{
    // RETURN CODES: 0-OK
    //               1-Unforseen, unexpected, possible program bug
    //               2-parameter is not in valid range
    //               3-parameter is not supported
    //               4-first parameter is not initialized structure
    //               5-Logical error, basis of formula is not true
    //               (these apply mainly to subroutines and functions and in
    //                many cases procedures might also return these errors)

    internal static unsafe ushort SetStdBoltData(F23DGeometryData* v, F23Dbolt* b)
    {
        // Dispatch on b->method
        switch (*(ushort*)(((nint)b) + 32))
        {
            // Cases 0, 1 and 2 of the field at +32 each write all three fields at +42, +44 and
            // +46, so after a 0 return none of them keeps a value from an earlier call. Case 0
            // takes the size from +38 and case 1 takes it from +40. SetBoltHole switches on the
            // same +32 field.
            case 0:
            {
                *(short*)(((nint)b) + 46) = 0; // st_metric = 0
                *(short*)(((nint)b) + 42) = 5; // st_style = 5
                *(ushort*)(((nint)b) + 44) = *(ushort*)(((nint)b) + 38); // st_size = method_size
                break;
            }
            case 1:
            {
                *(short*)(((nint)b) + 46) = 1; // st_metric = 1
                *(short*)(((nint)b) + 42) = 6; // st_style = 6
                *(ushort*)(((nint)b) + 44) = *(ushort*)(((nint)b) + 40); // st_size = method_metricsize
                break;
            }
            // Case 2 takes the metric flag from the unit code at v+6 instead of a constant, so it
            // follows the geometry data rather than the bolt. The same v+6 code is passed to
            // ConvertReal in SetBoltHole and ChkBoltPcdGasket.
            case 2:
            {
                *(ushort*)(((nint)b) + 46) = *(ushort*)(((nint)v) + 6); // st_metric = v->o_units
                *(short*)(((nint)b) + 42) = 129; // st_style = 129
                *(short*)(((nint)b) + 44) = 8191; // st_size = 8191 (out of range value)
                break;
            }
            // Any other value at +32 returns 1 and leaves every bolt field untouched.
            default: return 1;
        }
        return 0;
    }

    /// <summary>
    /// Sets the value at +136 to ConvertReal's result for a constant and the unit code at v+6, plus
    /// the value at +104. The two cases differ in ConvertReal's second argument and in the
    /// constant: 3.0 for case 0 and 0.125 for case 1. For any other value at +32, including 2,
    /// nothing is written, so +136 keeps whatever it held.
    /// </summary>
    internal static unsafe void SetBoltHole(F23DGeometryData* v, F23Dbolt* b)
    {
        switch (*(ushort*)(((nint)b) + 32))
        {
            case 0: // inches
            {
                *(double*)(((nint)b) + 136) = ConvertReal(0, 0, *(ushort*)(((nint)v) + 6), 3.0) + *(double*)(((nint)b) + 104);
                break;
            }
            case 1:
            {
                *(double*)(((nint)b) + 136) = ConvertReal(0, 1, *(ushort*)(((nint)v) + 6), 0.125) + *(double*)(((nint)b) + 104);
                break;
            }
        }
    }

    /// <summary>
    /// Writes +96 only when CompareReal returns nonzero for minPCD RelOps.GT the stored value;
    /// otherwise the stored value stays. ChkBoltPcdGasket calls this after SetBoltPcdMax, before
    /// BoltPcdIsValid tests the result.
    /// </summary>
    internal static unsafe void SetBoltPcdMin(F23Dbolt* aBolt, double minPCD)
    {
        // This is the mirror of SetBoltPcdMax for the minimum at +96, using RelOps.GT.
        if (CompareReal(minPCD, RelOps.GT, *(double*)(((nint)aBolt) + 96)) != 0) { *(double*)(((nint)aBolt) + 96) = minPCD; }
    }

    /// <summary>
    /// Passes a leading 1, the value at +96 and the pair at +80 and +88 to RealInRange, and returns
    /// its result unchanged. ChkBoltPcdGasket reads a nonzero result as valid and turns zero into
    /// code 6.
    /// </summary>
    internal static unsafe ushort BoltPcdIsValid(F23Dbolt* aBolt)
    {
        return RealInRange(1, *(double*)(((nint)aBolt) + 96), *(double*)(((nint)aBolt) + 80), *(double*)(((nint)aBolt) + 88));
    }

    /// <summary>
    /// Checks a gasket's diameters at +112 and +120 against one facing's diameters at +104 and
    /// +112, choosing the tests by gasket type at +6 and facing kind at +0. It returns 6 when a
    /// test fails and 1 for an unknown gasket type. Otherwise it feeds diameter pairs into the
    /// gasket's limits at +80 and +88 through GasketFacingValidDias2 before the final check.
    /// </summary>
    internal static unsafe ushort GasketFacingValidDias(F23Dfacing* face, F23Dgasket* aGask)
    {
        // Only the double at the facing's +104 is read through this pointer, and it is passed on
        // as a double pointer; the facing's second diameter at +112 is read directly from face.
        F23Dfacing* faceIdDia = (F23Dfacing*)(((nint)face) + 104);
        // This test runs before the type switch, so it applies to every gasket type, even one that
        // would then return 1 as unknown.
        if (CompareReal(*(double*)(((nint)aGask) + 120), RelOps.GT, *(double*)faceIdDia) != 0)
        {
            return 6; // fail
        }
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            // Because of the ||, the internal-confinement test on the right runs only when the
            // kind-2 test on the left has not already failed. IsThisTheInternConfFace zeroes the
            // facing's value at +40 whenever it returns 0, so this check can change the facing.
            case 0: // StdRing
            case 4: // IntGas_DHeight (all Type4 gaskets)
            case 5: // IntGasId_DHeight (all Type5 gaskets)
            {
                // If face is Male and diameters don't match OR
                // if conf and diameters don't match
                if ((*(ushort*)(((nint)face) + 0) == 2 && CompareReal(*(double*)(((nint)aGask) + 112), RelOps.GT, *(double*)faceIdDia) != 0)
                    || (IsThisTheInternConfFace(face, aGask) != 0 && CompareReal(*(double*)(((nint)aGask) + 120), RelOps.LT, *(double*)(((nint)face) + 112)) != 0))
                {
                    return 6;
                }
                // For a kind-0 facing, the gasket value at +80 is replaced by EngMinReal of itself
                // and the facing's +104. Types 0, 4 and 5 never pass the facing's +104 pair to
                // GasketFacingValidDias2; only the two calls after the switch reach it.
                if (*(ushort*)(((nint)face) + 0) == 0) // FACE_FEMALE
                {
                    *(double*)(((nint)aGask) + 80) = EngMinReal(*(double*)(((nint)aGask) + 80), *(double*)faceIdDia);
                }
                break;
            }
            case 1: // TandGID, IdTandGid
            case 2: // TandGOD, OdTandGod
            {
                // The kind-0 facing and all other kinds use opposite tests. Kind 0 fails when the
                // gasket's +112 is LT the facing's +104, while other kinds fail when it is GT. The
                // second test also swaps which value sits on each side of LT.
                if (*(ushort*)(((nint)face) + 0) == 0) // FACE_FEMALE
                {
                    if (CompareReal(*(double*)(((nint)aGask) + 112), RelOps.LT, *(double*)faceIdDia) != 0
                        || CompareReal(*(double*)(((nint)face) + 112), RelOps.LT, *(double*)(((nint)aGask) + 120)) != 0)
                    {
                        return 6;
                    }
                }
                else
                {
                    if (CompareReal(*(double*)(((nint)aGask) + 112), RelOps.GT, *(double*)faceIdDia) != 0
                        || CompareReal(*(double*)(((nint)aGask) + 120), RelOps.LT, *(double*)(((nint)face) + 112)) != 0)
                    {
                        return 6;
                    }
                }
                GasketFacingValidDias2(aGask, (double*)faceIdDia);
                break;
            }
            // Flat gaskets apply the kind-0 tests from cases 1 and 2 to every facing kind, so the
            // facing kind at +0 makes no difference here.
            case 3: // Flat
            {
                if (CompareReal(*(double*)(((nint)aGask) + 112), RelOps.LT, *(double*)faceIdDia) != 0
                    || CompareReal(*(double*)(((nint)face) + 112), RelOps.LT, *(double*)(((nint)aGask) + 120)) != 0)
                {
                    return 6;
                }
                GasketFacingValidDias2(aGask, (double*)faceIdDia);
                break;
            }
            // Types 6 and 7 apply the same tests that cases 1 and 2 use for a facing of nonzero
            // kind, whatever the facing kind is.
            case 6: // IntGasOuterRing
            case 7: // IntGasInnerRing
            {
                if (CompareReal(*(double*)(((nint)aGask) + 112), RelOps.GT, *(double*)faceIdDia) != 0
                    || CompareReal(*(double*)(((nint)aGask) + 120), RelOps.LT, *(double*)(((nint)face) + 112)) != 0)
                {
                    return 6;
                }
                GasketFacingValidDias2(aGask, (double*)faceIdDia);
                break;
            }
            // Types 8 and 9 skip the per-type diameter tests but still pass the facing's +104 pair
            // on. Only the +120 test before the switch and the limit check after it can fail them.
            case 8: // Fixed_Height_Inner_Ring
            {
                GasketFacingValidDias2(aGask, (double*)faceIdDia);
                break;
            }
            case 9: // Fixed_Height_Outer_Ring
            {
                GasketFacingValidDias2(aGask, (double*)faceIdDia);
                break;
            }
            default: return 1;
        }
        // After the per-type checks, the gasket limits at +80 and +88 are widened by the facing
        // mean pair and by the gasket's own pair. The limits must then still pass CompareReal with
        // RelOps.LE against each other.
        GasketFacingValidDias2(aGask, (double*)(((nint)face) + 16));
        // The gasket's own pair at +112 goes in last, after the facing pair at +16 and, for types
        // other than 0, 4 and 5, the facing pair at +104.
        GasketFacingValidDias2(aGask, (double*)(((nint)aGask) + 112));
        if (CompareReal(*(double*)(((nint)aGask) + 80), RelOps.LE, *(double*)(((nint)aGask) + 88)) == 0)
        {
            return 0;
        }
        return 6;
    }

    // Check the inner/outer facing diameters for validity
    internal static unsafe ushort FacingValidDias(F23Dgasket* aGask, F23Dfacing* faceA, F23Dfacing* faceB)
    {
        // faceA is always checked and faceB is optional. When faceB is null, only faceA's own
        // ordering is checked and the pairing rules below are skipped.
        ushort ok = FacingValidDias2(faceA, aGask);
        if (ok == 0 && faceB != (F23Dfacing*)0)
        {
            ok = FacingValidDias2(faceB, aGask);
            if (ok == 0)
            {
                F23Dfacing* aFaceP;
                F23Dfacing* aFaceX;
                // The pairing rules need a facing of kind 2. faceA is chosen when both are kind 2;
                // when neither is, the 0 from the two single-facing checks is returned.
                if (*(ushort*)(((nint)faceA) + 0) == 2)
                {
                    aFaceP = faceA;
                    aFaceX = faceB;
                }
                else if (*(ushort*)(((nint)faceB) + 0) != 2)
                {
                    return ok;
                }
                else
                {
                    aFaceP = faceB;
                    aFaceX = faceA;
                }
                if (aFaceP != null)
                {
                    // Confinable types 0, 4 and 5 compare the kind-2 facing's +104 with the other
                    // facing. When the gasket is confined, the test is against the other facing's
                    // +112, and also its +104 when that facing is kind 0. When it is not confined,
                    // the test is against its +104 only. Cases 1 and 2 get three tests below, and
                    // all other types rely on the single-facing checks alone.
                    if (GasketCanBeInternallyConfined(aGask) != 0)
                    {
                        // Here the gasket type is already known to be confinable, so
                        // IsGasketInternallyConfined only reads the flag at +8 and writes nothing.
                        if (IsGasketInternallyConfined(aGask) != 0)
                        {
                            if (CompareReal(*(double*)(((nint)aFaceP) + 104), RelOps.LT, *(double*)(((nint)aFaceX) + 112)) != 0
                                || (*(ushort*)(((nint)aFaceX) + 0) == 0 && CompareReal(*(double*)(((nint)aFaceP) + 104), RelOps.LT, *(double*)(((nint)aFaceX) + 104)) != 0))
                            {
                                ok = 6;
                            }
                        }
                        else if (CompareReal(*(double*)(((nint)aFaceP) + 104), RelOps.LT, *(double*)(((nint)aFaceX) + 104)) != 0)
                        {
                            ok = 6;
                        }
                    }
                    else if (GasketIsTandGtype(aGask) != 0)
                    {
                        if (CompareReal(*(double*)(((nint)aFaceP) + 104), RelOps.LT, *(double*)(((nint)aFaceX) + 104)) != 0
                            || CompareReal(*(double*)(((nint)aFaceP) + 112), RelOps.GT, *(double*)(((nint)aFaceX) + 112)) != 0
                            || CompareReal(*(double*)(((nint)aFaceX) + 104), RelOps.LE, *(double*)(((nint)aFaceX) + 112)) != 0)
                        {
                            ok = 6;
                        }
                    }
                }
            }
        }
        return ok;
    }

    /// <summary>
    /// Tests a facing's own diameters at +104 and +112 against its pair at +16 and +24. It returns
    /// 0 only when all three CompareReal calls return 0, and 6 as soon as the &amp;&amp; chain
    /// meets a nonzero result.
    /// </summary>
    internal static unsafe ushort FacingValidDias2(F23Dfacing* face, F23Dgasket* aGask)
    {
        if (CompareReal(*(double*)(((nint)face) + 104), RelOps.GT, *(double*)(((nint)face) + 16)) == 0
            && CompareReal(*(double*)(((nint)face) + 104), RelOps.LE, *(double*)(((nint)face) + 112)) == 0
            && CompareReal(*(double*)(((nint)face) + 112), RelOps.LT, *(double*)(((nint)face) + 24)) == 0)
        {
            return 0;
        }
        return 6;
    }

    // Computes the necessary facing heights, returns error codes of 0 or 10
    internal static unsafe ushort FacingCheckSetHeights(F23Dfacing* face, F23DGeometryData* v, F23Dgasket* aGask)
    {
        // IsThisTheInternConfFace zeroes +40 whenever it returns 0, so only a facing for which it
        // returns 1 gets the +40 test. When CompareReal reports +40 LE 0.0, 10 is returned before
        // any height is touched.
        if (IsThisTheInternConfFace(face, aGask) != 0 && CompareReal(*(double*)(((nint)face) + 40), RelOps.LE, 0.0) != 0) { return 10; }
        // A kind-1 facing always gets 0.0 at +128. Other kinds receive or keep a height depending
        // on the gasket type.
        if (*(ushort*)(((nint)face) + 0) != 1) // FACE_MALE
        {
            switch (*(ushort*)(((nint)aGask) + 6))
            {
                // Types 2 and 3 always overwrite +128 with the default from FacingGetDefaultHyt,
                // so any entered height is replaced. All other types keep the entered height and
                // return 10 when CompareReal reports it LE 0.0.
                case 2: // TandGOD
                case 3: // Flat
                {
                    *(double*)(((nint)face) + 128) = FacingGetDefaultHyt(v);
                    break;
                }
                default:
                {
                    if (CompareReal(*(double*)(((nint)face) + 128), RelOps.LE, 0.0) != 0) { return 10; }
                    break;
                }
            }
        }
        else
        {
            *(double*)(((nint)face) + 128) = 0.0;
        }
        return 0;
    }

    /// <summary>
    /// Picks the default height from the unit code at v+6: 0.015625 when the code is 1 and 0.4 for
    /// any other code, with no ConvertReal call applied.
    /// </summary>
    internal static unsafe double FacingGetDefaultHyt(F23DGeometryData* v)
    {
        if (*(ushort*)(((nint)v) + 6) == 1) { return 0.015625; }
        return 0.4;
    }

    /// <summary>
    /// Returns 1 for a facing not of kind 2 on an internally confined gasket. Every other call
    /// zeroes the facing's value at +40 as a side effect, which also happens inside
    /// GasketFacingValidDias and FacingCheckSetHeights.
    /// </summary>
    internal static unsafe ushort IsThisTheInternConfFace(F23Dfacing* face, F23Dgasket* aGask)
    {
        if (IsGasketInternallyConfined(aGask) != 0 && *(ushort*)(((nint)face) + 0) != 2) { return 1; }
        *(double*)(((nint)face) + 40) = 0.0; return 0;
    }

    internal static unsafe ushort GasketCanBeInternallyConfined(F23Dgasket* aGask)
    {
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            case 0: // StdRing
            case 4: // IntGas_DHeight
            case 5: // IntGasId_DHeight
            {
                return 1;
            }
            default: return 0;
        }
    }

    /// <summary>
    /// For types other than 0, 4 and 5, the flag at +8 is forced to 1 first, so those types always
    /// report 0. For confinable types the stored flag decides, and only a stored 0 makes the method
    /// return 1.
    /// </summary>
    internal static unsafe ushort IsGasketInternallyConfined(F23Dgasket* aGask)
    {
        if (GasketCanBeInternallyConfined(aGask) == 0) { *(short*)(((nint)aGask) + 8) = 1; }
        return (ushort)(*(ushort*)(((nint)aGask) + 8) == 0 ? 1 : 0);
    }

    internal static unsafe ushort GasketHasMeanDiaInput(F23Dgasket* aGask)
    {
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            case 6:
            case 7:
            case 9:
            {
                return 1;
            }
            default: return 0;
        }
    }

    /// <summary>
    /// Types 1, 2 and 3 report 1 and all others report 0. No type is in both this set and the set
    /// of 6, 7 and 9 from GasketHasMeanDiaInput.
    /// </summary>
    internal static unsafe ushort GasketHasFacingIdInput(F23Dgasket* aGask)
    {
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            case 1:
            case 2:
            case 3:
            {
                return 1;
            }
            default: return 0;
        }
    }

    /// <summary>
    /// Runs SetChkGasketInput, then GasketValidPassPart, and stops at the first nonzero code.
    /// GasketValidPassPart must run before +10 is read, because it sets that flag to 1 for types 6
    /// to 9. With the flag at 0 and bit 16 of designOpts clear, 15 is returned when CompareReal
    /// reports +72 LE 0.0; with bit 16 set, +72 is not checked. With the flag nonzero, +72 is
    /// cleared.
    /// </summary>
    internal static unsafe ushort GasketValidInput(ushort designOpts, F23DGeometryData* v, F23Dgasket* aGask, F23Dfacing* faceA, F23Dfacing* faceB)
    {
        ushort ok = SetChkGasketInput(designOpts, v, aGask);
        if (ok == 0)
        {
            ok = GasketValidPassPart(aGask);
            if (ok == 0)
            {
                if (*(ushort*)(((nint)aGask) + 10) == 0)
                {
                    if (((ushort)(designOpts & 16)) == 0)
                    {
                        if (CompareReal(*(double*)(((nint)aGask) + 72), RelOps.LE, 0.0) != 0) { return 15; }
                    }
                }
                else
                {
                    *(double*)(((nint)aGask) + 72) = 0.0;
                }
            }
        }
        return ok;
    }

    /// <summary>
    /// Types 0 to 5 leave the flag at +10 unchanged, so a value set earlier survives. Types 6 to 9
    /// force the flag to 1, and any other type returns 1 without writing.
    /// </summary>
    internal static unsafe ushort GasketValidPassPart(F23Dgasket* aGask)
    {
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            {
                return 0;
            }
            case 6:
            case 7:
            case 8:
            case 9:
            {
                *(short*)(((nint)aGask) + 10) = 1; // hasPass
                return 0;
            }
            default: return 1;
        }
    }

    /// <summary>
    /// Only after F23DGeometryCylWtVol returns 0 is the shell's value at +80 subtracted from the
    /// facing's +136. Each successful call subtracts again: with +136 at 50.0 and a shell value of
    /// 8.0 each time, one call leaves 42.0 and a second leaves 34.0. The code from
    /// F23DGeometryCylWtVol is returned either way.
    /// </summary>
    internal static unsafe ushort GetFacingWt2(F23DGeometryData* v, F23Dfacing* face, F23DGeometryShell* cyl)
    {
        ushort ok = F23DGeometryCylWtVol(v, cyl);
        if (ok == 0) { *(double*)(((nint)face) + 136) = *(double*)(((nint)face) + 136) - *(double*)(((nint)cyl) + 80); }
        return ok;
    }

    internal static unsafe ushort ChkBoltPcdGasket(F23DGeometryData* v, F23Dgasket* aGask, F23Dbolt* aBolt)
    {
        double maxBoltPitch, minBoltPitch;
        // Type 8 bounds the pitch diameter on both sides, using the gasket diameters, the bolt
        // value at +104 and a margin of twice ConvertReal's result for 5.0. For example, with a
        // margin of 10.0, +112 at 200.0, +120 at 100.0 and +104 at 20.0, the maximum is 170.0 and
        // the minimum is 130.0.
        if (*(ushort*)(((nint)aGask) + 6) == 8)
        {
            double maxBoltIdToOdDist = ConvertReal(0, 0, *(ushort*)(((nint)v) + 6), 5.0) * 2.0;
            double boltHole = *(double*)(((nint)aBolt) + 104);
            maxBoltPitch = *(double*)(((nint)aGask) + 112) - boltHole - maxBoltIdToOdDist;
            minBoltPitch = *(double*)(((nint)aGask) + 120) + boltHole + maxBoltIdToOdDist;
        }
        else
        {
            // Other types get only a lower bound: the gasket value at +232 plus the bolt value at
            // +104. 1E+35 stands in as an upper bound that no real diameter reaches.
            minBoltPitch = *(double*)(((nint)aGask) + 232) + *(double*)(((nint)aBolt) + 104);
            maxBoltPitch = 1E+35;
        }
        SetBoltPcdMax(aBolt, maxBoltPitch);
        // SetBoltPcdMin writes +96 only when CompareReal reports the new minimum GT the stored
        // one. Otherwise the stored value stays and is what BoltPcdIsValid tests.
        SetBoltPcdMin(aBolt, minBoltPitch);
        if(BoltPcdIsValid(aBolt) != 0) { return 0; }    
        return 6;
    }

    /// <summary>
    /// Type 8 counts as flat here but types 6, 7 and 9 do not, and unknown types report 0.
    /// </summary>
    internal static unsafe ushort GasketIsFlatType(F23Dgasket* aGask)
    {
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            case 0: // StdRing
            case 1: // TandGID, IdTandGid
            case 2: // TandGOD, OdTandGod
            case 3: // Flat
            case 4: // IntGas_DHeight
            case 5: // IntGasId_DHeight
            case 8: // Fixed_Height_Inner_Ring
            {
                return 1;
            }
            default: return 0;
        }
    }

    internal static unsafe ushort GasketIsTandGtype(F23Dgasket* aGask)
    {
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            case 1: // TandGID, IdTandGid
            case 2: // TandGOD, OdTandGod
            {
                return 1;
            }
            default: return 0;
        }
    }

    /// <summary>
    /// Types 8 and 9 are the only listed types outside this set, and unknown values also report 0.
    /// </summary>
    internal static unsafe ushort GasketIsEdgeBendType(F23Dgasket* aGask)
    {
        switch (*(ushort*)(((nint)aGask) + 6))
        {
            case 0: // StdRing
            case 1: // TandGID, IdTandGid
            case 2: // TandGOD, OdTandGod
            case 3: // Flat
            case 4: // IntGas_DHeight
            case 5: // IntGasId_DHeight
            case 6: // IntGasOuterRing
            case 7: // IntGasInnerRing
            {
                return 1;
            }
            default: return 0;
        }
    }

    /// <summary>
    /// Divides edgeThk times 6.0 by the factor at g+584 plus 0.5, then adds twice the bolt value at
    /// +104. With edgeThk 3.0, a factor of 1.0 and +104 at 0.75, this gives 18.0 / 1.5 + 1.5 =
    /// 13.5.
    /// </summary>
    internal static unsafe double GetMaxBoltPitch(F23Dbolt* bolt, E2kGasket* g, double edgeThk) => edgeThk * 6.0 / ((*(double*)(((nint)g) + 584)) + 0.5) + (*(double*)(((nint)bolt) + 104) * 2);

    /// <summary>
    /// When the field at +48 is 3, FlangeQty reports two flanges. The gasket selector at +0 then
    /// becomes 1 only if the field at +2 is 0; otherwise the method returns 1 and leaves +0
    /// unchanged. Any other +48 value sets the selector to 0. Offset +48 is the address that
    /// SetFlangeDefaultDiaInput reads as flange 0's taper style.
    /// </summary>
    internal static unsafe ushort pGasketFace(F23DflangeS* flngS)
    {
        if (*(ushort*)(((nint)flngS) + 48) == 3)
        {
            if (*(ushort*)(((nint)flngS) + 2) == 0) // belowopgn
            {
                *(short*)(((nint)flngS) + 0) = 1; // which_gask
            }
            else
            {
                return 1;
            }
        }
        else
        {
            *(short*)(((nint)flngS) + 0) = 0; // which_gask
        }
        return 0;
    }

    /// <summary>
    /// Returns the inverse of the flag at +2: 1 when it is 0, and 0 otherwise.
    /// </summary>
    internal static unsafe ushort GetHubDiaPtr(F23DflangeS* flngS) => (ushort)(*(ushort*)(((nint)flngS) + 2) == 0 ? 1 : 0);

    internal static unsafe ushort FlangeQty(F23DflangeS* flngS) => (ushort)(*(ushort*)(((nint)flngS) + 48) == 3 ? 2 : 1);

    /// <summary>
    /// Fills default diameters for flange mFlng, whose fields start mFlng times 528 bytes from
    /// flngS, so mFlng 1 starts at offset 528. The branch is chosen by the shared flag at flngS+2,
    /// and the ring values at +1104 to +1136 are read from flngS itself. It returns 1 for a taper
    /// style its branch does not handle and passes on nonzero codes from the hub-input helpers.
    /// Otherwise it ends with the diameter-ordering check.
    /// </summary>
    internal static unsafe ushort SetFlangeDefaultDiaInput(ushort mFlng, F23DGeometryData* v, F23DflangeS* flngS)
    {
        // Avoid doing pointer calculations at each memory access
        F23DflangeS* mFlngS_mFlng = (F23DflangeS*)(((nint)flngS) + (((nint)mFlng) * 528));
        *(short*)(((nint)mFlngS_mFlng) + 432) = 3; // d3_method[0]
        *(short*)(((nint)mFlngS_mFlng) + 296) = 3; // ufg_method[0]

        if (*(ushort*)(((nint)flngS) + 2) == 0) // belowopgn
        {
            F23DflangeS* mFlngS_mFlng_u = (F23DflangeS*)(((nint)mFlngS_mFlng) + 104);
            *(double*)mFlngS_mFlng_u = *(double*)(((nint)mFlngS_mFlng) + 312); // ufg_dim[u]
            *(ushort*)(((nint)mFlngS_mFlng) + 90) = *(ushort*)(((nint)mFlngS_mFlng) + 300); // sDiaFt[u]

            F23DflangeS* mFlngS_mFlng_large = (F23DflangeS*)(((nint)mFlngS_mFlng) + 112);
            switch (*(ushort*)(((nint)mFlngS_mFlng) + 48)) // taper_style[mFlng]
            {
                // GOOD writes the ring's large end to both +320 and +112 and its code to both +302
                // and +92, so SetDefaultHubInputN and the final check read the ring's value.
                case 0: // GOOD
                {
                    double ringEnd = *(double*)(((nint)flngS) + 1136); // ring_large_end
                    *(double*)(((nint)mFlngS_mFlng) + 320) = ringEnd;
                    *(double*)mFlngS_mFlng_large = ringEnd; // large_end_dim[mFlng]
                    ushort ringEndFt = *(ushort*)(((nint)flngS) + 1118);
                    *(ushort*)(((nint)mFlngS_mFlng) + 302) = ringEndFt;
                    *(ushort*)(((nint)mFlngS_mFlng) + 92) = ringEndFt; // sDiaFt[mFlng] = large_end_ft
                    *(double*)(((nint)mFlngS_mFlng) + 120) = 0.0; // flange_length[mFlng]
                    break;
                }
                case 1: // BORE
                {
                    *(double*)mFlngS_mFlng_large = *(double*)(((nint)mFlngS_mFlng) + 320); // large_end_dim[mFlng]
                    *(ushort*)(((nint)mFlngS_mFlng) + 92) = *(ushort*)(((nint)mFlngS_mFlng) + 302); // sDiaFt[mFlng]
                    *(double*)(((nint)mFlngS_mFlng) + 120) = 0.0; // length[mFlng]
                    break;
                }
                case 2: // UNC
                {
                    *(double*)mFlngS_mFlng_large = *(double*)(((nint)flngS) + 1136); // large_end_dim[mFlng]
                    *(ushort*)(((nint)mFlngS_mFlng) + 92) = *(ushort*)(((nint)flngS) + 1118); // sDiaFt[mFlng]
                    *(double*)(((nint)mFlngS_mFlng) + 120) = 0.0; // length[mFlng]
                    break;
                }
                // UNP keeps the length at +120 rather than clearing it, and uses it: with +120 at
                // 2.0 and +320 at 10.0, the large end becomes 14.0.
                case 3: // UNP
                {
                    *(double*)mFlngS_mFlng_large = (*(double*)(((nint)mFlngS_mFlng) + 120) * 2.0) + *(double*)(((nint)mFlngS_mFlng) + 320); // hub_large_end
                    *(ushort*)(((nint)mFlngS_mFlng) + 92) = *(ushort*)(((nint)mFlngS_mFlng) + 302); // sDiaFt[mFlng]
                    break;
                }
                default: return 1;
            }
            ushort ret = SetDefaultHubInputN(mFlng, v, flngS);
            if (ret != 0) { return ret; }
        }
        else
        {
            *(double*)(((nint)mFlngS_mFlng) + 120) = 0.0;

            // In this branch the length at +120 is cleared for every style, and style 3 is not
            // handled, so it returns 1.
            switch (*(ushort*)(((nint)mFlngS_mFlng) + 48)) // taper_style[mFlng]
            {
                // GOOD here copies the ring's small end into both +312 and +104, the counterpart
                // of the large-end copy in the other branch.
                case 0: // GOOD
                {
                    F23DflangeS* mFlngS_mFlng_u = (F23DflangeS*)(((nint)mFlngS_mFlng) + 104);
                    double ringEnd = *(double*)(((nint)flngS) + 1128); // ring_small_end
                    *(double*)(((nint)mFlngS_mFlng) + 312) = ringEnd;
                    *(double*)mFlngS_mFlng_u = ringEnd; // ufg_dim[u]
                    ushort ringEndFt = *(ushort*)(((nint)flngS) + 1116);
                    *(ushort*)(((nint)mFlngS_mFlng) + 300) = ringEndFt;
                    *(ushort*)(((nint)mFlngS_mFlng) + 90) = ringEndFt; // sDiaFt[u]

                    F23DflangeS* mFlngS_mFlng_large = (F23DflangeS*)(((nint)mFlngS_mFlng) + 112);
                    *(double*)mFlngS_mFlng_large = *(double*)(((nint)mFlngS_mFlng) + 320); // large_end_dim[mFlng]
                    *(ushort*)(((nint)mFlngS_mFlng) + 92) = *(ushort*)(((nint)mFlngS_mFlng) + 302); // sDiaFt[mFlng]
                    break;
                }
                case 1: // BORE
                {
                    F23DflangeS* mFlngS_mFlng_u = (F23DflangeS*)(((nint)mFlngS_mFlng) + 104);
                    *(double*)mFlngS_mFlng_u = *(double*)(((nint)mFlngS_mFlng) + 312); // ufg_dim[u]
                    *(ushort*)(((nint)mFlngS_mFlng) + 90) = *(ushort*)(((nint)mFlngS_mFlng) + 300); // sDiaFt[u]

                    F23DflangeS* mFlngS_mFlng_large = (F23DflangeS*)(((nint)mFlngS_mFlng) + 112);
                    *(double*)mFlngS_mFlng_large = *(double*)(((nint)mFlngS_mFlng) + 320); // large_end_dim[mFlng]
                    *(ushort*)(((nint)mFlngS_mFlng) + 92) = *(ushort*)(((nint)mFlngS_mFlng) + 302); // sDiaFt[mFlng]
                    break;
                }
                case 2: // UNC
                {
                    F23DflangeS* mFlngS_mFlng_u = (F23DflangeS*)(((nint)mFlngS_mFlng) + 104);
                    *(double*)mFlngS_mFlng_u = *(double*)(((nint)flngS) + 1128); // ufg_dim[u] = ring_small_end
                    *(ushort*)(((nint)mFlngS_mFlng) + 90) = *(ushort*)(((nint)flngS) + 1116); // ring_ufg_sDiaFt

                    F23DflangeS* mFlngS_mFlng_large = (F23DflangeS*)(((nint)mFlngS_mFlng) + 112);
                    *(double*)mFlngS_mFlng_large = *(double*)(((nint)mFlngS_mFlng) + 320); // large_end_dim[mFlng]
                    *(ushort*)(((nint)mFlngS_mFlng) + 92) = *(ushort*)(((nint)mFlngS_mFlng) + 302); // sDiaFt[mFlng]
                    break;
                }
                default: return 1;
            }
            ushort ret = SetDefaultHubInputR(mFlng, flngS); if (ret != 0) { return ret; }
        }
        // When FlangeHasHub returns nonzero, the hub block is kept and the shell at +432 is set up
        // by F23DGeometryNoidSet, whose nonzero result becomes 1. Otherwise 160 bytes from +416
        // are zeroed. That also clears the 3 stored at +432 at the start of this method, and any
        // +424, +446 and +464 values the hub helpers wrote.
        if (FlangeHasHub(1, mFlng, flngS) != 0)
        {
            if (*(ushort*)(((nint)mFlngS_mFlng) + 50) == 1) { *(double*)(((nint)mFlngS_mFlng) + 56) = 0.0; }
            if (F23DGeometryNoidSet(3, (F23DGeometryShell*)(((nint)mFlngS_mFlng) + 432)) != 0) { return 1; }
        }
        else
        {
            memset((void*)(((nint)mFlngS_mFlng) + 416), 0, 160u);
        }
        F23DflangeS* mFlngS_mFlng_u2 = (F23DflangeS*)(((nint)mFlngS_mFlng) + 104);
        F23DflangeS* mFlngS_mFlng_large2 = (F23DflangeS*)(((nint)mFlngS_mFlng) + 112);
        // Returns 0 only when CompareReal returns 0 for both LE tests, +312 against +320 and +104
        // against +112; otherwise it returns 6.
        if (CompareReal(*(double*)(((nint)mFlngS_mFlng) + 312), RelOps.LE, *(double*)(((nint)mFlngS_mFlng) + 320)) == 0
            && CompareReal(*(double*)mFlngS_mFlng_u2, RelOps.LE, *(double*)mFlngS_mFlng_large2) == 0)
        {
            return 0;
        }
        return 6;
    }

    /// <summary>
    /// Sets up hub input for flange mFlng. It first copies ring or large-end data into the flange's
    /// shell at +432 according to taper style. Then, when the flag at +50 is 0, it runs hub slope,
    /// length and pHub checks controlled by bits 2 and 4 of the option word at flngS+6. A nonzero
    /// code from SetMaxHubSlope, SetHubLength or ChkHubSlope is returned at once, and its own
    /// checks return 6, 16 or 1.
    /// </summary>
    internal static unsafe ushort SetDefaultHubInputN(ushort mFlng, F23DGeometryData* v, F23DflangeS* flngS)
    {
        // Avoid doing pointer calculations at each memory access
        ushort ok = 0;
        F23DflangeS* mFlngS_mFlng = (F23DflangeS*)(((nint)flngS) + (((nint)mFlng) * 528));
        switch (*(ushort*)(((nint)mFlngS_mFlng) + 48)) // taper_style[mFlng]
        {
            case 0: // GOOD
            {
                // Copies the ring shell at flngS+1104 into the flange's shell at +432, then hands
                // the same pair to F23GeometryCylDiaPtrs.
                F23DCopyDiaThk((F23DGeometryShell*)(((nint)flngS) + 1104), (F23DGeometryShell*)(((nint)mFlngS_mFlng) + 432)); // ring_ff_shell
                F23GeometryCylDiaPtrs((F23DGeometryShell*)(((nint)flngS) + 1104), (F23DGeometryShell*)(((nint)mFlngS_mFlng) + 432)); // ring_ff_shell
                break;
            }
            case 1: // BORE
            case 2: // UNC
            {
                // With +50 at 0, the large-end value and its code are copied as thickness. With
                // +50 nonzero, the ring shell is copied only when FlangeHasHub returns nonzero;
                // otherwise nothing is written.
                if (*(ushort*)(((nint)mFlngS_mFlng) + 50) == 0) // hasHub
                {
                    *(double*)(((nint)mFlngS_mFlng) + 464) = *(double*)(((nint)mFlngS_mFlng) + 320); // large_end_thick[mFlng]
                    *(ushort*)(((nint)mFlngS_mFlng) + 446) = *(ushort*)(((nint)mFlngS_mFlng) + 302); // large_end_thick_ft[mFlng] = large_end_ft
                }
                else if (FlangeHasHub(1, mFlng, flngS) != 0)
                {
                    F23DCopyDiaThk((F23DGeometryShell*)(((nint)flngS) + 1104), (F23DGeometryShell*)(((nint)mFlngS_mFlng) + 432)); // ring_ff_shell
                }
                break;
            }
            case 3: // UNP
            {
                // When the field at flngS+578 is 0, UNP is accepted only for a v+4 code of 0 or 6.
                // Any other code returns 16 before anything is copied.
                if (*(ushort*)(((nint)flngS) + 578) == 0) // bolt_metric
                {
                    switch (*(ushort*)(((nint)v) + 4))
                    {
                        case 0:
                        case 6:
                        {
                            break;
                        }
                        default:
                        {
                            return 16;
                        }
                    }
                }
                *(double*)(((nint)mFlngS_mFlng) + 464) = *(double*)(((nint)mFlngS_mFlng) + 320); // large_end_thick[mFlng]
                *(ushort*)(((nint)mFlngS_mFlng) + 446) = *(ushort*)(((nint)mFlngS_mFlng) + 302); // large_end_thick_ft[mFlng] = large_end_ft
                break;
            }
            default: return 1;
        }
        // The slope, length and pHub checks run only when the flag at +50 is 0. Otherwise +424 is
        // simply copied from +456.
        if (*(ushort*)(((nint)mFlngS_mFlng) + 50) == 0) // hasHub
        {
            ok = SetMaxHubSlope((F23Dflange*)(((nint)mFlngS_mFlng) + 48)); if (ok != 0) { return ok; }
            F23DflangeS* mFlngS_mFlng_pHub = (F23DflangeS*)(((nint)mFlngS_mFlng) + 456);
            // Bit 4 of the option word decides the +424 handling. When the bit is clear, +424 is
            // compared with pHub at +456, and 6 is returned when CompareReal reports it LT. When
            // the bit is set, +424 is overwritten with pHub.
            if ((ushort)(*(ushort*)(((nint)flngS) + 6) & 4) == 0)
            {
                if (CompareReal(*(double*)(((nint)mFlngS_mFlng) + 424), RelOps.LT, *(double*)mFlngS_mFlng_pHub) != 0) { return 6; }
            }
            else
            {
                *(double*)(((nint)mFlngS_mFlng) + 424) = *(double*)mFlngS_mFlng_pHub;
            }
            // With bit 2 clear, SetHubLength runs on the hub block at +416 with the value at +480.
            // ChkHubSlope runs only when bits 2 and 4 are both clear. For example, an option word
            // of 4 copies pHub, calls SetHubLength and skips ChkHubSlope.
            if ((ushort)(*(ushort*)(((nint)flngS) + 6) & 2) == 0)
            {
                ok = SetHubLength(*(double*)(((nint)mFlngS_mFlng) + 480), 0.0, (F23DGeometryHub*)(((nint)mFlngS_mFlng) + 416)); if (ok != 0) { return ok; }
            }
            if ((ushort)(*(ushort*)(((nint)flngS) + 6) & 6) == 0)
            {
                ok = ChkHubSlope(0, (F23Dflange*)(((nint)mFlngS_mFlng) + 48)); if (ok != 0) { return ok; }
            }
            // Whatever the option bits, a pHub value at or below the large-end diameter at +320
            // (RelOps.LE) returns 6.
            if (CompareReal(*(double*)mFlngS_mFlng_pHub, RelOps.LE, *(double*)(((nint)mFlngS_mFlng) + 320)) != 0) { return 6; }
        }
        else
        {
            *(double*)(((nint)mFlngS_mFlng) + 424) = *(double*)(((nint)mFlngS_mFlng) + 456); // pHub_end
        }
        // Reaching this line always returns 0, because every nonzero helper code has already
        // returned.
        return ok;
    }
}
