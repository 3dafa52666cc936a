/*
 * Describes a skirt with its attachment type, diameters and location taken at the top, thicknesses
 * of wall, insulation and fire proofing, thinning, material and corrosion. Every property starts
 * null to mark it as not yet given, and the class holds data only, with no checks between fields.
 */
namespace MiriVia.Model.Geometry
{
    public class Skirt
    {
        public int? ModelId { get; set; }
        public string Desc { get; set; }
        public DiaType? DiameterType { get; set; }
        /// <summary>
        /// Tapered is a flag only; no bottom diameter is stored, so any taper geometry has to come
        /// from elsewhere.
        /// </summary>
        public bool? Tapered { get; set; }
        public SkirtType? AttachType { get; set; }
        public double? OutsideDiameterAtTop { get; set; }
        public double? InsideDiameterAtTop { get; set; }
        public double? Thickness { get; set; }
        public double? InsulationThk { get; set; }
        public double? InternalFireProofingThk { get; set; }
        public double? ExternalFireProofingThk { get; set; }
        /// <summary>
        /// LocationAtTop, like the two diameters above it, refers to the top end, and Length is
        /// stored on its own with no link to it.
        /// </summary>
        public double? LocationAtTop { get; set; }
        public double? Length { get; set; }
        public ThinType? ThinningType { get; set; }
        public double? ThinAbsolute { get; set; }
        public double? ThinPercent { get; set; }
        public Materials.Material Matl { get; set; }
        public double? InternalCorrosion { get; set; }
        public double? ExternalCorrosion { get; set; }
        /// <summary>
        /// A nullable flag, so null means the question was not answered rather than no.
        /// </summary>
        public bool? IntermediateSupport { get; set; }

        public Skirt()
        {
            ModelId = null;
            Desc = null;
            DiameterType = null;
            Tapered = null;
            AttachType = null;
            OutsideDiameterAtTop = null;
            InsideDiameterAtTop = null;
            Thickness = null;
            InsulationThk = null;
            InternalFireProofingThk = null;
            ExternalFireProofingThk = null;
            LocationAtTop = null;
            Length = null;
            ThinningType = null;
            ThinAbsolute = null;
            ThinPercent = null;
            Matl = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
            IntermediateSupport = null;
        }

        /// <summary>
        /// UNKNOWN is -1 so it can never be mistaken for the real codes 0 and 1; the numbers are
        /// fixed so stored integers keep their meaning.
        /// </summary>
        public enum SkirtType
        {
            UNKNOWN = -1,
            FilletWelded = 0,
            NotFilletWelded = 1,
        }
    }
}
