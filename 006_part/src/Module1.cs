using System;

internal partial class Module1
{
  static unsafe ushort F23Div1WeldEfficiency(ushort chkXray, ushort xNum, ushort wNum, double* jEff)
  {
    switch (wNum)
      {
      case 0:
        // Only a value of 2 for xNum lowers the factor; with radiography off or any other xNum the
        // joint keeps full efficiency 1.0.
        if (chkXray != 0 && xNum == 2)
          *jEff = 0.85;
        else
          *jEff = 1;
        break;

      case 1:
        // An xNum of 0 counts as no radiography, so the unexamined factor 1.0 applies even when
        // chkXray is set.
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
        // Cases 3 to 6 assign a factor only when xNum is 2; otherwise jEff keeps whatever the
        // caller stored, so it must be set beforehand.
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

    // A factor still at or below zero means no case assigned one, and the function returns 0
    // instead of 32.
    if (CompareReal(*jEff, RelOps.LE, 0.0) == 0) 
      return 0;

    return 32;
  }

  static unsafe void D2InitData(StandardPressureAsme2 *p)
  {
    // Clears the whole 1520-byte block before the one nonzero default, so every field starts at
    // zero except matlPart.
    memset((void*)p, 0, 1520);
    p->matlPart = 1;
  }
  
  static unsafe void IntP_ASME2_Data(ushort amHot, ushort type, StandardPressureAsme2 *p)
  {
    IntP_ASME2_Matl(amHot, p);
    switch (type)
      {
      case 0:    // Cylinder
        Cyl_ASME2(p);
        CylCheck_ASME2(p);
        return;

      case 1:
        Cone_ASME2(p);
        ConeCheck_ASME2(p);
        return;

      case 2:
        // Type 2 is computed exactly like type 1, but the unit is flagged with a warning first.
        WarnAndBlinkOpt(p->unitNum, -1);
        Cone_ASME2(p);
        ConeCheck_ASME2(p);
        return;

      case 3:    // Hemi
        Hemi_ASME2(p);
        HemiCheck_ASME2(p);
        return;

      // Types 4 and 5 go through Elips2Tori_ASME2 first so they can then run the same
      // torispherical path as types 6 and 7.
      case 4:
      case 5: 
        Elips2Tori_ASME2(p);
        Tori_ASME2(p);
        ToriCheck_ASME2(p);
        CalcDishStress_ASME2(p);
        return;

      case 6:
      case 7:
        Tori_ASME2(p);
        ToriCheck_ASME2(p);
        CalcDishStress_ASME2(p);
        return;                              

      default:   // Error
        fatal_error(966, -1);
        return;
      }
  }

  static unsafe void CylCheck_ASME2(StandardPressureAsme2 *p)
  {
    CheckThk_ASME2(p->outThkNeeded, p);
  }

  static unsafe void ConeCheck_ASME2(StandardPressureAsme2 *p)
  {
    ConeMinLen_ASME2(p);
    // The cone is checked against its needed thickness plus the extra requirement, and
    // ConeMinLen_ASME2 must run first.
    CheckThk_ASME2(p->outThkNeeded + p->require, p);
  }

  static unsafe void HemiCheck_ASME2(StandardPressureAsme2 *p)
  {
    CheckThk_ASME2(p->head.thickNeeded + p->thickQB, p);
  }

  static unsafe void D2ExtMinTmaxPCyl2(StandardPressureAsme2 *p)
  {
    D2CheckExtPCyl(p);
    D2AllowCylExtP(p);
  }

  static unsafe void D2CalcAnnex3D4(StandardPressureAsme2 *p)
  {
    fatal_error(966, -1);
  }

  static unsafe double SetP_ASME2_Data(double *E, StandardPressureAsme2 *p)
  {
    // For negative design pressure the stress ratio is forced to 1.0, and the magnitude of the
    // pressure is returned, so callers always get a non-negative value.
    if (CompareReal(p->Pd, RelOps.LT, 0.0) != 0)
      *E = 1.0;
    else
      *E = p->pressTestStressRatio;

    return fabs(p->Pd);
  }

  static unsafe ushort Cone_ASME2_JuncDataAvailable(StandardPressureAsme2 *p)
  {
    // All four values must be nonzero; a zero in any of them means the junction cannot be
    // evaluated yet.
    if (p->cone.cyl.thickNeeded != 0 && p->cone.cyl.thickness != 0 && p->cone.A != 0 && p->cone.Rn != 0)
      return 1;
    else
      return 0;
  }

  static unsafe void D2CompStrSetUp(StandardPressureAsme2 *p)
  {
    // These areas and thicknesses are reset before the allowable-stress steps run, so values from
    // an earlier pass cannot leak in.
    p->A8 = 0.0;
    p->As = 0.0;
    p->T1 = 0.0;
    p->T2 = 0.0;
    p->A1 = 0.0;
    p->A2 = 0.0;
    D2ExtSetMx(p);
    D2SetCompFhe(p);
    AllowCmpS_4_4_12_2_a(p);
    AllowCmpS_4_4_12_2_b(p);
    AllowCmpS_4_4_12_2_c(p);
    AllowCmpS_4_4_12_2_d(p);
    // Each material has 19 slots in egM, so slot matlNum * 19 + k selects field k; for matlNum 2
    // and Fhe this is index 43.
    E2kSetEngRealPlus(p->egM[p->matlNum * 19 + 5], p->am, p->Fhe);
    E2kSetEngRealPlus(p->egM[p->matlNum * 19 + 4], p->am, p->Fha);
    E2kSetEngRealPlus(p->egM[p->matlNum * 19 + 6], p->am, p->Fxa);
    E2kSetEngRealPlus(p->egM[p->matlNum * 19], p->am, p->Fba);
    E2kSetEngRealPlus(p->egM[p->matlNum * 19 + 18], p->am, p->Fva);
  }

  static unsafe ushort D2LowAlloySteel(matl_data *m)
  {
    ushort ms = m->matlStrId;
    if ((ms >= 1) && (ms <= 5) || ms == 11)
      return 1;
    else
      return 0;
  }

  static unsafe ushort D2HighAlloySteel(matl_data *m)
  {
    switch (m->matlStrId)
      {
      case 6: 
      case 7: 
      case 9:
        return 1;
          
      default:
        return 0;
      }
  }

  static unsafe ushort D2QuechTempSteel(matl_data *m)
  {
    return (ushort)((m->matlStrId == 3) ? 1 : 0);
  }

  static double dead_test_rat(ushort test, double stress, double yield)
  {
    double dead_test_rat = 1.0;
    if (test != 0)
    {
      // The yield is cut to 90 percent; the ratio rises above 1 only when the stress is below
      // that. For example, yield 300 and stress 200 give 270 / 200 = 1.35.
      yield *= 0.9;
      if (CompareReal(stress, RelOps.LT, yield) != 0)
        dead_test_rat = yield / stress;
    }
    return (dead_test_rat);
  }

  static unsafe uint SetGasketMethodByte(fDBdef *tDb)
  {
    uint gMethodByte = 0;
    uint gBits = DbGetFieldValL(11, tDb);
    // Bit 0 is set only when field 11 holds exactly menu bit 0 or 1, not some combination of bits.
    if (gBits == GasketBit(0) || gBits == GasketBit(1))
      gMethodByte = 1;
    if (DbGetFieldValS(15, tDb) != 0)
      gMethodByte |= 2;
    if (DbGetFieldValS(16, tDb) != 0)
      gMethodByte |= 4;
    return (gMethodByte);
  }

  static unsafe uint SetGasketScreenByte(fDBdef *tDb)
  {
    uint gSubByte;
    uint gBits = DbGetFieldValL(13, tDb);
    if (gBits != GasketBit(0) && gBits != GasketBit(1) && gBits != GasketBit(2))
      gSubByte = GasketBit(0);
    else
      gSubByte = GasketBit(1);
    // Multiplying by 4 moves the choice up two bits, so bits 0 and 1 are free for the py flag; for
    // example bit 1 with py nonzero gives 8 | 2 = 10.
    gSubByte *= 4;
    if (tDb->py == 0)
      gSubByte |= GasketBit(0);
    else
      gSubByte |= GasketBit(1);
    return (gSubByte);
  }

  static uint GasketBit(ushort menuItem)
  {
    return (uint)(1 << menuItem);
  }

  static unsafe void GasketModEngDataEN1591(GasketReadDataEN1591 * g)
  {
    // Working from the last group down, each zero cell takes the first nonzero value after it, so
    // a value fills every gap below it in one pass.
    ushort rGR = g->Grprs;
    if (rGR > 1)
      for (ushort i = (ushort)(rGR - 1); i > 0; i--)
        for (ushort j = 0; j < g->Lin; j++)
        {
          // Ring_W rows are 12 wide; this step fills along index i within row j.
          int RingArrayPtr = j * 12 + i;
          if (CompareReal(g->Ring_W[RingArrayPtr], RelOps.GT, 0.0) != 0 && CompareReal(g->Ring_W[RingArrayPtr - 1], RelOps.EQ, 0.0) != 0)
            g->Ring_W[RingArrayPtr - 1] = g->Ring_W[RingArrayPtr];
          
          for (ushort z = 0; z < g->Lout; z++)
            {
            // Overall_TotalH is laid out as [i][j][z] with strides 32 and 8, so minus 32 steps one
            // group back.
            RingArrayPtr = (i * 4 + j) * 8 + z;
            if (CompareReal(g->Overall_TotalH[RingArrayPtr], RelOps.GT, 0.0) != 0 && CompareReal(g->Overall_TotalH[RingArrayPtr - 32], RelOps.EQ, 0.0) != 0)
              g->Overall_TotalH[RingArrayPtr - 32] = g->Overall_TotalH[RingArrayPtr];
            }
          }

    ushort rGT = g->Lin;
    if (rGT > 1)
      {
      for (ushort k = (ushort)(rGT - 1); k > 0; k--)
        for (ushort j = 0; j < g->Grprs; j++)
          {
          int RingArrayPtr = k * 12 + j;
          if (CompareReal(g->Ring_W[RingArrayPtr], RelOps.GT, 0.0) != 0 && CompareReal(g->Ring_W[RingArrayPtr - 12], RelOps.EQ, 0.0) != 0)
            g->Ring_W[RingArrayPtr - 12] = g->Ring_W[RingArrayPtr];
            
          for (ushort z = 0; z < g->Lout; z++)
            {
            RingArrayPtr = (j * 4 + k) * 8 + z;
            // Minus 8 steps one row back at the same group and column.
            if (CompareReal(g->Overall_TotalH[RingArrayPtr], RelOps.GT, 0.0) != 0 && CompareReal(g->Overall_TotalH[RingArrayPtr - 8], RelOps.EQ, 0.0) != 0)
              g->Overall_TotalH[RingArrayPtr - 8] = g->Overall_TotalH[RingArrayPtr];
            }           
          }
      }

    ushort rL = g->Hwlen;   // EN1591
    if (rL > 1)
      for (ushort p = (ushort)(rL - 1); p > 0; p--)
        {
        ushort z = p;
        if (CompareReal(g->Hw[z], RelOps.GT, 0.0) != 0 && CompareReal(g->Hw[z - 1], RelOps.EQ, 0.0) != 0)
              g->Hw[z - 1] = g->Hw[z];
        if (CompareReal(g->Hw_F[z], RelOps.GT, 0.0) != 0 && CompareReal(g->Hw_F[z - 1], RelOps.EQ, 0.0) != 0)
              g->Hw_F[z - 1] = g->Hw_F[z];
        if (CompareReal(g->Hwmac_Tube[z], RelOps.GT, 0.0) != 0 && CompareReal(g->Hwmac_Tube[z - 1], RelOps.EQ, 0.0) != 0)
              g->Hwmac_Tube[z - 1] = g->Hwmac_Tube[z];
        if (CompareReal(g->Hw_welding[z], RelOps.GT, 0.0) != 0 && CompareReal(g->Hw_welding[z - 1], RelOps.EQ, 0.0) != 0)
              g->Hw_welding[z - 1] = g->Hw_welding[z];
        }
    ushort rC = g->Ctrline;      // EN1591
    if (rC > 1)
      for (ushort c = (ushort)(rC - 1); c > 0; c--)
        for (ushort z = 0; z < g->Ctrcol; z++)
          {
          if (CompareReal(g->Overall_W[c * 5 + z], RelOps.GT, 0.0) != 0 && CompareReal(g->Overall_W[(c - 1) * 5 + z], RelOps.EQ, 0.0) != 0)
            g->Overall_W[(c - 1) * 5 + z] = g->Overall_W[c * 5 + z];
          }
    ushort LC = g->Ctrcol;      // EN1591
    if (LC > 1)
      for (ushort l = (ushort)(LC - 1); l > 0; l--)
        for (ushort z = 0; z < g->Ctrline; z++)
          {
            // Unlike the other fill steps this one also copies negative values, since it tests for
            // nonzero and not for greater than zero.
            if (CompareReal(g->Overall_W[z * 5 + l], RelOps.NE, 0.0) != 0 && CompareReal(g->Overall_W[z * 5 + l - 1], RelOps.EQ, 0.0) != 0)
              g->Overall_W[z * 5 + l - 1] = g->Overall_W[z * 5 + l];
          }
  }

  static unsafe ushort GetMenuSval(ushort pMnu, ushort pGsk, CommonEngData *mDat)
  {
    ushort mNum = mDat->gStringPtToMenuTable[pGsk * 30 + pMnu];
    // Entries of 600 or above carry no menu string; a few fixed positions get default 0 or 1, and
    // every other position returns 600.
    if (mNum >= 600)
      {
      switch (pMnu - 2)
        {
        case 0:
          return 1;

        case 2:
          return 0;

        case 3:
          return 0;

        case 4:
          return 1;

        case 5:
          return 1;
        }

      return 600;
      }

    return mDat->gsMnuStrPtrs[mNum];
  }

  static unsafe ushort GuideRingDisplay(F23Dgasket *aGsk, GasketReadData *gDat)
  {
    ushort displayGR = 1;
    switch (aGsk->matlId)
      {
      case 0:
      case 1:
      case 2:
      case 3:
      case 4:
      case 5:
        // For materials 0 to 5 a guide ring is forced only when bit 4 of sBits is clear; materials
        // 6 to 9 always get one. Other materials are not displayed and are not changed.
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

  static double B_prop_0(double Pitch)
  {
    // Height of an equilateral triangle with side Pitch; for a pitch of 2 this gives about 1.732.
    return (Math.Sqrt(3) * Pitch * 0.5);
  }

  static double B_prop_1(double Dia, double Pitch)
  {
    return (Dia - B_prop_0(Pitch) * 1.5);
  }

  static double B_prop_2(double Dia, double Pitch)
  {
    return (Dia - Pitch * 1.22687);
  }

  static double B_prop_3(double Dia, double Pitch)
  {
    double a =  B_prop_0(Pitch);

    return (Dia - a * 1.25 - a / 6);
  }

  static double B_prop_4(double Dia, double Pitch)
  {
    double a = B_prop_0(Pitch);

    // Average of the B_prop_3 value and Dia minus 0.75 times the height.
    return ((Dia - a * 1.25 - a / 6 + (Dia - a * 0.75)) * 0.5);
  }

  static unsafe double BoltTotalArea(F23Dbolt *bolt)
  {
    return (bolt->rootArea * bolt->inQty);
  }

  static unsafe double GetExtraBoltPreLoadInput(ushort wBoltLoad, double mBoltLoad, F23Dbolt *mBolt)
  {
    double gfMinusBoltLoad = 0.0;

    if (mBolt->gasUsage == 2)
      {
      double sfBoltLoad = mBolt->stress * mBolt->rootArea;
      // The preload comes from stress times root area and counts only the part above the required
      // load; if it is not above that load the result is 0 and the stress field is flagged.
      if (CompareReal(sfBoltLoad, RelOps.GT, mBoltLoad) != 0)
        gfMinusBoltLoad = sfBoltLoad - mBoltLoad;
      else
        {
        warning_message(wBoltLoad);
        blink_on(mBolt->stressId);
        }
      }
      
    return (gfMinusBoltLoad);
  }

  static void ChkExtraBoltStress2(ushort stressLim, ushort yieldLim, ushort pEngReal, double rVal)
  {
    if (pEngReal != 0)
    {
    if ((stressLim == 2) || (yieldLim == 2))
      blink_on(pEngReal);
    E2kSetEngReal(pEngReal, rVal);
    }
  }

  static double CornerArea(ushort amStd, double Rad, double LimX, double LimY)
  {
    double _CornerArea;
    if (amStd == 0)
      {
      _CornerArea = Corner_area(Rad, Rad, Rad);
      // A negative LimY cuts off part of the full corner.
      if (CompareReal(LimY, RelOps.LT, 0.0) != 0)
        _CornerArea -= Corner_area(Rad, -LimY, Rad);
      }
    else
      _CornerArea = Corner_area(Rad, LimY, LimX);

    return (_CornerArea);
  }

  static unsafe double Auc_1(ushort Qty, double *Y, double *X)        // Auxiliary for calculation of area under curve
  {
    ushort i;
    double _Auc = 0.0;

    *Y = EngMaxReal(*Y, 0.0);
    *X = EngMaxReal(*X, 0.0);

    i = 1;
    // Segments start at index 1 because index 0 holds the limits, so Qty below 2 gives area 0.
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
    // A segment counts only when the limit X is above its start and the next X rises; if the limit
    // lies inside the segment, Auc_3 first trims that segment in place, which changes the arrays.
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
      double t;
      t = Y[r];
      Rat = (Y[r + 1] - t) / (X[r + 1] - X[r]);
      // Linear interpolation of Y at the limit X, then the segment end is moved to that limit.
      Y[r + 1] = Y[r] - X[r] * Rat + *X * Rat;
      }
    X[r + 1] = *X;
  }

  static unsafe double Auc_4(ushort Ptr, double *Y, double *X)       // Auxiliary for calculation of area under curve
  {
    double temp;
    double Auc_4;
    int r = Ptr;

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
      // X where the segment meets the Y limit; the area is split there into a clipped part and a
      // sloped part.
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
    // Trapezoid area; it is negative when X2 is below X1.
    return ((Y1 + Y2) * 0.5 * (X2 - X1));
  }

  static unsafe ushort FindGaskNum(ushort pGskMnu, GasketMenuData *mnuGask)
  {
    ushort i = 0;
    // Only three entries are searched; when there is no match the result is 3.
    while (mnuGask[i].MenuPtr != pGskMnu)
    {
      i++;
      if (i >= 3)
        break;
    }

    return i;
  }

  static unsafe ushort EngPageGetInpColMax(ushort pIndx, EngPageData *ePg)
  {
    ushort rtnV = 0;
    
    if (pIndx < ePg->InPageMax)
      {
      ushort t = ePg->InPage[pIndx];
      rtnV = ePg->InColMax[t];
      }

    return rtnV;
  }

  static unsafe ushort EngPageGetOutColMax(ushort pIndx, EngPageData *ePg)
  {
    ushort rtnV = 0;
    
    if (pIndx < ePg->OutPageMax)
      {
      ushort t = ePg->OutPage[pIndx];
      // Output pages share the InColMax and InColQty tables with input pages.
      rtnV = ePg->InColMax[t];
      }
      
    return rtnV;
  }

  static unsafe ushort EngPageGetInpColQty(ushort pIndx, EngPageData *ePg)
  {
    ushort minV, maxV, pA;
    ushort rtnV = 0;
    
    if (pIndx < ePg->InPageMax)
      {
      pA = ePg->InPage[pIndx];
      maxV = ePg->InColMax[pA];
      minV = ePg->InColQty[pA];
      // The stored count is capped at the page maximum.
      rtnV = (minV < maxV) ? minV : maxV;
      }

    return rtnV;
  }
  
  static unsafe ushort EngPageGetOutColQty(ushort pIndx, EngPageData *ePg)
  {
    ushort minV, maxV, pA;
    ushort rtnV = 0;
    
    if (pIndx < ePg->OutPageMax)
      {
      pA = ePg->OutPage[pIndx];
      maxV = ePg->InColMax[pA];
      minV = ePg->InColQty[pA];
      rtnV = (minV < maxV) ? minV : maxV;
      }

    return rtnV;
  }
  
  static unsafe ushort EngPageSetOutColQty(ushort colQty, ushort pIndx, EngPageData *ePg)
  {
    // A zero count is ignored and the function returns 0.
    if ((colQty != 0) && (pIndx < ePg->OutPageMax))
      {
      EngPageSetOutCol(ePg->OutPage[pIndx], colQty, ePg);
      return 1;
      }

    return 0;
  }

  static unsafe void EngPageSetOutCol(ushort pg, ushort colQty, EngPageData *ePg)
  {
    ushort maxV = ePg->InColMax[pg];
    if (colQty < maxV)
      ePg->InColQty[pg] = colQty;
    else
      ePg->InColQty[pg] = maxV;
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
      // Bit 8 takes priority over bit 2; a page with neither bit keeps its count.
      if ((pType & 8) != 0)
        EngPageSetOutCol(pg, bOutQty, ePg);
      else if ((pType & 2) != 0)
        EngPageSetOutCol(pg, vOutQty, ePg);
      pgQ++; 
      }
    while (pgQ < ePg->OutPageMax);       
  }

  static ushort AmValidCode(ushort mCode)
  {
    switch (mCode)
      {
      case 0:
      case 1:
      case 2:
      case 5:
        return 1;

      default:
        return 0;
      }
  }

  static ushort GetStatus(ushort mStatus, ushort vmask)
  {
    // Returns 1 only when every bit of vmask is set; an empty mask always returns 1.
    ushort rtnV = (ushort)(((mStatus & vmask) == vmask) ? 1 : 0);
    return rtnV;
  }
  
}
