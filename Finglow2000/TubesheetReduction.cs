/*
 * Reduces tubesheet design thickness for two cases: a stationary tubesheet, where facing steps are
 * split between the channel and shell sides, and a floating tubesheet, where every step is on the
 * channel-side facing. Both paths first call GetThinnedTS, then take facing steps from
 * GetFacingDeductions, then return 3 when the tubesheet thickness is not positive and 4 when
 * either edge thickness is not positive. The rest are small helpers for gaskets, quantities, menu
 * lookups, pressure-space indices and bolting, plus a pass that fills zero cells of EN 1591 gasket
 * tables from their neighbours.
 */
using TEMA_Engine_Interface_Library;


using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;

internal partial class Module1
{
	internal static unsafe ushort ReduceStatTS(F23Dtubesheet* TS, F23Dgasket* gask, F23DGeometryShell* aSh, F23DGeometryShell* aCh)
	{
		ushort i;
		double Detube, DetubeNot0, totEtubeEF, totEtubeNEF;
		ushort result;
		// GetThinnedTS already subtracts AddSupMat from TS->t when status bit 0 is set, so the
		// starting edge thicknesses below are taken from the thinned value.
		if (GetThinnedTS(TS) != 0)
		{
			DetubeNot0 = TS->deduct.Detube;
			Detube = TS->deduct.bolt.corrDet;
			totEtubeNEF = aCh->tubeSheetOD;
			totEtubeEF = aSh->tubeSheetOD;
		}
		else
		{
			totEtubeEF = 0;
			totEtubeNEF = 0;
			Detube = 0;
			DetubeNot0 = 0;
		}
		double reducThk;
		F23Dfacing* F2statTS;
		double otlBE = TS->t;
		TS->reducThkEF = otlBE;
		TS->reducThkNEF = otlBE;
		if ((ChannelIsWelded(TS) != 0 && ShellIsWelded(TS) != 0))
		{ //if statTS is all welded, no need to calc deductions
			// The channel and shell facings are addressed as consecutive F23Dfacing entries from
			// deduct.channel; later reads of deduct.channel and deduct.shell rely on channelSide
			// and shellSide mapping onto those two fields.
			for (i = (ushort)StatTS.channelSide; i <= (int)StatTS.shellSide; i++)
			{
				memset(&TS->deduct.channel + i, 0, (uint)Marshal.SizeOf(typeof(F23Dfacing)));
			}
			reducThk = TS->t - (Detube + DetubeNot0);
			TS->t = reducThk;
			TS->reducThkEF = reducThk;
			TS->reducThkNEF = reducThk;
		}
		else
		{ //not all welded - calc deductions
			for (i = (ushort)StatTS.channelSide; i <= (int)StatTS.shellSide; i++)
			{
				F2statTS = &TS->deduct.channel + i;
				F2statTS->sidePart.postTube = 0;
				F2statTS->sumOfSteps = 0;
			}

			// Once one side is welded, its facing record is cleared and the other side's
			// sumOfSteps is preset from the opposite geometry's tubesheet OD value.
			if (ChannelIsWelded(TS) != 0) // welded channel - facing steps are 0
			{
				memset(&TS->deduct.channel + (int)StatTS.channelSide, 0, (uint)Marshal.SizeOf(typeof(F23Dfacing)));
				TS->deduct.shell.sumOfSteps = totEtubeNEF;
			}
			else if (ShellIsWelded(TS) != 0) // welded shell - facing steps are 0
			{
				memset(&TS->deduct.channel + (int)StatTS.shellSide, 0, (uint)Marshal.SizeOf(typeof(F23Dfacing)));
				F2statTS = &TS->deduct.channel + (int)StatTS.channelSide;
				F2statTS->sumOfSteps = totEtubeEF;
			}
			else if (TS->bBolted == 0)
			{ // neither bolted nor welded, do deduction calcs before step calcs
				for (i = (ushort)StatTS.channelSide; i <= (int)StatTS.shellSide; i++)
				{
					F2statTS = &TS->deduct.channel + i;
					F2statTS->sumOfSteps = EngMaxReal(totEtubeNEF, totEtubeEF);
				}
			}


			// Each facing's step is subtracted from the edge, non-edge and base thicknesses only
			// after GetFacingDeductions succeeds; a nonzero result returns at once, leaving
			// earlier side reductions applied and MatBelowOtl unchanged.
			if (ChannelIsBolted(TS) != 0) // channel facing bolted - get step, correct otl
			{
				F2statTS = &TS->deduct.channel + (int)StatTS.channelSide;
				F2statTS->sidePart.postTube = Detube;
				result = GetFacingDeductions(1, F2statTS, gask);
				if (result != 0)
				{
					return result;
				}
				TS->reducThkEF -= TS->deduct.channel.stepEF;
				TS->reducThkNEF -= TS->deduct.channel.stepNEF;
				TS->t -= TS->deduct.channel.stepBE;
				if (ShellIsWelded(TS) != 0) // shell facing welded - include welded step
				{
					TS->reducThkEF -= TS->deduct.channel.sumOfSteps;
					TS->reducThkNEF -= DetubeNot0;
					TS->t -= DetubeNot0;
				}
			}

			if (ShellIsBolted(TS) != 0)
			{ // shell facing bolted - get step, correct otl
				F2statTS = &TS->deduct.channel + (int)StatTS.shellSide;
				F2statTS->sidePart.postTube = DetubeNot0;
				// The gasket record at 456 bytes past gask is the one paired with the shell side,
				// here and in the edge-bend and match checks.
				result = GetFacingDeductions(0, F2statTS, (F23Dgasket*)((byte*)gask + 456));
				if (result != 0)
				{
					return result;
				}

				TS->reducThkEF -= TS->deduct.shell.stepEF;
				TS->reducThkNEF -= TS->deduct.shell.stepNEF;
				TS->t -= TS->deduct.shell.stepBE;
				if (ChannelIsWelded(TS) != 0)
				{ // channel facing welded - include welded step
					TS->reducThkEF -= TS->deduct.shell.sumOfSteps;
					TS->reducThkNEF -= Detube;
					TS->t -= Detube;
				}
			}
		}


		// otlBE is reused: twice the larger tubesheet OD value is removed from MatBelowOtl, e.g.
		// 0.125 and 0.0625 remove 0.25; with thinning inactive both are 0 and nothing changes.
		otlBE = EngMaxReal(totEtubeNEF, totEtubeEF) * 2;
		TS->MatBelowOtl -= otlBE;

		// Result 3 means the tubesheet thickness is at or below zero; result 0 needs both edge
		// thicknesses positive; any other case returns 4.
		if (CompareReal(TS->t, RelOps.LE, 0) != 0)
		{
			return 3;
		}
		else if ((CompareReal(TS->reducThkEF, RelOps.LE, 0) == 0) && (CompareReal(TS->reducThkNEF, RelOps.LE, 0) == 0))
		{
			return 0;
		}
		else
		{
			return 4;
		}
	}


