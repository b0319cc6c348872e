/*
 * Describes a curve by a degree, an ordered control point list, a curve_form enum and closed and
 * self-intersection flags; name holds a Types supertype value.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class b_spline_curve 
    {
        public Types.b_spline_curve___SUPERTYPE name { get;set; }
        public int degree { get;set; }
        public List<cartesian_point> control_points_list { get;set; }
        public Types.b_spline_curve_form___ENUM curve_form { get;set; }
        public bool closed_curve { get;set; }
        public bool self_intersect { get;set; }
    }
}
