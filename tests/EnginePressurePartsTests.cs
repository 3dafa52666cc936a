using System;
using Xunit;

namespace Finglow.Tests
{
    /// <summary>
    /// Pressure parts: ASME VIII Div 2 Parts 4.3 and 4.4, EN 13445-3 clause 7, the Div 2 joint
    /// efficiency and the Div 1 set-up, each on a component worked by hand from the clause.
    /// </summary>
    public unsafe class EnginePressurePartsTests
    {
        private static void Reset()
        {
            Array.Clear(Module1.engReal);
            Module1.warnings[0].Clear();
            Module1.blinks.Clear();
        }

        private static int Fatal(Action a) => Assert.Throws<EngFatalError>(a).Msg;

        private static byte* Heap(uint size) => (byte*)Module1.HeapAlloc(null, 8, size);

        private static int Addr(void* p) => (int)(nint)p;

        /// <summary>
        /// A Div 2 record at pressure P, E = 1, with its messages and output handles, and a material of
        /// S = 138 hot (100 cold), Sy = 250 hot, Ey = 200000 hot.
        /// </summary>
        private static StandardPressureAsme2* Div2(double P)
        {
            var p = (StandardPressureAsme2*)Heap(1520);
            Module1.SetIpData2(p);
            p->Pd = P;
            p->E = 1.0;
            p->thinMsg = 700; p->limitMsg = 701; p->coneLenMsg = 702; p->extMsg = 703;
            p->tReqId = 10; p->mawpId = 11; p->pId = 12; p->coneLenId = 13; p->stressId = 14;
            p->tExtId = 15; p->paExtId = 16;
            Matl(p, 192) = 100; Matl(p, 200) = 138; Matl(p, 176) = 250; Matl(p, 216) = 200000;
            *(ushort*)((byte*)&p->matl + 252) = 40;    // handle of the hot allowable
            return p;
        }

        /// <summary>
        /// Material values: allowable cold +192, hot +200; yield hot +176; modulus cold +208, hot +216.
        /// </summary>
        private static ref double Matl(StandardPressureAsme2* p, int off) => ref *(double*)((byte*)&p->matl + off);

        private static F23DGeometryShell* Shell(double Di, double T)
        {
            var s = (F23DGeometryShell*)Heap(144);
            s->Di = Di; s->T = T; s->Do = Di + 2 * T; s->TId = 30;
            return s;
        }

        private static F23DGeometryHead* Head(ushort type, double crown, double knuckle, double T)
        {
            var h = (F23DGeometryHead*)Heap(188);
            h->type = type; h->crown = crown; h->knuckle = knuckle; h->ratioId = 31;
            h->shell.Di = 1000; h->shell.T = T; h->shell.TId = 30;
            return h;
        }

        // Job 1: a Div 2 cylinder, Di 1000, P 2, S 138, E 1: t = D/2 (exp(P/(S E)) - 1).
        [Fact]
        public void Div2CylinderThicknessAndAllowablePressure()
        {
            Reset();
            var p = Div2(2.0);
            p->cylAddr = Addr(Shell(1000, 8));
            Module1.IntP_ASME2_Data(1, 0, p);
            double t = 500 * (Math.Exp(2.0 / 138) - 1);   // 7.3
            Assert.Equal(t, Module1.engReal[10], 9);
            Assert.Equal(138 * Math.Log(1 + 16.0 / 1000), Module1.engReal[11], 9);
            Assert.Empty(Module1.warnings[0]);

            // 2 mm of corrosion: D 1004, t 6, thinner than 7.3 + 2.
            p->corr = 2;
            Module1.IntP_ASME2_Data(1, 0, p);
            Assert.Equal(502 * (Math.Exp(2.0 / 138) - 1), p->tReq, 9);
            Assert.Equal(new ushort[] { 700 }, Module1.warnings[0]);
            Assert.Contains((ushort)30, Module1.blinks);
        }

