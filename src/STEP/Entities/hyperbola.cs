/*
 * Defines a hyperbola by a placement select value and the semi_axis and semi_imag_axis doubles.
 */
namespace STEP.Entities
{
    public class hyperbola 
    {
        public string name { get;set; }
        public Types.axis2_placement___SELECT position { get;set; }
        public double semi_axis { get;set; }
        public double semi_imag_axis { get;set; }
    }
}
