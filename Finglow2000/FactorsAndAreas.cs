/*
 * Static helpers on Module1 for weld joint efficiency lookup, record initialisation, a test-load
 * ratio, gasket guide-ring flags, a thread-size derivation, corner areas, a capped
 * area-under-curve routine and per-page output column settings. The area routine runs Auc_1, which
 * calls Auc_2 per segment; Auc_2 calls Auc_3 to clip a segment and Auc_4 to integrate it, and
 * Auc_4 sums trapezoids from Auc_5. The engine-page helpers map output page slots through OutPage
 * to input page indices.
 */
using System;

internal partial class Module1
{
  /// <summary>
  /// Returns 0 when the chosen efficiency is positive and 32 otherwise. For wNum 3 to 6 with xNum
  /// other than 2, and for wNum above 6, *jEff keeps the caller's value, so a caller's 0 gives 32.
  /// </summary>
  static unsafe ushort F23Div1WeldEfficiency(ushort chkXray, ushort xNum, ushort wNum, double* jEff)
  {
    switch (wNum)
      {
      case 0:
        if (chkXray != 0 && xNum == 2)
          *jEff = 0.85;
        else
          *jEff = 1;
        break;

      case 1:
        if (chkXray != 0 && xNum != 0) 
          if (xNum == 2) 
            *jEff = 0.7;
          else 
            *jEff = 0.85;
        else 
          *jEff = 1.0;
        break;
          
      case 2:
        if (chkXray != 0 && xNum != 0) 
          if (xNum == 2) 
            *jEff = 0.65;
          else 
            *jEff = 0.8;
        else 
          *jEff = 0.9;
        break;

      case 3:
        if (xNum == 2) 
          *jEff = 0.6;
        break;

      case 4:
        if (xNum == 2) 
          *jEff = 0.55;
        break;

      case 5:
        if (xNum == 2) 
          *jEff = 0.5;
        break;

      case 6:
        if (xNum == 2) 
          *jEff = 0.45;
        break;
      }

    if (CompareReal(*jEff, RelOps.LE, 0.0) == 0) 
      return 0;

    return 32;
  }

  static unsafe void D2InitData(StandardPressureAsme2 *p)
  {
    // Clears 1520 bytes before setting matlPart, so every other field starts at zero.
    memset(p, 0, 1520);
    p->matlPart = 1;
  }

  static double dead_test_rat(ushort test, double stress, double yield)
  {
    double dead_test_rat = 1.0;
    if (test != 0)
    {
      // With test set, a stress under 90% of yield gives a ratio above 1; yield 100 and stress 60
      // give 90/60 = 1.5, and any other case gives 1.
      yield *= 0.9;
      if (CompareReal(stress, RelOps.LT, yield) != 0)
        dead_test_rat = yield / stress;
    }
    return (dead_test_rat);
  }

  static unsafe ushort GuideRingDisplay(F23Dgasket *aGsk, GasketReadData *gDat)
  {
    ushort displayGR = 1;
    // Materials 0 to 5 set guideRing only when bit 4 of sBits is clear, and 6 to 9 always set it.
    // No branch clears guideRing; unlisted materials return 0 and leave it unchanged.
    switch (aGsk->matlId)
      {
      case 0:
      case 1:
      case 2:
      case 3:
      case 4:
      case 5:
        if ((gDat->sBits & 4) == 0)
          aGsk->guideRing = 1;
        break;

      case 6:
      case 7:
      case 8:
      case 9:
        aGsk->guideRing = 1;
        break;

      default:   
        displayGR = 0;
        break;
      }

    return (displayGR);
  }

  static double B_prop_3(double Dia, double Pitch)
  {
    double a =  B_prop_0(Pitch);

    // Subtracts a times 1.25 + 1/6, which is 17/12 of a.
    return (Dia - a * 1.25 - a / 6);
  }

  static double CornerArea(ushort amStd, double Rad, double LimX, double LimY)
  {
    double _CornerArea;
    if (amStd == 0)
      {
      _CornerArea = Corner_area(Rad, Rad, Rad);
      // A negative LimY removes a second corner piece measured at -LimY.
      if (CompareReal(LimY, RelOps.LT, 0.0) != 0)
        _CornerArea -= Corner_area(Rad, -LimY, Rad);
      }
    else
      _CornerArea = Corner_area(Rad, LimY, LimX);

    return (_CornerArea);
  }

  /// <summary>
  /// Index 0 of Y and X holds the caps, clamped to zero or more; points run from index 1 to Qty, so
  /// both arrays need Qty + 1 entries and may be rewritten.
  /// </summary>
  static unsafe double Auc_1(ushort Qty, double *Y, double *X)        // Auxiliary for calculation of area under curve
  {
    ushort i;
    double _Auc = 0.0;

    *Y = EngMaxReal(*Y, 0.0);
    *X = EngMaxReal(*X, 0.0);

    i = 1;
    if (i < Qty)
      do
        {
        _Auc = Auc_2(i, Y, X) + _Auc;
        i++;
        }
      while ((i < Qty));

    return (_Auc);
  }

