/*
 * Holds a single description string, with no other state or behaviour.
 */
namespace STEP.Entities
{
    public class contract_type 
    {
        public string description { get;set; }
    }
}
