/*
 * Has composite_curve's segment list and self_intersect flag, but its name holds a Types supertype
 * value instead of a string.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class composite_curve_on_surface 
    {
        public Types.composite_curve_on_surface___SUPERTYPE name { get;set; }
        public List<composite_curve_segment> segments { get;set; }
        public bool self_intersect { get;set; }
    }
}
