/*
 * Defines a cylinder by a 3D placement and a double radius.
 */
namespace STEP.Entities
{
    public class cylindrical_surface 
    {
        public string name { get;set; }
        public axis2_placement_3d position { get;set; }
        public double radius { get;set; }
    }
}