	internal static unsafe ushort ReduceFlotTS(F23Dtubesheet* TS, F23Dgasket* gask)
	{
		//for float ts, statusTS=bolt=gask may or may not be done if this func is called

		double Detube, DetubeNot0;

		double reducThk;
		ushort result;

		if (GetThinnedTS(TS) != 0)
		{
			Detube = TS->deduct.Detube;
			DetubeNot0 = TS->deduct.bolt.corrDet;
		}
		else
		{
			DetubeNot0 = 0;
			Detube = 0;
		}

		reducThk = TS->t;
		TS->reducThkEF = reducThk;
		TS->reducThkNEF = reducThk;
		// all steps are on the float side
		memset(&TS->deduct.shell, 0x0, (uint)Marshal.SizeOf(typeof(F23Dfacing)));
		// sumOfSteps carries Detube only for a tubesheet that is not bolted.
		TS->deduct.channel.sumOfSteps = (TS->bBolted == 0) ? Detube : 0;
		TS->deduct.channel.sidePart.postTube = DetubeNot0;
		result = GetFacingDeductions(1, &TS->deduct.channel, gask);
		if (result != 0)
		{
			return result;
		}
		TS->reducThkEF -= TS->deduct.channel.stepEF + Detube;
		TS->reducThkNEF -= TS->deduct.channel.stepNEF + Detube;
		TS->t -= TS->deduct.channel.stepBE + Detube;
		// Both sides lose Detube, e.g. Detube 0.1 reduces MatBelowOtl by 0.2.
		TS->MatBelowOtl -= Detube * 2;

		if (CompareReal(TS->t, RelOps.LE, 0) != 0)
		{
			return 3;
		}
		else if ((CompareReal(TS->reducThkEF, RelOps.LE, 0) == 0) && (CompareReal(TS->reducThkNEF, RelOps.LE, 0) == 0))
		{
			return 0;
		}
		else
		{
			return 4;
		}
	}


