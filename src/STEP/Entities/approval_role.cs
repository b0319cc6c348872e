/*
 * Holds a single role string, with no other state or behaviour.
 */
namespace STEP.Entities
{
    public class approval_role 
    {
        public string role { get;set; }
    }
}
