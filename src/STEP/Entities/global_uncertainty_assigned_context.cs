/*
 * Adds a list of uncertainty_measure_with_unit objects to the context_identifier and context_type
 * strings.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class global_uncertainty_assigned_context 
    {
        public string context_identifier { get;set; }
        public string context_type { get;set; }
        public List<uncertainty_measure_with_unit> uncertainty { get;set; }
    }
}