	/// <summary>
	/// Bit 0 of Status applies the AddSupMat reduction to t as a side effect; the return is Status
	/// with bit 0 cleared, so Status 1 returns 0 while Status 5 returns 4.
	/// </summary>
	internal static unsafe ushort GetThinnedTS(F23Dtubesheet* TS)
	{
		ushort Status = TS->Status;
		if ((ushort)(Status & 1) != 0)
		{
			TS->t -= TS->deduct.AddSupMat;
		}
		return (((ushort)(Status & 0xFFFE)));
	}


	/// <summary>
	/// Only type 0 takes the caller's mayBe; types 1 and 2 force bBolted to 0 and every other type
	/// forces 1.
	/// </summary>
	internal static unsafe void setStatTsExtBolt(ushort mayBe, F23Dtubesheet* TS)
	{
		switch (TS->pTubesheet.type)
		{
			case 0:
				TS->bBolted = mayBe;
				break;
			case 1:
			case 2:
				TS->bBolted = 0;
				break;
			default:
				TS->bBolted = 1;
				break;
		}
	}


	/// <summary>
	/// Returns 1 only for a tubesheet not itself bolted where at least one bolted side uses an
	/// edge-bend gasket.
	/// </summary>
	internal static unsafe ushort TShasEdgeBending(F23Dtubesheet* TS, F23Dgasket* gask)
	{
		if (TS->bBolted == 0 && ((ChannelIsBolted(TS) != 0 && GasketIsEdgeBendType(gask) != 0) || (ShellIsBolted(TS) != 0 && GasketIsEdgeBendType((F23Dgasket*)((byte*)gask + 456)) != 0)))
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}


	/// <summary>
	/// Gaskets are compared only when both sides are bolted: a mismatch is differing edge-bend
	/// kinds, or two non-edge-bend gaskets with different agsco; any other case returns 1.
	/// </summary>
	internal static unsafe ushort TSGasketMatch(F23Dtubesheet* TS, F23Dgasket* gask)
	{
		if ((ChannelIsBolted(TS) != 0 && ShellIsBolted(TS) != 0))
		{
			if ((GasketIsEdgeBendType(gask) != GasketIsEdgeBendType((F23Dgasket*)((byte*)gask + 456)))
				|| (GasketIsEdgeBendType(gask) == 0 && (gask->agsco != ((F23Dgasket*)((byte*)gask + 456))->agsco)))
			{
				return 0;
			}
		}
		return 1;
	}


	/// <summary>
	/// The limit is the smaller of the two adjacent geometries' pribundleOTL values.
	/// </summary>
	internal static unsafe double TSmaxOtl(F23Dtubesheet* TS, F23DGeometryShell* AdjCh, F23DGeometryShell* AdjSh)
	{
		return EngMinReal(AdjCh->pribundleOTL, AdjSh->pribundleOTL);
	}


	/// <summary>
	/// exchType 2 gives one tubesheet, any other value two; StubQuantity inverts this around
	/// exchType 0.
	/// </summary>
	internal static double TsQuantity(ushort exchType)
	{
		double quantity;
		if (exchType == 2)
		{
			quantity = 1;
		}
		else
		{
			quantity = 2;
		}
		return quantity;
	}


	internal static double StubQuantity(ushort exchType)
	{
		double quantity;
		if (exchType == 0)
		{
			quantity = 2;
		}
		else
		{
			quantity = 1;
		}
		return quantity;
	}


