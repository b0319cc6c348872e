/*
 * Holds a named location point plus two direction references, axis and ref_direction, each null
 * until set.
 */
namespace STEP.Entities
{
    public class axis2_placement_3d 
    {
        public string name { get;set; }
        public cartesian_point location { get;set; }
        public direction axis { get;set; }
        public direction ref_direction { get;set; }
    }
}
