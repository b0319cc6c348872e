/*
 * Plain data classes for actions, the methods chosen for them, directives that group versioned
 * requests, and the assignment, solution and status records that point at them. None of them has
 * behaviour beyond auto-properties, so any link between records is just an object reference that
 * callers must set and keep consistent themselves.
 */
using System.Collections.Generic;
using Common.Calcs;
using System.Windows.Forms;

namespace STEP.Entities
{
    public class action
    {
        public string name { get; set; }
        public string description { get; set; }
        public action_method chosen_method { get; set; }
    }
    public class action_assignment
    {
        public action assigned_action { get; set; }
    }
    public class action_directive
    {
        public string name { get; set; }
        public string description { get; set; }
        public string analysis { get; set; }
        public string comment { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until a caller assigns a list.
        /// </summary>
        public System.Collections.Generic.List<versioned_action_request> requests { get; set; }
    }
    public class action_method
    {
        public string name { get; set; }
        public string description { get; set; }
        public string consequence { get; set; }
        public string purpose { get; set; }
    }
    public class action_request_assignment
    {
        public versioned_action_request assigned_action_request { get; set; }
    }
    public class action_request_solution
    {
        public action_method method { get; set; }
        public versioned_action_request request { get; set; }
    }
    public class action_request_status
    {
        /// <summary>
        /// Free text; nothing in these classes limits which status values are stored.
        /// </summary>
        public string status { get; set; }
        public versioned_action_request assigned_request { get; set; }
    }
    public class action_status
    {
        public string status { get; set; }
        public executed_action assigned_action { get; set; }
    }
}
