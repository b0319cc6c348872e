/*
 * Holds two axis directions, a local origin and a scale, plus a name_item_ held as a Types
 * supertype value and a name_transformation_ string; scale reads 0 when never assigned.
 */
namespace STEP.Entities
{
    public class cartesian_transformation_operator 
    {
        public Types.cartesian_transformation_operator_3d___SUPERTYPE name_item_ { get;set; }
        public string name_transformation_ { get;set; }
        public string description { get;set; }
        public direction axis1 { get;set; }
        public direction axis2 { get;set; }
        public cartesian_point local_origin { get;set; }
        public double scale { get;set; }
    }
}
