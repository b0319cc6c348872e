/*
 * Assigns a date_and_time, under a date_time_role, to a list of date_time_item select values.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class cc_design_date_and_time_assignment 
    {
        public date_and_time assigned_date_and_time { get;set; }
        public date_time_role role { get;set; }
        public List<Types.date_time_item___SELECT> items { get;set; }
    }
}
