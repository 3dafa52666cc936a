/*
 * Describes a tube bundle: how the tube ends are fixed, the pitch pattern, grooving, baffles, tube
 * count and sizes, material and corrosion. Every property is nullable and starts null, so unset
 * input is kept apart from zero or false. The nested enums set the allowed choices for end fixing,
 * pitch and grooves.
 */
using System;

namespace MiriVia.Model.Geometry
{
    public class TubeBundle
    {
        public int? ModelId { get; set; }
        public string Desc { get; set; }
        public TubeEnd? TubeEndType { get; set; }
        public Pitch? PitchType { get; set; }
        public Groove? GrooveType { get; set; }
        public bool? Tested { get; set; }
        public bool? BafflesFitted { get; set; }
        /// <summary>
        /// BafflesQty and TubeQty are doubles, and nothing checks them against BafflesFitted or any
        /// other field.
        /// </summary>
        public double? BafflesQty { get; set; }
        public double? BafflesSpan { get; set; }
        public double? BafflesSpanAtTubesheet { get; set; }
        public double? TubeQty { get; set; }
        public double? TubeOD { get; set; }
        public double? TubeThk { get; set; }
        public double? TubeHoleOD { get; set; }
        public double? TubePitch { get; set; }
        public double? TubeExpandedLength { get; set; }
        public double? TubeEndProtrusion { get; set; }
        public double? TubeLength { get; set; }
        public double? TubeWeldThroat { get; set; }
        public double? TubeOTL { get; set; }
        public double? UntubedLaneArea { get; set; }
        public Materials.Material Matl { get; set; }
        public double? InternalCorrosion { get; set; }
        public double? ExternalCorrosion { get; set; }

        /// <summary>
        /// Setting each property to null restates its default, so a new bundle carries no geometry
        /// at all.
        /// </summary>
        public TubeBundle()
        {
            ModelId = null;
            Desc = null;
            TubeEndType = null;
            PitchType = null;
            GrooveType = null;
            Tested = null;
            BafflesFitted = null;
            BafflesQty = null;
            BafflesSpan = null;
            BafflesSpanAtTubesheet = null;
            TubeQty = null;
            TubeOD = null;
            TubeThk = null;
            TubeHoleOD = null;
            TubePitch = null;
            TubeExpandedLength = null;
            TubeEndProtrusion = null;
            TubeLength = null;
            TubeWeldThroat = null;
            TubeOTL = null;
            UntubedLaneArea = null;
            Matl = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
        }

        /// <summary>
        /// UNKNOWN is -1 so it stays clear of the real codes 0 to 7; the explicit numbers keep
        /// stored integers mapped to the same member.
        /// </summary>
        public enum TubeEnd
        {
            UNKNOWN = -1,
            StrengthWeld = 0,
            SealWeld = 1,
            Expand_StrengthWeld = 2,
            Expand_SealWeld = 3,
            ExpandedOnly = 4,
            BrazedExamined = 5,
            Brazed = 6,
            ExplosionBonded = 7
        }

        /// <summary>
        /// Pitch has no UNKNOWN, so a null PitchType marks it unset; the default value 0 would mean
        /// Triangular.
        /// </summary>
        public enum Pitch
        {
            Triangular = 0,
            Square = 1
        }

        /// <summary>
        /// None is a real choice with value 0 and differs from a null GrooveType, which means the
        /// groove was never given.
        /// </summary>
        public enum Groove
        {
            None = 0,
            Single = 1,
            Double = 2
        }
    }
}
