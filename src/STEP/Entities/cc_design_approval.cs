/*
 * Assigns one approval to a list of approved_item select values.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cc_design_approval 
    {
        public approval assigned_approval { get;set; }
        public List<Types.approved_item___SELECT> items { get;set; }
    }
}
