/*
 * Ties a name, held as a Types supertype value, to an application_context.
 */
namespace STEP.Entities
{
    public class application_context_element 
    {
        public Types.application_context_element___SUPERTYPE name { get;set; }
        public application_context frame_of_reference { get;set; }
    }
}
