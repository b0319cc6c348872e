/*
 * Wraps a single application string, with no other state or behaviour.
 */
namespace STEP.Entities
{
    public class application_context 
    {
        public string application { get;set; }
    }
}
