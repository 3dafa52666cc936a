/*
 * Describes one flange as a set of nullable auto-properties, with nested enums for the choices it
 * records. The class has no behaviour of its own: the constructor leaves every property null, and
 * any reading or checking of the values happens in the code that fills or consumes the object.
 * Because each value-type property is nullable, a value that was never set stays distinguishable
 * from 0 or false. Dimensions, corrosion allowances and the rated size are double?, the rated
 * class and Orientation are int?, and Matl and MatlLap are references to Materials.Material.
 */
namespace MiriVia.Model.Geometry
{
    public class Flange
    {
        /// <summary>
        /// Assigns null to every property in turn, so a new Flange starts with no type, dimension,
        /// flag or material, and callers set only the values that apply.
        /// </summary>
        public Flange()
        {
            ModelId = null;
            Desc = null;
            FlangeType = null;
            FacingType = null;
            FacingConfig = null;
            HubSlope = null;
            Optional = null;
            DesignType = null;
            Hubbed = null;
            Reversed = null;
            ConfinedGasket = null;
            ConfinedDiameter = null;
            ConfinedHeight = null;
            FlangeOD = null;
            FlangeID = null;
            FlangeThk = null;
            FacingLocation = null;
            HubLength = null;
            Hub_dia_LE = null;
            Hub_dia_SE = null;
            FacingOD = null;
            FacingID = null;
            FacingHeight = null;
            PCD = null;
            BoltHole = null;
            BoltQty = null;
            CornerRad = null;
            StraightHubLength = null;
            ExtWeldLeg = null;
            IntWeldLeg = null;
            LapOD = null;
            LapThk = null;
            Matl = null;
            MatlLap = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
            UseFlangeRating = null;
            RatedflangeType = null;
            RatedFlangeClass = null;
            RatedFlangeSize = null;
            G = null;
            Orientation = null;
            PerformWeldDetailCalculations = null;
            WeldDetail = null;
            Thub = null;
            MinLegX = null;
            MinLegI = null;
            GrooveDepth = null;
        }

        /// <summary>
        /// Each enum here fixes its integer values explicitly, so inserting or reordering members
        /// does not shift them. FlangeTypNULL at -1 is a second "no type" state besides a null
        /// FlangeType, and code reading the property may meet either one.
        /// </summary>
        public enum FlangeTyp
        {
            FlangeTypNULL = -1,
            ButtWelded = 0,
            FilletWeldedStepped = 1,
            FilletWeldedSmooth = 2,
            LapJoint = 3,
        }

        public enum HubRatio
        {
            HubRatioNULL = -1,
            Slope_1_1 = 0,
            Slope_1_3 = 1,
        }

        /// <summary>
        /// IntegralDesign and OptionalType both have a member named UNKNOWN at -1, but they are
        /// separate enums, so one UNKNOWN cannot be assigned to the other's property without a
        /// cast.
        /// </summary>
        public enum IntegralDesign
        {
            UNKNOWN = -1,
            Loose = 0,
            Integral = 1,
        }

        public enum OptionalType
        {
            UNKNOWN = -1,
            Normal = 0,
            Optional = 1,
        }

        public enum RatedFlangeType
        {
            RatedFlangeTypeNULL = -1,
            Lapped = 0,
            SlipOn = 1,
            SockeWelding = 2,
            Threaded = 3,
            WeldNeck = 4,
            WeldNeckSeriesA = 5,
            WeldNeckSeriesB = 6,
            Blind = 7,
            BlindSeriesA = 8,
            BlindSeriesB = 9,
        }

        /// <summary>
        /// Each sketch member is numbered one below its suffix, so Figure_UW21_Sketch3 casts to 2
        /// and an int of 0 casts back to Figure_UW21_Sketch1. Figure_UW21_None takes -1.
        /// </summary>
        public enum WeldDetails
        {
            Figure_UW21_None = -1,
            Figure_UW21_Sketch1 = 0,
            Figure_UW21_Sketch2 = 1,
            Figure_UW21_Sketch3 = 2,
            Figure_UW21_Sketch4 = 3,
        }

        public int? ModelId { get; set; }

        public string Desc { get; set; }

        public FlangeTyp? FlangeType { get; set; }

        public FaceType? FacingType { get; set; }

        public FaceConfig? FacingConfig { get; set; }

        public HubRatio? HubSlope { get; set; }

        public OptionalType? Optional { get; set; }

        public IntegralDesign? DesignType { get; set; }

        public bool? Hubbed { get; set; }

        public bool? Reversed { get; set; }

        public bool? ConfinedGasket { get; set; }

        public double? ConfinedDiameter { get; set; }

        public double? ConfinedHeight { get; set; }

        public double? FlangeOD { get; set; }

        public double? FlangeID { get; set; }

        public double? FlangeThk { get; set; }

        public double? FacingLocation { get; set; }

        public double? HubLength { get; set; }

        public double? Hub_dia_LE { get; set; }

        public double? Hub_dia_SE { get; set; }

        public double? FacingOD { get; set; }

        public double? FacingID { get; set; }

        public double? FacingHeight { get; set; }

        public double? PCD { get; set; }

        public double? BoltHole { get; set; }

        public double? BoltQty { get; set; }

        public double? CornerRad { get; set; }

        public double? StraightHubLength { get; set; }

        public double? ExtWeldLeg { get; set; }

        public double? IntWeldLeg { get; set; }

        public double? LapOD { get; set; }

        public double? LapThk { get; set; }

        /// <summary>
        /// Matl and MatlLap are reference types rather than Nullable&lt;T&gt;, so they start null
        /// from the constructor and not from a ?-marked type.
        /// </summary>
        public Materials.Material Matl { get; set; }

        public Materials.Material MatlLap { get; set; }

        public double? InternalCorrosion { get; set; }

        public double? ExternalCorrosion { get; set; }

        public bool? UseFlangeRating { get; set; }

        /// <summary>
        /// The property name differs only in letter case from the nested enum RatedFlangeType. C#
        /// is case-sensitive, so the two are distinct identifiers.
        /// </summary>
        public RatedFlangeType? RatedflangeType { get; set; }

        public int? RatedFlangeClass { get; set; }

        public double? RatedFlangeSize { get; set; }

        public double? G { get; set; }

        public int? Orientation { get; set; }

        public bool? PerformWeldDetailCalculations { get; set; }

        public WeldDetails? WeldDetail { get; set; }

        public double? Thub { get; set; }

        public double? MinLegX { get; set; }

        public double? MinLegI { get; set; }

        public double? GrooveDepth {  get; set; }
    }
}
