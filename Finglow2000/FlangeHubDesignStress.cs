/*
 * Checks flange, hub, weld and bolt-circle geometry stored as 528-byte flange records, and derives
 * design stresses for bolt materials and material test groups. Most geometry routines branch on a
 * type code at record offset +48 and a flag at +50. They return 0 on success or a nonzero code: 5,
 * 6, 16, 22 or 23 for failed checks, and 1 for an unrecognised type in most of them.
 * SetDefaultHubInputR calls SetMaxHubSlope, SetHubLength and ChkHubSlope in that order, because
 * each reads values the previous one wrote. The stress routines branch on the flags that
 * EnSetGrpCaseFlags writes at mTestGroup +0 and +2.
 */
using System;

internal partial class Module1
{
	/// <summary>
	/// Fills hub inputs for record mFlng. Type 0 copies diameter and thickness from the shared
	/// shell at flngS+1104 into the record's shell at +432. Types 1 and 2 need the +50 flag
	/// nonzero, else they return 23, and they copy only when FlangeHasHub says so. Since types 1
	/// and 2 return 23 when +50 is zero, the hub-sizing branch below runs only for type 0.
	/// </summary>
	internal static unsafe ushort SetDefaultHubInputR(ushort mFlng, F23DflangeS* flngS)
	{
		F23DflangeS* flange;
		ushort result = 0;
		flange = (F23DflangeS*)((nint)flngS + mFlng * 528);
		switch (*(ushort*)((nint)flange + 48))
		{
		case 0:
			F23DCopyDiaThk((F23DGeometryShell*)((nint)flngS + 1104), (F23DGeometryShell*)((nint)flange + 432));
			F23GeometryCylDiaPtrs((F23DGeometryShell*)((nint)flngS + 1104), (F23DGeometryShell*)((nint)flange + 432));
			break;
		case 1:
		case 2:
			if (*(ushort*)((nint)flange + 50) == 0)
			{
				return 23;
			}
			if (FlangeHasHub(1, mFlng, flngS) != 0)
			{
				F23DCopyDiaThk((F23DGeometryShell*)((nint)flngS + 1104), (F23DGeometryShell*)((nint)flange + 432));
			}
			break;
		default:
			return 1;
		}
		// Only with +50 zero is the hub sized and checked. Otherwise the else branch copies +464
		// into +424 and 0 is returned.
		if (*(ushort*)((nint)flange + 50) == 0)
		{
			// SetMaxHubSlope and ChkHubSlope receive the pointer at +48, so their offsets are
			// shifted by 48. Their +24 is this record's +72, and their +416, +376 and +448 are
			// this record's +464, +424 and +496.
			result = SetMaxHubSlope((F23Dflange*)((nint)flange + 48));
			if (result != 0)
			{
				return result;
			}
			// The hub pointer at +416, plus the 16 that SetHubLength adds, lands on the shell at
			// +432, which is the one filled above.
			result = SetHubLength(*(double*)((nint)flange + 480), 0.0, (F23DGeometryHub*)((nint)flange + 416));
			if (result != 0)
			{
				return result;
			}
			// This returns 5 when the value at +424 is at least +464 (RelOps.GE). It must
			// run after SetHubLength has written +424.
			if (CompareReal(*(double*)((nint)flange + 424), RelOps.GE, *(double*)((nint)flange + 464)) != 0)
			{
				return 5;
			}
			result = ChkHubSlope(1, (F23Dflange*)((nint)flange + 48));
			if (result != 0)
			{
				return result;
			}
			// This result is returned if the diameter check that follows passes, so a nonzero code
			// from NoidSet still reaches the caller.
			result = F23DGeometryNoidSet(3, (F23DGeometryShell*)((nint)flange + 432));
			if (CompareReal(*(double*)((nint)flange + 464), RelOps.GE, *(double*)((nint)flange + 312)) != 0)
			{
				return 6;
			}
		}
		else
		{
			*(double*)((nint)flange + 424) = *(double*)((nint)flange + 464);
		}
		return result;
	}

	internal static unsafe ushort SetHubLength(double hubLen, double locBackOfFlange, F23DGeometryHub* hub)
	{
		return F23DGeometrySetLength(0, hubLen, locBackOfFlange, (F23DGeometryShell*)((nint)hub + 16));
	}

