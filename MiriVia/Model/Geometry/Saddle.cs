/*
 * Describes a support saddle as a bag of nullable settings: type and base class, bolting, wrapper,
 * base plate, ribs, ring, weld, web, top flange, materials and corrosion, with the nested enums
 * that classify it. The static import of Ring lets Ring's nested members be named here without the
 * Ring prefix. Every property starts null, so a caller can tell a value never supplied from a real
 * zero or false. Nothing in the class checks ranges or whether fields agree with each other.
 * Cosines, a small x, y, z holder, is defined here too and is used by VesselData for its axes.
 */
using static MiriVia.Model.Geometry.Ring;

namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Plain data with no behaviour; whatever reads a Saddle has to handle null in every property
    /// before using it.
    /// </summary>
    public class Saddle
    {
        public int? ModelId { get; set; }
        public string Desc { get; set; }
        public SadType? SaddleType { get; set; }
        public SadBase? SaddleBase { get; set; }
        /// <summary>
        /// The yes/no settings are nullable bools, so each has three states: true, false and not
        /// answered.
        /// </summary>
        public bool? WeldedToDeck { get; set; }
        public bool? WrapperFitted { get; set; }
        public bool? SlidingSaddle { get; set; }
        public bool? Welded { get; set; }
        public BltType? BoltType { get; set; }
        public BltSizeInch? BoltSizeInch { get; set; }
        public BltSizeISO? BoltSizeISO { get; set; }
        /// <summary>
        /// Counts such as BoltQty and SaddleRibQty are doubles, and nothing here limits them to
        /// whole or positive numbers.
        /// </summary>
        public double? BoltQty { get; set; }
        public double? BoltSpacing { get; set; }
        public double? BoltDia { get; set; }
        public double? BoltArea { get; set; }
        public double? SaddleWidth { get; set; }
        public double? SaddleAngle { get; set; }
        public double? WrapperWidth { get; set; }
        public double? WrapperThk { get; set; }
        public double? WrapperAngle { get; set; }
        public double? WrapperExtension { get; set; }
        public double? BasePlateLength { get; set; }
        public double? BasePlateWidth { get; set; }
        public double? BasePlateThk { get; set; }
        public double? Height { get; set; }
        public double? SaddleRibLength { get; set; }
        public double? SaddleRibWidth { get; set; }
        public double? SaddleRibQty { get; set; }
        public double? Location { get; set; }
        public double? Avalue { get; set; }
        /// <summary>
        /// RingType, WeldType and the Dim_ fields that follow sit beside the saddle fields as
        /// separate nullable values; nothing here makes them required for any SaddleType.
        /// </summary>
        public RingConfig? RingType { get; set; }
        public RingWeldType? WeldType { get; set; }
        public double? Dim_t1 { get; set; }
        public double? Dim_d1 { get; set; }
        public double? Dim_t2 { get; set; }
        public double? Dim_d2 { get; set; }
        public double? Dim_t3 { get; set; }
        public double? Dim_d3 { get; set; }
        public double? WeldGap { get; set; }
        public double? WeldLength { get; set; }
        public double? DistanceBetweenRings { get; set; }
        public double? DistanceBetweenSupports { get; set; }
        public double? RingWeldLeg { get; set; }
        public double? SaddleWeldLeg { get; set; }
        /// <summary>
        /// The material fields are references that stay null until assigned, so dereferencing one
        /// on a fresh Saddle throws.
        /// </summary>
        public Materials.Material MatlWrapper { get; set; }
        public Materials.Material MatlBasePlate { get; set; }
        public Materials.Material MatlRing { get; set; }
        public Materials.Material MatlBolt { get; set; }
        public Materials.Material MatlTopFlange { get; set; }
        public Materials.Material MatlWeb { get; set; }
        public Materials.Material MatlOuterRibs { get; set; }
        public Materials.Material MatlInnerRibs { get; set; }
        public double? InternalCorrosion { get; set; }
        public double? ExternalCorrosion { get; set; }
        public double? OuterRibsThk { get; set; }
        public double? InnerRibsThk { get; set; }
        public double? WebThk { get; set; }
        /// <summary>
        /// The three web flags are independent, so any mix of them may be set, including none.
        /// </summary>
        public bool? IncludeWebAwayFromHead { get; set; }
        public bool? IncludeWebNearHead { get; set; }
        public bool? IncludeWebAtSaddleCenter { get; set; }
        public double? TopFlangeThk { get; set; }
        public double? TopFlangeExtension { get; set; }
        public double? TopFlangeAngle { get; set; }
        public double? TopFlangeWidth { get; set; }

        /// <summary>
        /// Each assignment restates the default for a nullable or reference property, so a new
        /// Saddle has nothing specified; the order of the lines has no effect.
        /// </summary>
        public Saddle()
        {
            ModelId = null;
            Desc = null;
            SaddleType = null;
            SaddleBase = null;
            WeldedToDeck = null;
            WrapperFitted = null;
            SlidingSaddle = null;
            Welded = null;
            BoltType = null;
            BoltSizeInch = null;
            BoltSizeISO = null;
            BoltQty = null;
            BoltSpacing = null;
            BoltDia = null;
            BoltArea = null;
            SaddleWidth = null;
            SaddleAngle = null;
            WrapperWidth = null;
            WrapperThk = null;
            WrapperAngle = null;
            WrapperExtension = null;
            BasePlateLength = null;
            BasePlateWidth = null;
            BasePlateThk = null;
            Height = null;
            SaddleRibLength = null;
            SaddleRibWidth = null;
            SaddleRibQty = null;
            Location = null;
            Avalue = null;
            RingType = null;
            WeldType = null;
            Dim_t1 = null;
            Dim_d1 = null;
            Dim_t2 = null;
            Dim_d2 = null;
            Dim_t3 = null;
            Dim_d3 = null;
            WeldGap = null;
            WeldLength = null;
            DistanceBetweenRings = null;
            DistanceBetweenSupports = null;
            RingWeldLeg = null;
            SaddleWeldLeg = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
            OuterRibsThk = null;
            InnerRibsThk = null;
            WebThk = null;
            IncludeWebAwayFromHead = null;
            IncludeWebAtSaddleCenter = null;
            IncludeWebNearHead = null;
            TopFlangeThk = null;
            TopFlangeExtension = null;
            TopFlangeAngle = null;
            TopFlangeWidth = null;
            MatlWrapper = null;
            MatlBasePlate = null;
            MatlRing = null;
            MatlBolt = null;
            MatlTopFlange = null;
            MatlOuterRibs = null;
            MatlInnerRibs = null;
            MatlWeb = null;
        }

        /// <summary>
        /// UNKNOWN is -1, outside the range of real duty levels 0 to 2, and the numbers are
        /// explicit so a stored integer always maps back to the same member.
        /// </summary>
        public enum SadBase
        {

            UNKNOWN = -1,
            LightDuty = 0,
            MediumDuty = 1,
            HeavyDuty = 2,
        }

        /// <summary>
        /// SadType has no UNKNOWN member; a null SaddleType takes that role, and the default value
        /// 0 would mean Plain.
        /// </summary>
        public enum SadType
        {
            Plain = 0,
            InternalRing = 1,
            ExternalRing = 2,
            AdjacentExternalRing = 3,
            AdjacentInternalRing = 4,
            RingSupport = 5,

        }
    }

    /// <summary>
    /// Three nullable components are stored as given; the class neither normalises them nor checks
    /// that they form a unit vector.
    /// </summary>
    public class Cosines
    {
        public double? x { get; set; }
        public double? y { get; set; }
        public double? z { get; set; }

        public Cosines()
        {
            x = null;
            y = null;
            z = null;
        }
    }
}
