using System.Runtime.InteropServices;

/// <summary>
/// Bolting of a tubesheet extended as a flange (ASME VIII Div 1 UHX-9, bolt loads of Appendix 2):
/// the handles of the bolt stresses and of the design pressure, the gasket values, the results and
/// the bolt set, whose bolt circle (+80), count and root area give C and Ab.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 344)]
internal unsafe struct F23DtsBolting
{
    [FieldOffset(0)] internal ushort wBoltStress;
    [FieldOffset(2)] internal ushort pBoltS;
    [FieldOffset(4)] internal ushort pBoltRe20;
    [FieldOffset(6)] internal ushort pBoltS20;
    [FieldOffset(8)] internal ushort pPress;
    [FieldOffset(16)] internal double Sb;
    [FieldOffset(24)] internal double Sa;
    [FieldOffset(32)] internal double G;
    [FieldOffset(40)] internal double b;
    [FieldOffset(48)] internal double m;
    [FieldOffset(56)] internal double y;
    [FieldOffset(64)] internal double Wm1;
    [FieldOffset(72)] internal double Wm2;
    [FieldOffset(80)] internal double Am;
    [FieldOffset(88)] internal double Ab;
    [FieldOffset(96)] internal double W;
    [FieldOffset(104)] internal double hG;
    [FieldOffset(120)] internal F23Dbolt bolt;
}

unsafe partial class Module1
{
    /// <summary>
    /// The bolting of the two tubesheets, indexed as GetTsPtr gives.
    /// </summary>
    internal static readonly F23DtsBolting[] TsBolting = new F23DtsBolting[2];

    /// <summary>
    /// Checks the folded rows of the line-element results: for each rod, row 8 (load cases 0-3) and
    /// row 9 (cases 4-7), the membrane and the membrane plus bending value. Each is written to the
    /// output at column (k * 12 + rod) * 2 + sx of pStress (k 0 for row 8, 1 for row 9; none when
    /// pStress is 0) and, when above its allowable, warns with wStress and blinks that output.
    /// A rod count of zero or below checks nothing.
    /// </summary>
    internal static void FSEStressCheck(F23FSEData* p, int nRods)
    {
        double* data = (double*)p;
        for (int rod = 0; rod < nRods; rod++)
        {
            for (int k = 0; k < 2; k++)
            {
                for (int sx = 0; sx < 2; sx++)
                {
                    int col = (k * 12 + rod) * 2 + sx;
                    double stress = data[192 + col];
                    ushort field = E2kSetEngRealPlus((*p).pStress, (ushort)col, stress);
                    if (CompareReal(stress, RelOps.GT, (*p).Allow[k * 2 + sx]) != 0)
                    {
                        WarnAndBlink((*p).wStress, field, -1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The bolt allowables of a tubesheet for design case dCase: Sa at 20 °C from pBoltS20, and Sb,
    /// which DS_ASME1 takes as 0.9 of the 20 °C yield (pBoltRe20) in the test condition and as the
    /// allowable at the case's temperature (column dCase of pBoltS) otherwise.
    /// </summary>
    internal static void getBoltStress(ushort amTestCond, ushort dCase, ushort pTS)
    {
        fixed (F23DtsBolting* tb = &TsBolting[pTS])
        {
            (*tb).Sb = DS_ASME1(amTestCond, (*tb).pBoltRe20, E2kPtrOffset1((*tb).pBoltS, dCase));
            (*tb).Sa = E2kGetEngRealPos((*tb).pBoltS20);
        }
    }

    /// <summary>
    /// Bolt loads of Appendix 2-5 at the pressure P of design case dCase (column dCase of pPress):
    /// H = pi/4 G^2 P, Hp = 2 b pi G m P, Wm1 = H + Hp, Wm2 = pi b G y, Am = max(Wm1/Sb, Wm2/Sa)
    /// and the seating load W = (Am + Ab) Sa / 2. The edge moments of the extension (UHX-9) act on
    /// the gasket moment arm hG = (C - G) / 2: Wm1 hG at operating and W hG at 20 °C. A bolt area
    /// below Am puts a bolt stress over its allowable: it warns and blinks the bolt stress field.
    /// </summary>
    internal static void calcBoltingAndEdgeBend(ushort dCase, ushort pTS, double* mom_op, double* mom_20)
    {
        fixed (F23DtsBolting* tb = &TsBolting[pTS])
        {
            double P = E2kGetEngRealPlus((*tb).pPress, dCase);
            double pi = atan(1d) * 4d;
            double H = pi / 4 * (*tb).G * (*tb).G * P;
            double Hp = 2 * (*tb).b * pi * (*tb).G * (*tb).m * P;
            (*tb).Wm1 = H + Hp;
            (*tb).Wm2 = pi * (*tb).b * (*tb).G * (*tb).y;
            (*tb).Am = EngMaxReal((*tb).Wm1 / (*tb).Sb, (*tb).Wm2 / (*tb).Sa);
            (*tb).Ab = BoltTotalArea(&(*tb).bolt);
            (*tb).W = ((*tb).Am + (*tb).Ab) * (*tb).Sa / 2;
            // Bolt circle C at +80 of the bolt set.
            (*tb).hG = (*(double*)((nint)(&(*tb).bolt) + 80) - (*tb).G) / 2;
            *mom_op = (*tb).Wm1 * (*tb).hG;
            *mom_20 = (*tb).W * (*tb).hG;
            if (CompareReal((*tb).Am, RelOps.GT, (*tb).Ab) != 0)
            {
                warning_message((*tb).wBoltStress);
                blink_on(*(ushort*)((nint)(&(*tb).bolt) + 66));
            }
        }
    }
}
