/*
 * Describes a surface by separate u and v degrees, one flat control point list, a surface_form
 * enum and u_closed, v_closed and self_intersect flags; name holds a Types supertype value.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class b_spline_surface 
    {
        public Types.b_spline_surface___SUPERTYPE name { get;set; }
        public int u_degree { get;set; }
        public int v_degree { get;set; }
        public List<cartesian_point> control_points_list { get;set; }
        public Types.b_spline_surface_form___ENUM surface_form { get;set; }
        public bool u_closed { get;set; }
        public bool v_closed { get;set; }
        public bool self_intersect { get;set; }
    }
}
