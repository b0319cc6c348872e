/*
 * Holds a list of geometric_set_select elements, like geometric_curve_set, but its name_ is a
 * Types supertype value.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class geometric_set 
    {
        public Types.geometric_set___SUPERTYPE name_ { get;set; }
        public List<Types.geometric_set_select___SELECT> elements { get;set; }
    }
}
