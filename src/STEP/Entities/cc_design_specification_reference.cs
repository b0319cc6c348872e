/*
 * Assigns a document, with a source string, to a list of specified_item select values.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cc_design_specification_reference 
    {
        public document assigned_document { get;set; }
        public string source { get;set; }
        public List<Types.specified_item___SELECT> items { get;set; }
    }
}
