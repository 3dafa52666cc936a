unsafe partial class Module1
{
    /// <summary>
    /// Resolves a flat ring from the values it is given; a diameter not above zero counts as not
    /// given. The width W must be above zero (24) and so must the thickness T (25). With both
    /// diameters given W must be half their difference (18); with one given the other comes from
    /// it and W, e.g. Do 200 and W 10 give Di 180. Do must then lie above Di and Di must not be
    /// below zero (25). The codes are those E2kTrapDiskErrors and ChkErrorGasket report.
    /// </summary>
    internal static ushort F23DGeometryDisk(F23DGeometryData* v, F23DGeometryAnnulus* ann)
    {
        if (CompareReal((*ann).W, RelOps.LE, 0.0) != 0)
        {
            return 24;
        }
        if (CompareReal((*ann).T, RelOps.LE, 0.0) != 0)
        {
            return 25;
        }
        ushort hasDo = CompareReal((*ann).Do, RelOps.GT, 0.0);
        ushort hasDi = CompareReal((*ann).Di, RelOps.GT, 0.0);
        if (hasDo != 0 && hasDi != 0)
        {
            if (CompareReal(((*ann).Do - (*ann).Di) * 0.5, RelOps.EQ, (*ann).W) == 0)
            {
                return 18;
            }
        }
        else if (hasDo != 0)
        {
            (*ann).Di = (*ann).Do - (*ann).W * 2.0;
        }
        else if (hasDi != 0)
        {
            (*ann).Do = (*ann).Di + (*ann).W * 2.0;
        }
        else
        {
            return 25;
        }
        if (CompareReal((*ann).Do, RelOps.GT, (*ann).Di) == 0 || CompareReal((*ann).Di, RelOps.LT, 0.0) != 0)
        {
            return 25;
        }
        return 0;
    }
}
