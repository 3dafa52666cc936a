using System;

namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Date of creation: 08/25/2021
    /// This class holds all the properties of Circumferential Weld component defined in the Model.
    /// </summary>

    public class CircWeld
    {
        public int? ModelId { get; set; }         // Model ID of the equipment

        public string Desc { get; set; }          // Welding Description

        /// <summary>
        /// Both enums are nullable, so an unset value stays distinct from the first member.
        /// </summary>
        public WeldType? wType { get; set; }       // Weld Type

        public XrayType? xType { get; set; }       // XRay Type or Method

        public double? Location { get; set; }      // Location of the Circumferential Weld along the vessel

        /// <summary>
        /// No comment gives units or meaning, and nothing relates it to Location.
        /// </summary>
        public double? Length { get; set; }

        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        public double? JointEfficiency { get; set; }  // Vessel joint efficiency
    }
}
