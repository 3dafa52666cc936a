using MiriVia.Model.Materials;
using System;

namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Date of creation: 08/27/2021
    /// This class holds all the properties related to the Base Plate defined in the model.
    /// </summary>
    public class BasePlate
    {
        public int? ModelId { get; set; }            // Model Id of the equipment.

        public string  Desc { get; set; }           // Decription of the Base

        /// <summary>
        /// Nullable enum, so a missing type does not fall back to the first member.
        /// </summary>
        public BaseConfig? BaseType { get; set; }    // Type of the Base : Straigth, Tapered , singleGusset , Double Gusset or Wide Guesset

        public bool? WeldedToDeck { get; set; }      // Option to Weld to Deck None = false,WeldToDeck = True

        public BltType? BoltType { get; set; }      // Bolt Type of BasePlate

        /// <summary>
        /// Inch and ISO sizes sit side by side; nothing here enforces that only one is set.
        /// </summary>
        public BltSizeInch? BoltSizeInch { get; set; }     // Bolt Size in Inch

        public BltSizeISO? BoltSizeISO { get; set; }      // Bolt Size in ISO.

        public double? BoltQty { get; set; }                // Bolt Quantity

        /// <summary>
        /// Example of the stated rule: OD 1000, bolt dia 24 and gusset 12 give 1000 + 48 + 48 =
        /// 1096.
        /// </summary>
        public double? BoltCircleDiameter { get; set; }    // Bolt Circle Diameter  Bolt circle diameter, typically outside diameter plus 2 times the bolt diameter plus4 times the gusset thickness.

        public double? BoltDia { get; set; }               // Bolt Diameter

        public double? BoltArea { get; set; }              // Bolt Area

        /// <summary>
        /// A negative input is a flag for a computed value. Example: circle 1096 and 12 bolts give
        /// 3.1416 * 1096 / 12, about 287.
        /// </summary>
        public double? BoltPitch { get; set; }             // Distance between bolts   The user can input a negative number which will then be calculated as the circumference divided by the number of bolts.

        public double? BaseOD { get; set; }                //   Outside Diameter of  Base

        /// <summary>
        /// Nothing here checks that the ID is smaller than the OD.
        /// </summary>
        public double? BaseID { get; set; }                //   Inside Diameter of Base

        public double? BaseThk { get; set; }               //   Base Thickness

        public double? SkirtOD { get; set; }               //   Skirt  Outer Diameter

        public double? SkirtID { get; set; }               //   Skirt Inner Diameter

        public double? GussetThickness { get; set; }       //   Gusset Thickness

        public double? GussetDepth { get; set; }           //   Gusset Depth

        public double? GussetHeight { get; set; }          //   Gusset Height

        public double? GussetAngle { get; set; }           //   Gusset Outside Angle

        public double? GussetAngleHeight { get; set; }     //   Gusset Angle Bend Height

        public double? TopPlateDepth { get; set; }        //   Top Plate Depth

        public double? TopPlateWidth { get; set; }         //   Top Plate Width

        public double? TopPlateThk { get; set; }           //   Top Plate Thickness

        public double? DistBetweenGussets { get; set; }    //   Distance Between Gussets

        public double? DistBetweenGussetsOverBolts { get; set; }   //   Distance Between Gussets Over Bolts

        public double? Location { get; set; }              //   Location of BasePlate along the length of the vessel

        /// <summary>
        /// Plate and bolt materials are separate references and either may be null.
        /// </summary>
        public Material Matl { get; set; }                 //   Material of BasePlate

        public Material MatlBolt { get; set; }             //   Material of BasePlate Bolt

        public double? InternalCorrosion { get; set; }     //   Internal Corrosion allowance

        public double? ExternalCorrosion { get; set; }     //   External Corrosion allowance
    }
}
