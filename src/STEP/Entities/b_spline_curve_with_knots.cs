/*
 * Repeats b_spline_curve's degree, control points, form and flags, with a string name, instead of
 * inheriting them, and adds knot_multiplicities, knots and knot_spec lists. Nothing ties the
 * lengths of these lists to each other.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class b_spline_curve_with_knots 
    {
        public string name { get;set; }
        public int degree { get;set; }
        public List<cartesian_point> control_points_list { get;set; }
        public Types.b_spline_curve_form___ENUM curve_form { get;set; }
        public bool closed_curve { get;set; }
        public bool self_intersect { get;set; }
        public List<int> knot_multiplicities { get;set; }
        public List<double> knots { get;set; }
        public List<Types.knot_type___ENUM> knot_spec { get;set; }
    }
}
