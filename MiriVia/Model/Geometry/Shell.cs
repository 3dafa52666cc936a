/*
 * Describes a shell section with nullable geometry, thinning, material and corrosion fields, all
 * null after construction so unset input stays apart from a real zero.
 */
namespace MiriVia.Model.Geometry
{
    public class Shell 
    {
        public int? ModelId { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// Both diameters and the thickness are stored separately, and nothing here derives one
        /// from the others.
        /// </summary>
        public DiaType? DiameterType { get; set; }
        public double? oDia { get; set; }
        public double? iDia { get; set; }
        public double? Thk { get; set; }
        public double? Length { get; set; }
        /// <summary>
        /// ThinAbsolute and ThinPercent are both kept whatever ThinningType says; choosing which
        /// applies is up to the reader.
        /// </summary>
        public ThinType? ThinningType { get; set; }
        public double? ThinAbsolute { get; set; }
        public double? ThinPercent { get; set; }
        public Materials.Material Matl { get; set; }
        public double? InternalCorrosion { get; set; }
        public double? ExternalCorrosion { get; set; }

        public Shell()
        {
            ModelId = null;
            Desc = null;
            DiameterType = null;
            oDia = null;
            iDia = null;
            Thk = null;
            Length = null;
            ThinningType = null;
            ThinAbsolute = null;
            ThinPercent = null;
            Matl = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }
    }
}
