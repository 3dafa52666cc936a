internal partial class Module1
{
	/// <summary>
	/// Byte offsets into a matl_data record. Each property pairs a double at an "Si" offset with a
	/// ushort engineering-real pointer at the matching "Ptr" offset; the methods below read and
	/// write the record through these raw offsets.
	/// </summary>
	private const int AdvMatlErrorOffset = 0;
	private const int HTorODOffset = 10;
	private const int ElementTypeOffset = 56;
	private const int SubTypeOffset = 58;
	private const int SuperTypeOffset = 60;
	private const int AdvMatlParamBitsOffset = 96;
	private const int CPSiOffset = 128;
	private const int MDminSiOffset = 144;
	private const int MDmaxSiOffset = 152;
	private const int TYSSiOffset = 168;
	private const int UTSSiOffset = 184;
	private const int YMSiOffset = 200;
	private const int EMSiOffset = 208;
	private const int DENSSiOffset = 216;
	private const int CTESiOffset = 224;
	private const int CPPtrOffset = 236;
	private const int MDminPtrOffset = 238;
	private const int MDmaxPtrOffset = 240;
	private const int TYSPtrOffset = 244;
	private const int UTSPtrOffset = 248;
	private const int YMPtrOffset = 252;
	private const int EMPtrOffset = 254;
	private const int DENSPtrOffset = 256;
	private const int CTEPtrOffset = 258;
	/// <summary>
	/// Byte offset, within an F23FSEData block, of the int rod count that bounds the per-rod loops
	/// in the FSE output methods.
	/// </summary>
	private const int FSEnRodsOffset = 2236;

	/// <summary>
	/// Gives the group number and writes the temperature limit through maxTemp. Element types 1 to
	/// 4 give group 1 at 600. Otherwise the subtype is tested before element types 6 and 7, so
	/// element type 6 with subtype 53 is group 2 by subtype. Element type 6 with subtype 81 is also
	/// group 2, never group 3. An unmatched case returns 0 and leaves *maxTemp unchanged.
	/// </summary>
	internal static unsafe ushort GetMatlActionEnGrp(matl_data* mDat, double* maxTemp)
	{
		ushort returnValue = default;
		ushort elementType = *(ushort*)((byte*)mDat + ElementTypeOffset);
		if (elementType < 1U || elementType > 4U)
		{
			ushort subType = *(ushort*)((byte*)mDat + SubTypeOffset);
			switch (subType)
			{
				case 51:
				case 52:
					*maxTemp = 600.0;
					returnValue = 1;
					break;
				case 53:
				case 54:
					*maxTemp = 600.0;
					returnValue = 2;
					break;
				default:
					switch (elementType)
					{
						case 6:
						case 7:
							*maxTemp = 600.0;
							returnValue = 2;
							break;
						default:
							switch (subType)
							{
								case 81:
								case 82:
									*maxTemp = 800.0;
									returnValue = 3;
									break;
								case 91:
									*maxTemp = 700.0;
									returnValue = 4;
									break;
								case 101:
									*maxTemp = 300.0;
									returnValue = 5;
									break;
								case 102:
									*maxTemp = 300.0;
									returnValue = 6;
									break;
								default:
									returnValue = 0;
									break;
							}

							break;
					}

					break;
			}
		}
		else
		{
			*maxTemp = 600.0;
			returnValue = 1;
		}

		return returnValue;
	}
	/// <summary>
	/// Quadratic in degC: c0 + c1·T + c2·T². For example, c0=1, c1=2, c2=3 and T=10 give
	/// 1+20+300=321.
	/// </summary>
	internal static double GetMatlActionEnPoly(double c0, double c1, double c2, double degC)
	{
		double returnValue;
		returnValue = (((c1 * degC) + c0) + (c2 * degC * degC));
		return returnValue;
	}
	/// <summary>
	/// mAction must be a single bit. The call returns that property's engineering-real pointer and
	/// sets *mEngReal to the address of the matching double inside mDat, so writes through it
	/// change the record itself.
	/// </summary>
	internal static unsafe ushort myMatlGetSetData(uint mAction, double** mEngReal, matl_data* mDat)
	{
		ushort returnValue = 0;
		switch (mAction)
		{
			case 1U:
				{
					returnValue = *(ushort*)((byte*)mDat + MDminPtrOffset);
					*mEngReal = (double*)((byte*)mDat + MDminSiOffset);
					break;
				}

			case 2U:
				{
					returnValue = *(ushort*)((byte*)mDat + MDmaxPtrOffset);
					*mEngReal = (double*)((byte*)mDat + MDmaxSiOffset);
					break;
				}

			case 4U:
				{
					returnValue = *(ushort*)((byte*)mDat + 242);
					*mEngReal = (double*)((byte*)mDat + 160);
					break;
				}

			case 8U:
				{
					returnValue = *(ushort*)((byte*)mDat + TYSPtrOffset);
					*mEngReal = (double*)((byte*)mDat + TYSSiOffset);
					break;
				}

			case 16U:
				{
					returnValue = *(ushort*)((byte*)mDat + 246);
					*mEngReal = (double*)((byte*)mDat + 176);
					break;
				}

			case 32U:
				{
					returnValue = *(ushort*)((byte*)mDat + UTSPtrOffset);
					*mEngReal = (double*)((byte*)mDat + UTSSiOffset);
					break;
				}

			case 64U:
				{
					returnValue = *(ushort*)((byte*)mDat + 250);
					*mEngReal = (double*)((byte*)mDat + 192);
					break;
				}

			case 128U:
				{
					returnValue = *(ushort*)((byte*)mDat + YMPtrOffset);
					*mEngReal = (double*)((byte*)mDat + YMSiOffset);
					break;
				}

			case 256U:
				{
					returnValue = *(ushort*)((byte*)mDat + EMPtrOffset);
					*mEngReal = (double*)((byte*)mDat + EMSiOffset);
					break;
				}

			case 512U:
				{
					returnValue = *(ushort*)((byte*)mDat + DENSPtrOffset);
					*mEngReal = (double*)((byte*)mDat + DENSSiOffset);
					break;
				}

			case 1024U:
				{
					returnValue = *(ushort*)((byte*)mDat + CTEPtrOffset);
					*mEngReal = (double*)((byte*)mDat + CTESiOffset);
					break;
				}

			// Bits 2048, 4096 and 8192 are accepted but return 0 and leave *mEngReal unchanged.
			case 2048U:
				{
					break;
				}

			case 4096U:
				{
					break;
				}

			case 8192U:
				{
					break;
				}

			case 16384U:
				{
					returnValue = *(ushort*)((byte*)mDat + CPPtrOffset);
					*mEngReal = (double*)((byte*)mDat + CPSiOffset);
					break;
				}

			// Combined masks or unknown bits reach fatal error 966, and 0 is returned if that call
			// comes back.
			default:
				{
					fatal_error(966, -1);
					break;
				}
		}

		return returnValue;
	}
	/// <summary>
	/// aMask names a pair of properties as two bits, e.g. 40 = 8|32 or 768 = 256|512. The first
	/// value of the pair is loaded as maxSi and the second as minSi, and the ratio check runs only
	/// when action contains both bits.
	/// </summary>
	internal static unsafe void myMatlMaxVersusMin2(uint aMask, matl_data* mDat, uint action)
	{
		double maxSi;
		double minSi;
		ushort max = default;
		ushort min = default;
		ushort htOD = *(ushort*)((byte*)mDat + HTorODOffset);
		bool hotType;
		// A nonzero hot-or-OD flag enables the check for most pairs; the 768 pair narrows this to
		// a flag equal to 2.
		hotType = htOD != 0U;
		switch (aMask)
		{
			case 40U:
				{
					max = *(ushort*)((byte*)mDat + TYSPtrOffset);
					min = *(ushort*)((byte*)mDat + UTSPtrOffset);
					maxSi = *(double*)((byte*)mDat + TYSSiOffset);
					minSi = *(double*)((byte*)mDat + UTSSiOffset);
					break;
				}

			case 3U:
				{
					max = *(ushort*)((byte*)mDat + MDminPtrOffset);
					min = *(ushort*)((byte*)mDat + MDmaxPtrOffset);
					maxSi = *(double*)((byte*)mDat + MDminSiOffset);
					minSi = *(double*)((byte*)mDat + MDmaxSiOffset);
					break;
				}

			case 12U:
				{
					max = *(ushort*)((byte*)mDat + TYSPtrOffset);
					min = *(ushort*)((byte*)mDat + 242);
					maxSi = *(double*)((byte*)mDat + TYSSiOffset);
					minSi = *(double*)((byte*)mDat + 160);
					break;
				}

			case 20U:
				{
					max = *(ushort*)((byte*)mDat + 242);
					min = *(ushort*)((byte*)mDat + 246);
					maxSi = *(double*)((byte*)mDat + 160);
					minSi = *(double*)((byte*)mDat + 176);
					break;
				}

			case 48U:
				{
					max = *(ushort*)((byte*)mDat + UTSPtrOffset);
					min = *(ushort*)((byte*)mDat + 246);
					maxSi = *(double*)((byte*)mDat + UTSSiOffset);
					minSi = *(double*)((byte*)mDat + 176);
					break;
				}

			case 192U:
				{
					max = *(ushort*)((byte*)mDat + 250);
					min = *(ushort*)((byte*)mDat + YMPtrOffset);
					maxSi = *(double*)((byte*)mDat + 192);
					minSi = *(double*)((byte*)mDat + YMSiOffset);
					break;
				}

			case 768U:
				{
					max = *(ushort*)((byte*)mDat + EMPtrOffset);
					min = *(ushort*)((byte*)mDat + DENSPtrOffset);
					maxSi = *(double*)((byte*)mDat + EMSiOffset);
					minSi = *(double*)((byte*)mDat + DENSSiOffset);
					hotType = htOD == 2U;
					break;
				}

			// Unknown pairs report error 966; zeroing the values then keeps minSi at 0 so no ratio
			// error can follow.
			default:
				{
					fatal_error(966, -1);
					max = 0;
					min = 0;
					maxSi = 0.0;
					minSi = 0.0;
					break;
				}
		}

		if (hotType && (uint)(aMask & action) == aMask)
		{
			// The minSi > 0 test comes first, so a zero or negative minimum never reaches the
			// division. For example, maxSi 80 with minSi 100 gives 0.8, which is below 0.9, so
			// error 1292 reports both pointers.
			if (CompareReal(minSi, RelOps.GT, 0.0) != 0 && CompareReal(maxSi / minSi, RelOps.LT, 0.9) != 0)
			{
				fatal_error(1292, max, min, -1);
			}
		}

	}
	/// <summary>
	/// Copies only the bits 1024, 256 and 512 from mSrc to mTrg. Each copied double is also pushed
	/// to the target's engineering-real pointer.
	/// </summary>
	internal static unsafe void CopyMatlData(matl_data* mSrc, matl_data* mTrg, uint myAction)
	{
		double value;
		if ((myAction & 1024U) != 0)
		{
			value = *(double*)((byte*)mSrc + CTESiOffset);
			*(double*)((byte*)mTrg + CTESiOffset) = value;
			// The value at CTESiOffset is stored in SI form but passed to E2kSetEngReal multiplied
			// by 1e6.
			E2kSetEngReal(*(ushort*)((byte*)mTrg + CTEPtrOffset), value * 1000000.0);
		}

		if ((myAction & 256U) != 0)
		{
			value = *(double*)((byte*)mSrc + EMSiOffset);
			*(double*)((byte*)mTrg + EMSiOffset) = value;
			E2kSetEngReal(*(ushort*)((byte*)mTrg + EMPtrOffset), value);
		}

		if ((myAction & 512U) != 0)
		{
			value = *(double*)((byte*)mSrc + DENSSiOffset);
			*(double*)((byte*)mTrg + DENSSiOffset) = value;
			E2kSetEngReal(*(ushort*)((byte*)mTrg + DENSPtrOffset), value);
		}

		// 4294965503 is the complement of 1792 (256|512|1024), so any other bit in myAction is
		// fatal error 966, even after the copies above are done.
		if ((myAction & 4294965503U) != 0U)
		{
			fatal_error(966, -1);
		}

	}
	/// <summary>
	/// Clears the bits of 690 (2|16|32|128|512) and keeps the rest. For example, hotAction 1023
	/// gives 333.
	/// </summary>
	internal static uint GetColdMatlAction(uint hotAction)
	{
		uint returnValue;
		returnValue = (hotAction & 4294966605U);
		return returnValue;
	}
	/// <summary>
	/// Returns 1 for element types 1, 2 and 11, and 0 otherwise.
	/// </summary>
	internal static unsafe ushort AmCarbonSteel(matl_data* m)
	{
		ushort returnValue = 0, eType = default;
		eType = *(ushort*)((byte*)m + ElementTypeOffset);
		switch (eType)
		{
			case 1:
			case 2:
			case 11:
				{
					returnValue = 1;
					break;
				}
		}

		return returnValue;
	}
	internal static unsafe ushort AmAustenitic(matl_data* m)
	{
		ushort returnValue;
		returnValue = (*(ushort*)((byte*)m + ElementTypeOffset) == 8U) ? (ushort)1U : (ushort)0U;
		return returnValue;
	}
	internal static unsafe ushort AmDuplex(matl_data* m)
	{
		ushort returnValue;
		returnValue = (*(ushort*)((byte*)m + ElementTypeOffset) == 10U) ? (ushort)1U : (ushort)0U;
		return returnValue;
	}
	internal static unsafe ushort AmAluminium(matl_data* m)
	{
		ushort eType = default;
		eType = *(ushort*)((byte*)m + ElementTypeOffset);
		return eType >= 21U && eType <= 26U ? (ushort)1U : (ushort)0U;
	}
	/// <summary>
	/// Matches subtype 82 with super type 0 and bit 4 set in the parameter bits, independent of
	/// element type.
	/// </summary>
	internal static unsafe ushort AmConsideredNickel(matl_data* m)
	{
		ushort returnValue = (*(ushort*)((byte*)m + SubTypeOffset) == 82U && *(ushort*)((byte*)m + SuperTypeOffset) == 0U && (*(ushort*)((byte*)m + AdvMatlParamBitsOffset) & 4U) != 0U) ? (ushort)1U : (ushort)0U;
		return returnValue;
	}
	internal static unsafe ushort AmCopper(matl_data* m)
	{
		ushort eType = default;
		eType = *(ushort*)((byte*)m + ElementTypeOffset);
		return eType >= 31U && eType <= 38U ? (ushort)1U : (ushort)0U;
	}
	/// <summary>
	/// Element types 41 to 48, or any record AmConsideredNickel accepts. The high (45–48) and low
	/// (41–44) checks below split only the numeric range and do not include the considered-nickel
	/// case.
	/// </summary>
	internal static unsafe ushort AmNickel(matl_data* m)
	{
		ushort returnValue, eType = default;
		eType = *(ushort*)((byte*)m + ElementTypeOffset);
		returnValue = (eType >= 41U && eType <= 48U || AmConsideredNickel(m) != 0) ? (ushort)1U : (ushort)0U;
		return returnValue;
	}
	internal static unsafe ushort AmNickelHighAllow(matl_data* m)
	{
		ushort eType = default;
		eType = *(ushort*)((byte*)m + ElementTypeOffset);
		return eType >= 45U && eType <= 48U ? (ushort)1U : (ushort)0U;
	}
	internal static unsafe ushort AmNickelLowAllow(matl_data* m)
	{
		ushort eType = default;
		eType = *(ushort*)((byte*)m + ElementTypeOffset);
		return eType >= 41U && eType <= 44U ? (ushort)1U : (ushort)0U;
	}
	internal static unsafe ushort AmTitanium(matl_data* m)
	{
		ushort eType = default;
		eType = *(ushort*)((byte*)m + ElementTypeOffset);
		return eType >= 51U && eType <= 54U ? (ushort)1U : (ushort)0U;
	}
	internal static unsafe ushort AmZirconum(matl_data* m)
	{
		ushort returnValue = (*(ushort*)((byte*)m + ElementTypeOffset) >= 61U && *(ushort*)((byte*)m + ElementTypeOffset) <= 62U) ? (ushort)1U : (ushort)0U;
		return returnValue;
	}
	/// <summary>
	/// Pointers of 5632 and above are fatal error 966. Otherwise the value is passed through
	/// unchanged.
	/// </summary>
	internal static ushort E2kValidEngRealPtr(ushort ptr)
	{
		ushort returnValue;
		if (ptr >= 5632U)
		{
			fatal_error(966, -1);
		}

		returnValue = ptr;
		return returnValue;
	}
	/// <summary>
	/// Passes 0 as the first argument to E2kGetEngRealValue, where E2kGetEngReal passes 1.
	/// </summary>
	internal static double E2kGetEngRealZeroOK(ushort ptr)
	{
		double returnValue;
		returnValue = E2kGetEngRealValue(0, ptr);
		return returnValue;
	}
	internal static double E2kGetEngRealPos(ushort ptr)
	{
		double returnValue, value = default;
		value = E2kGetEngRealValue(0, ptr);
		// A value not above zero is fatal error 27, which reports the pointer.
		if (CompareReal(value, RelOps.LE, 0.0) != 0)
		{
			fatal_error(27, ptr, -1);
		}

		returnValue = value;
		return returnValue;
	}
	internal static double E2kGetEngReal(ushort ptr)
	{
		double returnValue;
		returnValue = E2kGetEngRealValue(1, ptr);
		return returnValue;
	}
	/// <summary>
	/// A zero pointer stays zero whatever col is, so for example (0, 3) gives 0 and (100, 3) gives
	/// 103. The sum is validated again because adding col can push it past the limit or wrap the
	/// ushort.
	/// </summary>
	internal static ushort E2kPtrOffset1(ushort ptr, ushort col)
	{
		ushort returnValue;
		ptr = E2kValidEngRealPtr(ptr);
		if (ptr > 0U)
		{
			ptr += col;
		}

		returnValue = E2kValidEngRealPtr(ptr);
		return returnValue;
	}
	/// <summary>
	/// Scales mVal by 9806.65 when unitsAre is 0 and by 386.088 otherwise; for example, 2 with
	/// unitsAre 0 gives 19613.3. A product whose magnitude would fall outside 1e±36 yields the
	/// 1E+36 sentinel instead.
	/// </summary>
	internal static double ConvertAccel(ushort unitsAre, double mVal)
	{
		double tVal = default;
		tVal = unitsAre == 0 ? 9806.65 : 386.088;
		if (UnitValidNumbers(1, mVal, tVal) != 0)
		{
			mVal = tVal * mVal;
		}
		else
		{
			mVal = 1E+36;
		}

		return mVal;
	}
	/// <summary>
	/// 1E+36 is the invalid-result sentinel throughout. The head is converted first, and if the
	/// conversion already gave the sentinel, the sentinel is returned as is. Otherwise sg·head is
	/// scaled by 9.80665e-6, checking at each multiply that the result stays in range, and the
	/// result is converted back with ConvertReal.
	/// </summary>
	internal static double static_head(ushort unitsAre, double Liquid_sg, double Liquid_head)
	{
		double returnValue = 1E+36;
		Liquid_head = ConvertReal(0, unitsAre, 0, Liquid_head);
		if (Liquid_head < 1E+36 && UnitValidNumbers(1, Liquid_head, Liquid_sg) != 0)
		{
			returnValue = Liquid_sg * Liquid_head;
			if (UnitValidNumbers(1, returnValue, 9.806649999999999E-06) != 0)
			{
				returnValue = ConvertReal(36, 0, unitsAre, returnValue * 9.806649999999999E-06);
			}
			else
			{
				returnValue = 1E+36;
			}
		}

		return returnValue;
	}
	/// <summary>
	/// Checks that rVal times (or, when amMultiply is 0, divided by) cVal has a base-10 exponent
	/// strictly between -36 and 36, without forming the product. A zero rVal always passes.
	/// Division by zero fails, while multiplication by zero passes, since valsax stays 0. For
	/// example, 1e20·1e20 gives 40 and fails.
	/// </summary>
	internal static ushort UnitValidNumbers(ushort amMultiply, double rVal, double cVal)
	{
		ushort returnValue = 1;
		double valsax = default;
		if (fabs(rVal) > 0.0)
		{
			if (amMultiply != 0)
			{
				if (fabs(cVal) > 0.0)
				{
					valsax = log10(fabs(rVal));
					valsax = log10(fabs(cVal)) + valsax;
				}
			}
			else if (fabs(cVal) > 0.0)
			{
				valsax = log10(fabs(rVal));
				valsax = valsax - log10(fabs(cVal));
			}
			else
			{
				returnValue = 0;
			}

			if (returnValue != 0 && !(-36.0 < valsax && valsax < 36.0))
			{
				returnValue = 0;
			}
		}

		return returnValue;
	}
	/// <summary>
	/// The block is read as a grid of doubles, 12 rods per row with 2 values per rod, so 24 doubles
	/// per row. Rows 0–3 are folded into row 8 and rows 4–7 into row 9 through EngMaxReal, and then
	/// FSEStressCheck runs. For example, i=5, rod=3, sx=1 reads index 127 and updates index 223.
	/// </summary>
	internal static unsafe void FSEOutputUHX(F23FSEData* p, MiriVia.Model.Calculation_Root Calc)
	{
		double* data = (double*)p;
		ushort sx = default, rod = default, i = default;
		ushort maxRow = 0;

		for (i = (ushort)0U; i < 8U; i = (ushort)((uint)i + 1U))
		{
			if (i < 4U)
			{
				maxRow = 8;
			}
			else
			{
				maxRow = 9;
			}

			rod = (ushort)0U;
			// With a rod count of zero or below, the do-while is skipped entirely.
			if (0 < *(int*)((byte*)p + FSEnRodsOffset))
			{
				do
				{
					for (sx = (ushort)0U; sx < 2U; sx = (ushort)((uint)sx + 1U))
					{
						int target = (rod + maxRow * 12) * 2 + sx;
						int source = (rod + i * 12) * 2 + sx;
						data[target] = EngMaxReal(data[target], data[source]);
					}

					rod = (ushort)(rod + 1U);
				} while (rod < *(int*)((byte*)p + FSEnRodsOffset));
			}
		}

		FSEStressCheck(p, *(int*)((byte*)p + FSEnRodsOffset));
	}

	/// <summary>
	/// Copies row 0 directly into row 8 (index 96 = 8·12 rods), rod by rod, without combining, then
	/// runs the same stress check.
	/// </summary>
	internal static unsafe void FSEOutputSimple(F23FSEData* p, MiriVia.Model.Calculation_Root Calc)
	{
		double* data = (double*)p;
		ushort rod = 0;
		if (0 < *(int*)((byte*)p + FSEnRodsOffset))
		{
			do
			{
				int target = (rod + 96) * 2;
				data[target] = data[rod * 2];
				data[target + 1] = data[rod * 2 + 1];
				rod = (ushort)(rod + 1U);
			} while (rod < *(int*)((byte*)p + FSEnRodsOffset));
		}

		FSEStressCheck(p, *(int*)((byte*)p + FSEnRodsOffset));
	}

	/// <summary>
	/// Builds the string from the bytes up to the first zero byte.
	/// </summary>
	internal static unsafe string FsCharToString(sbyte* myChar)
	{
		string returnValue;
		returnValue = new string(myChar);
		return returnValue;
	}
	/// <summary>
	/// Returns the same pointer without reading or writing the memory it points to.
	/// </summary>
	internal static unsafe F23FSEData* F23FSEData_Construct(F23FSEData* a)
	{
		return a;
	}
	/// <summary>
	/// Reads the doubles of cor at fixed byte offsets. The cube of the first ratio is multiplied by
	/// a second ratio that is also scaled by 300/K and Es/E. The fourth root of that product times
	/// (F−0.6), plus 0.25, is passed to EngMaxReal with 1.0.
	/// </summary>
	internal static unsafe double calc_Fq(E2kVariExchanger* cor, double K, double F, double Es, double E)
	{
		double factor = default, result = default;
		double ratio = *(double*)((byte*)cor + 32) / *(double*)((byte*)cor + 456);
		double ratioCubed = ratio * ratio * ratio;
		ratio = *(double*)((byte*)cor + 40) / ((*(double*)((byte*)cor + 672) + *(double*)((byte*)cor + 208)) * 2.0 + *(double*)((byte*)cor + 64)) * (300.0 / K) * (Es / E);
		factor = pow(ratioCubed * ratio, 0.25) * (F - 0.6) + 0.25;
		result = EngMaxReal(factor, 1.0);
		return result;
	}
	/// <summary>
	/// The dia_J/dia_Gs ratio goes through EngMaxReal with 1.0 before squaring, so a ratio of 2
	/// gives a squared term of 3. That term is weighted by 0.5·(1−J) and subtracted from
	/// 0.4·J·((fs+1.5)·K+1.5), and the whole is divided by fac_JKF.
	/// </summary>
	internal static double calc_ps_d(double factor_J, double factor_K, double factor_fs, double fac_JKF, double dia_J, double dia_Gs)
	{
		double returnValue;
		returnValue = ((((factor_fs + 1.5) * factor_K + 1.5) * (factor_J * 0.4) - (pow(EngMaxReal(dia_J / dia_Gs, 1.0), 2.0) - 1.0) * ((1.0 - factor_J) * 0.5)) / fac_JKF);
		return returnValue;
	}
}
