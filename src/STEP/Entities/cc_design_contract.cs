/*
 * Assigns one contract to a list of contracted_item select values.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cc_design_contract 
    {
        public contract assigned_contract { get;set; }
        public List<Types.contracted_item___SELECT> items { get;set; }
    }
}
