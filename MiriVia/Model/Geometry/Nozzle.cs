/*
 * Describes one nozzle as nullable auto-properties, with four nested enums for type,
 * configuration, attachment and weld choice. Besides diameters and thickness, it carries position
 * and projection values, pad sizes, transition lengths, bolting, thinning, eight lettered weld
 * dimensions, and two Materials.Material references, Matl and MatlPad. The class has no logic of
 * its own; its constructor only nulls every property.
 */
namespace MiriVia.Model.Geometry
{
    public class Nozzle
    {
        /// <summary>
        /// Assigns null to each property, so none of the enum choices starts at its 0 member, such
        /// as Plain_Nozzle or Radial.
        /// </summary>
        public Nozzle()
        {
            ModelId = null;
            Desc = null;
            DiameterType = null;
            nType = null;
            nConfig = null;
            aType = null;
            nWeld = null;
            oDia = null;
            iDia = null;
            Thk = null;
            Orientation = null;
            Location = null;
            ExtProj = null;
            IntProj = null;
            Pad_oDia = null;
            Pad_iDia = null;
            Pad_Thk = null;
            Offset = null;
            Oblique = null;
            CircAngle = null;
            NozzleOdAtShell = null;
            UpperTransitionLen = null;
            LowerTransitionLen = null;
            ShelHoleDia = null;
            FacingLocation = null;
            BoltCircleDiameter = null;
            BoltHole = null;
            BoltQty = null;
            BoltHoleDepth = null;
            ThinningType = null;
            ThinAbsolute = null;
            ThinPercent = null;
            NozzleWeldA = null;
            NozzleWeldB = null;
            NozzleWeldC = null;
            NozzleWeldD = null;
            NozzleWeldE = null;
            NozzleWeldF = null;
            NozzleWeldG = null;
            NozzleWeldH = null;
            Matl = null;
            MatlPad = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }

        public int? ModelId { get; set; } 

        public string Desc { get; set; }

        public DiaType? DiameterType { get; set; }

        public NozlType? nType { get; set; }

        /// <summary>
        /// The enums are declared after the properties that use them, which C# allows. NozlType
        /// runs from Plain_Nozzle at 0 to Special_nozl_2 at 7 and has no negative member, so an
        /// unset nType is only ever null.
        /// </summary>
        public enum NozlType
        {
            Plain_Nozzle = 0,
            Nozzle_Single_pad = 1,
            Nozzle_Double_pad = 2,
            Self_reinforced = 3,
            Butt_weld_insert = 4,
            Studded_outlet = 5,
            Special_nozl_1 = 6,
            Special_nozl_2 = 7,
        }

        public NozlConfig? nConfig { get; set; }

        /// <summary>
        /// The member Offset here and the class property Offset do not clash, because the member is
        /// reached only as NozlConfig.Offset. The same holds for Oblique.
        /// </summary>
        public enum NozlConfig
        {
            Radial = 0,
            Parallel = 1,
            Offset = 2,
            Oblique = 3,
        }

        public AttType? aType { get; set; }

        public enum AttType
        {
            Set_on = 0,
            Set_in = 1,
            Set_thru = 2,
        }

        public NozlWeld? nWeld { get; set; }

        /// <summary>
        /// NozlWeld's three members run from 0 to 2. An int outside that range still casts to
        /// NozlWeld without error and gives an unnamed value.
        /// </summary>
        public enum NozlWeld
        {
            Full_pen = 0,
            Part_pen = 1,
            Fillet = 2,
        }

        public double? oDia { get; set; }

        public double? iDia { get; set; }
        
        public double? Thk { get; set; }

        public double? Orientation { get; set; }

        public double? Location { get; set; }

        public double? ExtProj { get; set; }

        public double? IntProj { get; set; }

        public double? Pad_oDia { get; set; }

        public double? Pad_iDia { get; set; }

        public double? Pad_Thk { get; set; }

        public double? Offset { get; set; }

        public double? Oblique { get; set; }

        public double? CircAngle { get; set; }

        public double? NozzleOdAtShell { get; set; }

        public double? UpperTransitionLen { get; set; }

        public double? LowerTransitionLen { get; set; }

        public double? ShelHoleDia { get; set; }

        public double? FacingLocation { get; set; }

        public double? BoltCircleDiameter { get; set; }

        public double? BoltHole { get; set; }

        public double? BoltQty { get; set; }

        public double? BoltHoleDepth { get; set; }

        public ThinType? ThinningType { get; set; }

        public double? ThinAbsolute { get; set; }

        public double? ThinPercent { get; set; }

        /// <summary>
        /// The eight weld dimensions, lettered A to H, are stored as separate properties, and the
        /// class attaches no meaning or order to the letters.
        /// </summary>
        public double? NozzleWeldA { get; set; }

        public double? NozzleWeldB { get; set; }

        public double? NozzleWeldC { get; set; }

        public double? NozzleWeldD { get; set; }

        public double? NozzleWeldE { get; set; }

        public double? NozzleWeldF { get; set; }

        public double? NozzleWeldG { get; set; }

        public double? NozzleWeldH { get; set; }

        public Materials.Material Matl { get; set; }

        public Materials.Material MatlPad { get; set; }

        public double? InternalCorrosion { get; set; }

        public double? ExternalCorrosion { get; set; }
    }
}
