/*
 * Pairs a parent ModelId and a child ModelId, both int? and null until assigned.
 */
namespace MiriVia.Model.Geometry
{
    public class Link
    {
        public Link()
        {
            ModelParentId = null;
            ModelChildId = null;
        }

        public int? ModelParentId { get; set; }

        public int? ModelChildId { get; set; }
    }
}
