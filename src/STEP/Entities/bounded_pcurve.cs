/*
 * References a basis surface and a definitional_representation held as reference_to_curve.
 */
namespace STEP.Entities
{
    public class bounded_pcurve 
    {
        public string name { get;set; }
        public surface basis_surface { get;set; }
        public definitional_representation reference_to_curve { get;set; }
    }
}
