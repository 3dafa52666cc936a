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
    ///dest: void*
    ///c: int
    ///count: size_t->unsigned int
    internal static void* memset(void* dest, int c, uint count)
    {
        NativeMemory.Fill(dest, count, (byte)c);
        return dest;
    }

    /// Return Type: errno_t->int
    ///pfh: int*
    ///filename: char*
    ///oflag: int
    ///shflag: int
    ///pmode: int
    internal static int _sopen_s(int* pfh, sbyte* filename, int oflag, int shflag, int pmode)
    {
        *pfh = -1;
        FileStream fs;
        try
        {
            // The low two bits of oflag are _O_RDONLY/_O_WRONLY/_O_RDWR; shflag is _SH_DENYRW 0x10 ... _SH_DENYNO 0x40.
            fs = new FileStream(Marshal.PtrToStringUTF8((nint)filename), FileMode.Open, (FileAccess)((oflag & 3) + 1), (FileShare)((shflag >> 4) - 1));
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
            *pfh = crtFiles.IndexOf(null);
            if (*pfh < 0)
            {
                *pfh = crtFiles.Count;
                crtFiles.Add(null);
            }
            crtFiles[*pfh] = fs;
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
    ///fd: int
    ///buffer: void*
    ///count: unsigned int
    internal static int _read(int fd, void* buffer, uint count)
    {
        FileStream fs = CrtFile(fd);
        return fs == null ? -1 : fs.ReadAtLeast(new Span<byte>(buffer, (int)count), (int)count, false);
    }

    /// Return Type: long->int
    ///fd: int
    ///offset: long->int
    ///origin: int
    internal static int _lseek(int fd, int offset, int origin)
    {
        FileStream fs = CrtFile(fd);
        return fs == null ? -1 : (int)fs.Seek(offset, (SeekOrigin)origin);
    }

    /// Return Type: long->int
    ///fd: long->int
    internal static int _close(int fd)
    {
        FileStream fs = CrtFile(fd);
        if (fs == null)
        {
            return -1;
        }
        fs.Dispose();
        lock (crtFiles)
        {
            crtFiles[fd] = null;
        }
        return 0;
    }

    /// Return Type: int
    ///stream: _iobuf*
    internal static int fclose(_iobuf* stream)
    {
        return _close(stream->_file);
    }

    /// Return Type: void
    ///ptr: void*
    ///size: unsigned int
    internal static void delete(void* ptr, uint size = 0)
    {
        HeapFree(null, 0, ptr);
    }
}
