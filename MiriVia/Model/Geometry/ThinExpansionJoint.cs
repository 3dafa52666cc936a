/*
 * Describes a thin expansion joint as nullable dimensions, bellows and corrugation settings,
 * spring rates, material and corrosion allowances. All fields start null, meaning unset, and the
 * class stores values only: no dimension is derived from another or checked against it. Names made
 * of letters such as LengthLi or RadiusRa are kept exactly as given.
 */
namespace MiriVia.Model.Geometry
{
    public class ThinExpansionJoint
    {
        public int? ModelId { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// The lettered lengths, radii and thickness are independent nullable values and nothing
        /// here ties them to oDia or iDia.
        /// </summary>
        public double? MaxID { get; set; }
        public double? LengthLi { get; set; }
        public double? LengthLo { get; set; }
        public double? RadiusRa { get; set; }
        public double? RadiusRb { get; set; }
        public double? LengthFa { get; set; }
        public double? LengthFb { get; set; }
        public double? ThicknessTo { get; set; }
        public DiaType? DiameterType { get; set; }
        public double? oDia { get; set; }
        public double? iDia { get; set; }
        public double? BellowThk { get; set; }
        public double? CorrugationPitch { get; set; }
        /// <summary>
        /// CorrugationQty is a double, so nothing here limits it to a whole count.
        /// </summary>
        public double? CorrugationQty { get; set; }
        public bool? StiffBelows { get; set; }
        /// <summary>
        /// NewSpringRate and SpringRate are held side by side; neither is computed from the other
        /// in this class.
        /// </summary>
        public double? NewSpringRate { get; set; }
        public double? SpringRate { get; set; }
        public Materials.Material Matl { get; set; }
        public double? InternalCorrosion { get; set; }
        public double? ExternalCorrosion { get; set; }

        public ThinExpansionJoint()
        {
            ModelId = null;
            Desc = null;
            MaxID = null;
            LengthLi = null;
            LengthLo = null;
            RadiusRa = null;
            RadiusRb = null;
            LengthFa = null;
            LengthFb = null;
            ThicknessTo = null;
            DiameterType = null;
            oDia = null;
            iDia = null;
            BellowThk = null;
            CorrugationPitch = null;
            CorrugationQty = null;
            StiffBelows = null;
            NewSpringRate = null;
            SpringRate = null;
            Matl = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }
    }
}
