/*
 * Places an axis by a cartesian_point location and a direction.
 */
namespace STEP.Entities
{
    public class axis1_placement 
    {
        public string name { get;set; }
        public cartesian_point location { get;set; }
        public direction axis { get;set; }
    }
}
