/*
 * Defines a circle by a placement select value and a double radius.
 */
namespace STEP.Entities
{
    public class circle 
    {
        public string name { get;set; }
        public Types.axis2_placement___SELECT position { get;set; }
        public double radius { get;set; }
    }
}