	/// <summary>
	/// Returns 0 after setting Yprime, 15 for the three height or calculated types when not
	/// designing, with Yprime left unchanged, and 1 for an unknown reference type.
	/// </summary>
	internal static unsafe ushort TSgetExpandLen(ushort amDesigning, F23Dtubesheet* TS, F23DtubeBundle* bundle)
	{
		switch (bundle->@ref.type)
		{
			case (ushort)TubeType.OD:
			case (ushort)TubeType.ID:
			case (ushort)TubeType.MidMat:
			case (ushort)TubeType.MidMatNomOD:
				bundle->Yprime = 0;
				break;
			case (ushort)TubeType.HeightUsed:
			case (ushort)TubeType.MidMatCalcOD:
			case (ushort)TubeType.MidMatNomID:
				if (amDesigning != 0)
				{
					bundle->Yprime = TS->t;
				}
				else
				{
					return 15;
				}
				break;
			case (ushort)TubeType.CHaxial:
				bundle->Yprime = TS->t;
				break;
			default:
				return 1;
		}

		return 0;
	}


	internal static unsafe uint SetGasketScreenByte(fDBdef* tDb)
	{
		//Gask->TubeEngr2.Screen
		uint tmpRetX1, tmp, sum;
		// Field 13 is read through DbGetFieldValL, while field 14 is read directly from FIELDS.
		tmp = DbGetFieldValL(13, tDb); // MENUINIT[13] is Shell Cover Plate
		if (tmp != GasketBit(0) && tmp != GasketBit(1) && tmp != GasketBit(2))
		{
			tmpRetX1 = GasketBit(0);
		}
		else
		{
			tmpRetX1 = GasketBit(1);
		}
		// Multiplying by 4 shifts the first choice left two bits before the field 14 choice is
		// ORed in.
		tmpRetX1 = tmpRetX1 * 4;
		if (tDb->FIELDS[14] == 0) // MENUINIT[14] is Screening Required
		{
			sum = (uint)(tmpRetX1 | GasketBit(0));
		}
		else
		{
			sum = (uint)(tmpRetX1 | GasketBit(1));
		}
		return sum;
	}