	/// <summary>
	/// Returns 1 when record mFlng counts as having a hub. Type 0 always does. Types 1 and 2 do
	/// when +50 is zero, or when inclWeld is 1 and the shared value at flngS+4 is not 3. Type 3
	/// does only when +50 is zero. Any other type gives 0.
	/// </summary>
	internal static unsafe ushort FlangeHasHub(ushort inclWeld, ushort mFlng, F23DflangeS* flngS)
	{
		ushort result = 0;
		F23DflangeS* flange = (F23DflangeS*)((nint)flngS + mFlng * 528);
		switch (*(ushort*)((nint)flange + 48))
		{
		case 0:
			result = 1;
			break;
		case 1:
		case 2:
			if ((inclWeld == 1 && *(ushort*)((nint)flngS + 4) != 3) || *(ushort*)((nint)flange + 50) == 0)
			{
				result = 1;
				break;
			}
			break;
		case 3:
			result = ((*(ushort*)((nint)flange + 50) == 0) ? ((ushort)1) : result);
			break;
		}
		return result;
	}

	/// <summary>
	/// Selector 0 gives a divisor of one third and selector 1 gives 1.0. Any other selector returns
	/// 1 and leaves +24 unchanged. ChkHubSlope divides by this value, so this must run first.
	/// </summary>
	internal static unsafe ushort SetMaxHubSlope(F23Dflange* flng)
	{
		ushort slopeSel = *(ushort*)((nint)flng + 4);
		if (slopeSel == 0)
		{
			*(double*)((nint)flng + 24) = 0.3333333333333333;
		}
		else if (slopeSel == 1)
		{
			*(double*)((nint)flng + 24) = 1.0;
		}
		else
		{
			return 1;
		}
		return 0;
	}

	internal static unsafe ushort ChkHubSlope(ushort odid, F23Dflange* flng)
	{
		// The required length is half the absolute diameter difference divided by the slope. For
		// example, diameters 100 and 80 with slope one third give 10 / (1/3) = 30.
		double minHubLen = fabs(*(double*)((nint)flng + odid * 8 + 408) - *(double*)((nint)flng + 376)) * 0.5;
		minHubLen /= *(double*)((nint)flng + 24);
		ushort result;
		// This returns 16 when the length at +448 is below the required length (RelOps.LT).
		if (CompareReal(*(double*)((nint)flng + 448), RelOps.LT, minHubLen) == 0)
		{
			result = 0;
		}
		else
		{
			result = 16;
		}
		return result;
	}

	/// <summary>
	/// Uses the first record only, since flngS is not offset by an index. gap is zeroed first, so
	/// type 0 reports 0 and an unknown type returns 1 with gap 0.
	/// </summary>
	internal static unsafe ushort FlangeCheckGap(F23DflangeS* flngS, double* gap)
	{
		ushort result = 0;
		*gap = 0.0;
		switch (*(ushort*)((nint)flngS + 48))
		{
		case 0:
			break;
		case 1:
		case 2:
		case 3:
			// The +2 flag picks the side. Nonzero measures from +312 out to the ring diameter
			// +1136; zero measures from the ring diameter +1128 out to +320. Halving turns a
			// diameter difference into a radial gap, so 210 and 200 give 5.
			if (*(ushort*)((nint)flngS + 2) != 0)
			{
				*gap = (*(double*)((nint)flngS + 1136) - *(double*)((nint)flngS + 312)) * 0.5;
			}
			else
			{
				*gap = (*(double*)((nint)flngS + 320) - *(double*)((nint)flngS + 1128)) * 0.5;
			}
			// This returns 6 when the gap is below zero (RelOps.LT).
			result = ((CompareReal(*gap, RelOps.LT, 0.0) == 0) ? ((ushort)result) : (ushort)6);
			break;
		default:
			return 1;
		}
		return result;
	}

