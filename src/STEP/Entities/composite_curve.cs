/*
 * Holds an ordered segment list and a self_intersect flag, with the same fields as boundary_curve.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class composite_curve 
    {
        public string name { get;set; }
        public List<composite_curve_segment> segments { get;set; }
        public bool self_intersect { get;set; }
    }
}
