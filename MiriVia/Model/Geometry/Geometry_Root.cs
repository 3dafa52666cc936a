/*
 * Gathers every component of a vessel model into one object, with a separate list for each
 * component kind plus a single vessel data record. Construction first runs a license check and
 * then gives every list a new empty instance, so callers can add items at once and each count
 * property starts at zero. The count properties read the live lists, so they follow any adds or
 * removes, and they follow a list that a caller swaps in through its setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace MiriVia.Model.Geometry
{
    //This class holds all the geometry components.
    public class Geometry_Root
    {
        /// <summary>
        /// Each list starts empty from the constructor. A setter can swap in another list, which
        /// then backs the matching count property.
        /// </summary>
        public List<Head> Heads { get; set; }
        public List<Shell> Shells { get; set; }
        public List<Cone> Cones { get; set; }
        public List<CircWeld> CWelds { get; set; }
        public List<LongWeld> LWelds { get; set; }
        public List<Nozzle> Nozzles { get; set; }
        public List<Ring> Rings { get; set; }
        public List<Flange> Flanges { get; set; }
        public List<FlatCover> FlatCovers { get; set; }
        public List<Saddle> Saddles { get; set; }
        public List<BoltGask> BoltGasks { get; set; }
        public List<BasePlate> BasePlates { get; set; }
        public List<TubeSheet> TubeSheets { get; set; }
        public List<TubeBundle> TubeBundles { get; set; }
        public List<FloatingHead> FloatingHeads { get; set; }
        public List<Load> Loads { get; set; }
        public List<Attachment> Attachments { get; set; }
        public List<AdditionalLoad> AdditionalLoads { get; set; }
        public List<ThinExpansionJoint> ThinExpansionJoints { get; set; }
        public List<Skirt> Skirts { get; set; }
        public List<Link> Links { get; set; }
        public List<DesignData> DesignCond { get; set; }

        /// <summary>
        /// The constructor leaves this null, so it must be assigned before any of its members are
        /// read.
        /// </summary>
        public VesselData ModelData { get; set; }

        /// <summary>
        /// Each count calls the LINQ Count extension on its list at every read, so a list set to
        /// null makes the read throw ArgumentNullException.
        /// </summary>
        public int CondQty { get { return DesignCond.Count(); } }
        public int LinkQty { get { return Links.Count(); } }
        public int ThinExpansionJointQty { get { return ThinExpansionJoints.Count(); } }
        public int FloatingHeadQty { get { return FloatingHeads.Count(); } }
        public int TubeSheetQty { get { return TubeSheets.Count(); } }
        public int TubeBundleQty { get { return TubeBundles.Count(); } }
        public int BasePlateQty { get { return BasePlates.Count(); } }
        public int AdditionalLoadQty { get { return AdditionalLoads.Count(); } }
        public int SkirtQty { get { return Skirts.Count(); } }
        public int AttachmentQty { get { return Attachments.Count(); } }
        public int LoadQty { get { return Loads.Count(); } }
        public int FlatCoverQty { get { return FlatCovers.Count(); } }
        public int BoltGaskQty { get { return BoltGasks.Count(); } }
        public int SaddleQty { get { return Saddles.Count(); } }
        public int FlangeQty { get { return Flanges.Count(); } }
        public int RingQty { get { return Rings.Count(); } }
        public int NozzleQty { get { return Nozzles.Count(); } }
        public int ShellQty { get { return Shells.Count(); } }
        public int ConeQty { get { return Cones.Count(); } }
        public int CWeldQty { get { return CWelds.Count(); } }
        public int LWeldQty { get { return LWelds.Count(); } }
        public int HeadQty { get { return Heads.Count(); } }


        /// <summary>
        /// Field initializers run before the constructor body, so this instance already exists when
        /// the constructor calls ValidateLicensing.
        /// </summary>
        private readonly TORVIDEX_License license = new TORVIDEX_License();
        /// <summary>
        /// Because this is virtual, a derived class can replace the check, and its override runs
        /// from the base constructor before the derived constructor body.
        /// </summary>
        protected virtual void ValidateLicensing()
        {
            license.CheckMiriViaLicense();
        }
        ///-------------------------------------------------------------
        /// <summary>
        /// Constructor simply sets all the component collections to new lists.
        /// </summary>
        public Geometry_Root()
        {
            // The check runs before any list is created, so an exception from it ends construction
            // with no lists built.
            ValidateLicensing();
            Heads = new List<Head>();
            Shells = new List<Shell>();
            Cones = new List<Cone>();

            CWelds = new List<CircWeld>();
            LWelds = new List<LongWeld>();

            Nozzles = new List<Nozzle>();
            Rings = new List<Ring>();

            Flanges = new List<Flange>();
            FlatCovers = new List<FlatCover>();
            Saddles = new List<Saddle>();
            BoltGasks = new List<BoltGask>();
            Loads = new List<Load>();
            Attachments = new List<Attachment>();
            Skirts = new List<Skirt>();
            BasePlates = new List<BasePlate>();
            AdditionalLoads = new List<AdditionalLoad>();
            TubeSheets = new List<TubeSheet>();
            TubeBundles = new List<TubeBundle>();
            FloatingHeads = new List<FloatingHead>();
            ThinExpansionJoints = new List<ThinExpansionJoint>();
            Links = new List<Link>();

            DesignCond = new List<DesignData>();

            ModelData = null;

        }
    }
}
