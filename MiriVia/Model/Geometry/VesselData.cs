/*
 * Holds settings for the whole vessel: units, horizontal or vertical orientation, which side is
 * the datum, the handedness rule, and two axes as Cosines, all null until set.
 */
namespace MiriVia.Model.Geometry
{
    public class VesselData
    {
        public Units? VesselUnits { get; set; }
        public Orientation? VesselOrientation { get; set; }
        public Direction? VesselDirection { get; set; }
        public OrientationRule? VesselDirectionRule { get; set; }
        /// <summary>
        /// Both axes are references that start null, so a Cosines object has to be created before
        /// its components can be set.
        /// </summary>
        public Cosines VesselCenterlineAxis { get; set; }
        public Cosines ZeroDegreeOrientationAxis { get; set; }

        public VesselData()
        {
            VesselUnits = null;
            VesselOrientation = null;
            VesselDirection = null;
            VesselDirectionRule = null;
            VesselCenterlineAxis = null;
            ZeroDegreeOrientationAxis = null;
        }

        /// <summary>
        /// Numbers are fixed on each enum so a stored integer keeps meaning the same member.
        /// </summary>
        public enum Units
        {
            SI = 0,
            US = 1,
        }

        public enum Orientation
        {
            Horizontal = 0,
            Vertical = 1,
        }

        public enum Direction
        {
            Datum_Left = 0,
            Datum_Right = 1,
        }

        public enum OrientationRule
        {
            Right_Hand = 0,
            Left_Hand = 1,
        }
    }
}
