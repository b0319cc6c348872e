/*
 * Pairs an id with a product_definition_relationship usage and a configuration_design.
 */
namespace STEP.Entities
{
    public class configuration_effectivity 
    {
        public string id { get;set; }
        public product_definition_relationship usage { get;set; }
        public configuration_design configuration { get;set; }
    }
}
