/*
 * Pairs a named list of representation items with a representation_context, the same fields as
 * advanced_brep_shape_representation.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class definitional_representation 
    {
        public string name { get;set; }
        public List<representation_item> items { get;set; }
        public representation_context context_of_items { get;set; }
    }
}
