/*
 * Links a shape_representation_relationship to a product_definition_shape through two references,
 * each null until set.
 */
namespace STEP.Entities
{
    public class context_dependent_shape_representation 
    {
        public shape_representation_relationship representation_relation { get;set; }
        public product_definition_shape represented_product_relation { get;set; }
    }
}
