/*
 * Holds only a name string and a description string.
 */
namespace STEP.Entities
{
    public class functionally_defined_transformation 
    {
        public string name { get;set; }
        public string description { get;set; }
    }
}
