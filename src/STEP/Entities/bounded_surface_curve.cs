/*
 * Combines a 3D curve, a list of pcurve-or-surface select values and a master_representation enum;
 * its fields match intersection_curve's exactly.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class bounded_surface_curve 
    {
        public string name { get;set; }
        public curve curve_3d { get;set; }
        public List<Types.pcurve_or_surface___SELECT> associated_geometry { get;set; }
        public Types.preferred_surface_curve_representation___ENUM master_representation { get;set; }
    }
}
