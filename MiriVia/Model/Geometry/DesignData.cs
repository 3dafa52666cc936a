namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Date of creation: 08/27/2021
    /// This class holds all the properties related to the Design Data defined in the model.
    /// </summary>
    public class DesignData
    {
        /// <summary>
        /// Holds one design condition; the root keeps a list of these in DesignCond.
        /// </summary>
        public string Desc { get; set; }                // Design Data description

        /// <summary>
        /// Test pressures have no comment and no fixed units here.
        /// </summary>
        public double? ShopTestPressure  { get; set; }
        public double? SiteTestPressure { get; set; }

        public double? LiquidSG { get; set; }           // Liquid Specifc Gravity

        /// <summary>
        /// Height and level are separate fields with no rule linking them.
        /// </summary>
        public double? LiquidHeight { get; set; }      // Liquid Height 

        public double? DesignTemp { get; set; }        // Design Temperature

        public double? DesignPressure { get; set; }    // Design Pressure

        public double? ExternalPressure { get; set; }  // External Pressure

        /// <summary>
        /// Corrosion values here sit alongside the ones on each component, with no rule for which
        /// one wins.
        /// </summary>
        public double? InternalCorrosion { get; set; } // Internal Corrosion Allowance

        public double? ExternalCorrosion { get; set; } // External Corrosion Allowance

        public double? LiquidLevel { get; set; }      // Liquid Level

        public double? OperatingPressure { get; set; }  // Operating Pressure

        /// <summary>
        /// Nullable like the other fields, so unset stays distinct from zero.
        /// </summary>
        public double? OperatingVacuum { get; set; }    // Operating Vacuum

    }
}
