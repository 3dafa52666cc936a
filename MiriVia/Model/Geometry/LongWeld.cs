/*
 * Holds a weld record with its WeldType, XrayType, Orientation, Offset, Length and
 * JointEfficiency, all nullable and nulled by the constructor.
 */
namespace MiriVia.Model.Geometry
{
    public class LongWeld
    {
        public LongWeld()
        {
            ModelId = null;
            Desc = null;
            WeldType = null;
            XrayType = null;
            Orientation = null;
            Offset = null;
            Length = null;
            JointEfficiency = null;
        }

        public int? ModelId { get; set; }

        public string Desc { get; set; }

        /// <summary>
        /// The WeldType and XrayType properties share their names with their own types, and C#
        /// resolves each use of such a name by context.
        /// </summary>
        public WeldType? WeldType { get; set; }

        public XrayType? XrayType { get; set; }

        public double? Orientation { get; set; }

        public double? Offset { get; set; }

        public double? Length { get; set; }

        public double? JointEfficiency { get; set; }
    }
}