        [Fact]
        public void Div2ConeSphereAndTheirLimits()
        {
            Reset();
            var p = Div2(2.0);
            var cone = (F23DGeometryCone*)Heap(964);
            cone->alpha = 30; cone->DiSmall = 500;
            cone->body.Di = 1000; cone->body.T = 10;
            p->coneAddr = Addr(cone);
            Module1.IntP_ASME2_Data(1, 1, p);
            double ca = Math.Cos(Math.PI / 6);
            Assert.Equal(1000 / (2 * ca) * (Math.Exp(2.0 / 138) - 1), p->tReq, 9);
            Assert.Equal(138 * Math.Log(1 + 20 * ca / 1000), p->mawp, 9);
            // Slant 500 against sqrt(500/cos a 10) + sqrt(250/cos a 10) = 129.7.
            Assert.Equal(Math.Sqrt(5000 / ca) + Math.Sqrt(2500 / ca), Module1.engReal[13], 9);
            Assert.Empty(Module1.warnings[0]);

            // Slant 50 is too short; 65 degrees is past the rules.
            cone->DiSmall = 950;
            Module1.IntP_ASME2_Data(1, 1, p);
            Assert.Equal(new ushort[] { 702 }, Module1.warnings[0]);
            cone->alpha = 65;
            Module1.IntP_ASME2_Data(1, 1, p);
            Assert.Contains((ushort)701, Module1.warnings[0]);
            cone->alpha = 90;
            Assert.Equal(27, Fatal(() => Module1.IntP_ASME2_Data(1, 1, p)));

            var hd = Head(3, 0, 0, 4);
            p->headAddr = Addr(hd);
            Module1.IntP_ASME2_Data(1, 3, p);
            Assert.Equal(500 * (Math.Exp(1.0 / 138) - 1), p->tReq, 9);
            Assert.Equal(2 * 138 * Math.Log(1.008), p->mawp, 9);
        }

        [Fact]
        public void Div2TorisphericalHeadTakesTheKnuckleWhereItGoverns()
        {
            // D 1000, L 1000, r 60, t 10: phi 1.667 past beta 1.084, so Rth = 500; C1 0.4726, C2 1.25;
            // Peth 79.60, Py 1.263, G 63.0, Pck 2.555, Pak 1.7035 below the crown's 2.746.
            Reset();
            var p = Div2(1.5);
            var hd = Head(6, 1000, 60, 10);
            p->headAddr = Addr(hd);
            Module1.IntP_ASME2_Data(1, 6, p);
            Assert.Equal(1.70352, p->mawp, 5);
            Assert.Equal(1.5 * 100.5 / 2, Module1.engReal[14], 9);
            Assert.Empty(Module1.warnings[0]);
            // The required thickness is the one whose allowable pressure is P.
            double tReq = p->tReq;
            Assert.InRange(tReq, 8.0, 10.0);
            hd->shell.T = tReq;
            Module1.IntP_ASME2_Data(1, 6, p);
            Assert.Equal(1.5, p->mawp, 6);

            // 2:1 ellipsoid: r = 170, L = 900; the crown governs, 2 S E/(L/t + 0.5).
            var el = Head(4, 2.0, 0, 10);
            p->headAddr = Addr(el);
            Module1.IntP_ASME2_Data(1, 4, p);
            Assert.Equal(900.0, p->Leq, 9);
            Assert.Equal(170.0, p->req, 9);
            Assert.Equal(2 * 138 / 90.5, p->mawp, 9);
            Assert.Equal(900 / (2 * 138 / 1.5 - 0.5), p->tReq, 6);
            Assert.Empty(Module1.warnings[0]);
            el->crown = 2.5;
            Module1.IntP_ASME2_Data(1, 5, p);
            Assert.Equal(new ushort[] { 701 }, Module1.warnings[0]);
            Assert.Contains((ushort)31, Module1.blinks);
        }

