using MiriVia.Model.Materials;
using System;

namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Date of creation: 08/27/2021
    /// This class holds all the properties related to the Attachment defined in the model.
    /// </summary>
    public class Attachment
    {
        public int? ModelId { get; set; }         //Model id of the equipment.

        public string Desc { get; set; }         // Attachment Description

        /// <summary>
        /// Members have implicit values starting at zero, so reordering them changes stored
        /// numbers.
        /// </summary>
        public enum AttType                      // Attachment Type SolidCircular = 0,Rectangular = 1,Square = 2,
        {
            SolidCircular,
            Rectangular,
            Square
        }

        /// <summary>
        /// Nullable, so an unset type stays distinct from SolidCircular, which is zero.
        /// </summary>
        public AttType? AttachType { get; set; }    // Attachment Type SolidCircular = 0,Rectangular = 1,Square = 2,

        public enum PadType                         // Type of Pad
        {
            /// <summary>
            /// Values are explicit, so stored numbers stay stable if members are reordered.
            /// </summary>
            None = 0,
            InsertPlate = 1,
            ReinforcingPad = 2
        }
        /// <summary>
        /// Null means not given, which differs from an explicit None.
        /// </summary>
        public PadType? AttachPadType { get; set; }       // Pad Type None=0,InsertPlate=1,ReinforcingPad=2

        public double? Standout { get; set; }            //Standout distance of  the attachment

        public double? Orientation { get; set; }         // Attachment angle orientation

        public double? AttachHeadOffset { get; set; }     // Head offset distance

        public double? Location { get; set; }             // Lacaciion of Attachment along the veseel length

        /// <summary>
        /// Used for a circular attachment; the width pair is used for the other types.
        /// </summary>
        public double? AttachOD { get; set; }             // Attachment Outside Diameter

        public double? AttachLongWidth { get; set; }     // Attachment width along longitudinal direction

        public double? AttachCircWidth { get; set; }     // Attachment width along circumferential direction

        /// <summary>
        /// Pad sizes matter only when the pad type is not None.
        /// </summary>
        public double? PadOD { get; set; }                // Pad Outer Diameter

        public double? PadThk { get; set; }               // Pad Thickness

        public double? PadLongWidth { get; set; }        // Pad Width along longitudnal direction

        public double? PadCircWidth { get; set; }         // Pad Width along circumferential direction

        /// <summary>
        /// May be null when no pad is defined; no default is created.
        /// </summary>
        public Material MatlPad { get; set; }             // Material Data of pad

    }

}
