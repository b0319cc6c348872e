/*
 * Links a configuration_item to a product_definition_formation held as design.
 */
namespace STEP.Entities
{
    public class configuration_design 
    {
        public configuration_item configuration { get;set; }
        public product_definition_formation design { get;set; }
    }
}
