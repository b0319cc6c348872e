/*
 * Pairs a parent curve with a cartesian_transformation_operator held as transformation.
 */
namespace STEP.Entities
{
    public class curve_replica 
    {
        public string name { get;set; }
        public curve parent_curve { get;set; }
        public cartesian_transformation_operator transformation { get;set; }
    }
}
