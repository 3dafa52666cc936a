
internal partial class Module1
{
    /// <summary>
    /// Stamped by StartUpFlatCov into the first int (+0) of both nozzle side blocks; nothing else
    /// in the engine sets or reads it, so it stays 0 unless a caller sets it before the start-up.
    /// </summary>
    internal static int nozlSideInitWord;

    /// <summary>
    /// In the cross-section of a shell of diameter dia, the nozzle axis lies offset from the
    /// shell's centre line (0 for a radial nozzle). A line parallel to the axis, h from it on side
    /// s (0 towards the centre line, 1 away from it), meets the shell at height y above the shell
    /// axis. getRadial 1 gives that point from the shell axis (*xx across, *yy = y); 0 gives it
    /// from where the nozzle axis meets the shell (*xx = h, *yy = how far the shell lies below).
    /// For dia 200, offset 60, h 20, side 1: x 80, y 60, and the axis meets the shell at 80.
    /// A line that misses the shell is fatal.
    /// </summary>
    internal static unsafe void off_dist1(ushort getRadial, ushort s, double dia, double h, double offset, F23DGeometryNoz* nozl, NozlDat* NozD, double* xx, double* yy)
    {
        double r = dia * 0.5;
        double x = (s == 0) ? offset - h : offset + h;
        if (CompareReal(fabs(x), RelOps.LT, r) == 0 || CompareReal(fabs(offset), RelOps.LT, r) == 0)
        {
            fatal_error(966, -1);
        }

        double y = sqrt(r * r - x * x);
        if (getRadial != 0)
        {
            *xx = x;
            *yy = y;
        }
        else
        {
            *xx = h;
            *yy = sqrt(r * r - offset * offset) - y;
        }
    }

    /// <summary>
    /// Number of cross-section planes a nozzle is checked in, counted from 1, so the last plane
    /// (amCombinedSide) is the quantity itself. The type word at +16 (0-7, as GetShellStressA1
    /// reads it) holds the set-out in its low two bits: radial (0) needs one plane, parallel,
    /// offset and oblique (1-3) two. Any other type is fatal.
    /// </summary>
    internal static unsafe ushort NozlPlaneQty(F23DGeometryNoz* nozl)
    {
        ushort type = *(ushort*)((nint)nozl + 16);
        if (type > 7)
        {
            fatal_error(966, -1);
        }

        return (ushort)(((type & 3) == 0) ? 1 : 2);
    }

    /// <summary>
    /// Reads the design pressure of a pressure space (variable 0, design case 0) into *press and
    /// returns 1 when it is external, i.e. below zero, else 0.
    /// </summary>
    internal static unsafe ushort E2kPressIntExt(ushort space, double* press)
    {
        *press = E2kGetEngReal(E2kPressGetSpacePtr(space, 0, 0));
        return CompareReal(*press, RelOps.LT, 0.0);
    }

    /// <summary>
    /// Sets the case the nozzle stresses are taken for at +2: 0 is the design case, any other a
    /// test case (GetShellStressA1 then takes 0.9 of the yield stress at room temperature).
    /// </summary>
    internal static unsafe void StartUpTestP(CombinedDat* CombData, ushort mode)
    {
        *(ushort*)((nint)CombData + 2) = mode;
    }
}
