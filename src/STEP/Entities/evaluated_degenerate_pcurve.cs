/*
 * Has bounded_pcurve's basis surface and curve representation fields, repeated rather than
 * inherited, plus an equivalent_point cartesian_point.
 */
namespace STEP.Entities
{
    public class evaluated_degenerate_pcurve 
    {
        public string name { get;set; }
        public surface basis_surface { get;set; }
        public definitional_representation reference_to_curve { get;set; }
        public cartesian_point equivalent_point { get;set; }
    }
}
