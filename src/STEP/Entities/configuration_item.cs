/*
 * Describes a configuration item by id, name, description and purpose strings plus a
 * product_concept reference.
 */
namespace STEP.Entities
{
    public class configuration_item 
    {
        public string id { get;set; }
        public string name { get;set; }
        public string description { get;set; }
        public product_concept item_concept { get;set; }
        public string purpose { get;set; }
    }
}
