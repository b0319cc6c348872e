/*
 * Describes an action by name, description and its chosen action_method.
 */
namespace STEP.Entities
{
    public class executed_action 
    {
        public string name { get;set; }
        public string description { get;set; }
        public action_method chosen_method { get;set; }
    }
}
