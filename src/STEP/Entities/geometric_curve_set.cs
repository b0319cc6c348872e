/*
 * Holds a named list of geometric_set_select values in elements.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class geometric_curve_set 
    {
        public string name { get;set; }
        public List<Types.geometric_set_select___SELECT> elements { get;set; }
    }
}
