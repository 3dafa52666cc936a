using MiriVia.Model.Materials;
using System;
using System.Linq;

namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Date of creation: 08/27/2021
    /// This class holds all the properties related to the Bolt and Gasket defined in the model. 
    /// </summary>
    public class BoltGask
    {
        public int? ModelId { get; set; }                 // Model Id of the equipment.

        public string Desc { get; set; }                 // Bolt and Gasket Description

        /// <summary>
        /// Same enums as the base plate bolts, so changes to them affect both classes.
        /// </summary>
        public BltType? BoltType { get; set; }             // Type of the Bolt being used

        public BltSizeInch? BoltSizeInch { get; set; }    // Bolt Size in Inch

        public BltSizeISO? BoltSizeISO { get; set; }     // Bolt Size in ISO 

        /// <summary>
        /// Implicit values from 0 to 7 as listed on the property below, so inserting a member
        /// shifts every later one.
        /// </summary>
        public enum TiteMethod                    // Type of Method to titr the bolt on to the neck of the Head.
        {
            WrenchUncontrolled,
            WrenchImpact,
            WrenchTorqued,
            HydraulicTensioner,
            WrenchElongChk,
            HydraulicElongChk,
            WrenchNumTurnChk,
            WrenchNum_Torque
        }
       
        /// <summary>
        /// Nullable, so unset stays distinct from WrenchUncontrolled.
        /// </summary>
        public TiteMethod? BoltTiteMethod { get; set; }     // Type of Method to titr the bolt on to the neck of the Head. : WrenchUncontrolled = 0,  WrenchImpact = 1,  WrenchTorqued = 2,  HydraulicTensioner = 3,  WrenchElongChk = 4,  HydraulicElongChk = 5,  WrenchNumTurnChk = 6,  WrenchNum_Torque = 7

        /// <summary>
        /// This enum is declared but the gasket type property below is a plain string.
        /// </summary>
        public enum GaskType                   // Types of Gasket
        {
            RubberRings,
            ElastomersNoInsert,
            NonMetalicFlat,
            ElastomersCottonInsert,
            ElastomersFibreInsert,
            VegetableFibre,
            SpiralWound,
            CorrugatedMetalJacketed,
            CorrugatedMetal,
            FlatMetalJacketed,
            GroovedMetal,
            SolidFlatMetal,
            RingJointOctagonal,
            RingJointRounded
        }

        /// <summary>
        /// A string, so any text is accepted and nothing ties it to the GaskType names.
        /// </summary>
        public string GasketType { get; set; }                  // Type of the Gasket being used

        public enum GaskSeat                     // Type of Gasket Seating Used.
        {
            /// <summary>
            /// Uses -1 as an explicit no-value member, separate from a null property; ColumnI is
            /// then 0 and ColumnII is 1.
            /// </summary>
            GaskSeatNULL = -1,
            ColumnI,
            ColumnII
        }
        
        public GaskSeat? GasketSeating { get; set; }         // Type of Gasket Seating Used.

        public enum GRingType                    // Type of the Gasket Seating Ring used.
        {
            /// <summary>
            /// None is pinned to 0, so External is 1 and External_Internal is 2.
            /// </summary>
            None = 0,
            External,
            External_Internal
        }

        public GRingType? GuideRingType { get; set; }         // Type of the Gasket Seating Ring used. : None=0, External=1, External_Internal=2
        
        /// <summary>
        /// Guide ring sizes apply only when the ring type is not None.
        /// </summary>
        public double? GuideRingOD { get; set; }              // Outside Diameter of Guide Ring

        public double? GuideRingID { get; set; }              // Inside Diameter of Guide Ring

        public double? GasketOD { get; set; }                 // Gasket Outside Diameter,

        public double? GasketID { get; set; }                 // Gasket Inside Diameter,

        public double? GasketThk { get; set; }                // Gasket Thickness,

        public double? GasketRingDia { get; set; }            // Gasket Ring Diameter,

        public double? GasketRingWidth { get; set; }          // Gasket Ring Width,

        /// <summary>
        /// The m and y factors are plain values; nothing here ties them to the gasket type.
        /// </summary>
        public double? GasketFactorM { get; set; }            // Gasket Factor (m) 

        public double? GasketFactorY { get; set; }            // Gasket Factor (y) 

        public double? GasketNMin { get; set; }               // N-min 

        public double? BoltDia { get; set; }                  // Bolt Diameter,

        public double? BoltArea { get; set; }                 // Bolt Area,

        public double? MinBoltPitch { get; set; }             // Minimum Bolt Pitch

        public double? MinBoltHubClear { get; set; }          // Minimum Distance from Bolt to Hub

        public double? MinBoltEdgeClear { get; set; }         // Minimum Distance from Bolt to Edge

        public double? BoltThreadPitch { get; set; }          // Bolt Thread Pitch

        public double? InternalCorrosion { get; set; }        // Internal Corrosion Allowance

        public double? ExternalCorrosion { get; set; }        // External Corrosion Allowance

        /// <summary>
        /// May be null; the Material constructor, and with it the licence check, runs only when one
        /// is created.
        /// </summary>
        public Material Matl { get; set; }                    // Matrial Data Strcuture which has information of Material Database.
    }
}
