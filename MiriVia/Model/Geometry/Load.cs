/*
 * Holds the force components LoadFx to LoadFz, the moment components MomentMx to MomentMz,
 * Standout and a LoadAtShellSurface flag, all nullable. The constructor nulls every property, so
 * an unset component stays distinct from a zero one.
 */
namespace MiriVia.Model.Geometry
{
    public class Load
    {
        public Load()
        {
            ModelId = null;
            Desc = null;
            LoadAtShellSurface = null;
            Standout = null;
            LoadFx = null;
            LoadFy = null;
            LoadFz = null;
            MomentMx = null;
            MomentMy = null;
            MomentMz = null;
        }

        public int? ModelId { get; set; }

        public string Desc { get; set; }

        public bool? LoadAtShellSurface { get; set; }

        public double? Standout { get; set; }

        public double? LoadFx { get; set; }

        public double? LoadFy { get; set; }

        public double? LoadFz { get; set; }

        public double? MomentMx { get; set; }

        public double? MomentMy { get; set; }

        public double? MomentMz { get; set; }
    }
}