	/// <summary>
	/// Each pass walks one axis from its high index down, copying a value into a zero neighbour
	/// below it, so a value spreads across a run of zeros: [0,0,5] becomes [0,5,5] and then
	/// [5,5,5].
	/// </summary>
	internal static unsafe void GasketModEngDataEN1591(GasketReadDataEN1591* g)
	{
		int imat, tub, jmat, cell, idx;

		for (imat = 0; imat < g->numPlateMat; imat++)
		{
			for (tub = g->numTubeOD - 1; tub >= 1; tub--)
			{
				// colMulOD_EN has a row of 12 tube ODs per plate material; prothruThkOD_EN uses 32
				// entries per tube OD and 8 per plate material, hence the offsets of 1, 12, 32 and
				// 8.
				cell = imat * 12 + tub;
				if (CompareReal(g->colMulOD_EN[cell], RelOps.GT, 0) != 0 && CompareReal(g->colMulOD_EN[cell - 1], RelOps.EQ, 0) != 0)
				{
					g->colMulOD_EN[cell - 1] = g->colMulOD_EN[cell];
				}
				for (jmat = 0; jmat < g->numShellMat; jmat++)
				{
					idx = (tub * 4 + imat) * 8 + jmat;
					if (CompareReal(g->prothruThkOD_EN[idx], RelOps.GT, 0) != 0 && CompareReal(g->prothruThkOD_EN[idx - 32], RelOps.EQ, 0) != 0)
					{
						g->prothruThkOD_EN[idx - 32] = g->prothruThkOD_EN[idx];
					}
				}
			}
		}

		for (imat = g->numPlateMat - 1; imat >= 1; imat--)
		{
			for (tub = 0; tub < g->numTubeOD; tub++)
			{
				cell = imat * 12 + tub;
				if (CompareReal(g->colMulOD_EN[cell], RelOps.GT, 0) != 0 && CompareReal(g->colMulOD_EN[cell - 12], RelOps.EQ, 0) != 0)
				{
					g->colMulOD_EN[cell - 12] = g->colMulOD_EN[cell];
				}
				for (jmat = 0; jmat < g->numShellMat; jmat++)
				{
					idx = (tub * 4 + imat) * 8 + jmat;
					if (CompareReal(g->prothruThkOD_EN[idx], RelOps.GT, 0) != 0 && CompareReal(g->prothruThkOD_EN[idx - 8], RelOps.EQ, 0) != 0)
					{
						g->prothruThkOD_EN[idx - 8] = g->prothruThkOD_EN[idx];
					}
				}
			}
		}

		// The four bolt-diameter arrays are filled independently over the same index range.
		for (imat = g->numBoltDiams - 1; imat >= 1; imat--)
		{
			if (CompareReal(g->colMulTube_EN_TS[imat], RelOps.GT, 0) != 0)
			{
				if (CompareReal(g->colMulTube_EN_TS[imat - 1], RelOps.EQ, 0) != 0)
				{
					g->colMulTube_EN_TS[imat - 1] = g->colMulTube_EN_TS[imat];
				}
			}

			if (CompareReal(g->prothruThkShell[imat], RelOps.GT, 0) != 0)
			{
				if (CompareReal(g->prothruThkShell[imat - 1], RelOps.EQ, 0) != 0)
				{
					g->prothruThkShell[imat - 1] = g->prothruThkShell[imat];
				}
			}

			if (CompareReal(g->prothruThkTube[imat], RelOps.GT, 0) != 0)
			{
				if (CompareReal(g->prothruThkTube[imat - 1], RelOps.EQ, 0) != 0)
				{
					g->prothruThkTube[imat - 1] = g->prothruThkTube[imat];
				}
			}

			if (CompareReal(g->colMulCHTS_EN_TS[imat], RelOps.GT, 0) != 0)
			{
				if (CompareReal(g->colMulCHTS_EN_TS[imat - 1], RelOps.EQ, 0) != 0)
				{
					g->colMulCHTS_EN_TS[imat - 1] = g->colMulCHTS_EN_TS[imat];
				}
			}
		}

		for (jmat = g->numBoltMat - 1; jmat >= 1; jmat--)
		{
			for (imat = 0; imat < g->numTotBoltQty; imat++)
			{
				// colMulCHBL_EN_TS holds 5 bolt quantities per bolt material; this pass fills
				// across materials, the next one across quantities.
				cell = jmat * 5 + imat;
				if (CompareReal(g->colMulCHBL_EN_TS[cell], RelOps.GT, 0) != 0)
				{
					if (CompareReal(g->colMulCHBL_EN_TS[cell - 5], RelOps.EQ, 0) != 0)
					{
						g->colMulCHBL_EN_TS[cell - 5] = g->colMulCHBL_EN_TS[cell];
					}
				}
			}
		}

		for (imat = g->numTotBoltQty - 1; imat >= 1; imat--)
		{
			for (jmat = 0; jmat < g->numBoltMat; jmat++)
			{
				cell = jmat * 5 + imat;
				// This pass copies any nonzero value, negative included, while the earlier passes
				// copy only positive ones.
				if (CompareReal(g->colMulCHBL_EN_TS[cell], RelOps.NE, 0) != 0)
				{
					if (CompareReal(g->colMulCHBL_EN_TS[cell - 1], RelOps.EQ, 0) != 0)
					{
						g->colMulCHBL_EN_TS[cell - 1] = g->colMulCHBL_EN_TS[cell];
					}
				}
			}
		}
	}


	internal static unsafe ushort GetMenuSval(ushort pMnu, ushort pGsk, CommonEngData* mDat)
	{
		ushort result;
		ushort ELEM;
		// MENUTYP holds 30 menu slots per gasket; an entry of 600 or more bypasses MENUSCRN and
		// yields a fixed value for slots 2, 4, 5, 6 and 7, else 600.
		ELEM = mDat->MENUTYP[pGsk * 30 + pMnu];
		if (ELEM >= 600)
		{
			switch (pMnu)
			{
				case 2:
					result = 1;
					break;
				case 4:
				case 5:
					result = 0;
					break;
				case 6:
				case 7:
					result = 1;
					break;
				default:
					result = 600;
					break;
			}
		}
		else
		{
			result = ((mDat->MENUSCRN[ELEM]));
		}
		return result;
	}


	/// <summary>
	/// Sets all three thicknesses to the same value, discarding any earlier reductions.
	/// </summary>
	internal static unsafe void GetCommonTSthk(F23Dtubesheet* TS)
	{
		double r = (double)((double)E2kGetEngRealPos(TS->matl.TVPA));
		TS->reducThkEF = r;
		TS->reducThkNEF = r;
		TS->t = r;
	}


