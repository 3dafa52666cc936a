/*
 * Describes a head as nullable auto-properties, with a nested HeadType enum that selects the
 * shape. The fields cover outside and inside diameters and heights, knuckle and spherical radii,
 * small-end diameters, HalfApexAngle and ConeLength, thinning, corrosion and one material. The
 * class has no logic to say which fields a given shape uses.
 */
namespace MiriVia.Model.Geometry
{
    public class Head
    {
        /// <summary>
        /// Nulls each property, leaving the head with no shape, size or material until they are
        /// set.
        /// </summary>
        public Head()
        {
            ModelId = null;
            Desc = null;
            DiameterType = null;
            hType = null;
            oDia = null;
            iDia = null;
            Thk = null;
            StraightFlangeLen = null;
            oHeight = null;
            iHeight = null;
            iKnuckleRad = null;
            iSphericalRad = null;
            oSphericalRad = null;
            SmallEnd_oDia = null;
            SmallEnd_iDia = null;
            HalfApexAngle = null;
            ConeLength = null;
            LocationOfTanline = null;
            ThinningType = null;
            ThinAbsolute = null;
            ThinPercent = null;
            InternalCorrosion = null;
            ExternalCorrosion = null;
            Matl = null;
        }

        /// <summary>
        /// Ellipsoidal is 0, which is the enum's default, and there is no negative sentinel. A
        /// non-nullable HeadType would therefore read as Ellipsoidal when unset; with hType
        /// nullable, an unset shape is null instead.
        /// </summary>
        public enum HeadType
        {
            Ellipsoidal = 0,
            Ellipsoidal_2_1 = 1,
            Torispherical = 2,
            Hemispherical = 3,
            Korbbogen = 4,
            Toriconical = 5,
            Conical = 6,
        }

        public int? ModelId { get; set; }

        public string Desc { get; set; }

        public DiaType? DiameterType { get; set; }

        public HeadType? hType { get; set; }

        public double? oDia { get; set; }

        public double? iDia { get; set; }

        public double? Thk { get; set; }

        public double? StraightFlangeLen { get; set; }

        public double? oHeight { get; set; }

        public double? iHeight { get; set; }

        public double? iKnuckleRad { get; set; }

        public double? iSphericalRad { get; set; }

        public double? oSphericalRad { get; set; }

        public double? SmallEnd_oDia { get; set; }

        public double? SmallEnd_iDia { get; set; }

        public double? HalfApexAngle { get; set; }

        public double? ConeLength { get; set; }

        public double? LocationOfTanline { get; set; }

        public ThinType? ThinningType { get; set; }

        public double? ThinAbsolute { get; set; }

        public double? ThinPercent { get; set; }

        public double? InternalCorrosion { get; set; }

        public double? ExternalCorrosion { get; set; }

        public Materials.Material Matl { get; set; }
    }
}