        [Fact]
        public void Div2MissingInputsAndUnknownTypes()
        {
            Reset();
            var p = Div2(2.0);
            p->cylAddr = Addr(Shell(1000, 8));
            Assert.Equal(966, Fatal(() => Module1.IntP_ASME2_Data(1, 8, p)));
            Assert.Equal(966, Fatal(() => Module1.IntP_ASME2_Data(1, 3, p)));   // no head linked
            Matl(p, 200) = 0;
            Assert.Equal(27, Fatal(() => Module1.IntP_ASME2_Data(1, 0, p)));
            Assert.Contains((ushort)40, Module1.blinks);
            Module1.IntP_ASME2_Data(0, 0, p);   // cold: S = 100
            Assert.Equal(100, p->S);
            p->headAddr = Addr(Head(6, 1000, 60, 10));
            Matl(p, 200) = 138;
            Matl(p, 216) = 0;
            *(ushort*)((byte*)&p->matl + 256) = 41;    // handle of the hot modulus
            Assert.Equal(27, Fatal(() => Module1.IntP_ASME2_Data(1, 6, p)));
            Assert.Contains((ushort)41, Module1.blinks);
            Matl(p, 176) = 0;
            Assert.Equal(27, Fatal(() => Module1.IntP_ASME2_Data(1, 6, p)));
        }

        // Job 2: Do 1016, t 8, L 3000, Sy 250, Ey 200000: Mx = 3000/sqrt(508 8) = 47.06, between
        // 13 and 2 (Do/t)^0.94 = 190, so Ch = 1.12 Mx^-1.058 = 0.01904, Fhe = 47.96, elastic
        // (Fhe/Sy 0.19), FS 2, Fha 23.98, Pa = 2 Fha t/Do = 0.3777.
        [Fact]
        public void Div2ExternalPressureAndCompressiveStresses()
        {
            Reset();
            var p = Div2(-0.5);
            var cyl = Shell(1000, 8);
            cyl->Length = 3000;
            p->cylAddr = Addr(cyl);
            Module1.IntP_ASME2_Matl(1, p);
            Module1.D2ExtMinTmaxPCyl2(p);
            double Mx = 3000 / Math.Sqrt(508 * 8.0);
            double fhe = 1.6 * 1.12 * Math.Pow(Mx, -1.058) * 200000 * 8 / 1016;
            Assert.Equal(2 * fhe / 2 * 8 / 1016, Module1.engReal[16], 9);
            Assert.InRange(Module1.engReal[15], 8.0, 12.0);
            Assert.Equal(new ushort[] { 703 }, Module1.warnings[0]);

            p->matlNum = 1;
            ushort* h = (ushort*)((byte*)p + 752 + 38);
            h[0] = 50; h[4] = 51; h[5] = 52; h[6] = 53; h[18] = 54;
            Module1.D2CompStrSetUp(p);
            Assert.Equal(Mx, p->Mx, 9);
            Assert.Equal(fhe, Module1.engReal[52], 9);
            Assert.Equal(fhe / 2, Module1.engReal[51], 9);
            // (b) Do/t 127 up to 135: yield Sy; Fxe = 409/(389 + 127) Ey t/Do is far above; FS 1.667.
            Assert.Equal(250 / 1.667, Module1.engReal[53], 9);
            // (c) Do/t from 100 to 135: 466 Sy/(331 + 127) over FS 1.667.
            Assert.Equal(466 * 250 / 458.0 / 1.667, Module1.engReal[50], 9);
            // (d) Cv = 1.492/sqrt(Mx), Fve = 0.8 Cv Ey t/Do = 274.0 past 1.7 Fvy: nv = 0.6 Fvy/Fve.
            Assert.Equal(0.6 * 0.577 * 250 / 2, Module1.engReal[54], 9);

            // SA-516 70 at 250 °C: Sy 215.6, Ey 188723 hot (202706 cold): Fhe 45.26, Pa 0.3564 < 0.37.
            Reset();
            p->Pd = -0.37; Matl(p, 176) = 215.6; Matl(p, 208) = 202706; Matl(p, 216) = 188723;
            Module1.IntP_ASME2_Matl(1, p);
            Module1.D2ExtMinTmaxPCyl2(p);
            Assert.Equal(0.3564, Module1.engReal[16], 4);
            Assert.Equal(new ushort[] { 703 }, Module1.warnings[0]);
        }

