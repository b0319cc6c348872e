/*
 * Holds an ordered list of composite_curve_segment objects and a self_intersect flag.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class boundary_curve 
    {
        public string name { get;set; }
        public List<composite_curve_segment> segments { get;set; }
        public bool self_intersect { get;set; }
    }
}
