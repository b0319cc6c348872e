/*
 * Holds u and v degrees, a single control point list, a surface_form enum and three bool flags,
 * matching b_spline_surface except that name is a plain string; the flags read false unless set.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class bezier_surface 
    {
        public string name { get;set; }
        public int u_degree { get;set; }
        public int v_degree { get;set; }
        public List<cartesian_point> control_points_list { get;set; }
        public Types.b_spline_surface_form___ENUM surface_form { get;set; }
        public bool u_closed { get;set; }
        public bool v_closed { get;set; }
        public bool self_intersect { get;set; }
    }
}