	/// <summary>
	/// Types 0 and 3 pass with no checks, and unknown types return 1. The weld sizes at flngS+8 and
	/// +16 are read from the shared header, not from the indexed record.
	/// </summary>
	internal static unsafe ushort CheckFlangeWelds(ushort mFlng, F23DflangeS* flngS)
	{
		F23DflangeS* flange = (F23DflangeS*)((nint)flngS + mFlng * 528);
		switch (*(ushort*)((nint)flange + 48))
		{
		case 0:
		case 3:
			break;
		case 1:
		case 2:
		{
			double radialSpace1;
			double radialSpace2;
			double hubSpace;
			// With +2 zero, spaces run inward from the record's +320 to the ring diameters, and
			// the hub space uses +456 when +50 is zero, else +312. With +2 nonzero, they run
			// outward from +312 to the rings. All are halved diameter differences.
			if (*(ushort*)((nint)flngS + 2) == 0)
			{
				double largeEnd = *(double*)((nint)flange + 320);
				double ringSmallEnd = *(double*)((nint)flngS + 1128);
				radialSpace1 = (largeEnd - ringSmallEnd) * 0.5;
				radialSpace2 = (largeEnd - *(double*)((nint)flngS + 1136)) * 0.5;
				if (*(ushort*)((nint)flange + 50) == 0)
				{
					hubSpace = (*(double*)((nint)flange + 456) - ringSmallEnd) * 0.5;
				}
				else
				{
					hubSpace = (*(double*)((nint)flange + 312) - ringSmallEnd) * 0.5;
				}
			}
			else
			{
				double ringLargeEnd = *(double*)((nint)flngS + 1136);
				double ufgDia = *(double*)((nint)flange + 312);
				radialSpace1 = (ringLargeEnd - ufgDia) * 0.5;
				radialSpace2 = (*(double*)((nint)flngS + 1128) - ufgDia) * 0.5;
				hubSpace = (ringLargeEnd - *(double*)((nint)flange + 320)) * 0.5;
			}
			// Either radial space below zero (RelOps.LT) returns 6, before any
			// weld sizes are checked.
			if (CompareReal(radialSpace1, RelOps.LT, 0.0) != 0 || CompareReal(radialSpace2, RelOps.LT, 0.0) != 0)
			{
				return 6;
			}
			// Only type 1 checks the +8 weld, which must lie within radialSpace1 to radialSpace2,
			// bounds included. Every type 1 or 2 record then needs the +16 weld within
			// radialSpace1 to hubSpace.
			if (*(ushort*)((nint)flange + 48) == 1 && (CompareReal(*(double*)((nint)flngS + 8), RelOps.LT, radialSpace1) != 0 || CompareReal(*(double*)((nint)flngS + 8), RelOps.GT, radialSpace2) != 0))
			{
				return 22;
			}
			if (CompareReal(*(double*)((nint)flngS + 16), RelOps.LT, radialSpace1) != 0 || CompareReal(*(double*)((nint)flngS + 16), RelOps.GT, hubSpace) != 0)
			{
				return 22;
			}
			break;
		}
		default:
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Returns 23 when F23DGeometryCylinder rejects the shared shell. If mFlng is the record named
	/// at flngS+0, that record's facing (its start plus 88) is height-checked first, and any error
	/// from that returns before the lap check.
	/// </summary>
	internal static unsafe ushort SetChkFlng2(ushort mFlng, F23DGeometryData* v, F23Dgasket* aGask, F23DflangeS* flngS)
	{
		ushort result = 0;
		if (F23DGeometryCylinder(v, (F23DGeometryShell*)((nint)flngS + 1104)) == 0)
		{
			ushort whichGask = *(ushort*)flngS;
			if (mFlng == whichGask)
			{
				F23Dfacing* face = (F23Dfacing*)((nint)flngS + whichGask * 528 + 88);
				result = FacingCheckSetHeights(face, v, aGask);
				if (result != 0)
				{
					return result;
				}
			}
			if (*(ushort*)((nint)flngS + 2) == 0)
			{
				result = SetChkFaceLap(mFlng, v, flngS);
			}
		}
		else
		{
			result = 23;
		}
		return result;
	}

	/// <summary>
	/// Acts only when the header value at +0 is 1 and mFlng is 0. It first copies +112 into +200,
	/// so the lower bound used below is that copied value. Only the out-of-range case returns
	/// nonzero.
	/// </summary>
	internal static unsafe ushort SetChkFaceLap(ushort mFlng, F23DGeometryData* v, F23DflangeS* flngS)
	{
		if (*(ushort*)flngS == 1 && mFlng == 0)
		{
			*(double*)((nint)flngS + 200) = *(double*)((nint)flngS + 112);
			// When the value at +216 is above zero (RelOps.GT), the value at +192 is
			// kept and must lie between +200 and +104. Otherwise +192 is reset to +104 and the
			// flag at +88 is set.
			if (CompareReal(*(double*)((nint)flngS + 216), RelOps.GT, 0.0) != 0)
			{
				*(short*)((nint)flngS + 88) = 0;
				// Both bounds are exclusive: a value at +192 equal to +200 or +104 also returns 5.
				if (CompareReal(*(double*)((nint)flngS + 192), RelOps.LE, *(double*)((nint)flngS + 200)) != 0 || CompareReal(*(double*)((nint)flngS + 192), RelOps.GE, *(double*)((nint)flngS + 104)) != 0)
				{
					return 5;
				}
			}
			else
			{
				*(short*)((nint)flngS + 88) = 1;
				*(double*)((nint)flngS + 192) = *(double*)((nint)flngS + 104);
			}
		}
		return 0;
	}

	/// <summary>
	/// aGaskLap is zeroed over 456 bytes on every call, even when aGask is returned, so the buffer
	/// must hold that many bytes. Only type 3 gets the lap gasket, with three flags set, and the
	/// returned pointer shows which gasket applies.
	/// </summary>
	internal static unsafe F23Dgasket* SetLapGask(F23Dflange* flng, F23Dgasket* aGask, F23Dgasket* aGaskLap)
	{
		memset(aGaskLap, 0, 456u);
		if (*(ushort*)flng == 3)
		{
			*(short*)((nint)aGaskLap + 6) = 0;
			*(short*)((nint)aGaskLap + 10) = 1;
			*(short*)((nint)aGaskLap + 8) = 1;
			return aGaskLap;
		}
		return aGask;
	}

	/// <summary>
	/// Sets the allowed bolt pitch-circle range for the first record and returns 0 if
	/// BoltPcdIsValid accepts it, else 6. Unknown types return 1 before any limit is written.
	/// Radial clearances are doubled to become diameters.
	/// </summary>
	internal static unsafe ushort FlangeBoltPcdHubEdge(F23Dbolt* aBolt, F23DflangeS* flngS)
	{
		double minPcd;
		double maxPcd;
		if (*(ushort*)((nint)flngS + 2) == 0)
		{
			switch (*(ushort*)((nint)flngS + 48))
			{
			case 0:
			{
				// For example, a bolt value at +184 of 20 with +424 of 300 gives a minimum of 340.
				// When +50 is 1, the ring-based limit also applies and the larger one wins.
				minPcd = *(double*)((nint)aBolt + 184) * 2.0 + *(double*)((nint)flngS + 424);
				if (*(ushort*)((nint)flngS + 50) == 1)
				{
					double minPcdRing = (*(double*)((nint)aBolt + 176) + *(double*)((nint)flngS + 64)) * 2.0 + *(double*)((nint)flngS + 1128);
					minPcd = EngMaxReal(minPcd, minPcdRing);
				}
				break;
			}
			case 1:
			case 2:
			case 3:
				// Type 3 first sets an extra minimum from +840 plus bolt +104, before the general
				// minimum is set at the end.
				if (*(ushort*)((nint)flngS + 48) == 3)
				{
					SetBoltPcdMin(aBolt, *(double*)((nint)flngS + 840) + *(double*)((nint)aBolt + 104));
				}
				minPcd = ((*(ushort*)((nint)flngS + 50) != 1) ? (*(double*)((nint)aBolt + 184) * 2.0 + *(double*)((nint)flngS + 424)) : ((*(double*)((nint)aBolt + 176) + *(double*)((nint)flngS + 16)) * 2.0 + *(double*)((nint)flngS + 1128)));
				break;
			default:
				return 1;
			}
			maxPcd = *(double*)((nint)flngS + 312) - *(double*)((nint)aBolt + 176) * 2.0;
		}
		else
		{
			// Type 3 is accepted with +2 zero but returns 1 here. Limits shrink inward from +424
			// and +1136 and the smaller one wins, while the minimum is built outward from +320.
			switch (*(ushort*)((nint)flngS + 48))
			{
			case 0:
			{
				maxPcd = *(double*)((nint)flngS + 424) - *(double*)((nint)aBolt + 184) * 2.0;
				if (*(ushort*)((nint)flngS + 50) == 1)
				{
					double maxPcdRing = *(double*)((nint)flngS + 1136) - (*(double*)((nint)aBolt + 176) + *(double*)((nint)flngS + 64)) * 2.0;
					maxPcd = EngMinReal(maxPcd, maxPcdRing);
				}
				break;
			}
			case 1:
			case 2:
				maxPcd = *(double*)((nint)flngS + 1136) - (*(double*)((nint)aBolt + 176) + *(double*)((nint)flngS + 16)) * 2.0;
				break;
			default:
				return 1;
			}
			minPcd = *(double*)((nint)aBolt + 176) * 2.0 + *(double*)((nint)flngS + 320);
		}
		SetBoltPcdMax(aBolt, maxPcd);
		SetBoltPcdMin(aBolt, minPcd);
		return ((BoltPcdIsValid(aBolt) != 0) ? ((ushort)0) : ((ushort)6));
	}

	internal static unsafe double DS_Bolt55(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
	{
		// The caller's xtraAction bits are ORed with a fixed mask before the lookup fills m. The
		// result is 1.5 times the stress it leaves at +192.
		myMatlData(dCase, m, mPtr, xtraAction | 0xC5u, mTemp, nomDia, nomDia);
		return *(double*)((nint)m + 192) * 1.5;
	}

	internal unsafe static double DS_PD55(ushort test_case, int p_re20, int p_fT)
	{
		double result;
		if (test_case != 0)
		{
			// The int arguments are cast to ushort, so only their low 16 bits choose the value. A
			// nonzero test_case returns 90% of it, so 200 gives 180.
			result = E2kGetEngRealPos((ushort)p_re20) * 0.9;
		}
		else
		{
			result = E2kGetEngRealPos((ushort)p_fT);
		}
		return result;
	}

	/// <summary>
	/// Austenitic material takes a quarter of +144 and of +152. Other material takes the smaller of
	/// a quarter of +144 and a third of +160, or of +176 for the second slot. For example, 800 and
	/// 640 give min(200, 213.3) = 200 and a return value of 300.
	/// </summary>
	internal static unsafe double DS_BoltEN(ushort dCase, ushort mPtr, matl_data* m, double mTemp, double nomDia, uint xtraAction)
	{
		myMatlData(dCase, m, mPtr, xtraAction | 0x17u, mTemp, nomDia, nomDia);
		double* designStress;
		if (AmAustenitic(m) != 0)
		{
			SetRmDtMenu(m);
			designStress = (double*)((nint)m + 192);
			*designStress = *(double*)((nint)m + 144) * 0.25;
			*(double*)((nint)m + 200) = *(double*)((nint)m + 152) * 0.25;
		}
		else
		{
			double quarterRm = *(double*)((nint)m + 144) * 0.25;
			double thirdYield = *(double*)((nint)m + 160) / 3.0;
			designStress = (double*)((nint)m + 192);
			*designStress = EngMinReal(quarterRm, thirdYield);
			thirdYield = *(double*)((nint)m + 176) / 3.0;
			*(double*)((nint)m + 200) = EngMinReal(quarterRm, thirdYield);
		}
		// The return value is captured before EnChkSetDesignStress passes m to myMatlMaxVersusMin,
		// so it reflects +192 as it was before that call.
		double result = *designStress * 1.5;
		EnChkSetDesignStress(m);
		return result;
	}

	/// <summary>
	/// +0 zero means the normal case and nonzero the test case. +2 chooses the +240/+248 fields or
	/// the +224/+232 fields. With +110 zero, fixed factors 1.9 and 3 (1.33 for the test case) are
	/// used and the material type is not consulted.
	/// </summary>
	internal static unsafe double DS_EN13445(mTestGroup* tG)
	{
		double result = 0.0;
		if (*(ushort*)((nint)tG + 110) == 0)
		{
			if (*(ushort*)tG == 0)
			{
				double yieldStress;
				if (*(ushort*)((nint)tG + 2) != 0)
				{
					yieldStress = *(double*)((nint)tG + 240) / 1.9;
				}
				else
				{
					yieldStress = *(double*)((nint)tG + 224) / 1.9;
				}
				double tensileStress = *(double*)((nint)tG + 208) / 3.0;
				result = EngMinReal(yieldStress, tensileStress);
			}
			else
			{
				result = *(double*)((nint)tG + 224) / 1.33;
			}
		}
		else
		{
			matl_data* matl = (matl_data*)((nint)tG + 64);
			double yieldStress;
			double tensileStress;
			if (AmAustenitic(matl) != 0)
			{
				SetReP1Menu(matl);
				ushort elongation = *(ushort*)((nint)tG + 108);
				// An elongation of at least 35 gives max(field/1.5, min(field/1.2, tensile/3)), so
				// 240 and 540 give max(160, 180) = 180. 30 to 34 gives field/1.5, and below 30
				// calls fatal_error(316). EnChkAustFlange caps flanges at 30, which places them in
				// the middle band.
				if (elongation >= 35)
				{
					if (*(ushort*)tG == 0)
					{
						if (*(ushort*)((nint)tG + 2) != 0)
						{
							// When +216 is above zero, SetRmDtMenu is called first and the tensile
							// term then reads +216 instead of +208.
							if (CompareReal(*(double*)((nint)tG + 216), RelOps.GT, 0.0) != 0)
							{
								SetRmDtMenu(matl);
							}
							yieldStress = *(double*)((nint)tG + 248) / 1.2;
							tensileStress = *(double*)((nint)tG + 216) / 3.0;
							double minStress = EngMinReal(yieldStress, tensileStress);
							yieldStress = *(double*)((nint)tG + 248) / 1.5;
							result = EngMaxReal(yieldStress, minStress);
						}
						else
						{
							yieldStress = *(double*)((nint)tG + 232) / 1.2;
							tensileStress = *(double*)((nint)tG + 208) / 3.0;
							double minStress = EngMinReal(yieldStress, tensileStress);
							yieldStress = *(double*)((nint)tG + 232) / 1.5;
							result = EngMaxReal(yieldStress, minStress);
						}
					}
					else
					{
						yieldStress = *(double*)((nint)tG + 232) / 1.05;
						tensileStress = *(double*)((nint)tG + 208) * 0.5;
						result = EngMaxReal(yieldStress, tensileStress);
					}
				}
				else if (elongation >= 30)
				{
					if (*(ushort*)tG == 0)
					{
						if (*(ushort*)((nint)tG + 2) != 0)
						{
							result = *(double*)((nint)tG + 248) / 1.5;
						}
						else
						{
							result = *(double*)((nint)tG + 232) / 1.5;
						}
					}
					else
					{
						result = *(double*)((nint)tG + 232) / 1.05;
					}
				}
				else
				{
					fatal_error(316, -1);
				}
			}
			else if (*(ushort*)tG == 0)
			{
				if (*(ushort*)((nint)tG + 2) != 0)
				{
					yieldStress = *(double*)((nint)tG + 240) / 1.5;
				}
				else
				{
					yieldStress = *(double*)((nint)tG + 224) / 1.5;
				}
				// For the non-austenitic normal case, values of 300 and 600 give min(200, 250) =
				// 200.
				tensileStress = *(double*)((nint)tG + 208) / 2.4;
				result = EngMinReal(yieldStress, tensileStress);
			}
			else
			{
				result = *(double*)((nint)tG + 224) / 1.05;
			}
		}
		return result;
	}

	/// <summary>
	/// The divisor is 1.25 for austenitic or duplex material or when +120 is 7, otherwise 1.0, so
	/// 250 becomes 200 or stays 250. +2 selects source fields +240 and +320, or +224 and +318.
	/// </summary>
	internal static unsafe void DS_EN_8_4(mTestGroup* tGptr)
	{
		double safetyFactor = 1.0;
		matl_data* matl = (matl_data*)((nint)tGptr + 64);
		if (AmAustenitic(matl) != 0 || AmDuplex(matl) != 0 || *(ushort*)((nint)tGptr + 120) == 7)
		{
			safetyFactor = 1.25;
		}
		if (*(ushort*)((nint)tGptr + 2) != 0)
		{
			*(double*)((nint)tGptr + 24) = *(double*)((nint)tGptr + 240) / safetyFactor;
			*(double*)((nint)tGptr + 16) = E2kGetEngRealPos(*(ushort*)((nint)tGptr + 320));
		}
		else
		{
			*(double*)((nint)tGptr + 24) = *(double*)((nint)tGptr + 224) / safetyFactor;
			*(double*)((nint)tGptr + 16) = E2kGetEngRealPos(*(ushort*)((nint)tGptr + 318));
		}
	}

	/// <summary>
	/// Scales by the factor at +56 only in the normal case; test cases are returned unchanged.
	/// </summary>
	internal static unsafe double DS_TestCase(double myReal, mTestGroup* tG)
	{
		if (*(ushort*)tG == 0)
		{
			myReal = *(double*)((nint)tG + 56) * myReal;
		}
		return myReal;
	}

	/// <summary>
	/// A nonzero number is stored in all four slots from +8 to +14, while zero goes to
	/// fatal_error(966).
	/// </summary>
	internal static unsafe void EnTestGroupSetWarn(ushort warnNum, mTestGroup* tG)
	{
		if (warnNum != 0)
		{
			*(ushort*)((nint)tG + 10) = warnNum;
			*(ushort*)((nint)tG + 12) = warnNum;
			*(ushort*)((nint)tG + 8) = warnNum;
			*(ushort*)((nint)tG + 14) = warnNum;
			return;
		}
		fatal_error(966, -1);
	}

	/// <summary>
	/// Condition 0 gives the normal case with +2 set, conditions 1 and 2 give the test case, and
	/// condition 3 gives the normal case with +2 clear.
	/// </summary>
	internal static unsafe void EnSetGrpCaseFlags(ushort condition, mTestGroup* tG)
	{
		switch (condition)
		{
		case 0:
			*(short*)tG = 0;
			*(short*)((nint)tG + 2) = 1;
			return;
		case 1:
		case 2:
			*(short*)tG = 1;
			*(short*)((nint)tG + 2) = 0;
			return;
		case 3:
			*(short*)tG = 0;
			*(short*)((nint)tG + 2) = 0;
			return;
		default:
			fatal_error(966, -1);
			return;
		}
	}

	internal static unsafe void EnChkAustFlange(ushort amFlng, mTestGroup* tG)
	{
		if (amFlng == 1 && AmAustenitic((matl_data*)((nint)tG + 64)) != 0 && *(ushort*)((nint)tG + 108) > 30)
		{
			*(short*)((nint)tG + 108) = 30;
		}
	}

	/// <summary>
	/// Stores +192 and +200 through the slots named at +250 and +252 before myMatlMaxVersusMin
	/// runs, so the stored values are the ones from before that call.
	/// </summary>
	internal static unsafe void EnChkSetDesignStress(matl_data* m)
	{
		E2kSetEngReal(*(ushort*)((nint)m + 250), *(double*)((nint)m + 192));
		E2kSetEngReal(*(ushort*)((nint)m + 252), *(double*)((nint)m + 200));
		myMatlMaxVersusMin(m, 192u);
	}

	/// <summary>
	/// Bit 0 is set when field 11 equals exactly 1 or 2, so a combined value of 3 does not count.
	/// Bit 1 comes from field 15 and bit 2 from field 16, giving a range of 0 to 7.
	/// </summary>
	internal static unsafe uint SetGasketMethodByte(fDBdef* tDb)
	{
		uint result = 0U;
		uint methodBits = DbGetFieldValL(11, tDb);
		if (methodBits == GasketBit(0) || methodBits == GasketBit(1))
		{
			result = 1U;
		}
		if (DbGetFieldValS(15, tDb) != 0)
		{
			result |= 2U;
		}
		if (DbGetFieldValS(16, tDb) != 0)
		{
			result |= 4U;
		}
		return result;
	}

	/// <summary>
	/// C# masks a uint shift count to its low five bits, so menuItem 32 gives 1 again.
	/// </summary>
	internal static uint GasketBit(ushort menuItem)
	{
		return 1U << (int)menuItem;
	}

	/// <summary>
	/// This is the height of an equilateral triangle of side Pitch; a pitch of 2.5 gives about
	/// 2.165.
	/// </summary>
	internal static double B_prop_0(double Pitch)
	{
		return Math.Sqrt(3.0) * Pitch * 0.5;
	}

	/// <summary>
	/// Subtracts about 1.299 times Pitch, so diameter 20 with pitch 2.5 gives about 16.752.
	/// </summary>
	internal static double B_prop_1(double Dia, double Pitch)
	{
		return Dia - B_prop_0(Pitch) * 1.5;
	}

	/// <summary>
	/// Diameter 20 with pitch 2.5 gives 20 − 3.067, about 16.933.
	/// </summary>
	internal static double B_prop_2(double Dia, double Pitch)
	{
		return Dia - Pitch * 1.22687;
	}

	internal static unsafe double BoltTotalArea(F23Dbolt* bolt)
	{
		return *(double*)((nint)bolt + 128) * *(double*)((nint)bolt + 120);
	}
}