        [Fact]
        public void Div2BucklingCoefficientByItsRange()
        {
            var p = Div2(-0.1);
            var cyl = Shell(1000, 8);
            p->cylAddr = Addr(cyl);
            Module1.IntP_ASME2_Matl(1, p);
            double Fhe(double L)
            {
                cyl->Length = L;
                Module1.D2CompStrSetUp(p);
                return p->Fhe / (1.6 * 200000 * 8 / 1016);
            }
            double Mx(double L) => L / Math.Sqrt(508 * 8.0);
            Assert.Equal(1.0, Fhe(50), 9);
            Assert.Equal(0.92 / (Mx(500) - 0.579), Fhe(500), 9);
            Assert.Equal(1.12 * Math.Pow(Mx(3000), -1.058), Fhe(3000), 9);
            Assert.Equal(0.55 * 8 / 1016, Fhe(20000), 9);
            // Short: Fhe/Sy past 2.439 gives Fic = Sy and FS 1.667.
            Fhe(50);
            Assert.Equal(250 / 1.667, p->Fha, 9);
            // (c) below Do/t 100 by g = Sy Do/(Ey t): Do/t 52 (g 0.065) gives (1.4 - 2.9 g) Sy,
            // Do/t 1022/11 (g 0.116) 1.081 Sy, each over FS 1.667.
            cyl->T = 20; cyl->Do = 1040;
            Fhe(50);
            Assert.Equal((1.4 - 2.9 * 250 * 52 / 200000.0) * 250 / 1.667, p->Fba, 9);
            cyl->T = 11; cyl->Do = 1022;
            Fhe(50);
            Assert.Equal(1.081 * 250 / 1.667, p->Fba, 9);
            cyl->Length = 0;
            Assert.Equal(27, Fatal(() => Module1.D2CompStrSetUp(p)));
        }

        private static StdIntPressureEN* En(double P)
        {
            var ip = (StdIntPressureEN*)Heap(304);
            Module1.InitDataEN(ip);
            ip->P = P; ip->f = 150; ip->z = 1; ip->ReT = 225;
            ip->thinMsg = 800; ip->eId = 20; ip->pmaxId = 21; ip->limitMsg = 801; ip->pId = 22; ip->fId = 23; ip->reId = 24;
            return ip;
        }

        // Job 3: an EN cylinder, Di 1000, P 2, f 150, z 1: e = P Di/(2 f z - P) = 6.711;
        // with e 8, Pmax = 2 f z ea/(Di + ea) = 2.381.
        [Fact]
        public void EnCylinderThicknessAndMaximumPressure()
        {
            Reset();
            var ip = En(2);
            ip->cylAddr = Addr(Shell(1000, 8));
            Module1.IntP_EN_Data(0, ip);
            Assert.Equal(2000 / 298.0, Module1.engReal[20], 9);
            Assert.Equal(2400 / 1008.0, Module1.engReal[21], 9);
            Assert.Empty(Module1.warnings[0]);

            // e/De beyond 0.16: e = 100 1000/200 = 500 of De 2000, and the wall is too thin.
            ip->P = 100;
            Module1.IntP_EN_Data(0, ip);
            Assert.Equal(new ushort[] { 801, 800 }, Module1.warnings[0]);

            ip->P = 0;
            Assert.Equal(27, Fatal(() => Module1.IntP_EN_Data(0, ip)));
            Assert.Contains((ushort)22, Module1.blinks);
            ip->eId = 0;
            Assert.Equal(966, Fatal(() => Module1.IntP_EN_Data(0, ip)));
        }

