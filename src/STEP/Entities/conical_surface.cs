/*
 * Defines a cone by a 3D placement, a radius and a semi_angle, both stored as doubles with no
 * range checks.
 */
namespace STEP.Entities
{
    public class conical_surface 
    {
        public string name { get;set; }
        public axis2_placement_3d position { get;set; }
        public double radius { get;set; }
        public double semi_angle { get;set; }
    }
}
