/*
 * Holds a single product_data_type string, with no other state or behaviour.
 */
namespace STEP.Entities
{
    public class document_type 
    {
        public string product_data_type { get;set; }
    }
}
