/*
 * Ties an action to a list of work_item select values.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class change 
    {
        public action assigned_action { get;set; }
        public List<Types.work_item___SELECT> items { get;set; }
    }
}
