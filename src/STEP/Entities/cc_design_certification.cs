/*
 * Assigns one certification to a list of certified_item select values.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cc_design_certification 
    {
        public certification assigned_certification { get;set; }
        public List<Types.certified_item___SELECT> items { get;set; }
    }
}
