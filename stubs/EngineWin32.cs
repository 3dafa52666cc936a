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
    internal static void* HeapAlloc(void* p0, uint p1, uint p2)
    {
        nuint len = HeapBlockLength(p2);
        nint block;
        lock (heapFreeBlocks)
        {
            if (heapFreeBlocks.TryGetValue(len, out Stack<nint> free) && free.Count > 0)
            {
                block = free.Pop();
                if ((p1 & 8) != 0)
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
        *(uint*)block = p2;
        return (void*)(block + 16);
    }

    /// <summary>
    /// This returns zero on failure. HeapRelease ignores that return value.
    /// </summary>
    internal static int HeapFree(void* p0, uint p1, void* p2)
    {
        if (p2 != null)
        {
            nint block = (nint)p2 - 16;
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
    ///p0: void*
    ///p1: unsigned int
    ///p2: void*
    internal static uint HeapSize(void* p0, uint p1, void* p2)
    {
        return *(uint*)((nint)p2 - 16);
    }

    /// <summary>
    /// Success is a nonzero return. The last error holds the reason on failure.
    /// The section holds a handle to its lock object in its first slot.
    /// </summary>
    internal static int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2)
    {
        *(nint*)p0 = GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
        return 1;
    }

    /// Return Type: void
    ///p0: _RTL_CRITICAL_SECTION*
    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0)
    {
        GCHandle.FromIntPtr(*(nint*)p0).Free();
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
    ///p0: char*
    ///p1: unsigned int
    internal static char* SysAllocStringByteLen(sbyte* p0, uint p1)
    {
        byte* b = (byte*)HeapAlloc(null, 0, p1 + 6);
        if (b == null)
        {
            return null;
        }
        *(uint*)b = p1;
        if (p0 != null)
        {
            Buffer.MemoryCopy(p0, b + 4, p1, p1);
        }
        b[4 + p1] = 0;
        b[5 + p1] = 0;
        return (char*)(b + 4);
    }

    /// Return Type: unsigned int
    ///p0: unsigned short*
    internal static uint SysStringByteLen(char* p0)
    {
        return p0 == null ? 0 : *(uint*)((byte*)p0 - 4);
    }

    /// Return Type: void
    ///p0: unsigned short*
    internal static void SysFreeString(char* p0)
    {
        if (p0 != null)
        {
            HeapFree(null, 0, (byte*)p0 - 4);
        }
    }

    /// <summary>
    /// Clears the target (a BSTR in it is freed), then copies the 16 bytes; a BSTR (type 8, its
    /// address in the 32-bit slot at +8) is duplicated.
    /// </summary>
    /// Return Type: HRESULT->int
    ///p0: VARIANTARG*
    ///p1: VARIANTARG*
    internal static int VariantCopy(tagVARIANT* p0, tagVARIANT* p1)
    {
        if (*(ushort*)p0 == 8)
        {
            SysFreeString((char*)*(uint*)((byte*)p0 + 8));
        }
        Buffer.MemoryCopy(p1, p0, 16, 16);
        if (*(ushort*)p1 == 8)
        {
            char* s = (char*)*(uint*)((byte*)p1 + 8);
            char* copy = s == null ? null : SysAllocStringByteLen((sbyte*)s, SysStringByteLen(s));
            if (s != null && copy == null)
            {
                *(ushort*)p0 = 0;
                return -2147024882;
            }
            *(uint*)((byte*)p0 + 8) = (uint)copy;
        }
        return 0;
    }

    /// Return Type: void
    internal static void AfxThrowMemoryException()
    {
        throw new OutOfMemoryException();
    }

    /// Return Type: void
    ///p0: HRESULT->int
    internal static void AfxThrowOleException(int p0)
    {
        throw new COMException(null, p0);
    }
}
