/*
 * Defines a torus by a 3D placement, major and minor radii, and a select_outer flag that reads
 * false unless set.
 */
namespace STEP.Entities
{
    public class degenerate_toroidal_surface 
    {
        public string name { get;set; }
        public axis2_placement_3d position { get;set; }
        public double major_radius { get;set; }
        public double minor_radius { get;set; }
        public bool select_outer { get;set; }
    }
}
