/*
 * Describes a floating head as nullable auto-properties, with one nested enum for the split-ring
 * choice. Besides flange, facing and bolting sizes, it carries cover dimensions, a BackingRing
 * flag and a KeyedBackingRing flag with the key dimensions, thinning values, and three separate
 * Materials.Material references: Matl, MatlCover and MatlBackingRing. The class does no work
 * itself; its constructor only nulls every property.
 */
namespace MiriVia.Model.Geometry
{
    public class FloatingHead
    {
        /// <summary>
        /// Sets every property to null, including all three material references, so unset values
        /// stay distinguishable from zero or false.
        /// </summary>
        public FloatingHead()
        {
            ModelId = null;
            Desc = null;
            FacingType = null;
            FacingConfig = null;
            BackingRing = null;
            KeyedBackingRing = null;
            FacingOD = null;
            FacingID = null;
            FacingHeight = null;
            PCD = null;
            BoltHole = null;
            BoltQty = null;
            ThinningType = null;
            ThinAbsolute = null;
            ThinPercent = null;
            FlangeOD = null;
            FlangeID = null;
            FlangeThk = null;
            CoverSphericalRadius = null;
            CoverThk = null;
            CoverOffset = null;
            SplitRing = null;
            BackingRingThk = null;
            BackingRingID = null;
            BackingRingKeyID = null;
            BackingRingKeyGroove = null;
            BackingRingKeyTaper = null;
            Location = null;
            Matl = null;
            MatlCover = null;
            MatlBackingRing = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }
        /// <summary>
        /// None is 0, which is also default(Split). Only a null SplitRing therefore separates a
        /// value that was never set from an explicit None.
        /// </summary>
        public enum Split
        {
            None = 0,
            Single = 1,
            Double = 2,
        }
        public int? ModelId { get; set; }

        public string Desc { get; set; }

        public FaceType? FacingType { get; set; }

        public FaceConfig? FacingConfig { get; set; }

        public bool? BackingRing { get; set; }

        public bool? KeyedBackingRing { get; set; }

        public double? FacingOD { get; set; }

        public double? FacingID { get; set; }

        public double? FacingHeight { get; set; }

        public double? PCD { get; set; }

        public double? BoltHole { get; set; }

        public double? BoltQty { get; set; }

        /// <summary>
        /// ThinningType sits beside two numeric thinning values, ThinAbsolute and ThinPercent. This
        /// class holds both and contains nothing that picks between them.
        /// </summary>
        public ThinType? ThinningType { get; set; }

        public double? ThinAbsolute { get; set; }

        public double? ThinPercent { get; set; }

        public double? FlangeOD { get; set; }

        public double? FlangeID { get; set; }

        public double? FlangeThk { get; set; }

        public double? CoverSphericalRadius { get; set; }

        public double? CoverThk { get; set; }

        public double? CoverOffset { get; set; }

        public Split? SplitRing { get; set; }

        public double? BackingRingThk { get; set; }

        public double? BackingRingID { get; set; }

        public double? BackingRingKeyID { get; set; }

        public double? BackingRingKeyGroove { get; set; }

        public double? BackingRingKeyTaper { get; set; }

        public double? Location { get; set; }

        public Materials.Material Matl{ get; set; }

        public Materials.Material MatlCover { get; set; }

        public Materials.Material MatlBackingRing { get; set; }

        public double? InternalCorrosion { get; set; }

        public double? ExternalCorrosion { get; set; }
    }
}
