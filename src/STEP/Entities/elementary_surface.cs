/*
 * Holds a 3D placement and a name typed as a Types supertype value.
 */
namespace STEP.Entities
{
    public class elementary_surface 
    {
        public Types.elementary_surface___SUPERTYPE name { get;set; }
        public axis2_placement_3d position { get;set; }
    }
}
