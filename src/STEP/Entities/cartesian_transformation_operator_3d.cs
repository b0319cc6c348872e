/*
 * Repeats cartesian_transformation_operator's fields without inheriting them, with name_item_ as a
 * plain string, and adds an axis3 direction; an unassigned scale reads as 0.
 */
namespace STEP.Entities
{
    public class cartesian_transformation_operator_3d 
    {
        public string name_item_ { get;set; }
        public string name_transformation_ { get;set; }
        public string description { get;set; }
        public direction axis1 { get;set; }
        public direction axis2 { get;set; }
        public cartesian_point local_origin { get;set; }
        public double scale { get;set; }
        public direction axis3 { get;set; }
    }
}
