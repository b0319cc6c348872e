/*
 * Adds a list of unit select values to the context_identifier and context_type strings.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class global_unit_assigned_context 
    {
        public string context_identifier { get;set; }
        public string context_type { get;set; }
        public List<Types.unit___SELECT> units { get;set; }
    }
}