  static unsafe double Auc_2(ushort Ptr, double *Y, double *X)       // Auxiliary for calculation of area under curve
  {
    double *r;
    double Auc_2 = 0.0;

    r = X + Ptr;
    // Only rising segments that start before the X cap count; a segment that passes the cap is
    // clipped first.
    if (CompareReal(*X, RelOps.GT, *r) != 0 && CompareReal(r[1], RelOps.GT, *r) != 0)
    {
    if (CompareReal(*X, RelOps.LT, r[1]) != 0)
      Auc_3(Ptr, Y, X);
    Auc_2 = Auc_4(Ptr, Y, X);
    }

    return (Auc_2);
  }

  static unsafe void Auc_3(ushort Ptr, double *Y, double *X)         // Auxiliary for calculation of area under curve
  {
    double Rat;

    int r = Ptr;

    if (CompareReal(Y[r], RelOps.NE, Y[r + 1]) != 0)
      {
      Rat = (Y[r + 1] - Y[r]) / (X[r + 1] - X[r]);
      // Moves the end point back to the X cap, re-deriving its Y on the same line.
      Y[r + 1] = Y[r] - X[r] * Rat + *X * Rat;
      }
    X[r + 1] = *X;
  }

  static unsafe double Auc_4(ushort Ptr, double *Y, double *X)       // Auxiliary for calculation of area under curve
  {
    double temp;
    double Auc_4;
    int r = Ptr;

    // Heights are limited to the cap *Y: a segment wholly above it is a rectangle, one wholly
    // below a plain trapezoid.
    if (CompareReal(*Y, RelOps.LE, Y[r]) != 0 && CompareReal(*Y, RelOps.LE, Y[r + 1]) != 0)
      Auc_4 = Auc_5(*Y, X[r], *Y, X[r + 1]);
    else if (CompareReal(*Y, RelOps.GE, Y[r]) != 0 && CompareReal(*Y, RelOps.GE, Y[r + 1]) != 0)
      Auc_4 = Auc_5(Y[r], X[r], Y[r + 1], X[r + 1]);
    else
      {
      temp = Y[r + 1];
      double YPtr = Y[r];
      double XPtr = X[r];
      double Rat = (temp - YPtr) / (X[r + 1] - XPtr);
      // yi is the x where the segment meets the cap; with cap 2 and points (0,0),(2,4), yi is 1,
      // giving area 1 + 2 = 3.
      double yi = (*Y - (YPtr - XPtr * Rat)) / Rat;
      if (CompareReal(temp, RelOps.LT, YPtr) != 0)
        {
        temp = *Y;
        Auc_4 = Auc_5(temp, X[r], temp, yi);
        Auc_4 = Auc_5(*Y, yi, Y[r + 1], X[r + 1]) + Auc_4;
        }
      else
        {
        Auc_4 = Auc_5(Y[r], X[r], *Y, yi);
        temp = *Y;
        Auc_4 = Auc_5(temp, yi, temp, X[r + 1]) + Auc_4;
        }
      }

    return (Auc_4);
  }

  static double Auc_5(double Y1, double X1, double Y2, double X2)         // Auxiliar calculation of area under curve
  {
    // Trapezoid rule: Y 1 and 3 over X 0 to 2 give 4.
    return ((Y1 + Y2) * 0.5 * (X2 - X1));
  }

  static unsafe ushort EngPageGetOutColMax(ushort pIndx, EngPageData *ePg)
  {
    ushort rtnV = 0;
    
    // Out-of-range indices give 0 rather than reading past OutPage.
    if (pIndx < ePg->OutPageMax)
      {
      ushort pg = ePg->OutPage[pIndx];
      rtnV = ePg->InColMax[pg];
      }
      
    return rtnV;
  }
  
  static unsafe void EngPageSetVariOutput(ushort vOutQty, ushort bOutQty, EngPageData *ePg)
  {
    ushort pgQ = 0;
    ushort pg;
    ushort pType;

    if (pgQ < ePg->OutPageMax)
      do
      {
      pg = ePg->OutPage[pgQ];
      pType = ePg->InPageType[pg];
      // Bit 8 takes precedence over bit 2; pages with neither bit keep their column count.
      if ((pType & 8) != 0)
        EngPageSetOutCol(pg, bOutQty, ePg);
      else if ((pType & 2) != 0)
        EngPageSetOutCol(pg, vOutQty, ePg);
      pgQ++; 
      }
    while (pgQ < ePg->OutPageMax);       
  }
  
}
