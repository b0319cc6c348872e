/*
 * Links a relating and a related product_definition with id, name and description strings; unlike
 * assembly_component_usage, it has a string name and no reference_designator.
 */
namespace STEP.Entities
{
    public class design_make_from_relationship 
    {
        public string id { get;set; }
        public string name { get;set; }
        public string description { get;set; }
        public product_definition relating_product_definition { get;set; }
        public product_definition related_product_definition { get;set; }
    }
}