        [Fact]
        public void EnConeAndSphere()
        {
            Reset();
            var ip = En(2);
            var cone = (F23DGeometryCone*)Heap(964);
            cone->alpha = 60; cone->body.Di = 1000; cone->body.T = 15;
            ip->coneAddr = Addr(cone);
            Module1.IntP_EN_Data(1, ip);
            Assert.Equal(2000 / 298.0 / 0.5, ip->e, 9);
            Assert.Equal(300 * 7.5 / 1007.5, ip->Pmax, 9);
            Assert.Empty(Module1.warnings[0]);
            cone->alpha = 80;
            Module1.IntP_EN_Data(2, ip);
            Assert.Contains((ushort)801, Module1.warnings[0]);

            ip->headAddr = Addr(Head(3, 0, 0, 4));
            Module1.IntP_EN_Data(3, ip);
            Assert.Equal(2000 / 598.0, ip->e, 9);
            Assert.Equal(600 * 4 / 1004.0, ip->Pmax, 9);
        }

        // Di 1000, R 1000, r 100, P 1, f 150, fb 225/1.5: es = 1000/299.5 = 3.339; X = 0.1 so
        // beta = N(-0.1833 Z^3 + 1.0383 Z^2 - 1.2943 Z + 0.837) = 0.9183 at e = 5.816 = ey;
        // eb = 950 (1/(111 150) 10^0.825)^(1/1.5) = 5.169. With ea 8: Ps 2.390, Py 1.486
        // (beta 0.8500), Pb 1.925.
        [Fact]
        public void EnTorisphericalHeadTakesTheGreatestOfItsThreeThicknesses()
        {
            Reset();
            var ip = En(1);
            var hd = Head(6, 1000, 100, 8);
            ip->headAddr = Addr(hd);
            Module1.IntP_EN_Data(6, ip);
            Assert.Equal(1000 / 299.5, ip->es, 9);
            Assert.Equal(5.81568, ip->e, 5);
            Assert.Equal(0.91826, ip->beta, 5);
            Assert.Equal(5.16949, ip->eb, 5);
            Assert.Equal(1.48606, ip->Pmax, 5);
            Assert.Empty(Module1.warnings[0]);

            // 2:1 ellipsoid: R = 900, r = 170 of the 7.5.4 equivalent; K 2.3 is out of range.
            hd->type = 4; hd->crown = 2.0;
            Module1.IntP_EN_Data(4, ip);
            Assert.Equal(900.0, ip->Req, 9);
            Assert.Equal(170.0, ip->req, 9);
            Assert.Empty(Module1.warnings[0]);
            hd->crown = 2.3;
            Module1.IntP_EN_Data(5, ip);
            Assert.Equal(new ushort[] { 801 }, Module1.warnings[0]);

            // A knuckle below 0.06 Di leaves the rules; no yield strength leaves fb unknown.
            Reset();
            hd->type = 6; hd->crown = 1000; hd->knuckle = 50;
            Module1.IntP_EN_Data(6, ip);
            Assert.Equal(new ushort[] { 801 }, Module1.warnings[0]);
            ip->ReT = 0;
            Assert.Equal(27, Fatal(() => Module1.IntP_EN_Data(6, ip)));
            Assert.Contains((ushort)24, Module1.blinks);
        }

        // Job 4: examination group 1a gives E = 1 to both entries; group 3a 0.85.
        [Fact]
        public void Div2JointEfficiencyByExaminationGroup()
        {
            byte* j = stackalloc byte[64];
            Module1.GetJointEffASME2((MultiJointEff*)j);
            Assert.Equal((1.0, 1.0), (*(double*)(j + 48), *(double*)(j + 56)));
            Assert.Equal(0.85, Module1.WeldEff_ASME2(4));
            Assert.Equal(966, Fatal(() => Module1.WeldEff_ASME2(6)));
        }

        // Job 5: the Div 1 record starts cleared, with its defaults.
        [Fact]
        public void Div1RecordStartsFromItsDefaults()
        {
            byte* a = Heap(1568);
            for (int i = 0; i < 1568; i++)
                a[i] = 0xFF;
            var ip = (StandardPressureAsme1*)a;
            Module1.SetIpData1(ip);
            Assert.Equal((18, 1, 1), ((int)ip->rtd, (int)ip->q1, (int)ip->q0));
            Assert.Equal((0, 0, 0.0), ((int)a[0], (int)a[1567], *(double*)(a + 1496)));
        }
    }
}
