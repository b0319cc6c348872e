/*
 * Holds a single name string, with no other state or behaviour.
 */
namespace STEP.Entities
{
    public class approval_status 
    {
        public string name { get;set; }
    }
}
