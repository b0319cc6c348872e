/*
 * Holds a single contract reference and no other state.
 */
namespace STEP.Entities
{
    public class contract_assignment 
    {
        public contract assigned_contract { get;set; }
    }
}
