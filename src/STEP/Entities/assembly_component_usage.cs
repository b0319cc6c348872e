/*
 * Links a relating and a related product_definition with id, description and reference_designator
 * strings; name holds a Types supertype value rather than a string.
 */
namespace STEP.Entities
{
    public class assembly_component_usage 
    {
        public string id { get;set; }
        public Types.assembly_component_usage___SUPERTYPE name { get;set; }
        public string description { get;set; }
        public product_definition relating_product_definition { get;set; }
        public product_definition related_product_definition { get;set; }
        public string reference_designator { get;set; }
    }
}