	internal static unsafe ushort GetTsPtr(F23Dtubesheet* TS)
	{
		return (ushort)((TS->tHType == 0) ? 0 : 1);
	}


	internal static unsafe void getBoltStrAndEdgeBend(ushort amTestCond, ushort dCase, ushort pTS, double* mom_op, double* mom_20)
	{
		// Bolt stress is computed before the bolting and edge-bending step for the same case and
		// tubesheet.
		getBoltStress(amTestCond, dCase, pTS);
		calcBoltingAndEdgeBend(dCase, pTS, mom_op, mom_20);
	}

	/// <summary>
	/// Averages Dia - 1.25p - p/6 and Dia - 0.75p, where p = B_prop_0(Pitch); with p 0.6 and Dia 10
	/// that is (9.15 + 9.55) / 2 = 9.35.
	/// </summary>
	internal static double B_prop_4(double Dia, double Pitch)
	{
		double tmpX1 = B_prop_0(Pitch);
		return (Dia - 1.25d * tmpX1 - tmpX1 / 6 + (Dia - 0.75d * tmpX1)) / 2;
	}

	/// <summary>
	/// The whole record is zeroed first, then only the load type and a pointer to v are set, so v
	/// must stay valid while p is in use.
	/// </summary>
	internal static unsafe void StdPinitSpace(ushort type, F23DGeometryData* v, PressureSpace* p)
	{
		memset(p, 0, (uint)Marshal.SizeOf(typeof(PressureSpace)));
		p->pressLoadType = type;
		p->geomData = v;
	}


	internal static ushort E2kPressGetSpacePtr(ushort pSpc, ushort pVar, ushort dCase)
	{
		// Example: pSpc 1, pVar 2, dCase 3 gives (8 + 2 + 410) * 10 + 3 = 4203; dCase fills the
		// units place only while it is below 10.
		return (ushort)(((pSpc) * 8 + (pVar) + 410) * 10 + (dCase));
	}


	/// <summary>
	/// *pNew is replaced by pOld only when both are nonzero and differ; a zero on either side
	/// leaves *pNew as it was.
	/// </summary>
	internal static unsafe void E2kPressAdjSpace2(ushort* pNew, ushort pOld)
	{
		if (pOld != 0)
		{
			if (*pNew != 0)
			{
				if (pOld != *pNew)
				{
					*pNew = pOld;
				}
			}
		}
	}

	/// <summary>
	/// The init call runs first so the fields set after it are not overwritten.
	/// </summary>
	internal static unsafe void SetIpData1(StandardPressureAsme1* ip)
	{
		IntP_ASME1_Init(ip);
		ip->rtd = 18;
		ip->q1 = 1;
		ip->q0 = 1;
	}

	internal static unsafe void SetIpData2(StandardPressureAsme2* ip)
	{
		D2InitData(ip);
		ip->Pspace = 18;
		ip->Qspace = 37;
		ip->Caprab = 906;
		ip->SYprime = 1;
	}

	/// <summary>
	/// Searches at most entries 0 to 2 and returns the first index whose mnuOrder matches, or 3
	/// when none does.
	/// </summary>
	internal static unsafe ushort FindGaskNum(ushort pGskMnu, GasketMenuData* mnuGask)
	{
		ushort result = 0; // initialization.  This should not be used.
		while (mnuGask[result].mnuOrder != pGskMnu)
		{
			result = (ushort)(result + 1);
			if (result >= 3)
			{
				break;
			}
		}
		return result;
	}


	/// <summary>
	/// An input index at or beyond maxQty returns 0; otherwise the column count is the smaller of
	/// the page's actual and maximum counts.
	/// </summary>
	internal static unsafe ushort EngPageGetInpColQty(ushort pIndx, EngPageData* ePg)
	{
		ushort pg;
		ushort maxcol, actcol;
		ushort colqty = 0;
		if (pIndx < ePg->input.maxQty)
		{
			pg = ePg->input.pg[pIndx];
			actcol = ePg->@out.colQty[pg];
			maxcol = ePg->@out.maxQty[pg];
			colqty = (ushort)(maxcol >= actcol ? actcol : maxcol);
		}
		return colqty;
	}
}
