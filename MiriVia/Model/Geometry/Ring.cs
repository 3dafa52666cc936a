/*
 * Describes a ring as nullable auto-properties, with nested enums for its section configuration
 * and weld type. Its size is held as three pairs, Dim_t1/Dim_d1 to Dim_t3/Dim_d3, plus WeldLeg,
 * WeldGap and WeldLength. External is a flag, and nothing in the class decides which pairs a given
 * configuration uses.
 */
namespace MiriVia.Model.Geometry
{
    public class Ring
    {
        /// <summary>
        /// Both enums put UNKNOWN at -1, so RingType or WeldType can be unset in two ways: as null
        /// or as UNKNOWN.
        /// </summary>
        public enum RingConfig
        {
            UNKNOWN = -1,
            FlatBar = 0,
            TBar = 1,
            I_Beam = 2,
            Angle_Out = 3,
            Angle_In = 4,
            Back_Back_Out = 5,
            Back_Back_In = 6,
            Channel = 7,
            Channel_Out = 8,
        }

        public enum RingWeldType
        {
            UNKNOWN = -1,
            FullPenetration = 0,
            ContinuousFillet = 1,
            IntermittentFillet = 2,
        }

        public Ring()
        {
            ModelId = null;
            Desc = null;
            External = null;
            RingType = null;
            WeldType = null;
            Location = null;
            Dim_t1 = null;
            Dim_d1 = null;
            Dim_t2 = null;
            Dim_d2 = null;
            Dim_t3 = null;
            Dim_d3 = null;
            WeldLeg = null;
            WeldGap = null;
            WeldLength = null;
            Matl = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }

        public int? ModelId { get; set; }

        public string Desc { get; set; }

        public bool? External { get; set; }

        public RingConfig? RingType { get; set; }

        /// <summary>
        /// This WeldType property is typed with the nested RingWeldType, not with the WeldType type
        /// used by LongWeld.
        /// </summary>
        public RingWeldType? WeldType { get; set; }

        public double? Location { get; set; }

        public double? Dim_t1 { get; set; }

        public double? Dim_d1 { get; set; }

        public double? Dim_t2 { get; set; }

        public double? Dim_d2 { get; set; }

        public double? Dim_t3 { get; set; }

        public double? Dim_d3 { get; set; }

        public double? WeldLeg { get; set; }

        public double? WeldGap { get; set; }

        public double? WeldLength { get; set; }

        public Materials.Material Matl { get; set; }

        public double? InternalCorrosion { get; set; }

        public double? ExternalCorrosion { get; set; }
    }
}
