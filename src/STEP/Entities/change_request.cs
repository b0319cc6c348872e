/*
 * Ties a versioned_action_request to a list of change_request_item select values.
 */
using System.Collections.Generic;

namespace STEP.Entities
{
    public class change_request 
    {
        public versioned_action_request assigned_action_request { get;set; }
        public List<Types.change_request_item___SELECT> items { get;set; }
    }
}
