/*
 * Links an alternate product to a base_ product with name, definition and basis strings; both
 * product references start null.
 */
namespace STEP.Entities
{
    public class alternate_product_relationship 
    {
        public string name { get;set; }
        public string definition { get;set; }
        public product alternate { get;set; }
        public product base_ { get;set; }
        public string basis { get;set; }
    }
}
