using System.Collections.Generic;
using System.Linq;

namespace MiriVia.Model.Materials
{
    /// <summary>
    /// This class holds a material name and a material ID
    /// for use in the system.  These materials are built from
    /// data that was loaded from the System, many were hardcoded and
    /// in some cases (i.e. UD materials) they were creatd by the user.
    /// </summary>
    public class Material
    {
        /// <summary>
        /// Kept as a string key; nothing here checks that it matches a record or that it is unique.
        /// </summary>
        public string id { get; set; }  //Key for material record in System table.
        public string name { get; set; }
        public string ProductForm { get; set; }
        public string UNS { get; set; }
        public bool isUserDefined { get; set; }
        public List<Material_CodeYear_Relation> codeYears { get; set; }  //Code years associated with this material.

        /// <summary>
        /// Each Material owns its own licence checker, created before the constructor body runs.
        /// </summary>
        private readonly TORVIDEX_License license = new TORVIDEX_License();
        protected virtual void ValidateLicensing()
        {
            license.CheckMiriViaLicense();
        }
        ///-------------------------------------------------------------

        /// <summary>
        /// Constructor simply creates the list for the
        /// associated code years.
        /// </summary>
        public Material()
        {
            // The licence check runs before anything else, so a failing check stops construction
            // and no instance with a code year list is returned.
            ValidateLicensing();
            // Always starts empty rather than null, so callers can add relations without a null
            // test.
            codeYears = new List<Material_CodeYear_Relation>();
        }
    }

    /// <summary>
    /// Links one material to one code year by their record IDs; duplicates are not prevented.
    /// </summary>
    public class Material_CodeYear_Relation
    {
        public string material_id { get; set; }
        public string codeyear_id { get; set; }

        /// <summary>
        /// With this constructor, the user can specify the material_id and codeyear_id
        /// of the two objects in this relation.
        /// </summary>
        /// <param name="material_id">Material record ID</param>
        /// <param name="codeyear_id">Code year record ID.</param>
        public Material_CodeYear_Relation(string material_id, string codeyear_id)
        {
            this.material_id = material_id;
            this.codeyear_id = codeyear_id;
        }
    }
}
