/*
 * Describes a tubesheet with its channel and shell joint type, two parallel sets of facing, stub
 * and confined gasket fields for shell side and tube side, a thick shell option only on the shell
 * side, overall size, edge bolting, material and corrosion. All properties start null to mark them
 * unset. The class keeps values only and does not tie each length or diameter to the flag beside
 * it.
 */
namespace MiriVia.Model.Geometry
{
    public class TubeSheet
    {
        public int? ModelId { get; set; }
        public string Desc { get; set; }
        public TSType? TubeSheetType { get; set; }
        public FaceType? FacingTypeShellside { get; set; }
        public FaceConfig? FacingConfigShellside { get; set; }
        public double? FacingODShellside { get; set; }
        public double? FacingIDShellside { get; set; }
        public double? FacingHeightShellside { get; set; }
        /// <summary>
        /// Each Stub, ThickShell and ConfinedGasket flag is stored apart from its lengths and
        /// diameters, so those values may be set while the flag is false or null.
        /// </summary>
        public bool? StubShellside { get; set; }
        public double? StubLengthShellside { get; set; }
        /// <summary>
        /// The thick shell fields exist for the shell side only; the tube side set has no
        /// counterpart.
        /// </summary>
        public bool? ThickShellShellside { get; set; }
        public double? ThickShellThkShellside { get; set; }
        public double? ThickShellLengthShellside { get; set; }
        public bool? ConfinedGasketShellside { get; set; }
        public double? ConfinedDiameterShellside { get; set; }
        public double? ConfinedHeightShellside { get; set; }
        /// <summary>
        /// The tube side fields repeat the shell side facing, stub and confined gasket fields so
        /// each face can be described on its own.
        /// </summary>
        public FaceType? FacingTypeTubeside { get; set; }
        public FaceConfig? FacingConfigTubeside { get; set; }
        public double? FacingODTubeside { get; set; }
        public double? FacingIDTubeside { get; set; }
        public double? FacingHeightTubeside { get; set; }
        public bool? StubTubeside { get; set; }
        public double? StubLengthTubeside { get; set; }
        public bool? ConfinedGasketTubeside { get; set; }
        public double? ConfinedDiameterTubeside { get; set; }
        public double? ConfinedHeightTubeside { get; set; }
        public double? TubeSheetOD { get; set; }
        public double? TubeSheetThk { get; set; }
        public double? ThinningAbs { get; set; }
        public double? Location { get; set; }
        public bool? EdgeBolted { get; set; }
        public Materials.Material Matl { get; set; }
        public double? InternalCorrosion { get; set; }
        public double? ExternalCorrosion { get; set; }

        /// <summary>
        /// Each line restates the null default, so a new TubeSheet has no type, facing or size
        /// chosen.
        /// </summary>
        public TubeSheet()
        {
            ModelId = null;
            Desc = null;
            TubeSheetType = null;
            FacingTypeShellside = null;
            FacingConfigShellside = null;
            FacingODShellside = null;
            FacingIDShellside = null;
            FacingHeightShellside = null;
            StubShellside = null;
            StubLengthShellside = null;
            ThickShellShellside = null;
            ThickShellThkShellside = null;
            ThickShellLengthShellside = null;
            ConfinedGasketShellside = null;
            ConfinedDiameterShellside = null;
            ConfinedHeightShellside = null;
            FacingTypeTubeside = null;
            FacingConfigTubeside = null;
            FacingODTubeside = null;
            FacingIDTubeside = null;
            FacingHeightTubeside = null;
            StubTubeside = null;
            StubLengthTubeside = null;
            ConfinedGasketTubeside = null;
            ConfinedDiameterTubeside = null;
            ConfinedHeightTubeside = null;
            TubeSheetOD = null;
            TubeSheetThk = null;
            ThinningAbs = null;
            Location = null;
            EdgeBolted = null;
            Matl = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }

        /// <summary>
        /// The four members cover every pairing of bolted or welded channel with bolted or welded
        /// shell; there is no UNKNOWN, so a null TubeSheetType means unset.
        /// </summary>
        public enum TSType
        {
            BoltedChannel_BoltedShell = 0,
            BoltedChannel_WeldedShell = 1,
            WeldedChannel_BoltedShell = 2,
            WeldedChannel_WeldedShell = 3
        }
    }
}
