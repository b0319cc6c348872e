/*
 * Bounds a basis surface with a list of boundary_curve objects, plus an implicit_outer flag that
 * defaults to false.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class curve_bounded_surface 
    {
        public string name { get;set; }
        public surface basis_surface { get;set; }
        public List<boundary_curve> boundaries { get;set; }
        public bool implicit_outer { get;set; }
    }
}
