/*
 * Material and nozzle helpers that read and write raw structures at fixed byte offsets. Material
 * rules pick an action code, classify steel and derive a bolt allowable, while nozzle rules
 * compute distances, effective reinforcement geometry and thickness caps from nozzle, side and
 * combined data blocks. StartUpFlatCov clears and seeds the side and combined blocks before
 * StartUpTestP runs on them. Type codes outside the handled cases go to fatal_error(966, -1).
 */
using System;

internal partial class Module1
{

    internal static unsafe uint GetMatlActionCode(matl_data* mDat, uint action)
    {
        // The material type at offset 60 picks the rule: 0, 1 and 5 return action unchanged, 2
        // lets GetMatlActionEN rework it, and any other type raises fatal_error.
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

    internal static unsafe void myMatlMaxVersusMin(matl_data* mDat, uint action)
    {
        // Each mask sets two bits (192 is 0x80|0x40, 768 is 0x300), and some masks share a bit (20
        // and 12 share 0x4), so the calls run in the order shown.
        myMatlMaxVersusMin2(192, mDat, action);
        myMatlMaxVersusMin2(3, mDat, action);
        myMatlMaxVersusMin2(20, mDat, action);
        myMatlMaxVersusMin2(40, mDat, action);
        myMatlMaxVersusMin2(12, mDat, action);
        myMatlMaxVersusMin2(48, mDat, action);
        myMatlMaxVersusMin2(768, mDat, action);
    }

    internal static unsafe ushort AmSteel(matl_data* m)
    {
        ushort ix = *(ushort*)((nint)m + 56);
        bool isSteel;
        // Index values 1 through 7, 9 and 11 count as steel and give 1; 0, 8, 10 and anything
        // above 11 give 0.
        if (ix < 1 || ix > 7)
        {
            switch (ix)
            {
                case 9:
                case 11:
                    isSteel = true;
                    break;
                default:
                {
                    isSteel = false;
                    break;
                }
            }
        }
        else
        {
            isSteel = true;
        }

        return (ushort)(isSteel ? 1 : 0);
    }

    internal static ushort ConvertOdId2Noid(ushort sVal)
    {
        ushort result;
        // Zero maps to 2 and any nonzero value maps to 1.
        if (sVal == 0)
        {
            result = 2;
        }
        else
        {
            result = 1;
        }

        return result;
    }

    internal static unsafe double DS_BoltA1(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
    {
        // Bits 197 are ORed into the caller's flags, so they are always requested. nomDia is
        // passed for both diameter arguments. The allowable is the value myMatlData leaves at
        // offset 160, times 0.9: 20000 gives 18000.
        myMatlData(dCase, m, mPtr, xtraAction | 197, mTemp, nomDia, nomDia);
        return *(double*)((nint)m + 160) * 0.9;
    }

    internal static unsafe void GetShellStressA1(F23DGeometryNoz* nozl, CombinedDat* CombData)
    {
        // The same stress goes to offsets 368 and 160.
        double stress = DS_ASME1(*(ushort*)((nint)CombData + 2), *(ushort*)((nint)CombData + 410), *(ushort*)((nint)CombData + 420));
        *(double*)((nint)CombData + 368) = stress;
        *(double*)((nint)CombData + 160) = stress;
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
                // Only nozzle types 4 to 7 fill offsets 344 and 384. The flag at offset 2 picks
                // the source indices: zero reads 414 and 424, nonzero reads 410 and 422.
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

    /// <summary>
    /// rad_dist is off_dist1 with a zero offset, while off_dist passes the offset stored at
    /// NozD+16.
    /// </summary>
    internal static unsafe void rad_dist(ushort getRadial, ushort s, double dia, double h, F23DGeometryNoz* nozl, NozlDat* NozD, double* xx, double* yy) => off_dist1(getRadial, s, dia, h, 0.0, nozl, NozD, xx, yy);

    internal static unsafe void off_dist(ushort getRadial, ushort s, double dia, double h, F23DGeometryNoz* nozl, NozlDat* NozD, double* xx, double* yy)
    {
        double offset = *(double*)((nint)NozD + 16);
        off_dist1(getRadial, s, dia, h, offset, nozl, NozD, xx, yy);
    }

    internal static unsafe ushort EffectiveNozzle(uint mCase, ushort p, ushort s, F23DGeometryNoz* nNozl, F23DGeometryNoz* cNozl, NozlDat* NozD, F23DGeometryShell* n, double* nDlim)
    {
        memset(n, 0, 144);
        // Every bit of mCase must be set in the flags at offset 2576. Otherwise n stays zeroed,
        // *nDlim is 0 and the result is 0.
        if ((*(int*)((nint)nNozl + 2576) & (int)mCase) != (int)mCase)
        {
            *nDlim = 0.0;
            return 0;
        }

        // The two doubles are indexed by p*2+s, so each plane and side pair has its own slot in
        // both arrays.
        double maxLower = *(double*)((nint)NozD + (p * 2 + s) * 8 + 1272) - *(double*)((nint)NozD + (p * 2 + s + 24) * 8);
        *nDlim = maxLower;
        // This equals the diameter at 7496 plus twice maxLower: 100 and 10 give 120. *nDlim ends
        // up holding the last limit computed on each path.
        double limit = (*(double*)((nint)cNozl + 7496) * 0.5 + maxLower) * 2.0;
        *nDlim = limit;
        if (mCase == 16777216)
        {
            // The pull-back applies only when the limit is below the value at 7792 and the factor
            // at 328 is under 1.
            if (CompareReal(limit, RelOps.LT, *(double*)((nint)nNozl + 7792)) != 0 && CompareReal(*(double*)((nint)NozD + 328), RelOps.LT, 1.0) != 0)
            {
                maxLower = *nDlim;
                // The limit lies below the value at 7792: it is pulled back by that shortfall,
                // scaled by (1-f)*2*0.5. With limit 120, value 130 and f 0.75:
                // 120 - (130-120)*0.5*0.5 = 117.5. The next line then floors the result at the
                // value at 7496.
                limit = maxLower - (*(double*)((nint)nNozl + 7792) - maxLower) * 0.5 * ((1.0 - *(double*)((nint)NozD + 328)) * 2.0);
                *nDlim = limit;
                limit = EngMaxReal(limit, *(double*)((nint)cNozl + 7496));
                *nDlim = limit;
            }

            *(double*)((nint)n + 24) = EngMinReal(limit, *(double*)((nint)nNozl + 7792));
            *(double*)((nint)n + 32) = *(double*)((nint)cNozl + 7496);
        }
        else
        {
            // The other cases first cap the limit by the value at NozD+40. Case 8388608 then adds
            // twice NozD+352 to the diameter for offset 32.
            limit = EngMinReal(limit, *(double*)((nint)NozD + 40));
            *nDlim = limit;
            if (mCase != 8388608)
            {
                if (mCase != 33554432)
                {
                    fatal_error(966, -1);
                }
                else
                {
                    *(double*)((nint)n + 24) = EngMinReal(limit, *(double*)((nint)cNozl + 7936));
                    *(double*)((nint)n + 32) = *(double*)((nint)cNozl + 7944);
                }
            }
            else
            {
                *(double*)((nint)n + 24) = EngMinReal(limit, *(double*)((nint)cNozl + 7792));
                *(double*)((nint)n + 32) = *(double*)((nint)NozD + 352) * 2.0 + *(double*)((nint)cNozl + 7496);
            }
        }

        // The result is 1 when F23DGeometryNoidSet(3, n) returns 0, and 0 otherwise.
        return (ushort)((F23DGeometryNoidSet(3, n) == 0) ? 1 : 0);
    }

    internal static unsafe double GetMaxThkTx(F23DGeometryNoz* corNozl, NozlDat* NozD)
    {
        // This is half the gap between NozD+40 and the diameter, capped by offset 7808. With 140
        // and 100 the half gap is 20, and a cap of 15 gives 15.
        double maxLower = (*(double*)((nint)NozD + 40) - *(double*)((nint)corNozl + 7496)) * 0.5;
        return EngMinReal(maxLower, *(double*)((nint)corNozl + 7808));
    }

    internal static unsafe ushort amCombinedSide(ushort p, ushort s, F23DGeometryNoz* Nozl, NozlDat* NozD) => (ushort)((p == NozlPlaneQty(Nozl) && s == *(ushort*)((nint)NozD + 12)) ? 1 : 0);

    internal static unsafe void StartUpFlatCov(F23DGeometryNoz* NewNozl, NozlDat* NozD, CombinedDat* CombData)
    {
        // There are two 2040-byte side blocks. Each is cleared before its count at offset 14 and
        // its leading word are written, so those writes survive the clear.
        ushort side = 0;
        do
        {
            NozlDat* sideBlock = (NozlDat*)((nint)NozD + side * 2040);
            memset(sideBlock, 0, 2040);
            *(short*)((nint)sideBlock + 14) = 1;
            *(int*)((nint)NozD + side * 2040) = nozlSideInitWord;
            ++side;
        } while (side < 2);

        memset(CombData, 0, 448);
        // Types 0 and 2 set the flag at offset 4. Type 1 leaves it zero.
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

        double* press = (double*)((nint)CombData + 56);
        // E2kPressIntExt fills the pressure slot at 56 and returns the external flag, which is
        // stored at offset 6.
        ushort external = E2kPressIntExt(1, press);
        *(ushort*)((nint)CombData + 6) = external;
        // When the pressure is external, only its magnitude is kept.
        if (external != 0)
        {
            *press = fabs(*press);
        }

        // StartUpTestP runs last, so it sees the cleared and seeded combined block.
        StartUpTestP(CombData, 0);
    }
}
