// Stand-in for the C runtime the engine calls (memset, the low-level file calls on its databases, fclose, operator delete) and its types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>CRT FILE; only the descriptor is read.</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct _iobuf
{
    [FieldOffset(16)] internal int _file;
}

/// <summary>Argument of _matherr.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _exception { }

/// <summary>Start-up state of the C++/CLI runtime (its &lt;CrtImplementationDetails&gt;::Progress).</summary>
internal class CrtImplementationDetails { internal enum Progress { } }

internal unsafe partial class Module1
{
    /// <summary>Open files by descriptor; a closed descriptor leaves a null slot for reuse.</summary>
    private static readonly List<FileStream> crtFiles = new List<FileStream>();

    /// Return Type: void*
    ///p0: void*
    ///p1: int
    ///p2: size_t->unsigned int
    internal static void* memset(void* p0, int p1, uint p2)
    {
        NativeMemory.Fill(p0, p2, (byte)p1);
        return p0;
    }

    /// Return Type: errno_t->int
    ///p0: int*
    ///p1: char*
    ///p2: int
    ///p3: int
    ///p4: int
    internal static int _sopen_s(int* p0, sbyte* p1, int p2, int p3, int p4)
    {
        *p0 = -1;
        FileStream fs;
        try
        {
            // The low two bits of p2 are _O_RDONLY/_O_WRONLY/_O_RDWR; p3 is _SH_DENYRW 0x10 ... _SH_DENYNO 0x40.
            fs = new FileStream(Marshal.PtrToStringUTF8((nint)p1), FileMode.Open, (FileAccess)((p2 & 3) + 1), (FileShare)((p3 >> 4) - 1));
        }
        catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
        {
            return 2;
        }
        catch (Exception)
        {
            return 13;
        }
        lock (crtFiles)
        {
            *p0 = crtFiles.IndexOf(null);
            if (*p0 < 0)
            {
                *p0 = crtFiles.Count;
                crtFiles.Add(null);
            }
            crtFiles[*p0] = fs;
        }
        return 0;
    }

    private static FileStream CrtFile(int fh)
    {
        lock (crtFiles)
        {
            return fh >= 0 && fh < crtFiles.Count ? crtFiles[fh] : null;
        }
    }

    /// Return Type: int
    ///p0: int
    ///p1: void*
    ///p2: unsigned int
    internal static int _read(int p0, void* p1, uint p2)
    {
        FileStream fs = CrtFile(p0);
        return fs == null ? -1 : fs.ReadAtLeast(new Span<byte>(p1, (int)p2), (int)p2, false);
    }

    /// Return Type: long->int
    ///p0: int
    ///p1: long->int
    ///p2: int
    internal static int _lseek(int p0, int p1, int p2)
    {
        FileStream fs = CrtFile(p0);
        return fs == null ? -1 : (int)fs.Seek(p1, (SeekOrigin)p2);
    }

    /// Return Type: long->int
    ///p0: long->int
    internal static int _close(int p0)
    {
        FileStream fs = CrtFile(p0);
        if (fs == null)
        {
            return -1;
        }
        fs.Dispose();
        lock (crtFiles)
        {
            crtFiles[p0] = null;
        }
        return 0;
    }

    /// Return Type: int
    ///p0: _iobuf*
    internal static int fclose(_iobuf* p0)
    {
        return _close(p0->_file);
    }

    /// Return Type: void
    ///p0: void*
    ///p1: unsigned int
    internal static void delete(void* p0, uint p1 = 0)
    {
        HeapFree(null, 0, p0);
    }
}
