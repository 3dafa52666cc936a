/*
 * Describes a flat cover as nullable auto-properties and has no behaviour of its own. The
 * constructor sets every property to null, and CoverType takes one of the nested CovType members.
 * The remaining values are doubles, a ConfinedGasket flag and a single Materials.Material
 * reference. The facing and bolting fields use the same names as on Flange, but nothing in this
 * class ties the two together.
 */
namespace MiriVia.Model.Geometry
{
    public class FlatCover
    {
        /// <summary>
        /// Explicitly nulls each property, so a fresh cover has no type, dimension or material
        /// until a caller assigns one, and unset values stay distinct from zero.
        /// </summary>
        public FlatCover()
        {
            ModelId = null;
            Desc = null;
            CoverType = null;
            FacingType = null;
            FacingConfig = null;
            FacingOD = null;
            FacingID = null;
            FacingHeight = null;
            PCD = null;
            BoltHole = null;
            BoltQty = null;
            CoverOD = null;
            CoverThk = null;
            ThinningAbs = null;
            Location = null;
            WeldExt = null;
            WeldInt = null;
            CapWeld = null;
            StubLength = null;
            StubThk = null;
            TransitionLength = null;
            HubThk = null;
            TaperLength = null;
            CornerRadius = null;
            ConfinedGasket = null;
            ConfinedDiameter = null;
            ConfinedHeight = null;
            Matl = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }

        /// <summary>
        /// CovType has no negative sentinel, so only a null CoverType marks an unset cover. CoverB1
        /// and CoverB2 are 0 and 1, and each W member sits one above its suffix, so CoverW5 is 6
        /// and CoverW11 is 12.
        /// </summary>
        public enum CovType
        {
            CoverB1 = 0,
            CoverB2 = 1,
            CoverW1 = 2,
            CoverW2 = 3,
            CoverW3 = 4,
            CoverW4 = 5,
            CoverW5 = 6,
            CoverW6 = 7,
            CoverW7 = 8,
            CoverW8 = 9,
            CoverW9 = 10,
            CoverW10 = 11,
            CoverW11 = 12,
        }

        public int? ModelId { get; set; }

        public string Desc { get; set; }

        public CovType? CoverType { get; set; }

        public FaceType? FacingType { get; set; }

        public FaceConfig? FacingConfig { get; set; }

        public double? FacingOD { get; set; }

        public double? FacingID { get; set; }

        public double? FacingHeight { get; set; }

        public double? PCD { get; set; }

        public double? BoltHole { get; set; }

        public double? BoltQty { get; set; }

        public double? CoverOD { get; set; }

        public double? CoverThk { get; set; }

        public double? ThinningAbs { get; set; }

        public double? Location { get; set; }

        public double? WeldExt { get; set; }

        public double? WeldInt { get; set; }

        public double? CapWeld { get; set; }

        public double? StubLength { get; set; }

        public double? StubThk { get; set; }

        public double? TransitionLength { get; set; }

        public double? HubThk { get; set; }

        public double? TaperLength { get; set; }

        public double? CornerRadius { get; set; }

        public bool? ConfinedGasket { get; set; }

        public double? ConfinedDiameter { get; set; }

        public double? ConfinedHeight { get; set; }

        public Materials.Material Matl { get; set; }

        public double? InternalCorrosion { get; set; }

        public double? ExternalCorrosion { get; set; }
    }
}
