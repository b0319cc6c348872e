/*
 * Describes an action by name and description, its chosen action_method and an action_directive.
 */
namespace STEP.Entities
{
    public class directed_action 
    {
        public string name { get;set; }
        public string description { get;set; }
        public action_method chosen_method { get;set; }
        public action_directive directive { get;set; }
    }
}
