/*
 * Low-level helpers read and write fields of ATL/MFC-style objects at fixed byte offsets: BSTR
 * release, variant copying with failure handling, ownership transfer for handles and registry
 * keys, and string-manager setup. Routines for internal-pressure records follow: they zero and
 * seed the records, dispatch the calculation by shape type, write cone-junction results for both
 * sides, check minimum thickness, derive stress limits, look up table intervals and map head error
 * codes to fatal errors. Every record is passed in by pointer. All state lives in those records or
 * in the engineering items whose 16-bit identifiers they hold.
 */
using System.Runtime.InteropServices;
using ATL;
using MiriVia;

internal partial class Module1
{
    /// <summary>
    /// Treats the object as its first 32-bit field and reports empty when that stored pointer value
    /// is zero; the result is marshalled as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BstrIsEmpty(CComBSTR* self) => *(int*)self == 0;

    internal unsafe static void BstrFree(CComBSTR* self)
    {
        SysFreeString(*(char**)self);
    }

    /// <summary>
    /// The first 16-bit field is zeroed before VariantCopy because VariantCopy clears its
    /// destination first, and it must not clear uninitialised memory. On a negative HRESULT the
    /// object gets tag 10 and the HRESULT at offset 8, then the error is thrown.
    /// </summary>
    internal unsafe static CComVariant* VariantCopyConstruct(CComVariant* self, CComVariant* varSrc)
    {
        *(short*)self = 0;
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0)
        {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            ThrowHResult(hr);
        }
        return self;
    }

    /// <summary>
    /// Returns the raw HRESULT and throws nothing, so the caller must test the sign itself.
    /// </summary>
    internal unsafe static int VariantInternalCopy(CComVariant* self, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)self, pSrc);
    }

    /// <summary>
    /// Failure handling matches VariantCopyConstruct, but the destination is not zeroed first, so
    /// self must already hold a variant that VariantCopy can clear.
    /// </summary>
    internal unsafe static void VariantInternalCopyChecked(CComVariant* self, tagVARIANT* pSrc)
    {
        int hr = VariantCopy((tagVARIANT*)self, pSrc);
        if (hr < 0)
        {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            ThrowHResult(hr);
        }
    }

    /// <summary>
    /// Seeds the fields: zero at offsets 0, 4 and 8, the value 2 at offset 12, and zero in the
    /// 16-bit fields at 16 and 18. NilStringDataSetManager later overwrites offset 0 with the
    /// manager pointer.
    /// </summary>
    internal unsafe static CNilStringData* NilStringDataInit(CNilStringData* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 12) = 2;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(short*)((nint)self + 16) = 0;
        *(short*)((nint)self + 18) = 0;
        return self;
    }

    internal unsafe static void NilStringDataSetManager(CNilStringData* self, IAtlStringMgr* pMgr)
    {
        *(IAtlStringMgr**)self = pMgr;
    }

    /// <summary>
    /// Copies the single 8-byte value of the span and returns self, so assignments can be chained.
    /// </summary>
    internal unsafe static CFileTimeSpan* FileTimeSpanAssign(CFileTimeSpan* self, CFileTimeSpan* span)
    {
        *(long*)self = *(long*)span;
        return self;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    /// <summary>
    /// Constructs only the string member at offset 20. No other field of self is written.
    /// </summary>
    internal unsafe static CArchive* ArchiveCopy(CArchive* self, CArchive* arSrc)
    {
        CStringT_Construct((CStringT*)((nint)self + 20));
        return self;
    }

    internal unsafe static CDumpContext* DumpContextCopy(CDumpContext* self, CDumpContext* dcSrc)
    {
        return self;
    }

    /// <summary>
    /// The source is nulled before the target is written, so only self ends up holding the handle.
    /// Any handle self held before is overwritten without being closed, so the target should be
    /// empty.
    /// </summary>
    internal unsafe static CHandle* HandleMove(CHandle* self, CHandle* h)
    {
        void* handle = *(void**)h;
        *(void**)h = null;
        *(void**)self = handle;
        return self;
    }

    /// <summary>
    /// Overwrites the stored handle in the same way, without closing a previous one.
    /// </summary>
    internal unsafe static void HandleAttach(CHandle* self, void* h)
    {
        *(void**)self = h;
    }

    /// <summary>
    /// Hands the handle to the caller and nulls the field, so the object no longer refers to it.
    /// </summary>
    internal unsafe static void* HandleDetach(CHandle* self)
    {
        void* result = *(void**)self;
        *(void**)self = null;
        return result;
    }

    internal unsafe static CAtlReleaseManagedClassFactories* ReleaseManagedClassFactoriesInit(CAtlReleaseManagedClassFactories* self)
    {
        return self;
    }

    /// <summary>
    /// Registers the factory-release callback with the managed atexit list, so it runs at exit
    /// rather than here.
    /// </summary>
    internal unsafe static void RegisterAtExit()
    {
        _atexit_m(&CAtlReleaseManagedClassFactories_Destroy);
    }

    /// <summary>
    /// All three fields are taken from the source: the key, the access value at offset 4 and the
    /// transaction manager at offset 8. The source is zeroed, and then the fields are written to
    /// self. The key is stored through a 32-bit integer write.
    /// </summary>
    internal unsafe static CRegKey* RegKeyMove(CRegKey* self, CRegKey* key)
    {
        HKEY__* hKey = *(HKEY__**)key;
        uint access = (uint)(*(int*)((nint)key + 4));
        CAtlTransactionManager* transactionManager = *(CAtlTransactionManager**)((nint)key + 8);
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = (int)access;
        *(CAtlTransactionManager**)((nint)self + 8) = transactionManager;
        return self;
    }

    /// <summary>
    /// Returns the key and clears the access value and the transaction-manager pointer as well as
    /// the key.
    /// </summary>
    internal unsafe static HKEY__* RegKeyDetach(CRegKey* self)
    {
        HKEY__* result = *(HKEY__**)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return result;
    }

    /// <summary>
    /// Stores the key and resets the access value and the transaction manager to zero. A key
    /// already held is simply overwritten.
    /// </summary>
    internal unsafe static void RegKeyAttach(CRegKey* self, HKEY__* hKey)
    {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }

    /// <summary>
    /// Both a null pointer and a first 32-bit field other than 44 return the same negative code.
    /// Otherwise the field at offset 28 is zeroed, and the result comes from initialising the
    /// critical section at offset 4.
    /// </summary>
    internal unsafe static int WinModuleInit(_ATL_WIN_MODULE70* pWinModule)
    {
        int result;
        if (pWinModule == null)
        {
            result = -2147024809;
        }
        else if (*(int*)pWinModule != 44)
        {
            result = -2147024809;
        }
        else
        {
            *(int*)((nint)pWinModule + 28) = 0;
            result = CriticalSectionInit((CComCriticalSection*)((nint)pWinModule + 4));
        }
        return result;
    }

    internal unsafe static IAtlStringMgr* StringMgrAsInterface(CAtlStringMgr* self)
    {
        return (IAtlStringMgr*)self;
    }

    /// <summary>
    /// Calling GetInstance forces the string-manager singleton into existence during static
    /// initialisation; the returned pointer is discarded.
    /// </summary>
    internal unsafe static ATLImplementationDetails.CAtlStringMgrStaticInitializer* StringMgrStaticInitializerInit(ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        CAtlStringMgr_GetInstance();
        return self;
    }

    internal unsafe static void* StringMgrStaticInitializerAddress(ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        return self;
    }

    internal unsafe static void StringMgrStaticInitialize()
    {
        CAtlStringMgr_GetInstance();
    }

    internal unsafe static void StringDispIdFree(CComTypeInfoHolder.stringdispid* self)
    {
        SysFreeString(*(char**)self);
    }

    /// <summary>
    /// Copies at most Limit-1 characters, keeping only the low 8 bits of each UTF-16 char, and
    /// always writes a terminating zero. For example, "ABCDE" with Limit 4 gives count 3, so the
    /// bytes are 'A','B','C',0. A null string writes a single zero byte.
    /// </summary>
    internal unsafe static void FsStringToChar(string myString, sbyte* myChar, ushort Limit)
    {
        if (myString != null)
        {
            int next;
            int count;
            int length = myString.Length;
            if (length < Limit)
            {
                count = length;
            }
            else
            {
                count = Limit - 1;
            }
            int index = 0;
            if (0 < count)
            {
                do
                {
                    *(sbyte*)(index + (nint)myChar) = (sbyte)myString[index];
                    next = index + 1;
                    index = next;
                }
                while (next < count);
            }
            *(sbyte*)(count + (nint)myChar) = 0;
            return;
        }
        *myChar = 0;
    }

    /// <summary>
    /// Zeroes all 304 bytes and then sets the 16-bit field at offset 18 to 1.
    /// </summary>
    internal unsafe static void InitDataEN(StdIntPressureEN* ip)
    {
        memset(ip, 0, 304);
        *(short*)((nint)ip + 18) = 1;
    }

    /// <summary>
    /// Zeroes the 76 bytes from offset 192 to 267. This range holds the 16-bit item identifiers
    /// that IntP_EN_ConeJuncOutput reads.
    /// </summary>
    internal unsafe static void ClearENptrs(StdIntPressureEN* ip)
    {
        memset((void*)((nint)ip + 192), 0, 76);
    }

    /// <summary>
    /// Requires a nonzero 16-bit field at offset 2, otherwise it raises fatal error 966. Each shape
    /// type runs its routines and then IntP_EN_ThkChk, which gets its geometry from a different
    /// place. Type 0 uses the pointer at 272 directly. Types 1 and 2 use the pointer at 280 plus
    /// 296. Types 3 to 7 use the pointer at 284 plus 40.
    /// </summary>
    internal unsafe static void IntP_EN_Data(ushort type, StdIntPressureEN* ip)
    {
        if (*(ushort*)((nint)ip + 2) != 0)
        {
            switch (type)
            {
                case 0:
                IntP_EN_Cyl(ip);
                IntP_EN_ThkChk((F23DGeometryShell*)(*(int*)((nint)ip + 272)), ip);
                break;
                case 1:
                case 2:
                IntP_EN_Cone(ip);
                IntP_EN_ConeChk(ip);
                IntP_EN_ThkChk((F23DGeometryShell*)(*(int*)((nint)ip + 280) + 296), ip);
                break;
                case 3:
                IntP_EN_Hemi(ip);
                IntP_EN_ThkChk((F23DGeometryShell*)(*(int*)((nint)ip + 284) + 40), ip);
                break;
                case 4:
                case 5:
                case 7:
                case 6:
                // Types 4 to 7 share this branch, but only 4 and 5 go through
                // IntP_EN_ConvertEllips2Tori before the common steps.
                if (type == 4 || type == 5)
                {
                    IntP_EN_ConvertEllips2Tori(ip);
                }
                IntP_EN_Tori(ip);
                IntP_EN_ToriPmax(ip);
                IntP_EN_ToriChk(ip);
                IntP_EN_ThkChk((F23DGeometryShell*)(*(int*)((nint)ip + 284) + 40), ip);
                break;
                default:
                fatal_error(966, -1);
                break;
            }
        }
        else
        {
            fatal_error(966, -1);
        }
    }

    /// <summary>
    /// Returns 1 only when all four 32-bit fields at offsets 292, 296, 272 and 276 are nonzero; any
    /// zero gives 0.
    /// </summary>
    internal unsafe static ushort IntP_EN_ConeJuncDataAvailable(StdIntPressureEN* ip)
    {
        ushort result;
        if (*(int*)((nint)ip + 292) != 0 && *(int*)((nint)ip + 296) != 0 && *(int*)((nint)ip + 272) != 0 && *(int*)((nint)ip + 276) != 0)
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
    /// Runs the body twice, for side 0 and side 1, writing each value to the same item under both
    /// sides. For four of the values, forMinThk selects between two item identifiers: 252 or 254,
    /// 212 or 214, 192 or 194, and 198 or 200. The last three writes use the same items in both
    /// modes.
    /// </summary>
    internal unsafe static void IntP_EN_ConeJuncOutput(ushort forMinThk, ushort mEnd, StdIntPressureEN* ip)
    {
        ushort side = 0;
        do
        {
            if (forMinThk != 0)
            {
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 252), mEnd, side, 2, *(double*)((nint)ip + 168));
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 212), mEnd, side, 2, *(double*)((nint)ip + 160));
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 192), mEnd, side, 2, *(double*)((nint)ip + 152));
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 198), mEnd, side, 2, *(double*)((nint)ip + 136));
            }
            else
            {
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 254), mEnd, side, 2, *(double*)((nint)ip + 168));
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 214), mEnd, side, 2, *(double*)((nint)ip + 160));
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 194), mEnd, side, 2, *(double*)((nint)ip + 152));
                E2kSetEngRealPlus2(*(ushort*)((nint)ip + 200), mEnd, side, 2, *(double*)((nint)ip + 136));
            }
            E2kSetEngRealPlus2(*(ushort*)((nint)ip + 202), mEnd, side, 2, *(double*)((nint)ip + 144));
            E2kSetEngRealPlus2(*(ushort*)((nint)ip + 256), mEnd, side, 2, *(double*)((nint)ip + 176));
            // 192 + 68 is offset 260, the identifier paired with the double at 184.
            E2kSetEngRealPlus2(*(ushort*)((nint)ip + 192 + 68), mEnd, side, 2, *(double*)((nint)ip + 184));
            side = (ushort)(side + 1);
        }
        while (side < 2);
    }

    /// <summary>
    /// Zeroes all 656 bytes and then sets the 16-bit field at offset 108 to 1.
    /// </summary>
    internal unsafe static void IntP_PD55_Init(StandardPressurePD5500* p)
    {
        memset(p, 0, 656);
        *(short*)((nint)p + 108) = 1;
    }

    /// <summary>
    /// Zeroes 74 bytes from offset 22. This range includes the item identifiers at 36, 38, 42, 46
    /// and 56 that IntP_PD55_CheckThk uses.
    /// </summary>
    internal unsafe static void IntP_PD55_InitPtrs(StandardPressurePD5500* p)
    {
        memset((void*)((nint)p + 22), 0, 74);
    }

    /// <summary>
    /// Returns 1 only when the 32-bit fields at 144, 148, 168 and 164 are all nonzero.
    /// </summary>
    internal unsafe static ushort IntP_PD55_ConeJuncDataAvailable(StandardPressurePD5500* p)
    {
        ushort result;
        if (*(int*)((nint)p + 144) != 0 && *(int*)((nint)p + 148) != 0 && *(int*)((nint)p + 168) != 0 && *(int*)((nint)p + 164) != 0)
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
    /// Adds the thickness to the inner diameter: Di 1000 and e 10 give 1010.
    /// </summary>
    internal static double IntP_PD55_ConeDiaDc(double Di, double e)
    {
        return Di + e;
    }

    /// <summary>
    /// Subtracts the thickness from the outer diameter: Do 1020 and e 10 give 1010, the same value
    /// as the inner-diameter form.
    /// </summary>
    internal static double IntP_PD55_ConeDiaDcSe(double Do, double e)
    {
        return Do - e;
    }

    /// <summary>
    /// Worked value: for rho = 1, 0.2/1 + 1 = 1.2, times 1.2 gives 1.44, 1/1.44 ≈ 0.694, and adding
    /// 1 gives about 1.694.
    /// </summary>
    internal static double IntP_PD55_ConeGamma(double rho)
    {
        return rho / ((0.2 / rho + 1.0) * 1.2) + 1.0;
    }

    /// <summary>
    /// Checks the shell that sits 40 bytes into the geometry object whose address is stored at
    /// offset 156.
    /// </summary>
    internal unsafe static void IntP_PD55_SphChk(StandardPressurePD5500* p)
    {
        IntP_PD55_CheckThk((F23DGeometryShell*)(*(int*)((nint)p + 156) + 40), p);
    }

    /// <summary>
    /// When the flag at offset 106 is set, it computes sqrt(item36 / (3 × value at 120)) × item38.
    /// For example, 300 / (3 × 100) = 1, and sqrt(1) × 2 gives 2. A result above the stored minimum
    /// at 592 triggers a warning and replaces the stored minimum, so that value only grows. The
    /// computed value goes to item 56 either way. E2kMinThkCheck then always runs against the
    /// stored minimum.
    /// </summary>
    internal unsafe static void IntP_PD55_CheckThk(F23DGeometryShell* cCyl, StandardPressurePD5500* p)
    {
        if (*(short*)((nint)p + 106) != 0)
        {
            double numerator = E2kGetEngRealPos(*(ushort*)((nint)p + 36));
            double factor = E2kGetEngRealPos(*(ushort*)((nint)p + 38));
            double minThk = sqrt(numerator / (*(double*)((nint)p + 120) * 3.0)) * factor;
            if (CompareReal(minThk, RelOps.GT, *(double*)((nint)p + 592)) != 0)
            {
                WarnAndBlinkOpt(*(ushort*)((nint)p + 14), *(ushort*)((nint)p + 56), -1);
                *(double*)((nint)p + 592) = minThk;
            }
            E2kSetEngReal(*(ushort*)((nint)p + 56), minThk);
        }
        E2kMinThkCheck(*(ushort*)p, *(ushort*)((nint)p + 2), *(ushort*)((nint)p + 4), 0, *(ushort*)((nint)p + 42), *(ushort*)((nint)p + 46), *(ushort*)((nint)p + 98), cCyl, *(double*)((nint)p + 592), 0.0);
    }

    /// <summary>
    /// Returns the square root of the product: radius 100 and thickness 4 give 20.
    /// </summary>
    internal static double ConeASME1_Len(double mRad, double mThk)
    {
        return sqrt(mRad * mThk);
    }

    /// <summary>
    /// The hot flag chooses the stresses at offsets 200 and 176; otherwise the routine uses 192 and
    /// 160. The result is 0.8 × the base stress. With GetMin set, it is lowered to 0.533 × the
    /// alternative stress when that is smaller. For example, base 100 and alternative 120 give
    /// min(80, 63.96) = 63.96.
    /// </summary>
    internal unsafe static double getTauMax(ushort GetMin, ushort amHot, matl_data* m)
    {
        double baseStress;
        double altStress;
        if (amHot != 0)
        {
            baseStress = *(double*)((nint)m + 200);
            altStress = *(double*)((nint)m + 176);
        }
        else
        {
            baseStress = *(double*)((nint)m + 192);
            altStress = *(double*)((nint)m + 160);
        }
        double result = baseStress * 0.8;
        if (GetMin != 0)
        {
            result = EngMinReal(result, altStress * 0.533);
        }
        return result;
    }

    /// <summary>
    /// Finds the lower index of the table interval that contains *iVal, clamping the value into
    /// range. The table must hold at least two entries in ascending order. With {0,10,20,30}: 15
    /// returns 1, 5 returns 0, -1 is clamped to 0 with minFlag set, and 35 is clamped to 30,
    /// returns 2 and sets maxFlag.
    /// </summary>
    internal unsafe static ushort ptr2Index(ushort* warn, ushort ndxSize, ushort minFlag, ushort maxFlag, double* iVal, double* ndxList)
    {
        ushort result = 0;
        if (CompareReal(*iVal, RelOps.LT, *ndxList) != 0)
        {
            *iVal = *ndxList;
            *(short*)warn = (short)(*warn | minFlag);
        }
        else
        {
            // Points at the final entry, ndxSize-1. Returning ndxSize-2 keeps result+1 inside the
            // table.
            double* last = (double*)(ndxSize * 8 + (nint)ndxList - 8);
            if (CompareReal(*iVal, RelOps.GE, *last) != 0)
            {
                // A value exactly equal to the last entry is clamped without a warning; only a
                // strictly greater value sets maxFlag.
                if (CompareReal(*iVal, RelOps.GT, *last) != 0)
                {
                    *(short*)warn = (short)(*warn | maxFlag);
                }
                result = (ushort)(ndxSize - 2);
                *iVal = *last;
            }
            else if (CompareReal(*iVal, RelOps.GE, *(double*)((nint)ndxList + 8)) != 0)
            {
                // Stops at the first entry beyond result+1 that exceeds *iVal. This loop is
                // reached only when *iVal is below the last entry, so it ends before it runs past
                // the table.
                do
                {
                    result = (ushort)(result + 1);
                } while (CompareReal(*iVal, RelOps.GE, *(double*)(result * 8 + (nint)ndxList + 8)) != 0);
            }
        }
        return result;
    }

    /// <summary>
    /// Chooses by the material code at offset 8. Codes 2, 8, 9, 15, 16, 17, 19, 30 and 31 return
    /// 1E+35, and every other code from 0 to 31 returns the passed limit unchanged.
    /// </summary>
    internal unsafe static double ConstCat3_4_1NoteA(double thkLimMM, matl_data* m)
    {
        switch (*(ushort*)((nint)m + 8))
        {
            case 0:
                return thkLimMM;
            
            case 1:
                return thkLimMM;
            
            case 2:
            case 8:
            case 9:
            case 15:
            case 16:
            case 17:
            case 19:
            case 30:
            case 31:
                return 1E+35;
            
            case 3:
                return thkLimMM;
            
            case 4:
                return thkLimMM;
            
            case 5:
                return thkLimMM;
            
            case 6:
                return thkLimMM;
            
            case 7:
                return thkLimMM;
            
            case 10:
                return thkLimMM;
            
            case 11:
                return thkLimMM;
            
            case 12:
                return thkLimMM;
            
            case 13:
                return thkLimMM;
            
            case 14:
                return thkLimMM;
            
            case 18:
                return thkLimMM;
            
            case 20:
                return thkLimMM;
            
            case 21:
                return thkLimMM;
            
            case 22:
                return thkLimMM;
            
            case 23:
                return thkLimMM;
            
            case 24:
                return thkLimMM;
            
            case 25:
                return thkLimMM;
            
            case 26:
                return thkLimMM;
            
            case 27:
                return thkLimMM;
            
            case 28:
                return thkLimMM;
            
            case 29:
                return thkLimMM;
            
        }
        // A code above 31 raises fatal error 966; thkLimMM is returned if that call comes back.
        fatal_error(966, -1);
        return thkLimMM;
    }

    /// <summary>
    /// Bit 0 of the flag word at offset 96 selects 350 instead of 450.
    /// </summary>
    internal unsafe static double ConstCat3_Temp_Ni(matl_data* m)
    {
        double result;
        if ((uint)(*(ushort*)((nint)m + 96) & 1) != 0)
        {
            result = 350.0;
        }
        else
        {
            result = 450.0;
        }
        return result;
    }

    /// <summary>
    /// Bit 1 of the same flag word at offset 96 selects 250 instead of 300.
    /// </summary>
    internal unsafe static double ConstCat3_Temp_Ti(matl_data* m)
    {
        if ((uint)(*(ushort*)((nint)m + 96) & 2) != 0)
        {
            return 250.0;
        }
        return 300.0;
    }

    /// <summary>
    /// Code 0 does nothing. Codes 3, 5 and 18 go to E2kTrapShellErrors for the shell 40 bytes into
    /// the head. Code 2 raises error 2038, and codes 8 and 9 raise 1292 with the field at 186 or
    /// 184. Code 10 raises 100 or 99 depending on the shell kind. Every other value, listed or not,
    /// raises 966.
    /// </summary>
    internal unsafe static void E2kTrapHeadErrors(ushort ret, F23DGeometryHead* mHead)
    {
        switch (ret)
        {
            case 0:
                break;
            
            case 1:
                fatal_error(966, -1);
                break;
                case 2:
                fatal_error(2038, -1);
                break;
                case 3:
                case 5:
                case 18:
                {
                    F23DGeometryShell* cyl = (F23DGeometryShell*)((nint)mHead + 40);
                    E2kTrapShellErrors(ret, cyl);
                    break;
                }
                case 4:
                fatal_error(966, -1);
                break;
                case 6:
                fatal_error(966, -1);
                break;
                case 7:
                fatal_error(966, -1);
                break;
                case 8:
                fatal_error(1292, *(ushort*)((nint)mHead + 186), -1);
                break;
                case 9:
                fatal_error(1292, *(ushort*)((nint)mHead + 184), -1);
                break;
                case 10:
                {
                    // The 16-bit field at offset 40, the start of the embedded shell, decides the
                    // code: kind 2 raises error 100 and any other kind raises 99. Both pass the
                    // fields at offsets 6 and 4.
                    short shellKind = *(short*)((nint)mHead + 40);
                    if (shellKind == 2)
                    {
                        fatal_error(100, *(ushort*)((nint)mHead + 6), *(ushort*)((nint)mHead + 4), -1);
                    }
                    else
                    {
                        fatal_error(99, *(ushort*)((nint)mHead + 6), *(ushort*)((nint)mHead + 4), -1);
                    }
                    break;
                }
                case 11:
                fatal_error(966, -1);
                break;
                case 12:
                fatal_error(966, -1);
                break;
                case 13:
                fatal_error(966, -1);
                break;
                case 14:
                fatal_error(966, -1);
                break;
                case 15:
                fatal_error(966, -1);
                break;
                case 16:
                fatal_error(966, -1);
                break;
                case 17:
                fatal_error(966, -1);
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }
}
