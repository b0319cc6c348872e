/*
 * Holds a 3D curve, a list of pcurve-or-surface select values and a master_representation enum,
 * the same fields as bounded_surface_curve but in an unrelated type.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class intersection_curve 
    {
        public string name { get;set; }
        public curve curve_3d { get;set; }
        public List<Types.pcurve_or_surface___SELECT> associated_geometry { get;set; }
        public Types.preferred_surface_curve_representation___ENUM master_representation { get;set; }
    }
}
