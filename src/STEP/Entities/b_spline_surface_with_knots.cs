/*
 * Repeats b_spline_surface's degrees, control points, form and flags, with a string name, instead
 * of inheriting them. It adds multiplicity and knot lists for each of u and v, plus a knot_spec
 * list, and nothing ties the lengths of these lists together.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class b_spline_surface_with_knots 
    {
        public string name { get;set; }
        public int u_degree { get;set; }
        public int v_degree { get;set; }
        public List<cartesian_point> control_points_list { get;set; }
        public Types.b_spline_surface_form___ENUM surface_form { get;set; }
        public bool u_closed { get;set; }
        public bool v_closed { get;set; }
        public bool self_intersect { get;set; }
        public List<int> u_multiplicities { get;set; }
        public List<int> v_multiplicities { get;set; }
        public List<double> u_knots { get;set; }
        public List<double> v_knots { get;set; }
        public List<Types.knot_type___ENUM> knot_spec { get;set; }
    }
}
