internal partial class Module1 {
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComBSTR* CComBSTR_CopyConstruct(ATL.CComBSTR* target, ATL.CComBSTR* src) {
        // A null source yields a null target with no error. Only a failed copy of a non-null
        // string raises aex.
        char* copy = CComBSTR_Copy(src);
        *(int*)target = (int)copy;
        if (*(int*)src != 0 && copy == null) {
            aex(-2147024882);
        }
        return target;
    }
    internal static unsafe char* CComBSTR_Copy(ATL.CComBSTR* bstr) {
        char* source = (char*)*(int*)bstr;
        if (source == null) {
            return null;
        }
        // Copies by byte length, so embedded nulls and odd byte counts survive.
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CComBSTR_IsNull(ATL.CComBSTR* bstr) {
        return *(int*)bstr == 0;
    }
    internal static unsafe void CComBSTR_Destroy(ATL.CComBSTR* bstr) {
        SysFreeString((char*)*(int*)bstr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComVariant* CComVariant_CopyConstruct(ATL.CComVariant* target, ATL.CComVariant* varSrc) {
        *(short*)target = 0;
        // The type tag is zeroed first so VariantCopy treats the target as empty and does not
        // clear uninitialised memory.
        int hr = VariantCopy((tagVARIANT*)target, (tagVARIANT*)varSrc);
        // On failure the target keeps the failing HRESULT under type 10, rather than half-copied
        // data, before aex is called.
        if (hr < 0) {
            *(short*)target = 10;
            *(int*)((nint)target + 8) = hr;
            aex(hr);
        }
        return target;
    }
    internal static unsafe int CComVariant_CopyNoThrow(ATL.CComVariant* variant, tagVARIANT* pSrc) {
        // Returns the HRESULT and leaves checking it to the caller.
        return VariantCopy((tagVARIANT*)variant, pSrc);
    }
    internal static unsafe void CComVariant_InternalCopy(ATL.CComVariant* variant, tagVARIANT* pSrc) {
        // Unlike CComVariant_CopyConstruct, the tag is not zeroed here, so the variant must
        // already be initialised.
        int hr = VariantCopy((tagVARIANT*)variant, pSrc);
        if (hr < 0) {
            *(short*)variant = 10;
            *(int*)((nint)variant + 8) = hr;
            aex(hr);
        }
    }
    /// <summary>
    /// Every field starts at zero except offset 12, which starts at 2. The manager at offset 0
    /// comes from CNilStringData_SetManager.
    /// </summary>
    internal static unsafe ATL.CNilStringData* CNilStringData_Construct(ATL.CNilStringData* data) {
        *(int*)data = 0;
        *(int*)((nint)data + 12) = 2;
        *(int*)((nint)data + 4) = 0;
        *(int*)((nint)data + 8) = 0;
        *(short*)((nint)data + 16) = 0;
        *(short*)((nint)data + 18) = 0;
        return data;
    }
    internal static unsafe void CNilStringData_SetManager(ATL.CNilStringData* data, ATL.IAtlStringMgr* pMgr) {
        *(int*)data = (int)pMgr;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CFileTimeSpan* CFileTimeSpan_CopyConstruct(ATL.CFileTimeSpan* target, ATL.CFileTimeSpan* span) {
        *(long*)target = *(long*)span;
        return target;
    }
    internal static int _AfxInitManaged() {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CArchive* CArchive_CopyConstruct(CArchive* target, CArchive* arSrc) {
        amu((ATL.cm*)((nint)target + 20));
        return target;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CDumpContext* CDumpContext_CopyConstruct(CDumpContext* target, CDumpContext* dcSrc) {
        return target;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CHandle* CHandle_MoveConstruct(ATL.CHandle* target, ATL.CHandle* h) {
        // The source is cleared so only the target owns the handle.
        void* handle = (void*)*(int*)h;
        *(int*)h = 0;
        *(int*)target = (int)handle;
        return target;
    }
    /// <summary>
    /// Overwrites the field without closing the handle it held.
    /// </summary>
    internal static unsafe void CHandle_Attach(ATL.CHandle* self, void* h) {
        *(int*)self = (int)h;
    }
    internal static unsafe void* CHandle_Detach(ATL.CHandle* self) {
        int handle = *(int*)self;
        *(int*)self = 0;
        return (void*)handle;
    }
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* CAtlReleaseManagedClassFactories_Construct(ATL.CAtlReleaseManagedClassFactories* self) {
        return self;
    }
    internal static unsafe void RegisterReleaseManagedClassFactories() {
        // ahv runs at process exit through _atexit_m.
        _atexit_m((delegate*<void>)(&ahv));
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CRegKey* CRegKey_MoveConstruct(ATL.CRegKey* target, ATL.CRegKey* key) {
        HKEY__* hKey;
        ATL.CAtlTransactionManager* transactionManager;
        // All three fields are read before the source is cleared, so the key, its access flags and
        // its transaction manager move together.
        uint samWOW64 = (uint)(*(int*)((nint)key + 4));
        transactionManager = (ATL.CAtlTransactionManager*)*(int*)((nint)key + 8);
        hKey = (HKEY__*)*(int*)key;
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        *(int*)target = (int)hKey;
        *(int*)((nint)target + 4) = (int)samWOW64;
        *(int*)((nint)target + 8) = (int)transactionManager;
        return target;
    }
    internal static unsafe HKEY__* CRegKey_Detach(ATL.CRegKey* self) {
        int hKey = *(int*)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return (HKEY__*)hKey;
    }
    /// <summary>
    /// Access flags and transaction manager are reset, and the previous key is not closed.
    /// </summary>
    internal static unsafe void CRegKey_Attach(ATL.CRegKey* self, HKEY__* hKey) {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    internal static unsafe int AtlWinModuleInit(ATL._ATL_WIN_MODULE70* pWinModule) {
        // Null and a first field other than 44 return the same code, and nothing is written in
        // either case.
        if (pWinModule == null) {
            return -2147024809;
        }
        if (*(int*)pWinModule != 44) {
            return -2147024809;
        }
        *(int*)((nint)pWinModule + 28) = 0;
        return afa((ATL.CComCriticalSection*)((nint)pWinModule + 4));
    }
    internal static unsafe ATL.IAtlStringMgr* CAtlStringMgr_AsStringMgr(ATL.CAtlStringMgr* self) {
        return (ATL.IAtlStringMgr*)self;
    }
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* CAtlStringMgrStaticInitializer_Construct(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self) {
        aid();
        return self;
    }
    internal static unsafe void* CAtlStringMgrStaticInitializer_Address(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self) {
        return (void*)self;
    }
    internal static unsafe void InitializeStringManager() {
        aid();
    }
    internal static unsafe void StringDispId_Destroy(ATL.CComTypeInfoHolder.stringdispid* self) {
        SysFreeString((char*)*(int*)self);
    }
    /// <summary>
    /// Bits come from F23Div1WeldFactors: 32 is a failed lookup, 4 the circumferential diameter
    /// limit, 1|8 the radiography thickness on either seam, and 2|16 the thickness limit on either
    /// seam.
    /// </summary>
    internal static void joint_warn(ushort ret, ushort warnFullXray, ushort warnThkLimit, ushort warnDiaLimit) {
        if ((ret & 32) != 0) {
            fatal_error(1364, -1);
        }
        if ((ret & 4) != 0) {
            warning_message(warnDiaLimit);
        }
        if ((ret & 9) != 0) {
            warning_message(warnFullXray);
        }
        if ((ret & 18) != 0) {
            warning_message(warnThkLimit);
        }
    }
    /// <summary>
    /// Offsets: +0 picks each limit pair through SelectVal, +2 and +4 are option flags, +6/+8 are
    /// the long seam's radiography and joint type, +10/+12 the circumferential seam's, +16
    /// diameter, +24 thickness, +32/+40 the long and circumferential efficiencies. Returns a
    /// warning bitmask for joint_warn, or 32 or a nonzero efficiency result on failure.
    /// </summary>
    internal static unsafe ushort F23Div1WeldFactors(ASME8Div1WeldData* weld) {
        ushort warnings = 0;
        double thkLimit, diaLimit;
        ushort longType = *(ushort*)((nint)weld + 8);
        // With neither seam present both efficiencies are 1 and no warning is raised.
        if (longType == 0 && *(ushort*)((nint)weld + 12) == 0) {
            *(double*)((nint)weld + 40) = 1d;
            *(double*)((nint)weld + 32) = 1d;
            return 0;
        }
        *(double*)((nint)weld + 40) = 0d;
        *(double*)((nint)weld + 32) = 0d;
        // A seam with joint type 0 cannot carry radiography, so its radiography code is cleared
        // before any check reads it.
        if (longType == 0) {
            *(ushort*)((nint)weld + 6) = 0;
        }
        if (*(ushort*)((nint)weld + 12) == 0) {
            *(ushort*)((nint)weld + 10) = 0;
        }
        double xrayThk;
        ushort chkCircXray = 1;
        // With the flag at +4 set, radiography is left out of the circumferential efficiency only
        // when both the diameter and the thickness comparisons against these limits hold.
        if (*(ushort*)((nint)weld + 4) != 0) {
            diaLimit = SelectVal(*(ushort*)weld, 10.75, 267d);
            thkLimit = SelectVal(*(ushort*)weld, 1.125, 29d);
            if (CompareReal(*(double*)((nint)weld + 16), 5, diaLimit) != 0) {
                ushort keepCheck;
                if (CompareReal(*(double*)((nint)weld + 24), 5, thkLimit) == 0) {
                    keepCheck = chkCircXray;
                } else {
                    keepCheck = 0;
                }
                chkCircXray = keepCheck;
            }
        }
        // 1e+35 means no limit. Among long seam types only type 4 sets a real thickness limit, so
        // the comparison below can only warn for that type.
        thkLimit = 1e+35;
        xrayThk = SelectVal(*(ushort*)weld, 1.5, 38d);
        switch (*(ushort*)((nint)weld + 8)) {
        case 0:
            break;
        case 1:
        case 2:
            if (*(ushort*)((nint)weld + 6) != 0 && CompareReal(*(double*)((nint)weld + 24), 2, xrayThk) != 0) {
                warnings = 1;
            }
            break;
        case 4:
            thkLimit = SelectVal(*(ushort*)weld, 0.375, 10d);
            break;
        // An unknown joint type returns at once, leaving both efficiencies at the zero written
        // above.
        default:
            return 32;
        }
        if (CompareReal(*(double*)((nint)weld + 24), 2, thkLimit) != 0) {
            warnings = (ushort)(warnings | 2);
        }
        // Both limits are reset so the long seam's limit cannot leak into the circumferential
        // checks.
        thkLimit = 1e+35;
        diaLimit = 1e+35;
        switch (*(ushort*)((nint)weld + 12)) {
        case 0:
            break;
        case 1:
        case 2:
            if (*(ushort*)((nint)weld + 10) != 0 && CompareReal(*(double*)((nint)weld + 24), 2, xrayThk) != 0) {
                warnings = (ushort)(warnings | 8);
            }
            break;
        case 3:
            diaLimit = SelectVal(*(ushort*)weld, 24d, 600d);
            thkLimit = SelectVal(*(ushort*)weld, 0.625, 16d);
            if (*(ushort*)((nint)weld + 10) != 0 && CompareReal(*(double*)((nint)weld + 24), 2, xrayThk) != 0) {
                warnings = (ushort)(warnings | 8);
            }
            break;
        case 4:
            thkLimit = SelectVal(*(ushort*)weld, 0.625, 16d);
            break;
        case 5:
            diaLimit = SelectVal(*(ushort*)weld, 24d, 600d);
            thkLimit = SelectVal(*(ushort*)weld, 0.5, 13d);
            break;
        case 6:
            diaLimit = SelectVal(*(ushort*)weld, 24d, 600d);
            thkLimit = SelectVal(*(ushort*)weld, 0.25, 6d);
            break;
        default:
            return 32;
        }
        if (CompareReal(*(double*)((nint)weld + 16), 2, diaLimit) != 0) {
            warnings = (ushort)(warnings | 4);
        }
        if (CompareReal(*(double*)((nint)weld + 24), 2, thkLimit) != 0) {
            warnings = (ushort)(warnings | 16);
        }
        // A missing long seam takes the circumferential radiography code. A long seam with no
        // radiography of its own is raised to code 1 when the circumferential seam has code 2.
        longType = *(ushort*)((nint)weld + 8);
        ushort* longXray = (ushort*)((nint)weld + 6);
        if (longType == 0) {
            *longXray = *(ushort*)((nint)weld + 10);
        } else if (*longXray == 0 && *(ushort*)((nint)weld + 10) == 2) {
            *longXray = 1;
        }
        ushort circResult;
        // The long seam always has its radiography code applied (chkXray 1). Only the
        // circumferential seam can have it dropped by the diameter and thickness test above.
        ushort longResult = F23Div1WeldEfficiency(1, *longXray, longType, (double*)((nint)weld + 32));
        if (longResult != 0) {
            return longResult;
        }
        circResult = F23Div1WeldEfficiency(chkCircXray, *(ushort*)((nint)weld + 10), *(ushort*)((nint)weld + 12), (double*)((nint)weld + 40));
        if (circResult != 0) {
            return circResult;
        }
        // With the flag at +2 set, the long efficiency is replaced by the circumferential one when
        // the comparison holds. This runs only after both lookups succeed.
        if (*(ushort*)((nint)weld + 2) != 0 && CompareReal(*(double*)((nint)weld + 32), 2, *(double*)((nint)weld + 40)) != 0) {
            *(double*)((nint)weld + 32) = *(double*)((nint)weld + 40);
        }
        return warnings;
    }
    /// <summary>
    /// Efficiency table. Type 0 gives 1.0, or 0.85 with code 2. Type 1 gives 1.0 / 0.85 / 0.7 and
    /// type 2 gives 0.9 / 0.8 / 0.65 for no radiography / other code / code 2. Types 3 to 6 write
    /// 0.6, 0.55, 0.5 and 0.45, but only for code 2.
    /// </summary>
    internal static unsafe ushort F23Div1WeldEfficiency(ushort chkXray, ushort xNum, ushort wNum, double* jEff) {
        switch (wNum) {
        case 0:
            if (chkXray != 0 && xNum == 2) {
                *jEff = 0.85;
            } else {
                *jEff = 1d;
            }
            break;
        case 1:
            if (chkXray != 0 && xNum != 0) {
                if (xNum == 2) {
                    *jEff = 0.7;
                } else {
                    *jEff = 0.85;
                }
            } else {
                *jEff = 1d;
            }
            break;
        case 2:
            if (chkXray != 0 && xNum != 0) {
                if (xNum == 2) {
                    *jEff = 0.65;
                } else {
                    *jEff = 0.8;
                }
            } else {
                *jEff = 0.9;
            }
            break;
        case 3:
            if (xNum == 2) {
                *jEff = 0.6;
            }
            break;
        case 4:
            if (xNum == 2) {
                *jEff = 0.55;
            }
            break;
        case 5:
            if (xNum == 2) {
                *jEff = 0.5;
            }
            break;
        case 6:
            if (xNum == 2) {
                *jEff = 0.45;
            }
            break;
        }
        ushort result;
        // When no case wrote jEff, the caller's value decides this test. F23Div1WeldFactors zeroes
        // both targets beforehand.
        if (CompareReal(*jEff, 5, 0d) == 0) {
            result = 0;
        } else {
            result = 32;
        }
        return result;
    }
    /// <summary>
    /// Clears 1320 to 1567, the block that ExtChecks and ExtP_ASME1_JuncOutput use, including the
    /// value at 1496.
    /// </summary>
    internal static unsafe void ExtP_ASME1_Init(StandardPressureAsme1* p) {
        memset((void*)((nint)p + 1320), 0, 248u);
    }
    internal static unsafe ushort ConeASME1_JuncDataAvailable(StandardPressureAsme1* p) {
        ushort available;
        if (*(int*)((nint)p + 376) != 0 && *(int*)((nint)p + 400) != 0 && *(int*)((nint)p + 380) != 0 && *(int*)((nint)p + 396) != 0) {
            available = 1;
        } else {
            available = 0;
        }
        return available;
    }
    internal static double ConeASME1_Len(double mRad, double mThk) {
        return sqrt(mRad * mThk);
    }
    /// <summary>
    /// Returns a magnitude only, so its sign is never passed on. Example: a pressure of 100 becomes
    /// 167 for an internal-pressure head, or 200 when the code check below applies.
    /// </summary>
    internal static unsafe double ASME1setPval(ushort getIntP, ushort amHead, double* E, double* Ec, StandardPressureAsme1* p) {
        double pval = fabs(*(double*)((nint)p + 264));
        if (CompareReal(*(double*)((nint)p + 264), 4, 0d) != 0) {
            if (getIntP != 0) {
                if (amHead != 0) {
                    pval = fabs(*(double*)((nint)p + 264)) * 1.67;
                }
            } else {
                ushort code1 = *(ushort*)((nint)p + 206);
                ushort code2 = *(ushort*)((nint)p + 208);
                // Codes of 5632 or above at +206/+208 are fatal. Below that, a code above 3 at
                // +206, or one at +208 on a head, warns and doubles the pressure.
                if (code1 < 5632u && code2 < 5632u) {
                    if (code1 > 3u || (code2 > 3u && amHead != 0)) {
                        WarnAndBlinkOpt(*(ushort*)((nint)p + 40), -1);
                        pval = fabs(*(double*)((nint)p + 264)) * 2d;
                    }
                } else {
                    fatal_error(966, -1);
                }
            }
            *E = 1d;
            *Ec = 1d;
        } else {
            // This branch requires internal pressure and takes E and Ec from the record instead of
            // forcing them to 1.
            if (getIntP == 0) {
                fatal_error(966, -1);
            }
            *E = *(double*)((nint)p + 272);
            *Ec = *(double*)((nint)p + 280);
        }
        return pval;
    }
    /// <summary>
    /// All five output positions are taken relative to the base at 1324, and they are filled by
    /// ExtP_ASME1_JuncOutput. Bits 2 and 4 of the word at 1320 raise further warnings.
    /// </summary>
    internal static unsafe void ExtChecks(double extPreqd, StandardPressureAsme1* p) {
        ushort first, outPtr4, outPtr3, outPtr0, outPtr2;
        ushort outPtr1 = E2kPtrOffset1(*(ushort*)((nint)p + 1328), *(ushort*)((nint)p + 1324));
        outPtr2 = E2kPtrOffset1(*(ushort*)((nint)p + 1330), *(ushort*)((nint)p + 1324));
        outPtr0 = E2kPtrOffset1(*(ushort*)((nint)p + 1326), *(ushort*)((nint)p + 1324));
        outPtr3 = E2kPtrOffset1(*(ushort*)((nint)p + 1332), *(ushort*)((nint)p + 1324));
        outPtr4 = E2kPtrOffset1(*(ushort*)((nint)p + 1334), *(ushort*)((nint)p + 1324));
        if (CompareReal(*(double*)((nint)p + 1496), 4, extPreqd) != 0) {
            WarnAndBlink(*(ushort*)((nint)p + 24), *(ushort*)p, outPtr1, outPtr2, outPtr0, -1);
        }
        if ((*(ushort*)((nint)p + 1320) & 2) != 0) {
            WarnAndBlink(*(ushort*)((nint)p + 1322), *(ushort*)p, outPtr3, -1);
        }
        if ((*(ushort*)((nint)p + 1320) & 4) != 0) {
            first = *(ushort*)p;
            WarnAndBlink(first, first, outPtr4, -1);
        }
    }
    /// <summary>
    /// Copies eleven codes, from 150-170 when amLe is set and from 172-192 otherwise, into
    /// 1326-1346.
    /// </summary>
    internal static unsafe void ExtP_ASME1_JuncOutput(ushort amLe, StandardPressureAsme1* p) {
        if (amLe != 0) {
            *(ushort*)((nint)p + 1326) = *(ushort*)((nint)p + 150);
            *(ushort*)((nint)p + 1328) = *(ushort*)((nint)p + 152);
            *(ushort*)((nint)p + 1330) = *(ushort*)((nint)p + 154);
            *(ushort*)((nint)p + 1332) = *(ushort*)((nint)p + 156);
            *(ushort*)((nint)p + 1334) = *(ushort*)((nint)p + 158);
            *(ushort*)((nint)p + 1336) = *(ushort*)((nint)p + 160);
            *(ushort*)((nint)p + 1338) = *(ushort*)((nint)p + 162);
            *(ushort*)((nint)p + 1340) = *(ushort*)((nint)p + 164);
            *(ushort*)((nint)p + 1342) = *(ushort*)((nint)p + 166);
            *(ushort*)((nint)p + 1344) = *(ushort*)((nint)p + 168);
            *(ushort*)((nint)p + 1346) = *(ushort*)((nint)p + 170);
        } else {
            *(ushort*)((nint)p + 1326) = *(ushort*)((nint)p + 172);
            *(ushort*)((nint)p + 1328) = *(ushort*)((nint)p + 174);
            *(ushort*)((nint)p + 1330) = *(ushort*)((nint)p + 176);
            *(ushort*)((nint)p + 1332) = *(ushort*)((nint)p + 178);
            *(ushort*)((nint)p + 1334) = *(ushort*)((nint)p + 180);
            *(ushort*)((nint)p + 1336) = *(ushort*)((nint)p + 182);
            *(ushort*)((nint)p + 1338) = *(ushort*)((nint)p + 184);
            *(ushort*)((nint)p + 1340) = *(ushort*)((nint)p + 186);
            *(ushort*)((nint)p + 1342) = *(ushort*)((nint)p + 188);
            *(ushort*)((nint)p + 1344) = *(ushort*)((nint)p + 190);
            *(ushort*)((nint)p + 1346) = *(ushort*)((nint)p + 192);
        }
    }
    /// <summary>
    /// Example: allowable 20000 and yield 30000 give 16000. With GetMin set, 16000 and 15990 are
    /// passed to EngMinReal.
    /// </summary>
    internal static unsafe double getTauMax(ushort GetMin, ushort amHot, matl_data* m) {
        double tauMax, yieldStress, allowStress;
        if (amHot != 0) {
            allowStress = *(double*)((nint)m + 200);
            yieldStress = *(double*)((nint)m + 176);
        } else {
            allowStress = *(double*)((nint)m + 192);
            yieldStress = *(double*)((nint)m + 160);
        }
        tauMax = allowStress * 0.8;
        if (GetMin != 0) {
            tauMax = EngMinReal(tauMax, yieldStress * 0.533);
        }
        return tauMax;
    }
    /// <summary>
    /// ndxList must be ascending with ndxSize of at least 2, because ndxList[1] and ndxSize-2 are
    /// read. Out-of-range values are clamped to the end entry and flagged through minFlag or
    /// maxFlag.
    /// </summary>
    internal static unsafe ushort ptr2Index(ushort* warn, ushort ndxSize, ushort minFlag, ushort maxFlag, double* iVal, double* ndxList) {
        ushort index = 0;
        if (CompareReal(*iVal, 4, ndxList[0]) != 0) {
            *iVal = ndxList[0];
            *warn = (ushort)(*warn | minFlag);
        } else {
            double* last = ndxList + ndxSize - 1;
            if (CompareReal(*iVal, 3, *last) != 0) {
                if (CompareReal(*iVal, 2, *last) != 0) {
                    *warn = (ushort)(*warn | maxFlag);
                }
                index = (ushort)(ndxSize - 2u);
                *iVal = *last;
            } else if (CompareReal(*iVal, 3, ndxList[1]) != 0) {
                // Values that pass this comparison against the last entry were already handled
                // above, so the scan stops by index ndxSize-2 and index+1 stays inside the list.
                do {
                    index++;
                } while (CompareReal(*iVal, 3, ndxList[index + 1]) != 0);
            }
        }
        return index;
    }
    /// <summary>
    /// Extra load exists only in mode 2 at +72. Example: 1000 x 25 = 25000 against a required 20000
    /// gives 5000. Otherwise the result is 0, with a warning when the comparison fails.
    /// </summary>
    internal static unsafe double GetExtraBoltPreLoadInput(ushort wBoltLoad, double mBoltLoad, F23Dbolt* mBolt) {
        double preLoad;
        double extraLoad = 0d;
        if (*(int*)((nint)mBolt + 72) == 2) {
            preLoad = *(double*)((nint)mBolt + 144) * *(double*)((nint)mBolt + 128);
            if (CompareReal(preLoad, 2, mBoltLoad) != 0) {
                extraLoad = preLoad - mBoltLoad;
            } else {
                warning_message(wBoltLoad);
                blink_on(*(ushort*)((nint)mBolt + 66));
            }
        }
        return extraLoad;
    }
    /// <summary>
    /// A zero pEngReal means there is no output field. Otherwise the value is always written, and
    /// it blinks when either limit code is 2.
    /// </summary>
    internal static void ChkExtraBoltStress2(ushort stressLim, ushort yieldLim, ushort pEngReal, double rVal) {
        if (pEngReal != 0) {
            if (stressLim == 2 || yieldLim == 2) {
                blink_on(pEngReal);
            }
            E2kSetEngReal(pEngReal, rVal);
        }
    }
    internal static unsafe double GetMaxBoltPitch(F23Dbolt* bolt, E2kGasket* g, double edgeThk) {
        // Example: edgeThk 2, gasket value 3 at offset 584 and bolt value 0.75 give 12/3.5 + 1.5,
        // about 4.93. A gasket value of -0.5 divides by zero.
        return edgeThk * 6d / (*(double*)((nint)g + 584) + 0.5) + *(double*)((nint)bolt + 104) * 2d;
    }
    /// <summary>
    /// Units are stored before ReduceVolume and ConvertVolumeToMass run, because both read offset
    /// 6. The step tables depend only on whether units is 0.
    /// </summary>
    internal static unsafe void F23DSetVesselData(ushort whoRanEngMod, ushort whoCalled, ushort whatCode, ushort units, F23DGeometryData* v) {
        memset((void*)v, 0, 112u);
        *(ushort*)((nint)v + 4) = whatCode;
        *(ushort*)v = whoCalled;
        *(ushort*)((nint)v + 2) = whoRanEngMod;
        *(ushort*)((nint)v + 6) = units;
        // pi comes from atan(1)*4. Its half, its 1.5 multiple and its double (the full turn)
        // follow.
        double pi = atan(1d) * 4d;
        *(double*)((nint)v + 8) = pi;
        *(double*)((nint)v + 16) = pi * 2d;
        *(double*)((nint)v + 24) = pi * 0.5;
        *(double*)((nint)v + 32) = pi * 1.5;
        *(double*)((nint)v + 40) = sqrt(2d);
        *(double*)((nint)v + 56) = ReduceVolume(*(ushort*)((nint)v + 6), 1d);
        *(double*)((nint)v + 48) = ConvertVolumeToMass(*(ushort*)((nint)v + 6), 1d);
        if (*(ushort*)((nint)v + 6) == 0) {
            *(double*)((nint)v + 80) = 1d;
            *(double*)((nint)v + 88) = 2d;
            *(double*)((nint)v + 96) = 5d;
            *(double*)((nint)v + 104) = 10d;
            *(double*)((nint)v + 72) = 0.1014;
            *(double*)((nint)v + 64) = 20d;
        } else {
            *(double*)((nint)v + 80) = 0.0625;
            *(double*)((nint)v + 88) = 0.125;
            *(double*)((nint)v + 96) = 0.25;
            *(double*)((nint)v + 104) = 0.5;
            *(double*)((nint)v + 72) = 15d;
            *(double*)((nint)v + 64) = 50d;
        }
    }
    internal static unsafe ushort F23DGeometryCylinder(F23DGeometryData* v, F23DGeometryShell* cyl) {
        ushort result = F23DGeometryNoid(v, cyl);
        if (result == 0) {
            result = F23DGeometryCylWtVol(v, cyl);
        }
        return result;
    }
    internal static unsafe ushort F23DGeometryHeads(F23DGeometryData* v, F23DGeometryHead* hd) {
        // The flange cylinder at offset 40 must resolve before the head shape is computed.
        ushort result = F23DGeometryCylinder(v, (F23DGeometryShell*)((nint)hd + 40));
        if (result != 0) {
            return result;
        }
        // Types 3, 4-5 and 6-7 go to the Hemi, Ellips and Tori routines. Any other type returns 1.
        switch (*(ushort*)hd) {
        case 3:
            result = F23DGeometryHemiWtVol(v, hd);
            if (result != 0) {
                return result;
            }
            break;
        case 4:
        case 5:
            result = F23DGeometryEllipsWtVol(v, hd);
            if (result != 0) {
                return result;
            }
            break;
        case 6:
        case 7:
            result = F23DGeometryToriWtVol(v, hd);
            if (result != 0) {
                return result;
            }
            break;
        default:
            return 1;
        }
        *(double*)((nint)hd + 24) = *(double*)((nint)hd + 112) + *(double*)((nint)hd + 24);
        *(double*)((nint)hd + 32) = *(double*)((nint)hd + 120) + *(double*)((nint)hd + 32);
        return result;
    }
    internal static ushort F23DGeometryConeHasKnuckle_Le(ushort cConf) {
        // Bit 4 marks the large-end knuckle, and bit 2 (next) the small end.
        ushort hasKnuckle = (ushort)((cConf & 4) >> 2);
        return hasKnuckle;
    }
    internal static ushort F23DGeometryConeHasKnuckle_Se(ushort cConf) {
        ushort hasKnuckle = (ushort)((cConf & 2) >> 1);
        return hasKnuckle;
    }
    internal static unsafe ushort F23DGeometryGetConeType(F23DGeometryCone* cone) {
        ushort coneType;
        if ((*(ushort*)cone & 32) == 0) {
            coneType = 1;
        } else {
            coneType = 2;
        }
        return coneType;
    }
    internal static ushort F23DGeometryConeApexValid(double hApexD) {
        ushort valid;
        // Accepts apex angles from 1 to 89 through RealInRange.
        if (RealInRange(0, 1d, hApexD, 89d) == 0) {
            valid = 0;
        } else {
            valid = 1;
        }
        return valid;
    }
    /// <summary>
    /// Returns 0 when the first comparison holds, otherwise 1 or 2 depending on the second.
    /// </summary>
    internal static unsafe ushort F23DGeometryHubSide(F23DGeometryHub* hub) {
        if (CompareReal(*(double*)((nint)hub + 8), 2, *(double*)((nint)hub + 40)) != 0) {
            return 0;
        }
        ushort side;
        if (CompareReal(*(double*)((nint)hub + 8), 4, *(double*)((nint)hub + 48)) == 0) {
            side = 2;
        } else {
            side = 1;
        }
        return side;
    }
    /// <summary>
    /// Computes one volume for each of the two diameters at +24, using the length at +64, and stops
    /// at the first failure.
    /// </summary>
    internal static unsafe ushort F23DGeometryCylVol(F23DGeometryData* v, double* cVol, F23DGeometryShell* cyl) {
        ushort i;
        ushort result = 0;
        i = 0;
        while (result == 0) {
            result = F23DGeometryCylVol2(v, ((double*)((nint)cyl + 24))[i], *(double*)((nint)cyl + 64), cVol + i);
            i++;
            if (i >= 2u) {
                break;
            }
        }
        return result;
    }
    internal static unsafe ushort F23DConvertVols(F23DGeometryData* v, double* cVol, double sg, double* vol, double* wt) {
        // The difference of the two volumes goes to weight and the second volume goes to volume.
        // 23 covers both the failed comparison and a failed weight conversion.
        if (CompareReal(*cVol, 3, *(double*)((nint)cVol + 8)) != 0 && F23DConvertVolToWt(v, *cVol - *(double*)((nint)cVol + 8), sg, wt) == 0) {
            return F23DConvertVolToVol(v, *(double*)((nint)cVol + 8), vol);
        }
        return 23;
    }
    /// <summary>
    /// Brings an angle into range by adding or subtracting the full turn stored at v+16. Both loops
    /// share one budget of 10, so at most 9 shifts happen. A return of 0 means the budget ran out.
    /// Example: 800 degrees loses two turns and becomes 80.
    /// </summary>
    internal static unsafe ushort F23DGeometryModulateAngle(ushort amRadians, F23DGeometryData* v, double* ang) {
        ushort tries = 10;
        double raised, reduced, radToDeg;
        if (amRadians == 0) {
            // atan(1)/45 equals pi/180, taken from the same atan source as the constants in
            // F23DSetVesselData.
            double degToRad = atan(1d) / 45d;
            *ang = *ang * degToRad;
        }
        if (CompareReal(*ang, 3, *(double*)((nint)v + 16)) != 0) {
            do {
                tries--;
                if (tries == 0) {
                    break;
                }
                reduced = *ang - *(double*)((nint)v + 16);
                *ang = reduced;
            } while (CompareReal(reduced, 3, *(double*)((nint)v + 16)) != 0);
        }
        if (CompareReal(*ang, 4, 0d) != 0) {
            do {
                tries--;
                if (tries == 0) {
                    break;
                }
                raised = *(double*)((nint)v + 16) + *ang;
                *ang = raised;
            } while (CompareReal(raised, 4, 0d) != 0);
        }
        // A value that passes the comparison against zero is stored as exactly 0.
        if (CompareReal(*ang, 1, 0d) != 0) {
            *ang = 0d;
        }
        if (amRadians == 0) {
            radToDeg = 45d / atan(1d);
            *ang = *ang * radToDeg;
        }
        return tries;
    }
    /// <summary>
    /// Mode 0 looks up the pipe schedule and continues as mode 1 on success. A failed lookup
    /// returns 2.
    /// </summary>
    internal static unsafe ushort F23DGeometryNoid(F23DGeometryData* v, F23DGeometryShell* cyl) {
        ushort result = 2;
        ushort noid = *(ushort*)cyl;
        switch (noid) {
        case 0:
            if (GetPipeSchedule(*(ushort*)((nint)v + 6), *(ushort*)((nint)cyl + 2), *(ushort*)((nint)cyl + 4), (double*)((nint)cyl + 24), (double*)((nint)cyl + 40)) != 0) {
                result = F23DGeometryNoidSet(1, cyl);
            }
            break;
        case 1:
        case 2:
        case 3:
            result = F23DGeometryNoidSet(noid, cyl);
            break;
        default:
            result = 1;
            break;
        }
        return result;
    }
    /// <summary>
    /// The mode is stored even when the derivation fails. 1 derives the inner diameter, 2 the outer
    /// diameter, and 3 the thickness.
    /// </summary>
    internal static unsafe ushort F23DGeometryNoidSet(ushort noid, F23DGeometryShell* cyl) {
        ushort result = 1;
        *(ushort*)cyl = noid;
        switch (noid) {
        case 1:
            result = F23DGeometryOid(*(ushort*)((nint)cyl + 6), 0, (double*)((nint)cyl + 24), *(double*)((nint)cyl + 40));
            break;
        case 2:
            result = F23DGeometryOid(*(ushort*)((nint)cyl + 6), 1, (double*)((nint)cyl + 24), *(double*)((nint)cyl + 40));
            break;
        case 3:
            result = F23DGeometryOdId(*(ushort*)((nint)cyl + 6), (double*)((nint)cyl + 24), (double*)((nint)cyl + 40));
            break;
        }
        return result;
    }
    /// <summary>
    /// Example: diameters 10 and 9 give thickness 0.5. A zero inner diameter is accepted only when
    /// amSolid is set.
    /// </summary>
    internal static unsafe ushort F23DGeometryOdId(ushort amSolid, double* dia, double* thk) {
        if (CompareReal(*dia, 5, *(double*)((nint)dia + 8)) == 0) {
            if (amSolid != 0 || CompareReal(*(double*)((nint)dia + 8), 5, 0d) == 0) {
                *thk = (*dia - *(double*)((nint)dia + 8)) * 0.5;
                return 0;
            }
        }
        return 5;
    }
    internal static ushort F23DGetFlushSide(ushort noid) {
        return (ushort)(noid == 2 ? 1 : 0);
    }
    /// <summary>
    /// Example: mPtr 0 with outer diameter 10 and thickness 0.5 gives an inner diameter of 9. A
    /// thickness that fails its check returns 3 before anything is written.
    /// </summary>
    internal static unsafe ushort F23DGeometryOid(ushort amSolid, ushort mPtr, double* dia, double thk) {
        if (CompareReal(thk, 5, 0d) != 0) {
            return 3;
        }
        double* innerDia = (double*)((nint)dia + 8);
        switch (mPtr) {
        case 0:
            *innerDia = *dia - thk * 2d;
            break;
        case 1:
            *dia = thk * 2d + *innerDia;
            break;
        default:
            return 1;
        }
        if (CompareReal(*dia, 5, *innerDia) == 0) {
            if (CompareReal(*innerDia, 5, 0d) == 0 || amSolid != 0) {
                return 0;
            }
        }
        return 5;
    }
    internal static unsafe ushort F23DGeometryCylValid(F23DGeometryShell* cyl) {
        if (cyl != null && CompareReal(*(double*)((nint)cyl + 40), 2, 0d) != 0 && CompareReal(*(double*)((nint)cyl + 24), 2, *(double*)((nint)cyl + 32)) != 0) {
            if (*(ushort*)((nint)cyl + 6) != 0 || CompareReal(*(double*)((nint)cyl + 32), 2, 0d) != 0) {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Both locations are stored even when invalid. The length is absolute, so their order does not
    /// matter. A zero length is allowed only with canBzero.
    /// </summary>
    internal static unsafe ushort F23DGeometrySetLength(ushort canBzero, double loc1, double loc2, F23DGeometryShell* cyl) {
        double length;
        ushort result = 15;
        *(double*)((nint)cyl + 48) = loc1;
        *(double*)((nint)cyl + 56) = loc2;
        if (RealValidInput(loc1) != 0 && RealValidInput(loc2) != 0) {
            length = fabs(loc1 - loc2);
            *(double*)((nint)cyl + 64) = length;
            if (canBzero != 0 || CompareReal(length, 2, 0d) != 0) {
                result = 0;
            }
        }
        return result;
    }
    /// <summary>
    /// Copies both diameters, the thickness and the mode, but not the lengths.
    /// </summary>
    internal static unsafe void F23DCopyDiaThk(F23DGeometryShell* cylS, F23DGeometryShell* cylT) {
        ushort i = 0;
        do {
            ((double*)((nint)cylT + 24))[i] = ((double*)((nint)cylS + 24))[i];
            i++;
        } while (i < 2u);
        *(double*)((nint)cylT + 40) = *(double*)((nint)cylS + 40);
        *(ushort*)cylT = *(ushort*)cylS;
    }
    internal static unsafe void F23GeometryCylDiaPtrs(F23DGeometryShell* cylS, F23DGeometryShell* cylT) {
        ushort i = 0;
        do {
            ((ushort*)((nint)cylT + 12))[i] = ((ushort*)((nint)cylS + 12))[i];
            i++;
        } while (i < 2u);
        *(ushort*)((nint)cylT + 16) = *(ushort*)((nint)cylS + 16);
    }
}
