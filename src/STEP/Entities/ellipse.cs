/*
 * Defines an ellipse by a placement select value and two semi-axis doubles, with no check of one
 * against the other.
 */
namespace STEP.Entities
{
    public class ellipse 
    {
        public string name { get;set; }
        public Types.axis2_placement___SELECT position { get;set; }
        public double semi_axis_1 { get;set; }
        public double semi_axis_2 { get;set; }
    }
}
