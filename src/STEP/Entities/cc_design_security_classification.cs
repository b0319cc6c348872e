/*
 * Assigns one security_classification to a list of classified_item select values, which is null
 * until created.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cc_design_security_classification 
    {
        public security_classification assigned_security_classification { get;set; }
        public List<Types.classified_item___SELECT> items { get;set; }
    }
}
