internal partial class Module1 {
    /// <summary>
    /// Copy-constructs a BSTR wrapper by duplicating the string at offset 0 of src into offset 0 of
    /// target, stored as a 32-bit value. Both wrappers then own separate allocations.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComBSTR* CComBSTR_CopyConstruct(ATL.CComBSTR* target, ATL.CComBSTR* src) {
        // A null source yields a null target with no error. Only a failed copy of a non-null
        // string raises ThrowHResult.
        char* copy = CComBSTR_Copy(src);
        *(int*)target = (int)copy;
        // The target is written before this check, so after a failed copy it holds null rather
        // than a stale value.
        if (*(int*)src != 0 && copy == null) {
            ThrowHResult(-2147024882);
        }
        return target;
    }
    /// <summary>
    /// Duplicates the wrapped string with SysAllocStringByteLen over its full byte length. Any
    /// embedded null characters and odd byte counts carry over exactly. A null wrapper returns null
    /// without allocating.
    /// </summary>
    internal static unsafe char* CComBSTR_Copy(ATL.CComBSTR* bstr) {
        char* source = (char*)*(int*)bstr;
        if (source == null) {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CComBSTR_IsNull(ATL.CComBSTR* bstr) {
        // The wrapper is null when its single 32-bit slot is zero.
        return *(int*)bstr == 0;
    }
    internal static unsafe void CComBSTR_Destroy(ATL.CComBSTR* bstr) {
        // Frees the string held at offset 0 but does not clear the slot. The wrapper must not be
        // freed or read again afterward.
        SysFreeString((char*)*(int*)bstr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComVariant* CComVariant_CopyConstruct(ATL.CComVariant* target, ATL.CComVariant* varSrc) {
        *(short*)target = 0;
        // The target's type word was zeroed just above, so VariantCopy sees an empty destination
        // and has nothing stale to release before copying.
        int hr = VariantCopy((tagVARIANT*)target, (tagVARIANT*)varSrc);
        // On failure the target keeps the failing HRESULT under type 10, rather than half-copied
        // data, before ThrowHResult is called.
        if (hr < 0) {
            *(short*)target = 10;
            *(int*)((nint)target + 8) = hr;
            ThrowHResult(hr);
        }
        return target;
    }
    /// <summary>
    /// Unlike the two sibling copies, this one leaves the target as VariantCopy left it and hands
    /// the HRESULT back to the caller instead of throwing.
    /// </summary>
    internal static unsafe int CComVariant_CopyNoThrow(ATL.CComVariant* variant, tagVARIANT* pSrc) {
        return VariantCopy((tagVARIANT*)variant, pSrc);
    }
    internal static unsafe void CComVariant_InternalCopy(ATL.CComVariant* variant, tagVARIANT* pSrc) {
        // Unlike the copy constructor, this does not reset the destination first, so the
        // destination must already hold a valid variant that VariantCopy can release.
        int hr = VariantCopy((tagVARIANT*)variant, pSrc);
        if (hr < 0) {
            *(short*)variant = 10;
            *(int*)((nint)variant + 8) = hr;
            ThrowHResult(hr);
        }
    }
    /// <summary>
    /// Clears the manager pointer, the words at offsets 4 and 8, and the two characters at 16 and
    /// 18. The word at offset 12 is set to 2.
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
    /// <summary>
    /// Stores the manager pointer as a 32-bit value in the first slot that the constructor cleared.
    /// </summary>
    internal static unsafe void CNilStringData_SetManager(ATL.CNilStringData* data, ATL.IAtlStringMgr* pMgr) {
        *(int*)data = (int)pMgr;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CFileTimeSpan* CFileTimeSpan_CopyConstruct(ATL.CFileTimeSpan* target, ATL.CFileTimeSpan* span) {
        *(long*)target = *(long*)span;
        return target;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CArchive* CArchive_CopyConstruct(CArchive* target, CArchive* arSrc) {
        // Only the string member at offset 20 of the target is initialized here. Nothing is copied
        // from arSrc.
        CStringT_Construct((ATL.CStringT*)((nint)target + 20));
        return target;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CDumpContext* CDumpContext_CopyConstruct(CDumpContext* target, CDumpContext* dcSrc) {
        return target;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CHandle* CHandle_MoveConstruct(ATL.CHandle* target, ATL.CHandle* h) {
        // Moving takes the handle out of h and zeroes h, so after the call the handle is held only
        // by target.
        void* handle = (void*)*(int*)h;
        *(int*)h = 0;
        *(int*)target = (int)handle;
        return target;
    }
    /// <summary>
    /// Overwrites the stored handle without closing or returning any handle already held there.
    /// </summary>
    internal static unsafe void CHandle_Attach(ATL.CHandle* self, void* h) {
        *(int*)self = (int)h;
    }
    internal static unsafe void* CHandle_Detach(ATL.CHandle* self) {
        // Returns the held handle and zeroes the slot, so the caller now holds the only copy.
        int handle = *(int*)self;
        *(int*)self = 0;
        return (void*)handle;
    }
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* CAtlReleaseManagedClassFactories_Construct(ATL.CAtlReleaseManagedClassFactories* self) {
        return self;
    }
    internal static unsafe void RegisterReleaseManagedClassFactories() {
        // CAtlReleaseManagedClassFactories_Destroy runs at process exit through _atexit_m.
        _atexit_m((delegate*<void>)(&CAtlReleaseManagedClassFactories_Destroy));
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CRegKey* CRegKey_MoveConstruct(ATL.CRegKey* target, ATL.CRegKey* key) {
        HKEY__* hKey;
        ATL.CAtlTransactionManager* transactionManager;
        // All three 32-bit words are read before any are cleared, so this works even if target and
        // key are the same object.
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
    /// <summary>
    /// Returns the key handle and zeroes all three words, including the two at offsets 4 and 8 that
    /// CRegKey_Attach also resets.
    /// </summary>
    internal static unsafe HKEY__* CRegKey_Detach(ATL.CRegKey* self) {
        int hKey = *(int*)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return (HKEY__*)hKey;
    }
    /// <summary>
    /// Only the handle comes from the caller. The words at offsets 4 and 8 are reset to zero, and
    /// any handle held before is overwritten without being closed.
    /// </summary>
    internal static unsafe void CRegKey_Attach(ATL.CRegKey* self, HKEY__* hKey) {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    /// <summary>
    /// A null pointer, or a first field other than 44, makes the call return the same negative
    /// HRESULT before anything is written. Otherwise it clears the field at offset 28 and returns
    /// the result of initializing the critical section at offset 4.
    /// </summary>
    internal static unsafe int AtlWinModuleInit(ATL._ATL_WIN_MODULE70* pWinModule) {
        if (pWinModule == null) {
            return -2147024809;
        }
        if (*(int*)pWinModule != 44) {
            return -2147024809;
        }
        *(int*)((nint)pWinModule + 28) = 0;
        return CriticalSectionInit((ATL.CComCriticalSection*)((nint)pWinModule + 4));
    }
    internal static unsafe ATL.IAtlStringMgr* CAtlStringMgr_AsStringMgr(ATL.CAtlStringMgr* self) {
        return (ATL.IAtlStringMgr*)self;
    }
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* CAtlStringMgrStaticInitializer_Construct(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self) {
        // The instance is fetched only for the side effect of creating it; the return value is
        // discarded. InitializeStringManager does the same.
        CAtlStringMgr_GetInstance();
        return self;
    }
    internal static unsafe void* CAtlStringMgrStaticInitializer_Address(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self) {
        return (void*)self;
    }
    internal static unsafe void InitializeStringManager() {
        CAtlStringMgr_GetInstance();
    }
    internal static unsafe void StringDispId_Destroy(ATL.CComTypeInfoHolder.stringdispid* self) {
        // Frees the string at offset 0 of the entry without clearing the slot.
        SysFreeString((char*)*(int*)self);
    }
    /// <summary>
    /// Maps the bit flags returned by F23Div1WeldFactors to messages. Bit 32 is fatal; bit 4 gives
    /// the diameter-limit warning; bit 1 or 8 gives the full-radiography warning; bit 2 or 16 gives
    /// the thickness-limit warning. For example, ret 18 issues only warnThkLimit, once.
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
    /// Fills the two joint factors at offsets 32 and 40 for the longitudinal type (offset 8) and
    /// circumferential type (offset 12), each paired with its own radiography word (offsets 6 and
    /// 10). Returns warning bits for joint_warn, or the first nonzero code from
    /// F23Div1WeldEfficiency, or 32 for an unknown type.
    /// </summary>
    internal static unsafe ushort F23Div1WeldFactors(ASME8Div1WeldData* weld) {
        ushort warnings = 0;
        double thkLimit, diaLimit;
        ushort longType = *(ushort*)((nint)weld + 8);
        // With neither joint type given, both factors are 1 and no checks run.
        if (longType == 0 && *(ushort*)((nint)weld + 12) == 0) {
            *(double*)((nint)weld + 40) = 1d;
            *(double*)((nint)weld + 32) = 1d;
            return 0;
        }
        *(double*)((nint)weld + 40) = 0d;
        *(double*)((nint)weld + 32) = 0d;
        // A missing joint type forces its radiography word to zero, so later checks and efficiency
        // lookups do not see a leftover setting.
        if (longType == 0) {
            *(ushort*)((nint)weld + 6) = 0;
        }
        if (*(ushort*)((nint)weld + 12) == 0) {
            *(ushort*)((nint)weld + 10) = 0;
        }
        double xrayThk;
        ushort chkCircXray = 1;
        // chkCircXray starts at 1 and drops to 0 only when the flag at offset 4 is set and the
        // diameter and thickness are both within the SelectVal limits. Each limit is picked from a
        // pair by the word at offset 0.
        if (*(ushort*)((nint)weld + 4) != 0) {
            diaLimit = SelectVal(*(ushort*)weld, 10.75, 267d);
            thkLimit = SelectVal(*(ushort*)weld, 1.125, 29d);
            if (CompareReal(*(double*)((nint)weld + 16), RelOps.LE, diaLimit) != 0) {
                ushort keepCheck;
                if (CompareReal(*(double*)((nint)weld + 24), RelOps.LE, thkLimit) == 0) {
                    keepCheck = chkCircXray;
                } else {
                    keepCheck = 0;
                }
                chkCircXray = keepCheck;
            }
        }
        // The limit starts at 1e35 so the test after the switch is effectively disabled for every
        // type but 4.
        thkLimit = 1e+35;
        xrayThk = SelectVal(*(ushort*)weld, 1.5, 38d);
        switch (*(ushort*)((nint)weld + 8)) {
        case 0:
            break;
        case 1:
        case 2:
            // Bit 1 is set when the longitudinal joint has the radiography word set and the
            // thickness at offset 24 exceeds xrayThk.
            if (*(ushort*)((nint)weld + 6) != 0 && CompareReal(*(double*)((nint)weld + 24), RelOps.GT, xrayThk) != 0) {
                warnings = 1;
            }
            break;
        case 4:
            thkLimit = SelectVal(*(ushort*)weld, 0.375, 10d);
            break;
        default:
            return 32;
        }
        // Bit 2 is set only for type 4. For example, with the first SelectVal value chosen, a
        // thickness of 0.5 exceeds 0.375 and sets it.
        if (CompareReal(*(double*)((nint)weld + 24), RelOps.GT, thkLimit) != 0) {
            warnings = (ushort)(warnings | 2);
        }
        // Both limits are reset to 1e35, so the circumferential types that set no limit here
        // cannot trigger bits 4 or 16.
        thkLimit = 1e+35;
        diaLimit = 1e+35;
        switch (*(ushort*)((nint)weld + 12)) {
        case 0:
            break;
        case 1:
        case 2:
            if (*(ushort*)((nint)weld + 10) != 0 && CompareReal(*(double*)((nint)weld + 24), RelOps.GT, xrayThk) != 0) {
                warnings = (ushort)(warnings | 8);
            }
            break;
        case 3:
            diaLimit = SelectVal(*(ushort*)weld, 24d, 600d);
            thkLimit = SelectVal(*(ushort*)weld, 0.625, 16d);
            if (*(ushort*)((nint)weld + 10) != 0 && CompareReal(*(double*)((nint)weld + 24), RelOps.GT, xrayThk) != 0) {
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
        // Bit 4 flags a diameter above the chosen limit; bit 16 below flags an excess thickness.
        if (CompareReal(*(double*)((nint)weld + 16), RelOps.GT, diaLimit) != 0) {
            warnings = (ushort)(warnings | 4);
        }
        if (CompareReal(*(double*)((nint)weld + 24), RelOps.GT, thkLimit) != 0) {
            warnings = (ushort)(warnings | 16);
        }
        // With no longitudinal joint, its radiography word copies the circumferential one.
        // Otherwise a circumferential value of 2 raises an unset longitudinal value to 1 before
        // the lookups.
        longType = *(ushort*)((nint)weld + 8);
        ushort* longXray = (ushort*)((nint)weld + 6);
        if (longType == 0) {
            *longXray = *(ushort*)((nint)weld + 10);
        } else if (*longXray == 0 && *(ushort*)((nint)weld + 10) == 2) {
            *longXray = 1;
        }
        ushort circResult;
        // The longitudinal lookup always passes 1 where the circumferential one passes
        // chkCircXray. Its nonzero result ends the method before the circumferential factor at
        // offset 40 is computed.
        ushort longResult = F23Div1WeldEfficiency(1, *longXray, longType, (double*)((nint)weld + 32));
        if (longResult != 0) {
            return longResult;
        }
        circResult = F23Div1WeldEfficiency(chkCircXray, *(ushort*)((nint)weld + 10), *(ushort*)((nint)weld + 12), (double*)((nint)weld + 40));
        if (circResult != 0) {
            return circResult;
        }
        // When the flag at offset 2 is set, the longitudinal factor is capped at the
        // circumferential one. For example, 1.0 and 0.85 leave both at 0.85.
        if (*(ushort*)((nint)weld + 2) != 0 && CompareReal(*(double*)((nint)weld + 32), RelOps.GT, *(double*)((nint)weld + 40)) != 0) {
            *(double*)((nint)weld + 32) = *(double*)((nint)weld + 40);
        }
        return warnings;
    }
    internal static unsafe void ExtP_ASME1_Init(StandardPressureAsme1* p) {
        // Zeroes the 248 bytes from offset 1320 to 1567. This clears the flag word at 1320, the
        // message ids that ExtChecks reads, and the value at 1496.
        memset((void*)((nint)p + 1320), 0, 248u);
    }
    internal static unsafe ushort ConeASME1_JuncDataAvailable(StandardPressureAsme1* p) {
        ushort available;
        // Returns 1 only when all four 32-bit fields are nonzero, and 0 otherwise.
        if (*(int*)((nint)p + 376) != 0 && *(int*)((nint)p + 400) != 0 && *(int*)((nint)p + 380) != 0 && *(int*)((nint)p + 396) != 0) {
            available = 1;
        } else {
            available = 0;
        }
        return available;
    }
    internal static unsafe double ASME1setPval(ushort getIntP, ushort amHead, double* E, double* Ec, StandardPressureAsme1* p) {
        // The result starts as the magnitude of the value at offset 264. A negative value leaves
        // both factors at 1 and may scale the magnitude; a non-negative one copies them from
        // offsets 272 and 280.
        double pval = fabs(*(double*)((nint)p + 264));
        if (CompareReal(*(double*)((nint)p + 264), RelOps.LT, 0d) != 0) {
            if (getIntP != 0) {
                if (amHead != 0) {
                    // For example, a value of -10 with getIntP and amHead set gives 16.7.
                    pval = fabs(*(double*)((nint)p + 264)) * 1.67;
                }
            } else {
                ushort code1 = *(ushort*)((nint)p + 206);
                ushort code2 = *(ushort*)((nint)p + 208);
                // Both codes must be below 5632, or fatal_error 966 is raised. Passing that check
                // doubles the magnitude after a warning when code1 exceeds 3, or when code2
                // exceeds 3 for a head.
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
            if (getIntP == 0) {
                // Asking for the non-internal value while the value at offset 264 is non-negative
                // raises fatal_error 966. E and Ec are still filled afterward.
                fatal_error(966, -1);
            }
            *E = *(double*)((nint)p + 272);
            *Ec = *(double*)((nint)p + 280);
        }
        return pval;
    }
    internal static unsafe void ExtChecks(double extPreqd, StandardPressureAsme1* p) {
        ushort first, outPtr4, outPtr3, outPtr0, outPtr2;
        // The ids read from offsets 1326 to 1334 are copied there by ExtP_ASME1_JuncOutput, so it
        // has to run first for these messages to point at the current side.
        ushort outPtr1 = E2kPtrOffset1(*(ushort*)((nint)p + 1328), *(ushort*)((nint)p + 1324));
        outPtr2 = E2kPtrOffset1(*(ushort*)((nint)p + 1330), *(ushort*)((nint)p + 1324));
        outPtr0 = E2kPtrOffset1(*(ushort*)((nint)p + 1326), *(ushort*)((nint)p + 1324));
        outPtr3 = E2kPtrOffset1(*(ushort*)((nint)p + 1332), *(ushort*)((nint)p + 1324));
        outPtr4 = E2kPtrOffset1(*(ushort*)((nint)p + 1334), *(ushort*)((nint)p + 1324));
        // A value at offset 1496 below extPreqd warns with three outputs. Bits 2 and 4 of the flag
        // word at 1320 each add their own warning.
        if (CompareReal(*(double*)((nint)p + 1496), RelOps.LT, extPreqd) != 0) {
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
    internal static unsafe void ExtP_ASME1_JuncOutput(ushort amLe, StandardPressureAsme1* p) {
        // Copies eleven consecutive ids into offsets 1326 to 1346. They come from the block
        // starting at 150 when amLe is set, or from the block starting at 172 otherwise.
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
    internal static unsafe double GetExtraBoltPreLoadInput(ushort wBoltLoad, double mBoltLoad, F23Dbolt* mBolt) {
        double preLoad;
        double extraLoad = 0d;
        // Only mode 2 at offset 72 yields an extra load. For example, 100 times 2 gives a preload
        // of 200, and a load of 150 leaves 50. A preload not above the load warns, blinks the
        // field at offset 66, and returns 0.
        if (*(int*)((nint)mBolt + 72) == 2) {
            preLoad = *(double*)((nint)mBolt + 144) * *(double*)((nint)mBolt + 128);
            if (CompareReal(preLoad, RelOps.GT, mBoltLoad) != 0) {
                extraLoad = preLoad - mBoltLoad;
            } else {
                warning_message(wBoltLoad);
                blink_on(*(ushort*)((nint)mBolt + 66));
            }
        }
        return extraLoad;
    }
    internal static void ChkExtraBoltStress2(ushort stressLim, ushort yieldLim, ushort pEngReal, double rVal) {
        // A zero pEngReal does nothing. Otherwise the value is always stored, and a limit result
        // of 2 from either check first makes the field blink.
        if (pEngReal != 0) {
            if (stressLim == 2 || yieldLim == 2) {
                blink_on(pEngReal);
            }
            E2kSetEngReal(pEngReal, rVal);
        }
    }
    internal static unsafe void F23DSetVesselData(ushort whoRanEngMod, ushort whoCalled, ushort whatCode, ushort units, F23DGeometryData* v) {
        // All 112 bytes are cleared before the fields are filled. The units word at offset 6 has
        // to be stored before the two conversions below read it.
        memset((void*)v, 0, 112u);
        *(ushort*)((nint)v + 4) = whatCode;
        *(ushort*)v = whoCalled;
        *(ushort*)((nint)v + 2) = whoRanEngMod;
        *(ushort*)((nint)v + 6) = units;
        // Pi is computed as four times atan(1). Offsets 16, 24 and 32 hold 2, 0.5 and 1.5 times
        // pi.
        double pi = atan(1d) * 4d;
        *(double*)((nint)v + 8) = pi;
        *(double*)((nint)v + 16) = pi * 2d;
        *(double*)((nint)v + 24) = pi * 0.5;
        *(double*)((nint)v + 32) = pi * 1.5;
        *(double*)((nint)v + 40) = sqrt(2d);
        *(double*)((nint)v + 56) = ReduceVolume(*(ushort*)((nint)v + 6), 1d);
        *(double*)((nint)v + 48) = ConvertVolumeToMass(*(ushort*)((nint)v + 6), 1d);
        // Units 0 selects the first set of six constants; any other units value selects the
        // second.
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
    /// <summary>
    /// Stores noid, then recomputes the values from offset 24 for codes 1 to 3. Codes 1 and 2
    /// differ only in the flag passed to F23DGeometryOid. Any other code returns 1 without a
    /// recompute.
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
    internal static unsafe void F23DCopyDiaThk(F23DGeometryShell* cylS, F23DGeometryShell* cylT) {
        ushort i = 0;
        // Copies the two doubles at offsets 24 and 32. The double at 40 and the noid word then
        // follow, so the target keeps the source's pairing of values and code.
        do {
            ((double*)((nint)cylT + 24))[i] = ((double*)((nint)cylS + 24))[i];
            i++;
        } while (i < 2u);
        *(double*)((nint)cylT + 40) = *(double*)((nint)cylS + 40);
        *(ushort*)cylT = *(ushort*)cylS;
    }
}
