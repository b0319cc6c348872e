/*
 * Holds a named location point and a single axis direction.
 */
namespace STEP.Entities
{
    public class axis2_placement_2d 
    {
        public string name { get;set; }
        public cartesian_point location { get;set; }
        public direction axis { get;set; }
    }
}
