// Stand-in for the Win32 heap, critical-section and last-error calls, the OLE string and variant calls and MFC's AfxThrow* that the engine calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport("libc.so.6", SetLastError = true)]
    private static extern nint mmap(nint addr, nuint length, int prot, int flags, int fd, nint offset);

    [DllImport("libc.so.6", SetLastError = true)]
    private static extern int munmap(nint addr, nuint length);

    /// <summary>Freed heap blocks by length, kept for reuse; the next address asked of mmap.</summary>
    private static readonly Dictionary<nuint, Stack<nint>> heapFreeBlocks = new Dictionary<nuint, Stack<nint>>();
    private static nint heapNext = 0x10000000;

    private static nuint HeapBlockLength(uint bytes)
    {
        nuint page = (nuint)Environment.SystemPageSize;
        return ((nuint)bytes + 16 + page - 1) & ~(page - 1);
    }

    /// <summary>
    /// On failure this returns null rather than throwing, because HeapAllocate passes no flags.
    /// Blocks lie below 2 GiB, since the engine keeps addresses in 32-bit int slots; each begins
    /// with a 16-byte header holding the size asked for. Flag 8 (HEAP_ZERO_MEMORY) zeroes it.
    /// </summary>
    internal static void* HeapAlloc(void* hHeap, uint dwFlags, uint dwBytes)
    {
        nuint len = HeapBlockLength(dwBytes);
        nint block;
        lock (heapFreeBlocks)
        {
            if (heapFreeBlocks.TryGetValue(len, out Stack<nint> free) && free.Count > 0)
            {
                block = free.Pop();
                if ((dwFlags & 8) != 0)
                {
                    NativeMemory.Clear((void*)block, len);
                }
            }
            else
            {
                // 3 = PROT_READ | PROT_WRITE, 0x22 = MAP_PRIVATE | MAP_ANONYMOUS; the address is a hint.
                block = mmap(heapNext, len, 3, 0x22, -1, 0);
                if (block == -1)
                {
                    return null;
                }
                if (block + (nint)len > 0x80000000L)
                {
                    munmap(block, len);
                    return null;
                }
                heapNext = block + (nint)len;
            }
        }
        *(uint*)block = dwBytes;
        return (void*)(block + 16);
    }

    /// <summary>
    /// This returns zero on failure. HeapRelease ignores that return value.
    /// </summary>
    internal static int HeapFree(void* hHeap, uint dwFlags, void* lpMem)
    {
        if (lpMem != null)
        {
            nint block = (nint)lpMem - 16;
            nuint len = HeapBlockLength(*(uint*)block);
            lock (heapFreeBlocks)
            {
                if (!heapFreeBlocks.TryGetValue(len, out Stack<nint> free))
                {
                    heapFreeBlocks[len] = free = new Stack<nint>();
                }
                free.Push(block);
            }
        }
        return 1;
    }

    /// Return Type: size_t->unsigned int
    ///hHeap: void*
    ///dwFlags: unsigned int
    ///lpMem: void*
    internal static uint HeapSize(void* hHeap, uint dwFlags, void* lpMem)
    {
        return *(uint*)((nint)lpMem - 16);
    }

    /// <summary>
    /// Success is a nonzero return. The last error holds the reason on failure.
    /// The section holds a handle to its lock object in its first slot.
    /// </summary>
    internal static int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* lpCriticalSection, uint dwSpinCount, uint Flags)
    {
        *(nint*)lpCriticalSection = GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
        return 1;
    }

    /// Return Type: void
    ///lpCriticalSection: _RTL_CRITICAL_SECTION*
    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        GCHandle.FromIntPtr(*(nint*)lpCriticalSection).Free();
    }

    /// Return Type: DWORD->unsigned int
    internal static uint GetLastError()
    {
        return (uint)Marshal.GetLastPInvokeError();
    }

    /// <summary>
    /// A BSTR is a 4-byte byte count, the bytes and two zero bytes, from the heap above.
    /// </summary>
    /// Return Type: unsigned short*
    ///psz: char*
    ///len: unsigned int
    internal static char* SysAllocStringByteLen(sbyte* psz, uint len)
    {
        byte* b = (byte*)HeapAlloc(null, 0, len + 6);
        if (b == null)
        {
            return null;
        }
        *(uint*)b = len;
        if (psz != null)
        {
            Buffer.MemoryCopy(psz, b + 4, len, len);
        }
        b[4 + len] = 0;
        b[5 + len] = 0;
        return (char*)(b + 4);
    }

    /// Return Type: unsigned int
    ///bstr: unsigned short*
    internal static uint SysStringByteLen(char* bstr)
    {
        return bstr == null ? 0 : *(uint*)((byte*)bstr - 4);
    }

    /// Return Type: void
    ///bstrString: unsigned short*
    internal static void SysFreeString(char* bstrString)
    {
        if (bstrString != null)
        {
            HeapFree(null, 0, (byte*)bstrString - 4);
        }
    }

    /// <summary>
    /// Clears the target (a BSTR in it is freed), then copies the 16 bytes; a BSTR (type 8, its
    /// address in the 32-bit slot at +8) is duplicated.
    /// </summary>
    /// Return Type: HRESULT->int
    ///pvargDest: VARIANTARG*
    ///pvargSrc: VARIANTARG*
    internal static int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc)
    {
        if (*(ushort*)pvargDest == 8)
        {
            SysFreeString((char*)*(uint*)((byte*)pvargDest + 8));
        }
        Buffer.MemoryCopy(pvargSrc, pvargDest, 16, 16);
        if (*(ushort*)pvargSrc == 8)
        {
            char* s = (char*)*(uint*)((byte*)pvargSrc + 8);
            char* copy = s == null ? null : SysAllocStringByteLen((sbyte*)s, SysStringByteLen(s));
            if (s != null && copy == null)
            {
                *(ushort*)pvargDest = 0;
                return -2147024882;
            }
            *(uint*)((byte*)pvargDest + 8) = (uint)copy;
        }
        return 0;
    }

    /// Return Type: void
    internal static void AfxThrowMemoryException()
    {
        throw new OutOfMemoryException();
    }

    /// Return Type: void
    ///sc: HRESULT->int
    internal static void AfxThrowOleException(int sc)
    {
        throw new COMException(null, sc);
    }
}
