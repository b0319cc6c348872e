/*
 * Pairs a named list of representation items with their representation_context; the items list
 * starts null and must be created before anything is added.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class advanced_brep_shape_representation 
    {
        public string name { get;set; }
        public List<representation_item> items { get;set; }
        public representation_context context_of_items { get;set; }
    }
}
