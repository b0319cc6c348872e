/*
 * Has the same fields as b_spline_curve, namely degree, control points, curve_form and the closed
 * and self-intersect flags, except that name is a plain string.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class bezier_curve 
    {
        public string name { get;set; }
        public int degree { get;set; }
        public List<cartesian_point> control_points_list { get;set; }
        public Types.b_spline_curve_form___ENUM curve_form { get;set; }
        public bool closed_curve { get;set; }
        public bool self_intersect { get;set; }
    }
}
