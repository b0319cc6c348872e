/*
 * Relates two representation items, transform_item_1 and transform_item_2, under a name and a
 * description.
 */
namespace STEP.Entities
{
    public class item_defined_transformation 
    {
        public string name { get;set; }
        public string description { get;set; }
        public representation_item transform_item_1 { get;set; }
        public representation_item transform_item_2 { get;set; }
    }
}
