/*
 * Describes a contract by name, purpose and a contract_type kind.
 */
namespace STEP.Entities
{
    public class contract 
    {
        public string name { get;set; }
        public string purpose { get;set; }
        public contract_type kind { get;set; }
    }
}
