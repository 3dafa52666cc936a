using System.Runtime.InteropServices;
using ATL;
using MiriVia;

internal partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BstrIsEmpty(CComBSTR* self) => *(int*)self == 0;

    internal unsafe static void BstrFree(CComBSTR* self)
    {
        SysFreeString(*(char**)self);
    }

    /// <summary>
    /// The variant type is set to empty before VariantCopy, so the copy does not treat stale bytes
    /// as an old value to clear. On failure the variant becomes an error variant holding the
    /// HRESULT, and the failure is raised.
    /// </summary>
    internal unsafe static CComVariant* VariantCopyConstruct(CComVariant* self, CComVariant* varSrc)
    {
        *(short*)self = 0;
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0)
        {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            adn(hr);
        }
        return self;
    }

    internal unsafe static int VariantInternalCopy(CComVariant* self, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)self, pSrc);
    }

    internal unsafe static void VariantInternalCopyChecked(CComVariant* self, tagVARIANT* pSrc)
    {
        int hr = VariantCopy((tagVARIANT*)self, pSrc);
        if (hr < 0)
        {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            adn(hr);
        }
    }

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

    internal unsafe static CFileTimeSpan* FileTimeSpanAssign(CFileTimeSpan* self, CFileTimeSpan* span)
    {
        *(long*)self = *(long*)span;
        return self;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal unsafe static CArchive* ArchiveCopy(CArchive* self, CArchive* arSrc)
    {
        alj((cg*)((nint)self + 20));
        return self;
    }

    internal unsafe static CDumpContext* DumpContextCopy(CDumpContext* self, CDumpContext* dcSrc)
    {
        return self;
    }

    /// <summary>
    /// Ownership moves to self and the source is left null, so only one wrapper closes the handle.
    /// Any handle self already held is overwritten without being closed.
    /// </summary>
    internal unsafe static CHandle* HandleMove(CHandle* self, CHandle* h)
    {
        void* handle = *(void**)h;
        *(void**)h = null;
        *(void**)self = handle;
        return self;
    }

    internal unsafe static void HandleAttach(CHandle* self, void* h)
    {
        *(void**)self = h;
    }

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

    internal unsafe static void RegisterAtExit()
    {
        _atexit_m(&agl);
    }

    /// <summary>
    /// All three fields are cleared in the source, so the key is closed only through self.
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

    internal unsafe static HKEY__* RegKeyDetach(CRegKey* self)
    {
        HKEY__* result = *(HKEY__**)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return result;
    }

    /// <summary>
    /// Replaces the handle without closing a previous one. The access mask and transaction manager
    /// are reset.
    /// </summary>
    internal unsafe static void RegKeyAttach(CRegKey* self, HKEY__* hKey)
    {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }

    /// <summary>
    /// Rejects a null pointer or a struct size other than 44 with E_INVALIDARG before the lock is
    /// set up.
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
            result = adq((CComCriticalSection*)((nint)pWinModule + 4));
        }
        return result;
    }

    internal unsafe static IAtlStringMgr* StringMgrAsInterface(CAtlStringMgr* self)
    {
        return (IAtlStringMgr*)self;
    }

    internal unsafe static ATLImplementationDetails.CAtlStringMgrStaticInitializer* StringMgrStaticInitializerInit(ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        agt();
        return self;
    }

    internal unsafe static void* StringMgrStaticInitializerAddress(ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        return self;
    }

    internal unsafe static void StringMgrStaticInitialize()
    {
        agt();
    }

    internal unsafe static void StringDispIdFree(CComTypeInfoHolder.stringdispid* self)
    {
        SysFreeString(*(char**)self);
    }

    internal unsafe static string FsCharToString(sbyte* myChar)
    {
        return new string(myChar);
    }

    /// <summary>
    /// Copies at most Limit - 1 characters and always adds a terminator, so myChar must hold Limit
    /// bytes. Each UTF-16 char is truncated to one byte. A null string yields an empty string. A
    /// Limit of 0 gives count -1 and writes the terminator one byte before the buffer.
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
    /// Bit 32 is fatal. Bits 9 cover radiography on either seam, and bits 18 cover a thickness
    /// limit on either seam. Each warning is issued at most once, however many of its bits are set.
    /// </summary>
    internal static void joint_warn(ushort ret, ushort warnFullXray, ushort warnThkLimit, ushort warnDiaLimit)
    {
        if ((uint)(ret & 32) != 0)
        {
            fatal_error(1364, -1);
        }
        if ((uint)(ret & 4) != 0)
        {
            warning_message(warnDiaLimit);
        }
        if ((uint)(ret & 9) != 0)
        {
            warning_message(warnFullXray);
        }
        if ((uint)(ret & 18) != 0)
        {
            warning_message(warnThkLimit);
        }
    }

    /// <summary>
    /// Sets the longitudinal and circumferential joint efficiencies and returns warning bits: 1 and
    /// 8 for radiography needed on the two seams, 2 and 16 for thickness limits, 4 for the diameter
    /// limit, and 32 for a bad weld type. The caller turns these bits into messages through
    /// joint_warn.
    /// </summary>
    internal unsafe static ushort F23Div1WeldFactors(ASME8Div1WeldData* weld)
    {
        double thkLimit;
        ushort result = 0;
        ushort longType = *(ushort*)((nint)weld + 8);
        // With no weld type on either seam, both efficiencies are 1.0 and no checks run.
        if (longType == 0 && *(ushort*)((nint)weld + 12) == 0)
        {
            *(double*)((nint)weld + 40) = 1.0;
            *(double*)((nint)weld + 32) = 1.0;
            return 0;
        }
        *(double*)((nint)weld + 40) = 0.0;
        *(double*)((nint)weld + 32) = 0.0;
        // A seam with no weld type cannot carry a radiography setting, so its radiography flag is
        // cleared.
        if (longType == 0)
        {
            *(short*)((nint)weld + 6) = 0;
        }
        if (*(ushort*)((nint)weld + 12) == 0)
        {
            *(short*)((nint)weld + 10) = 0;
        }
        ushort chkXray = 1;
        // chkXray drops to 0 only when the option at offset 4 is set and neither the diameter nor
        // the thickness exceeds its limit. In that case the circumferential efficiency later
        // ignores its radiography reduction.
        if (*(ushort*)((nint)weld + 4) != 0)
        {
            // SelectVal picks one of two limits from the unit flag at offset 0. The paired values,
            // such as 10.75 and 267.0, match inch and millimetre sizes.
            double diaCheck = SelectVal(*(ushort*)weld, 10.75, 267.0);
            thkLimit = SelectVal(*(ushort*)weld, 1.125, 29.0);
            if (CompareReal(*(double*)((nint)weld + 16), 5, diaCheck) != 0)
            {
                ushort xrayFlag;
                if (CompareReal(*(double*)((nint)weld + 24), 5, thkLimit) == 0)
                {
                    xrayFlag = chkXray;
                }
                else
                {
                    xrayFlag = 0;
                }
                chkXray = xrayFlag;
            }
        }
        // Acts as "no limit", so the thickness test below can never fire unless a case lowers it.
        thkLimit = 1E+35;
        double xrayThk = SelectVal(*(ushort*)weld, 1.5, 38.0);
        double diaLimit;
        switch (*(ushort*)((nint)weld + 8))
        {
            case 0:
                break;
            case 2:
            case 1:
                if (*(ushort*)((nint)weld + 6) != 0 && CompareReal(*(double*)((nint)weld + 24), 2, xrayThk) != 0)
                {
                    result = 1;
                }
                break;
            case 4:
                thkLimit = SelectVal(*(ushort*)weld, 0.375, 10.0);
                break;
            default:
                return 32;
        }
        // Bit 2 is set only for longitudinal type 4, since every other type leaves thkLimit at
        // 1E+35.
        if (CompareReal(*(double*)((nint)weld + 24), 2, thkLimit) != 0)
        {
            result = (ushort)(result | 2u);
        }

        // Both limits are reset before the circumferential switch, so values from the longitudinal
        // pass do not carry over.
        thkLimit = 1E+35;
        diaLimit = 1E+35;
        switch (*(ushort*)((nint)weld + 12))
        {
            case 0:
                break;
            case 2:
            case 1:
                if (*(ushort*)((nint)weld + 10) != 0 && CompareReal(*(double*)((nint)weld + 24), 2, xrayThk) != 0)
                {
                    result = (ushort)(result | 8u);
                }
                break;
            case 3:
                diaLimit = SelectVal(*(ushort*)weld, 24.0, 600.0);
                thkLimit = SelectVal(*(ushort*)weld, 0.625, 16.0);
                if (*(ushort*)((nint)weld + 10) != 0 && CompareReal(*(double*)((nint)weld + 24), 2, xrayThk) != 0)
                {
                    result = (ushort)(result | 8u);
                }
                break;
            case 4:
                thkLimit = SelectVal(*(ushort*)weld, 0.625, 16.0);
                break;
            case 5:
                diaLimit = SelectVal(*(ushort*)weld, 24.0, 600.0);
                thkLimit = SelectVal(*(ushort*)weld, 0.5, 13.0);
                break;
            case 6:
                diaLimit = SelectVal(*(ushort*)weld, 24.0, 600.0);
                thkLimit = SelectVal(*(ushort*)weld, 0.25, 6.0);
                break;
            default:
                return 32;
        }
        if (CompareReal(*(double*)((nint)weld + 16), 2, diaLimit) != 0)
        {
            result = (ushort)(result | 4u);
        }

        if (CompareReal(*(double*)((nint)weld + 24), 2, thkLimit) != 0)
        {
            result = (ushort)(result | 16u);
        }
        // longType is read again from the struct. With no longitudinal weld, the seam takes the
        // circumferential radiography setting. Otherwise a circumferential setting of 2 raises an
        // unset longitudinal flag to 1.
        longType = *(ushort*)((nint)weld + 8);
        ushort* longXray = (ushort*)((nint)weld + 6);
        if (longType == 0)
        {
            *longXray = *(ushort*)((nint)weld + 10);
        }
        else if (*longXray == 0 && *(ushort*)((nint)weld + 10) == 2)
        {
            *longXray = 1;
        }
        // The longitudinal call always passes chkXray as 1, so only the circumferential efficiency
        // can skip the radiography reduction.
        ushort ret = F23Div1WeldEfficiency(1, *longXray, longType, (double*)((nint)weld + 32));
        if (ret != 0)
        {
            return ret;
        }
        ret = F23Div1WeldEfficiency(chkXray, *(ushort*)((nint)weld + 10), *(ushort*)((nint)weld + 12), (double*)((nint)weld + 40));
        if (ret != 0)
        {
            return ret;
        }
        // When the flag at offset 2 is set, the longitudinal efficiency is capped at the
        // circumferential one. For example, 1.0 and 0.85 leave both at 0.85.
        if (*(ushort*)((nint)weld + 2) != 0 && CompareReal(*(double*)((nint)weld + 32), 2, *(double*)((nint)weld + 40)) != 0)
        {
            *(double*)((nint)weld + 32) = *(double*)((nint)weld + 40);
        }
        return result;
    }

    /// <summary>
    /// Looks up the efficiency by weld type wNum and radiography level xNum. Types 3 to 6 assign a
    /// value only when xNum is 2. Otherwise *jEff stays as the caller left it, which
    /// F23Div1WeldFactors zeroes first. A result that is still zero returns 32.
    /// </summary>
    internal unsafe static ushort F23Div1WeldEfficiency(ushort chkXray, ushort xNum, ushort wNum, double* jEff)
    {
        switch (wNum)
        {
            case 0:
                if (chkXray != 0 && xNum == 2)
                {
                    *jEff = 0.85;
                }
                else
                {
                    *jEff = 1.0;
                }
                break;
                case 1:
                if (chkXray != 0 && xNum != 0)
                {
                    if (xNum == 2)
                    {
                        *jEff = 0.7;
                    }
                    else
                    {
                        *jEff = 0.85;
                    }
                }
                else
                {
                    *jEff = 1.0;
                }
                break;
                case 2:
                if (chkXray != 0 && xNum != 0)
                {
                    if (xNum == 2)
                    {
                        *jEff = 0.65;
                    }
                    else
                    {
                        *jEff = 0.8;
                    }
                }
                else
                {
                    *jEff = 0.9;
                }
                break;
                case 3:
                if (xNum == 2)
                {
                    *jEff = 0.6;
                }
                break;
                case 4:
                if (xNum == 2)
                {
                    *jEff = 0.55;
                }
                break;
                case 5:
                if (xNum == 2)
                {
                    *jEff = 0.5;
                }
                break;
                case 6:
                if (xNum == 2)
                {
                    *jEff = 0.45;
                }
                break;
                default:
                break;
        }
        ushort result;
        if (CompareReal(*jEff, 5, 0.0) == 0)
        {
            result = 0;
        }
        else
        {
            result = 32;
        }
        return result;
    }

    /// <summary>
    /// The whole 304-byte block is zeroed before a single field is set to 1, so this order must
    /// stay.
    /// </summary>
    internal unsafe static void InitDataEN(StdIntPressureEN* ip)
    {
        memset(ip, 0, 304);
        *(short*)((nint)ip + 18) = 1;
    }

    /// <summary>
    /// Clears only the output and link region from offset 192, and keeps the input values.
    /// </summary>
    internal unsafe static void ClearENptrs(StdIntPressureEN* ip)
    {
        memset((void*)((nint)ip + 192), 0, 76);
    }

    /// <summary>
    /// The offset 2 flag must be set, and an unknown shape type is fatal. Types 4 and 5 are
    /// converted to a torispherical form first, and all head types then share the same
    /// torispherical checks.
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
    /// Cone junction results need all four linked objects to be non-null.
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
    /// Writes each result value to both sides, 0 and 1, of end mEnd. forMinThk selects which set of
    /// output ids receives four of them.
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
            E2kSetEngRealPlus2(*(ushort*)((nint)ip + 192 + 68), mEnd, side, 2, *(double*)((nint)ip + 184));
            side = (ushort)(side + 1);
        }
        while (side < 2);
    }

    internal unsafe static void IntP_PD55_Init(StandardPressurePD5500* p)
    {
        memset(p, 0, 656);
        *(short*)((nint)p + 108) = 1;
    }

    internal unsafe static void IntP_PD55_InitPtrs(StandardPressurePD5500* p)
    {
        memset((void*)((nint)p + 22), 0, 74);
    }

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

    internal static double IntP_PD55_ConeDiaDc(double Di, double e)
    {
        return Di + e;
    }

    internal static double IntP_PD55_ConeDiaDcSe(double Do, double e)
    {
        return Do - e;
    }

    /// <summary>
    /// For example, rho = 1 gives 1 / (1.2 × 1.2) + 1, about 1.694.
    /// </summary>
    internal static double IntP_PD55_ConeGamma(double rho)
    {
        return rho / ((0.2 / rho + 1.0) * 1.2) + 1.0;
    }

    internal unsafe static void IntP_PD55_SphChk(StandardPressurePD5500* p)
    {
        IntP_PD55_CheckThk((F23DGeometryShell*)(*(int*)((nint)p + 156) + 40), p);
    }

    /// <summary>
    /// With the offset 106 option set, the minimum thickness is sqrt(a / (3·f))·b. A larger result
    /// raises the stored thickness and issues a warning before the general minimum-thickness check.
    /// </summary>
    internal unsafe static void IntP_PD55_CheckThk(F23DGeometryShell* cCyl, StandardPressurePD5500* p)
    {
        if (*(short*)((nint)p + 106) != 0)
        {
            double numerator = E2kGetEngRealPos(*(ushort*)((nint)p + 36));
            double engRealPos = E2kGetEngRealPos(*(ushort*)((nint)p + 38));
            double minThk = sqrt(numerator / (*(double*)((nint)p + 120) * 3.0)) * engRealPos;
            if (CompareReal(minThk, 2, *(double*)((nint)p + 592)) != 0)
            {
                WarnAndBlinkOpt(*(ushort*)((nint)p + 14), *(ushort*)((nint)p + 56), -1);
                *(double*)((nint)p + 592) = minThk;
            }
            E2kSetEngReal(*(ushort*)((nint)p + 56), minThk);
        }
        E2kMinThkCheck(*(ushort*)p, *(ushort*)((nint)p + 2), *(ushort*)((nint)p + 4), 0, *(ushort*)((nint)p + 42), *(ushort*)((nint)p + 46), *(ushort*)((nint)p + 98), cCyl, *(double*)((nint)p + 592), 0.0);
    }

    internal unsafe static void ExtP_ASME1_Init(StandardPressureAsme1* p)
    {
        memset((void*)((nint)p + 1320), 0, 248);
    }

    internal unsafe static ushort ConeASME1_JuncDataAvailable(StandardPressureAsme1* p)
    {
        ushort result;
        if (*(int*)((nint)p + 376) != 0 && *(int*)((nint)p + 400) != 0 && *(int*)((nint)p + 380) != 0 && *(int*)((nint)p + 396) != 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal static double ConeASME1_Len(double mRad, double mThk)
    {
        return sqrt(mRad * mThk);
    }

    /// <summary>
    /// Returns the pressure to design for, with its sign removed. On one branch the joint
    /// efficiencies are forced to 1.0. When the comparison at offset 264 does not fire, they are
    /// taken from the struct, and a call without getIntP at that point is fatal.
    /// </summary>
    internal unsafe static double ASME1setPval(ushort getIntP, ushort amHead, double* E, double* Ec, StandardPressureAsme1* p)
    {
        double result = fabs(*(double*)((nint)p + 264));
        if (CompareReal(*(double*)((nint)p + 264), 4, 0.0) != 0)
        {
            if (getIntP != 0)
            {
                if (amHead != 0)
                {
                    // Internal pressure on a head is scaled by 1.67. For example, 0.6 becomes
                    // about 1.0.
                    result = fabs(*(double*)((nint)p + 264)) * 1.67;
                }
            }
            else
            {
                ushort firstCode = *(ushort*)((nint)p + 206);
                ushort secondCode = *(ushort*)((nint)p + 208);
                // Codes of 5632 and above are treated as invalid input.
                if (firstCode >= 5632 || secondCode >= 5632)
                {
                    fatal_error(966, -1);
                }
                else if (firstCode > 3 || (secondCode > 3 && amHead != 0))
                {
                    WarnAndBlinkOpt(*(ushort*)((nint)p + 40), -1);
                    // This branch doubles the pressure and issues a warning first.
                    result = fabs(*(double*)((nint)p + 264)) * 2.0;
                }
            }
            *E = 1.0;
            *Ec = 1.0;
        }
        else
        {
            if (getIntP == 0)
            {
                fatal_error(966, -1);
            }
            *E = *(double*)((nint)p + 272);
            *Ec = *(double*)((nint)p + 280);
        }
        return result;
    }

    /// <summary>
    /// Warns when the stored allowable pressure is below the required pressure, then applies flag
    /// bits 2 and 4 from offset 1320.
    /// </summary>
    internal unsafe static void ExtChecks(double extPreqd, StandardPressureAsme1* p)
    {
        ushort basePtr = *(ushort*)((nint)p + 1324);
        ushort ptrA = E2kPtrOffset1(*(ushort*)((nint)p + 1328), basePtr);
        ushort ptrB = E2kPtrOffset1(*(ushort*)((nint)p + 1330), basePtr);
        ushort ptrC = E2kPtrOffset1(*(ushort*)((nint)p + 1326), basePtr);
        ushort ptrD = E2kPtrOffset1(*(ushort*)((nint)p + 1332), basePtr);
        ushort ptrE = E2kPtrOffset1(*(ushort*)((nint)p + 1334), basePtr);
        if (CompareReal(*(double*)((nint)p + 1496), 4, extPreqd) != 0)
        {
            WarnAndBlink(*(ushort*)((nint)p + 24), *(ushort*)p, ptrA, ptrB, ptrC, -1);
        }
        if ((uint)(*(ushort*)((nint)p + 1320) & 2) != 0)
        {
            WarnAndBlink(*(ushort*)((nint)p + 1322), *(ushort*)p, ptrD, -1);
        }
        if ((uint)(*(ushort*)((nint)p + 1320) & 4) != 0)
        {
            WarnAndBlink(*(ushort*)p, *(ushort*)p, ptrE, -1);
        }
    }

    /// <summary>
    /// Copies one of two 11-entry blocks of output ids into the active block, chosen by amLe.
    /// </summary>
    internal unsafe static void ExtP_ASME1_JuncOutput(ushort amLe, StandardPressureAsme1* p)
    {
        if (amLe != 0)
        {
            *(short*)((nint)p + 1326) = *(short*)((nint)p + 150);
            *(short*)((nint)p + 1328) = *(short*)((nint)p + 152);
            *(short*)((nint)p + 1330) = *(short*)((nint)p + 154);
            *(short*)((nint)p + 1332) = *(short*)((nint)p + 156);
            *(short*)((nint)p + 1334) = *(short*)((nint)p + 158);
            *(short*)((nint)p + 1336) = *(short*)((nint)p + 160);
            *(short*)((nint)p + 1338) = *(short*)((nint)p + 162);
            *(short*)((nint)p + 1340) = *(short*)((nint)p + 164);
            *(short*)((nint)p + 1342) = *(short*)((nint)p + 166);
            *(short*)((nint)p + 1344) = *(short*)((nint)p + 168);
            *(short*)((nint)p + 1346) = *(short*)((nint)p + 170);
            return;
        }
        *(short*)((nint)p + 1326) = *(short*)((nint)p + 172);
        *(short*)((nint)p + 1328) = *(short*)((nint)p + 174);
        *(short*)((nint)p + 1330) = *(short*)((nint)p + 176);
        *(short*)((nint)p + 1332) = *(short*)((nint)p + 178);
        *(short*)((nint)p + 1334) = *(short*)((nint)p + 180);
        *(short*)((nint)p + 1336) = *(short*)((nint)p + 182);
        *(short*)((nint)p + 1338) = *(short*)((nint)p + 184);
        *(short*)((nint)p + 1340) = *(short*)((nint)p + 186);
        *(short*)((nint)p + 1342) = *(short*)((nint)p + 188);
        *(short*)((nint)p + 1344) = *(short*)((nint)p + 190);
        *(short*)((nint)p + 1346) = *(short*)((nint)p + 192);
    }

    /// <summary>
    /// Takes 0.8 of the base stress, hot or cold. When GetMin is set, it uses the smaller of that
    /// and 0.533 of the alternative stress. For example, 200 and 300 give min(160, 159.9) = 159.9.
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
    /// Finds the interval of the ascending table ndxList that holds *iVal and returns the index of
    /// its lower entry. Values outside the table are clamped to the end points, and minFlag or
    /// maxFlag is ORed into *warn. ndxSize must be at least 2.
    /// </summary>
    internal unsafe static ushort ptr2Index(ushort* warn, ushort ndxSize, ushort minFlag, ushort maxFlag, double* iVal, double* ndxList)
    {
        ushort result = 0;
        if (CompareReal(*iVal, 4, *ndxList) != 0)
        {
            *iVal = *ndxList;
            *(short*)warn = (short)(*warn | minFlag);
        }
        else
        {
            // Points at the last table entry, ndxSize - 1.
            double* last = (double*)(ndxSize * 8 + (nint)ndxList - 8);
            if (CompareReal(*iVal, 3, *last) != 0)
            {
                if (CompareReal(*iVal, 2, *last) != 0)
                {
                    *(short*)warn = (short)(*warn | maxFlag);
                }
                // A value at or above the last entry maps to the final interval, ndxSize - 2. For
                // example, a table of 5 entries gives index 3.
                result = (ushort)(ndxSize - 2);
                *iVal = *last;
            }
            else if (CompareReal(*iVal, 3, *(double*)((nint)ndxList + 8)) != 0)
            {
                // A linear scan that stops at the first entry strictly above *iVal. The end-point
                // test above keeps the scan from running past the table.
                do
                {
                    result = (ushort)(result + 1);
                } while (CompareReal(*iVal, 3, *(double*)(result * 8 + (nint)ndxList + 8)) != 0);
            }
        }
        return result;
    }

    /// <summary>
    /// Material groups 2, 8, 9, 15, 16, 17, 19, 30 and 31 have no thickness limit. Other known
    /// groups keep thkLimMM, and an unknown group is fatal.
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
        fatal_error(966, -1);
        return thkLimMM;
    }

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

    internal unsafe static double ConstCat3_Temp_Ti(matl_data* m)
    {
        if ((uint)(*(ushort*)((nint)m + 96) & 2) != 0)
        {
            return 250.0;
        }
        return 300.0;
    }

    /// <summary>
    /// Return codes 3, 15 and 18 report the shell's own items. Code 5 reports three ids. All other
    /// nonzero codes give the generic fatal error 966.
    /// </summary>
    internal unsafe static void E2kTrapShellErrors(ushort ret, F23DGeometryShell* cyl)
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
                if (*(ushort*)((nint)cyl + 96) != 0)
                {
                    fatal_error(413, *(ushort*)((nint)cyl + 16), *(ushort*)((nint)cyl + 106), *(ushort*)((nint)cyl + 104), *(ushort*)((nint)cyl + 100), *(ushort*)((nint)cyl + 102), -1);
                }
                else
                {
                    fatal_error(1292, *(ushort*)((nint)cyl + 16), -1);
                }
                break;
                case 4:
                fatal_error(966, -1);
                break;
                case 5:
                fatal_error(1358, *(ushort*)((nint)cyl + 12), *(ushort*)((nint)cyl + 14), *(ushort*)((nint)cyl + 16), -1);
                break;
                case 6:
                fatal_error(966, -1);
                break;
                case 7:
                fatal_error(966, -1);
                break;
                case 8:
                fatal_error(966, -1);
                break;
                case 9:
                fatal_error(966, -1);
                break;
                case 10:
                fatal_error(966, -1);
                break;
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
                fatal_error(1292, *(ushort*)((nint)cyl + 8), *(ushort*)((nint)cyl + 10), -1);
                break;
                case 16:
                fatal_error(966, -1);
                break;
                case 17:
                fatal_error(966, -1);
                break;
                case 18:
                fatal_error(1292, *(ushort*)((nint)cyl + 16), *(ushort*)((nint)cyl + 100), *(ushort*)((nint)cyl + 102), -1);
                break;
            default:
                fatal_error(966, -1);
                break;
        }
    }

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
                    // Codes 3, 5 and 18 come from the shell part embedded at offset 40 and are
                    // reported as shell errors.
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
                    // The message chosen depends on the shell kind at offset 40.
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
