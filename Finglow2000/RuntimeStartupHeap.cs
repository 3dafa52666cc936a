/*
 * Declares fixed-address static state and native imports for process startup, and provides helpers
 * that turn native results into HRESULT-style codes. Checked multiplication reports 32-bit
 * overflow as an error code instead of wrapping. Critical-section setup maps a failing Win32 error
 * to an HRESULT. The heap helpers free or size blocks through the heap handle stored inside a
 * CWin32Heap object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using ATL;

internal partial class Module1
{

	/// <summary>
	/// FixedAddressValueType pins each static at one address for the process, so native code
	/// holding a pointer to it stays valid.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal unsafe static void* sharedPointer;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int sharedValue;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress firstProgress;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int firstProgressValue;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress secondProgress;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int secondProgressValue;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress thirdProgress;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static bool progressFlag;

	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress fourthProgress;

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	[DllImport("msvcrt.dll")]
	[STAThread]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint _mainCRTStartup();

	[DllImport("atl.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CStringT* CStringT_NativeConstruct(CStringT* p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int _getpid();

	[DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CoInitialize(void* p0);

	[DllImport("msvcrt.dll")]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteSized(void* p0, uint p1);

	[DllImport("msvcrt.dll")]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	internal unsafe static int MultiplyChecked(uint* piResult, uint iLeft, uint iRight)
	{
		// Widening both operands to 64 bits means the product itself cannot overflow, so the range
		// check below is exact; for example 65536 * 65536 = 4294967296 exceeds uint.MaxValue.
		ulong product = (ulong)iLeft * (ulong)iRight;
		if (product > uint.MaxValue)
		{
			// On overflow the result pointer is left unwritten and only the negative error code
			// reports the failure.
			return -2147024362;
		}
		*(int*)piResult = (int)product;
		return 0;
	}

	internal unsafe static int MultiplyCheckedSize(uint* piResult, uint iLeft, uint iRight)
	{
		// Works the same way as MultiplyChecked: same range check and same error code.
		ulong product = (ulong)iLeft * (ulong)iRight;
		if (product > uint.MaxValue)
		{
			return -2147024362;
		}
		*(int*)piResult = (int)product;
		return 0;
	}

	internal unsafe static int CriticalSectionInit(CComCriticalSection* a)
	{
		int result = 0;
		if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)a, 0u, 0u) == 0)
		{
			uint error = GetLastError();
			uint hr;
			// Zero, and values whose top bit is already set, pass through unchanged as the result.
			if ((int)error <= 0)
			{
				hr = error;
			}
			else
			{
				// Positive Win32 codes keep their low 16 bits under the 0x8007 prefix, so error 5
				// becomes 0x80070005.
				hr = (error & 0xFFFFu) | 0x80070000u;
			}
			result = (int)hr;
		}
		return result;
	}

	internal unsafe static void HeapRelease(CWin32Heap* a, void* p)
	{
		// A null block is ignored, so callers may release unconditionally.
		if (p != null)
		{
			HeapFree(*(void**)((nint)a + 4), 0u, p);
		}
	}

	internal unsafe static uint HeapGetSize(CWin32Heap* a, void* p)
	{
		// The handle is read four bytes into the object, as in HeapRelease. Unlike HeapRelease, p
		// is passed on without a null check.
		return HeapSize(*(void**)((nint)a + 4), 0u, p);
	}
}
