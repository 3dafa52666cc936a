using MiriVia.Model.Materials;
using System;

namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Date of creation: 08/27/2021
    /// This class holds all the properties related to the Cone defined in the model.
    /// </summary>
    public class Cone
    {
        public int? ModelId { get; set; } // Model Id of the equipment

        public string Desc { get; set; } // Cone description

        /// <summary>
        /// Decides whether the oDia or the iDia values are the inputs used.
        /// </summary>
        public DiaType? DiameterType { get; set; } // Diameter type of the Cone : enum iDia = 0,oDia 

        public double? SmallEnd_oDia { get; set; } // Cone outer diameter at the Small End

        public double? SmallEnd_iDia { get; set; } // Cone inner diameter at the Small End

        /// <summary>
        /// Flag for each end that selects whether the knuckle radius comes from the user or from
        /// the program.
        /// </summary>
        public bool? SmallEnd_Krad_YN { get; set; } // Option to decide whter Knuckle radius can be calculated by user or program

        public double? SmallEnd_Krad { get; set; } // Knuckle radius

        public double? SmallEnd_Location { get; set; } // Knuckle radius independent location

        public double? LargeEnd_oDia { get; set; } // Cone outer diameter at the Large End

        public double? LargeEnd_iDia { get; set; } // Cone inner diameter at the Large End

        public bool? LargeEnd_Krad_YN { get; set; } // Option to decide whter Knuckle radius can be calculated by user or program

        public double? LargeEnd_Krad { get; set; } // Knuckle radius

        public double? LargeEnd_Location { get; set; }  // Knuckle radius independent location

        public double? Thk { get; set; } // Cone thickness

        /// <summary>
        /// Length, half apex angle and end diameters overlap, and nothing here keeps them
        /// consistent.
        /// </summary>
        public double? LengthTanTan { get; set; } // Tangent to tangent length of cone

        public double? HalfApexAngle { get; set; } // Half Apex angle of cone

        public bool? Reversed { get; set; } // Is cone reversed  : False,  True

        /// <summary>
        /// The thinning type selects whether ThinAbsolute or ThinPercent applies.
        /// </summary>
        public ThinType? ThinningType { get; set; }  // Thining Type

        public double? ThinAbsolute { get; set; } // Cone thinning absolute value

        public double? ThinPercent { get; set; }  // Cone thinning percent value

        public double? InternalCorrosion { get; set; } // Internal Corrosion Allowance

        public double? ExternalCorrosion { get; set; } // External Corrosion Allowance

        /// <summary>
        /// May be null; the licence check runs only when a Material is created.
        /// </summary>
        public Material Matl { get; set; }  // Matrial Data Strcuture which has information of Material Database.

    }
}
