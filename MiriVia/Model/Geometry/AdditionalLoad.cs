using MiriVia.Model.Materials;

namespace MiriVia.Model.Geometry
{
    /// <summary>
    /// Date of creation: 08/27/2021
    /// This class holds all the properties related to the Additional Load defined in the model.
    /// </summary>
    public class AdditionalLoad
    {
        /// <summary>
        /// Every value is nullable, so null means not set and must not be read as zero.
        /// </summary>
        public int? ModelId { get; set; }                     //Model id of the equipment.

        public string Desc { get; set; }                      // Additional Load description

        public double? Mass { get; set; }                     // Additional Load mass

        public double? LoadFx { get; set; }                   // Additional Load load in X axis

        public double? LoadFy { get; set; }                   // Additional Load load in Y axis

        public double? LoadFz { get; set; }                   // Additional Load load in Z axis

        public double? MomentMy { get; set; }                 // Additional Load moment  in Y axis

        public double? MomentMz { get; set; }                 // Additional Load moment in Z axis

        public double? WindArea { get; set; }                 // Additional Load wind area

        /// <summary>
        /// Units and reference direction for the angle are not fixed by this class.
        /// </summary>
        public double? Orientation { get; set; }              // Additional Load orientation angle

        /// <summary>
        /// Only meaningful together with the load and moment values it connects.
        /// </summary>
        public double? MomentArm { get; set; }                // Additional Load Moment Arm distance between the two load applicavble

        public double? Location { get; set; }                 // Additional Load location

    }
}
