/*
 * Pairs two assembly_component_usage objects, a base_ and its substitute, with name and definition
 * strings.
 */
namespace STEP.Entities
{
    public class assembly_component_usage_substitute 
    {
        public string name { get;set; }
        public string definition { get;set; }
        public assembly_component_usage base_ { get;set; }
        public assembly_component_usage substitute { get;set; }
    }
}
